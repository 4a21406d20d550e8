/*
 * Lists bad-word entries by data ID and flags each word that contains a space, slash, comma or
 * period. A repeated ID is appended again.
 */
using System;
using System.Collections.Generic;

public class WordFilterData
{
	public string FirstChar;

	public List<WordFilterItem> DataIDList = new List<WordFilterItem>();

	public void AddDataID(int dataID)
	{
		WordFilterItem item = default(WordFilterItem);
		item.DataID = dataID;
		string badWord = DataChattingBadWord.GetByID(dataID).GetBadWord();
		item.bHasSeperator = (badWord.IndexOf(" ") >= 0 || badWord.IndexOf("/") >= 0 || badWord.IndexOf(",") >= 0 || badWord.IndexOf(".") >= 0);
		this.DataIDList.Add(item);
	}
}
