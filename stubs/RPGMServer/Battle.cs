// Stand-in game server: a simple fight of two card lineups, written as the record lines the combat stand-in replays.
using System;
using System.Collections.Generic;
using System.Globalization;
using Protocol;

namespace StandIn
{
	// The record lines "<time> <type> <data>" (README, "Record line format").
	public class BattleRecord
	{
		public const int Avatar = 1;
		public const int CardLine = 2;
		public const int Cast = 3;
		public const int Hit = 4;
		public const int Dead = 15;
		public const int End = 19;
		public const int Red = 1;
		public const int Blue = 2;

		public struct Line
		{
			public float Time;
			public int Type;
			public string Data;
		}

		public List<Line> Lines = new List<Line>();
		public int Winner;

		public void Add(float time, int type, params object[] fields)
		{
			string[] texts = Array.ConvertAll(fields, (f) => Convert.ToString(f, CultureInfo.InvariantCulture));
			Lines.Add(new Line { Time = time, Type = type, Data = string.Join(",", texts) });
		}
	}

	public class Fighter
	{
		public int Side;
		public long Gid;
		public string Code;
		public int Level;
		public int HP;
		public int Atk;
		public int Def;
	}

	public static class Battle
	{
		const float Turn = 1.5f;
		const int MaxTurns = 60;

		// The side's fighters from its cards: the card list's figures grown 10% a level and by the added stats.
		public static List<Fighter> Fighters(CardList list, int side, List<CardBrief> cards)
		{
			List<Fighter> fighters = new List<Fighter>();
			foreach (CardBrief card in cards)
			{
				CardList.Entry entry = list.Find(card.szCode);
				float grow = 1f + 0.1f * (card.nLevel - 1);
				Fighter fighter = new Fighter { Side = side, Gid = card.nGid, Code = card.szCode, Level = card.nLevel };
				fighter.HP = (int)((entry == null ? 100 : entry.HP) * grow) + card.nCon * 5;
				fighter.Atk = (int)((entry == null ? 10 : entry.Atk) * grow) + card.nStr + card.nInt;
				fighter.Def = (int)((entry == null ? 5 : entry.Def) * grow) + card.nDex;
				fighters.Add(fighter);
			}
			return fighters;
		}

		// Turn by turn every standing card hits the first standing enemy card; the side left standing wins,
		// or after the last turn the side with more health left (RED on a tie).
		public static BattleRecord Fight(CardList list, List<CardBrief> red, List<CardBrief> blue, string[] names)
		{
			BattleRecord record = new BattleRecord();
			List<Fighter>[] sides = { Fighters(list, BattleRecord.Red, red), Fighters(list, BattleRecord.Blue, blue) };
			for (int s = 0; s < 2; ++s)
			{
				record.Add(0f, BattleRecord.Avatar, s + 1, 0, 0, 0, 0, names[s * 2], names[s * 2 + 1]);
				foreach (Fighter f in sides[s])
				{
					record.Add(0f, BattleRecord.CardLine, f.Side, f.Gid, f.Code, f.Level, f.HP);
				}
			}
			float time = 0f;
			for (int turn = 0; turn < MaxTurns && Standing(sides[0]) > 0 && Standing(sides[1]) > 0; ++turn)
			{
				time += Turn;
				for (int s = 0; s < 2; ++s)
				{
					foreach (Fighter f in sides[s])
					{
						Fighter target = sides[1 - s].Find((e) => e.HP > 0);
						if (f.HP <= 0 || target == null)
						{
							continue;
						}
						int damage = Math.Max(1, f.Atk - target.Def / 2);
						target.HP = Math.Max(0, target.HP - damage);
						record.Add(time, BattleRecord.Cast, f.Side, f.Gid, "ATTACK", 0, 0, 0.5f);
						record.Add(time + 0.5f, BattleRecord.Hit, target.Side, target.Gid, damage, 0, 0, f.Side, f.Gid);
						if (target.HP == 0)
						{
							record.Add(time + 0.5f, BattleRecord.Dead, target.Side, target.Gid);
						}
					}
				}
			}
			bool redWins = Standing(sides[0]) > 0 && (Standing(sides[1]) == 0 || Health(sides[0]) >= Health(sides[1]));
			record.Winner = redWins ? BattleRecord.Red : BattleRecord.Blue;
			record.Add(time + 1f, BattleRecord.End, record.Winner);
			return record;
		}

		static int Standing(List<Fighter> side)
		{
			return side.FindAll((f) => f.HP > 0).Count;
		}

		static int Health(List<Fighter> side)
		{
			int health = 0;
			side.ForEach((f) => health += f.HP);
			return health;
		}
	}
}
