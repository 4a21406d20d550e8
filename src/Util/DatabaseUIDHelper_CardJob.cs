/// <summary>
/// Init indexes every card job by its unique ID. Duplicate IDs or a second Init call make Add
/// throw.
/// </summary>
public class DatabaseUIDHelper_CardJob : DatabaseUIDHelper<DataCardJob>
{
	public override void Init()
	{
		int dataCount = DataCardJob.GetDataCount();
		for (int i = 0; i < dataCount; i++)
		{
			DataCardJob byID = DataCardJob.GetByID(i);
			this.dict.Add((int)byID.GetUniqueID(), byID);
		}
	}
}
