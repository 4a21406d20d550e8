// Stand-in game server: session, game user, tickets, config, tutorial, friends, coupons, messages, daily bonus, billing (unpaid).
using System;
using System.Collections.Generic;
using System.Text;
using Protocol;
using Protocol.Define;
using ErrorCode = Protocol.Define.Error;
using Bonus = Protocol.Define.OneDayEvent.Type;

namespace StandIn
{
	public partial class GameSession
	{
		bool OnPktInitSession(int nServerVersion, int nAccessToken, int nBundleVersionCode, string szHashCode)
		{
			if (nServerVersion != World.ServerVersion)
			{
				return Error(ErrorCode.Incorrect_Version);
			}
			if (nAccessToken != 0 && !mWorld.Tokens.ContainsKey(nAccessToken))
			{
				return Error(ErrorCode.Session_Expired);
			}
			if (nAccessToken == 0)
			{
				nAccessToken = mWorld.NewToken(null);
			}
			mToken = nAccessToken;
			Bind(mWorld.Tokens[nAccessToken]);
			return mSender.SendPktInitSession(World.ServerVersion, mToken);
		}

		void Bind(GameUser user)
		{
			mUser = user;
			mWorld.Tokens[mToken] = user;
			if (user != null)
			{
				user.Session = this;
			}
		}

		// The auth service's session of the guid, or an error answer to the command.
		Account SessionAccount(int token, string sessionId, string guid)
		{
			Account account = mWorld.FindAccount(guid);
			if (token == 0 || token != mToken)
			{
				Error(ErrorCode.Invalid_AccessToken);
				return null;
			}
			if (account == null || string.IsNullOrEmpty(sessionId) || account.SessionId != sessionId)
			{
				Error(ErrorCode.Session_Expired);
				return null;
			}
			return account;
		}

		bool OnPktOpenGame(int nAccessToken, string szSessionId, string szGameGuid, int nLanguage, int nPlatform)
		{
			Account account = SessionAccount(nAccessToken, szSessionId, szGameGuid);
			if (account == null)
			{
				return true;
			}
			if (account.User == null)
			{
				return Error(ErrorCode.CreateFailed_GameUser);
			}
			if (account.User.BanTick > World.Now)
			{
				return mSender.SendPktNoticeBan(account.User.BanTick);
			}
			Bind(account.User);
			mSender.SendPktOpenGame(mUser.Brief);
			ExpireLevel11(null);
			return true;
		}

		bool OnPktCreateGame(int nAccessToken, string szSessionId, string szGameGuid, int nLanguage, int nPlatform, string szNickName)
		{
			Account account = SessionAccount(nAccessToken, szSessionId, szGameGuid);
			if (account == null)
			{
				return true;
			}
			string nickName = (szNickName ?? string.Empty).Trim();
			if (account.User != null)
			{
				return Error(ErrorCode.Existing_User);
			}
			if (nickName.Length == 0 || Encoding.UTF8.GetByteCount(nickName) > GameUserBrief.szNickNameLen || HasBadWord(nickName))
			{
				return Error(ErrorCode.ForbiddenNickName);
			}
			if (mWorld.FindNickName(nickName) != null)
			{
				return Error(ErrorCode.Overlapped_NickName);
			}
			GameUser user = mWorld.CreateUser(nickName);
			user.Account = account;
			account.User = user;
			Bind(user);
			List<CardList.Entry> rares = mWorld.PlayerCards(1);
			user.Messages.Add(new MessageBrief { nId = 1, nType = Protocol.Define.Message.Type.Gold, szCode = "WELCOME", nAmount = 1000, nStartTime = World.Now, nEndTime = World.Now + 7 * 86400 });
			if (rares.Count > 0)
			{
				user.Messages.Add(new MessageBrief { nId = 2, nType = Protocol.Define.Message.Type.Card, szCode = rares[0].Code, nAmount = 1, nStartTime = World.Now, nEndTime = World.Now + 7 * 86400 });
			}
			mSender.SendPktCreateGame(account.Guid, user.Brief);
			return mSender.SendPktNoticeGetMessage();
		}

		bool HasBadWord(string text)
		{
			for (int i = 0; i < DataChattingBadWord.m_ChattingBadWordObjects.Count; ++i)
			{
				string word = DataChattingBadWord.m_ChattingBadWordObjects[i].GetBadWord();
				if (!string.IsNullOrEmpty(word) && text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					return true;
				}
			}
			return false;
		}

		bool OnPktIsValidGame(string szGameGuid)
		{
			Account account = mWorld.FindAccount(szGameGuid);
			return mSender.SendPktIsValidGame(account != null && account.User != null);
		}

		// Normal tickets come back one every RegenSec seconds up to the limit; returns how many came back.
		int Regen(GameUser user)
		{
			long periods = (World.Now - user.RegenTick) / Protocol.Define.Ticket.Regen.RegenSec;
			user.RegenTick += periods * Protocol.Define.Ticket.Regen.RegenSec;
			int regen = (int)Math.Max(0, Math.Min(periods * Protocol.Define.Ticket.Regen.RegenCount, Protocol.Define.Ticket.Limit.Normal - user.NormalTicket));
			user.NormalTicket += regen;
			return regen;
		}

		bool OnPktInitTicketRegen(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktInitTicketRegen(Regen(user), Protocol.Define.Ticket.Regen.RegenCount, user.NormalTicket);
		}

		// The client's heartbeat: it comes as soon as the session is open, also before its game is (a new account's
		// nickname, the game opening), when no tickets regenerate.
		bool OnPktTicketRegen(int nAccessToken, uint nSeq)
		{
			if (nAccessToken != 0 && nAccessToken == mToken && mUser == null)
			{
				return mSender.SendPktTicketRegen(nSeq, World.Now, 0, Protocol.Define.Ticket.Regen.RegenCount, 0, Protocol.Define.Ticket.Regen.RegenSec);
			}
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			int regen = Regen(user);
			int remain = (int)(Protocol.Define.Ticket.Regen.RegenSec - (World.Now - user.RegenTick));
			return mSender.SendPktTicketRegen(nSeq, World.Now, regen, Protocol.Define.Ticket.Regen.RegenCount, user.NormalTicket, remain);
		}

		bool OnPktRequestGameUser(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			Regen(user);
			GameUserProperty property = new GameUserProperty { nGameGold = user.Gold, nGameRune = user.Rune, nNormalTicket = user.NormalTicket, nPremiumTicket = user.PremiumTicket };
			GameUserExpiration expiration = new GameUserExpiration { nBattleSpeed2xTick = user.Speed2xTick, nGold2xTick = user.Gold2xTick, nExp2xTick = user.Exp2xTick };
			GameUserOpenFlag flag = new GameUserOpenFlag();
			flag.nWeek = (int)DateTime.UtcNow.DayOfWeek;
			flag.nInventoryMax = Protocol.Define.Inventory.Max.Expansion11;
			flag.bLimitedPvEOpen = true;
			flag.bLimitedDungeonOpen = true;
			flag.nNormalDungeonMaxId = Math.Max(0, DataDungeon.GetDataCount() - 1);
			flag.nBossRushDungeonMaxId = flag.nNormalDungeonMaxId;
			return mSender.SendPktRequestGameUser(user.Brief, property, expiration, World.Now, user.InventoryMax, user.Match != null, flag);
		}

		bool OnPktRequestConfig(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktRequestConfig(user.Config);
		}

		bool OnPktUpdateConfig(int nAccessToken, ConfigBrief Brief)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			user.Config = Brief;
			return mSender.SendPktUpdateConfig();
		}

		bool OnPktGetTutorialState(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktGetTutorialState(user.TutorialState);
		}

		bool OnPktUpdateTutorialState(int nAccessToken, string szState)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			user.TutorialState = szState ?? string.Empty;
			return mSender.SendPktUpdateTutorialState();
		}

		bool OnPktRequestFriendList(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktRequestFriendList(user.Friends.ConvertAll((f) => f.Brief));
		}

		bool OnPktAddFriend(int nAccessToken, string szNickName)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			GameUser friend = mWorld.FindNickName((szNickName ?? string.Empty).Trim());
			if (friend == null)
			{
				return Error(ErrorCode.NotFound_User);
			}
			if (friend == user || user.Friends.Contains(friend))
			{
				return Error(ErrorCode.ExistingFriend);
			}
			if (user.Friends.Count >= FriendList.MaxCount)
			{
				return Error(ErrorCode.FriendListIsFull);
			}
			user.Friends.Add(friend);
			return mSender.SendPktAddFriend(friend.Brief);
		}

		bool OnPktEventUseCoupon(int nAccessToken, string szCouponId)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			string code = (szCouponId ?? string.Empty).Trim().ToUpperInvariant();
			int[] coupon;
			List<CardPackBrief> packs = new List<CardPackBrief>();
			if (!mWorld.CouponBook.TryGetValue(code, out coupon))
			{
				return mSender.SendPktEventUseCoupon(Protocol.Define.Coupon.Type.None, Protocol.Define.Coupon.RetCode.NotFoundCoupon, 0, 0, 0, packs);
			}
			if (user.Coupons.Contains(code))
			{
				return mSender.SendPktEventUseCoupon(coupon[0], Protocol.Define.Coupon.RetCode.UsedCoupon, 0, 0, 0, packs);
			}
			foreach (string used in user.Coupons)
			{
				if (mWorld.CouponBook[used][0] == coupon[0])
				{
					return mSender.SendPktEventUseCoupon(coupon[0], Protocol.Define.Coupon.RetCode.ExistingCoupon, 0, 0, 0, packs);
				}
			}
			user.Coupons.Add(code);
			user.Gold += coupon[1];
			user.Rune += coupon[2];
			user.PremiumTicket += coupon[3];
			if (coupon[4] >= 0)
			{
				GameUser.Add(user.CardPacks, coupon[4], 1);
				packs.Add(new CardPackBrief { nShopId = coupon[4], nCount = 1 });
			}
			return mSender.SendPktEventUseCoupon(coupon[0], Protocol.Define.Coupon.RetCode.Succeed, coupon[1], coupon[2], coupon[3], packs);
		}

		bool OnPktRequestEventReview(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			return user == null || mSender.SendPktRequestEventReview(user.Reviewed);
		}

		// The review reward, once.
		bool OnPktEventReview(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			if (user.Reviewed)
			{
				return Error(ErrorCode.Invalid_State);
			}
			user.Reviewed = true;
			user.Rune += 10;
			return mSender.SendPktEventReview(0, 10, 0);
		}

		// Every waiting message is granted and told: a card message with the card it made.
		bool OnPktCheckMessages(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			if (user == null)
			{
				return true;
			}
			foreach (MessageBrief message in user.Messages)
			{
				switch (message.nType)
				{
					case Protocol.Define.Message.Type.Card:
						mSender.SendPktNoticeProcessCardMessage(message, mWorld.NewCard(user, message.szCode).B);
						continue;
					case Protocol.Define.Message.Type.CardDeck:
						mWorld.NewDeck(user, message.nItemId);
						break;
					case Protocol.Define.Message.Type.CardPack:
						GameUser.Add(user.CardPacks, message.nItemId, message.nAmount);
						break;
					case Protocol.Define.Message.Type.Joker:
						GameUser.Add(user.Jokers, message.nItemId, message.nAmount);
						break;
					default:
						Grant(user, message.nType, message.nAmount);
						break;
				}
				mSender.SendPktNoticeProcessMessage(message);
			}
			user.Messages.Clear();
			return true;
		}

		// Gold, rune, tickets or days of a x2 boost (Protocol.Define.Message.Type numbering).
		void Grant(GameUser user, int type, int amount)
		{
			switch (type)
			{
				case Protocol.Define.Message.Type.Gold: user.Gold += amount; break;
				case Protocol.Define.Message.Type.Rune: user.Rune += amount; break;
				case Protocol.Define.Message.Type.PremiumTicket: user.PremiumTicket += amount; break;
				case Protocol.Define.Message.Type.NormalTicket: user.NormalTicket += amount; break;
				case Protocol.Define.Message.Type.Exp2x: user.Exp2xTick = Extend(user.Exp2xTick, amount); break;
				case Protocol.Define.Message.Type.Gold2x: user.Gold2xTick = Extend(user.Gold2xTick, amount); break;
				case Protocol.Define.Message.Type.BattleSpeed2x: user.Speed2xTick = Extend(user.Speed2xTick, amount); break;
			}
		}

		static long Extend(long tick, int days)
		{
			return Math.Max(tick, World.Now) + days * 86400L;
		}

		// Once a day: the next of the 28 attendance rewards (DataOneDayEvent row 0), granted and told with the day count.
		bool OnPktCheckDailyBonus(int nAccessToken)
		{
			GameUser user = User(nAccessToken);
			DataOneDayEvent sheet = DataOneDayEvent.GetByID(0);
			if (user == null || sheet == null || user.AttendanceDay == DateTime.UtcNow.Date)
			{
				return true;
			}
			user.AttendanceDay = DateTime.UtcNow.Date;
			int day = user.AttendanceCount % sheet.GetRewardIDCount();
			user.AttendanceCount = day + 1;
			int id = sheet.GetRewardID(day);
			int value = sheet.GetRewardValue(day);
			if (id == Bonus.Gold) Grant(user, Protocol.Define.Message.Type.Gold, value);
			else if (id == Bonus.Rune) Grant(user, Protocol.Define.Message.Type.Rune, value);
			else if (id >= Bonus.JokerCommon && id <= Bonus.JokerLegend) GameUser.Add(user.Jokers, Protocol.Define.JokerCard.Type.GradeCommon + id - Bonus.JokerCommon, value);
			else if (id == Bonus.Exp2x) Grant(user, Protocol.Define.Message.Type.Exp2x, value);
			else if (id == Bonus.Gold2x) Grant(user, Protocol.Define.Message.Type.Gold2x, value);
			else if (id == Bonus.Speed2x) Grant(user, Protocol.Define.Message.Type.BattleSpeed2x, value);
			else if (id == Bonus.NormalTicket) Grant(user, Protocol.Define.Message.Type.NormalTicket, value);
			else if (id == Bonus.PremiumTicket) Grant(user, Protocol.Define.Message.Type.PremiumTicket, value);
			return mSender.SendPktAttendanceReward(0, user.AttendanceCount);
		}

		// Billing stays unpaid: no order is ever purchased, consumed or completed, and nothing is granted.
		bool OnPktPurchaseInAppProduct(int nAccessToken, string szOrderId)
		{
			return User(nAccessToken) == null || mSender.SendPktPurchaseInAppProduct(szOrderId, Protocol.Define.InAppProduct.Status.None);
		}

		bool OnPktConsumeInAppProduct(int nAccessToken, string szOrderId, string szProductId, string szPurchaseToken)
		{
			return User(nAccessToken) == null || mSender.SendPktConsumeInAppProduct(szOrderId, Protocol.Define.InAppProduct.Status.None);
		}

		bool OnPktPaymentTransactionComplete(int nAccessToken, string szTransactionId, string szReceiptData)
		{
			return User(nAccessToken) == null || mSender.SendPktPaymentTransactionComplete(szTransactionId, Protocol.Define.InAppProduct.Status.None);
		}

		bool OnPktCheckPurchaseCondition(int nAccessToken, int nPayload)
		{
			return User(nAccessToken) == null || mSender.SendPktCheckPurchaseCondition(nPayload, ErrorCode.NotError);
		}
	}
}
