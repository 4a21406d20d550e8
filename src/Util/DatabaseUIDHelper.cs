/*
 * Maps integer keys to records. Subclasses fill dict in Init, and GetByUniqueID returns null for
 * any missing key.
 */
using System.Collections.Generic;

public class DatabaseUIDHelper<T> where T : class
{
	public Dictionary<int, T> dict = new Dictionary<int, T>();

	public virtual void Init()
	{
	}

	public T GetByUniqueID(int uid)
	{
		if (this.dict.ContainsKey(uid))
		{
			return this.dict[uid];
		}
		return (T)((object)null);
	}
}
