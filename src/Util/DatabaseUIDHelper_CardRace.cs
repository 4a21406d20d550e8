/// <summary>
/// Init indexes every card race by its unique ID. Duplicate IDs or a second Init call make Add
/// throw.
/// </summary>
public class DatabaseUIDHelper_CardRace : DatabaseUIDHelper<DataCardRace>
{
	public override void Init()
	{
		int dataCount = DataCardRace.GetDataCount();
		for (int i = 0; i < dataCount; i++)
		{
			DataCardRace byID = DataCardRace.GetByID(i);
			this.dict.Add((int)byID.GetUniqueID(), byID);
		}
	}
}
