/// <summary>
/// Init indexes every quest book by its unique ID. Duplicate IDs or a second Init call make Add
/// throw.
/// </summary>
public class DatabaseUIDHelper_QuestBook : DatabaseUIDHelper<DataQuestBook>
{
	public override void Init()
	{
		int dataCount = DataQuestBook.GetDataCount();
		for (int i = 0; i < dataCount; i++)
		{
			DataQuestBook byID = DataQuestBook.GetByID(i);
			this.dict.Add(byID.GetUniqueID(), byID);
		}
	}
}
