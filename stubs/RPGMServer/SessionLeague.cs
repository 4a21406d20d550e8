// Stand-in game server: the PvP league: rating, league members, auto matching against a server-side rival, best-of-3 battles.
using System;
using System.Collections.Generic;
using System.Threading;
using Protocol;
using Protocol.Define;
using BattleState = Protocol.Define.Battle.State;
using ErrorCode = Protocol.Define.Error;

namespace StandIn
{
	public class Match
	{
		public long Id;
		public GameUser Rival;
		public CardDeckBrief Deck;
		public bool Searching;
		public Timer Wait;
		public int BattleIdx;
		public int State;
		public int[] Winners = new int[3];
		public BattleRecord[] Records = new BattleRecord[3];
		public bool Rated;

		public int Wins(GameUser user)
		{
			return Array.FindAll(Winners, (w) => w == user.GameId).Length;
		}
	}

	public partial class GameSession
	{
		const int RatingWin = 20;
		const int RatingDefeat = 15;
		const int MatchWaitMs = 2000;
		static long sNextMatchId = 1;

		static int LeagueType(GameUser user)
		{
			return Math.Min(Protocol.Define.League.Type.Legend, (user.Rating - Protocol.Define.League.User.MinRating) / 300);
		}

		bool OnPktInitLeagueUser(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktInitLeagueUser(user.Rating, user.Match == null ? 0 : user.Match.Id, LeagueType(user));
		}

		bool OnPktRequestGameUserLeague(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			GameUserLeagueBrief brief = new GameUserLeagueBrief { nLeagueId = 1, nLeagueType = LeagueType(user), nRating = user.Rating, nWin = user.Win, nDefeat = user.Defeat };
			return mSender.SendPktRequestGameUserLeague(brief);
		}

		// The members of the user's league, best rating first.
		bool OnPktRequestLeagueUsers(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			List<GameUser> members = new List<GameUser>(mWorld.Users.Values).FindAll((u) => LeagueType(u) == LeagueType(user) || u.Account == null);
			members.Sort((a, b) => b.Rating.CompareTo(a.Rating));
			members = members.GetRange(0, Math.Min(Protocol.Define.League.Member.Max, members.Count));
			return mSender.SendPktRequestLeagueUsers(members.ConvertAll((u) => new LeagueUserBrief { nGameId = u.GameId, nRating = u.Rating, szNickName = u.NickName, nWin = u.Win, nDefeat = u.Defeat }));
		}

		// The queue waits a while for a player; then the server-side rival nearest in rating steps in (a match not yet started
		// is replaced) and battle 0 is prepared.
		bool OnPktAutoMatching(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			if (user.Match != null && (user.Match.BattleIdx != 0 || user.Match.State != BattleState.BattlePrepared))
			{
				return Error(ErrorCode.AutoMatchingPending);
			}
			GameUser rival = null;
			foreach (GameUser u in mWorld.Users.Values)
			{
				if (u.Account == null && (rival == null || Math.Abs(u.Rating - user.Rating) < Math.Abs(rival.Rating - user.Rating)))
				{
					rival = u;
				}
			}
			if (rival == null)
			{
				return Error(ErrorCode.NotFoundMatchServer);
			}
			Match match = user.Match = new Match { Id = sNextMatchId++, Rival = rival, Deck = user.CurrentDeck, State = BattleState.BattlePrepared, Searching = true };
			match.Wait = new Timer((state) =>
			{
				lock (mWorld)
				{
					if (user.Match == match && match.Searching)
					{
						match.Searching = false;
						mSender.SendPktUpdateMatchingState(Protocol.Define.Match.State.Bot, 0);
						mSender.SendPktAutoMatchingComplete(match.Id);
						mSender.SendPktBroadCastBattleState(0, BattleState.BattlePrepared, 0);
					}
				}
			}, null, MatchWaitMs, Timeout.Infinite);
			return mSender.SendPktAutoMatching();
		}

		// Only a match whose first battle has not started can be left.
		bool OnPktCancelMatching(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			if (user.Match == null || user.Match.BattleIdx != 0 || user.Match.State != BattleState.BattlePrepared)
			{
				return Error(ErrorCode.NoAutoMatchingPending);
			}
			user.Match = null;
			return mSender.SendPktCancelMatching();
		}

		// The prepared battle is fought (the current deck, later the battle deck, against the rival's deck) and started.
		bool OnPktBattleReady(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			Match match = user == null ? null : user.Match;
			if (user == null)
			{
				return true;
			}
			if (match == null)
			{
				return Error(ErrorCode.NotFoundBattle);
			}
			if (match.State == BattleState.BattlePrepared)
			{
				match.Deck = match.BattleIdx == 0 ? user.CurrentDeck : match.Deck;
				BattleRecord record = Battle.Fight(mWorld.CardList, Side(user, match.Deck), Side(match.Rival, match.Rival.CurrentDeck));
				match.Records[match.BattleIdx] = record;
				match.Winners[match.BattleIdx] = record.Winner == BattleRecord.Red ? user.GameId : match.Rival.GameId;
				match.State = BattleState.BattleStart;
			}
			mSender.SendPktNotifyBattleReady(user.GameId);
			return mSender.SendPktBroadCastBattleState(match.BattleIdx, match.State, 0);
		}

		// The battle's record; then the match goes on to its next battle, or ends when a side has two wins.
		bool OnPktGetRecordData(int nAccessToken, int nBattleIdx)
		{
			GameUser user = User(nAccessToken);
			Match match = user == null ? null : user.Match;
			if (user == null)
			{
				return true;
			}
			if (match == null || nBattleIdx < 0 || nBattleIdx > 2 || match.Records[nBattleIdx] == null)
			{
				return Error(ErrorCode.NotFoundRecordData);
			}
			SendRecord(match.Records[nBattleIdx].Lines);
			if (nBattleIdx != match.BattleIdx || match.State != BattleState.BattleStart)
			{
				return true;
			}
			if (match.Wins(user) == 2 || match.Wins(match.Rival) == 2 || match.BattleIdx == 2)
			{
				match.State = BattleState.BattleResult;
			}
			else
			{
				match.BattleIdx++;
				match.State = BattleState.BattlePrepared;
			}
			return mSender.SendPktBroadCastBattleState(match.BattleIdx, match.State, 0);
		}

		bool OnPktGetBattleCardDeck(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktGetBattleCardDeck(user.Match == null ? user.CurrentDeck : user.Match.Deck);
		}

		bool OnPktGetBattleBrief(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			Match match = user == null ? null : user.Match;
			if (user == null)
			{
				return true;
			}
			if (match == null)
			{
				return Error(ErrorCode.NotFoundBattle);
			}
			return mSender.SendPktGetBattleBrief(match.BattleIdx, match.State, 0, user.GameId, match.Rival.GameId, match.Winners[0], match.Winners[1], match.Winners[2]);
		}

		// The match's winner; the rating moves once and the reward tells the move (the client adds it to its rating).
		bool OnPktGetBattleResult(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			Match match = user == null ? null : user.Match;
			if (user == null)
			{
				return true;
			}
			if (match == null || match.State != BattleState.BattleResult)
			{
				return Error(ErrorCode.NotFoundBattleResult);
			}
			bool won = match.Wins(user) > match.Wins(match.Rival);
			int exp = 10 * match.Wins(user);
			int rating = user.Rating;
			if (!match.Rated)
			{
				match.Rated = true;
				user.Rating = Math.Max(Protocol.Define.League.User.MinRating, Math.Min(Protocol.Define.League.User.MaxRating, user.Rating + (won ? RatingWin : -RatingDefeat)));
				if (won)
				{
					user.Win++;
					user.TotalWin++;
					Progress(user, QuestPvPWin, 0);
				}
				else
				{
					user.Defeat++;
				}
				foreach (CardBrief brief in DeckCards(user, match.Deck))
				{
					AddExp(user.FindCard(brief.nGid), exp);
				}
			}
			mSender.SendPktGetBattleResult(won ? user.GameId : match.Rival.GameId);
			return mSender.SendPktUpdateBattleReward(LeagueType(user), user.Rating - rating, exp);
		}

		bool OnPktBattleOut(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			if (user.Match != null && user.Match.State == BattleState.BattleResult)
			{
				user.Match = null;
			}
			return mSender.SendPktBattleOut();
		}

		bool OnPktUpdateBattleCardDeck(int nAccessToken, CardDeckBrief CardDeck)
		{
			GameUser user = User(nAccessToken);
			int error = user == null ? 0 : CheckDeck(user, CardDeck);
			if (user == null)
			{
				return true;
			}
			if (error != 0)
			{
				return Error(error);
			}
			if (user.Match != null)
			{
				user.Match.Deck = CardDeck;
			}
			return mSender.SendPktUpdateBattleCardDeck();
		}
	}
}
