/// <summary>
/// Init indexes only the quests whose wanted index is above zero, keyed by that index. A repeated
/// index makes Add throw.
/// </summary>
public class DatabaseUIDHelper_WantedQuest : DatabaseUIDHelper<DataQuest>
{
	public override void Init()
	{
		int dataCount = DataQuest.GetDataCount();
		for (int i = 0; i < dataCount; i++)
		{
			DataQuest byID = DataQuest.GetByID(i);
			if (byID.GetWantedIndex() > 0u)
			{
				this.dict.Add((int)byID.GetWantedIndex(), byID);
			}
		}
	}
}
