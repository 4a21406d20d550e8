// Stand-in game server: the card list (Data/StreamingAssets/CardList.bytes, the file the combat stand-in reads).
using System;
using System.Collections.Generic;
using System.IO;

namespace StandIn
{
	public class CardList
	{
		public class Entry
		{
			public string Code;
			public int Race;
			public int Job;
			public int Category;
			public int Rarity;
			public int[] Base = new int[6];
			public int HP;
			public int Atk;
			public int Def;
			public string Skill;
			public int Attr;

			// A card a player may own: not a joker, card pack, ticket, boss or summon.
			public bool Playable
			{
				get { return Race < (int)ECARD_RACE.ECR_JOKER && Race != (int)ECARD_RACE.ECR_BOSS && Category != (int)ECHARECTOR_CATEGORY.ECHARECTOR_SUMMON; }
			}
		}

		public List<Entry> Entries = new List<Entry>();

		// README "Card list": one card a line, tab separated: code, name, race, job group, job code, category, rarity,
		// "str,...,con", "hp,atk,matk,def,...", skills "CODE/attr/balance" (the basic one first); '#' lines are comments.
		public CardList(string path)
		{
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				string[] col = line.Split('\t');
				if (line.StartsWith("#") || col.Length < 10)
				{
					continue;
				}
				string[] fight = col[8].Split(',');
				Entry entry = new Entry();
				entry.Code = col[0];
				entry.Race = int.Parse(col[2]);
				entry.Job = int.Parse(col[4]);
				entry.Category = int.Parse(col[5]);
				entry.Rarity = int.Parse(col[6]);
				entry.Base = Array.ConvertAll(col[7].Split(','), int.Parse);
				entry.HP = int.Parse(fight[0]);
				entry.Atk = Math.Max(int.Parse(fight[1]), int.Parse(fight[2]));
				entry.Def = int.Parse(fight[3]);
				string[] basic = col[9].Split(',')[0].Split('/');
				entry.Skill = basic[0];
				entry.Attr = basic.Length > 1 ? int.Parse(basic[1]) : 1;
				Entries.Add(entry);
			}
		}

		public Entry Find(string code)
		{
			return Entries.Find((e) => e.Code == code);
		}

	}
}
