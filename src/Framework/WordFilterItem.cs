/// <summary>
/// Holds a data ID together with the bHasSeperator flag as one value.
/// </summary>
public struct WordFilterItem
{
	public int DataID;
	public bool bHasSeperator;
}
