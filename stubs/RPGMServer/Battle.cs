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

	// One side of a battle: its avatar (deck case), who plays it and its cards in slot order.
	public class BattleSide
	{
		public int Avatar;
		public int GameId;
		public int Rating;
		public bool Bot;
		public string Name;
		public string Deck;
		public List<CardBrief> Cards;
	}

	public static class Battle
	{
		const float Turn = 1.5f;
		const float CastSeconds = 0.5f;
		const int MaxTurns = 60;

		class Fighter
		{
			public int Side;
			public long Gid;
			public CardList.Entry Data;
			public int Level;
			public int HP;
			public int Atk;
			public int Def;
		}

		// The card list's level 1 figures grown 10% a level; health as the combat stand-in counts it, plus added stats.
		static List<Fighter> Fighters(CardList list, int side, List<CardBrief> cards)
		{
			List<Fighter> fighters = new List<Fighter>();
			foreach (CardBrief card in cards)
			{
				CardList.Entry data = list.Find(card.szCode);
				if (data == null)
				{
					continue;
				}
				int level = card.nLevel - 1;
				Fighter fighter = new Fighter { Side = side, Gid = card.nGid, Data = data, Level = card.nLevel };
				fighter.HP = data.HP + data.HP * level / 10 + 10 * (data.Base[5] + card.nCon);
				fighter.Atk = data.Atk + data.Atk * level / 10 + card.nStr + card.nInt;
				fighter.Def = data.Def + data.Def * level / 10 + card.nDex;
				fighters.Add(fighter);
			}
			return fighters;
		}

		// Turn by turn every standing card strikes the first standing enemy card with its basic skill; the side left
		// standing wins, or after the last turn the side with more health left (RED on a tie).
		public static BattleRecord Fight(CardList list, BattleSide red, BattleSide blue)
		{
			BattleRecord record = new BattleRecord();
			BattleSide[] players = { red, blue };
			List<Fighter>[] sides = { Fighters(list, BattleRecord.Red, red.Cards), Fighters(list, BattleRecord.Blue, blue.Cards) };
			for (int s = 0; s < 2; ++s)
			{
				BattleSide p = players[s];
				record.Add(0f, BattleRecord.Avatar, s + 1, p.Avatar, p.GameId, p.Rating, p.Bot ? 1 : 0, Text(p.Name), Text(p.Deck));
				foreach (Fighter f in sides[s])
				{
					record.Add(0f, BattleRecord.CardLine, f.Side, f.Gid, f.Data.Code, f.Level, f.HP);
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
						record.Add(time, BattleRecord.Cast, f.Side, f.Gid, f.Data.Skill, 0, 0, CastSeconds);
						record.Add(time + CastSeconds, BattleRecord.Hit, target.Side, target.Gid, damage, f.Data.Attr, 0, f.Side, f.Gid);
						if (target.HP == 0)
						{
							record.Add(time + CastSeconds, BattleRecord.Dead, target.Side, target.Gid);
						}
					}
				}
			}
			bool redWins = Standing(sides[0]) > 0 && (Standing(sides[1]) == 0 || Health(sides[0]) >= Health(sides[1]));
			record.Winner = redWins ? BattleRecord.Red : BattleRecord.Blue;
			record.Add(time + 1f, BattleRecord.End, record.Winner);
			return record;
		}

		// A text field holds no comma.
		static string Text(string text)
		{
			return (text ?? string.Empty).Replace(",", " ");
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
