/*
 * Forwards game lifecycle, screen, tutorial, progress and purchase events to Facebook app events,
 * Google Analytics v4 and the two static helpers nested at the bottom. Every entry point is
 * static, so nothing is instantiated. AppLaunched must run before LogInappPurchase for a purchase
 * to reach Partytrack, because PartytrackHelper.LogPurchase returns early until Start has enabled
 * it on Android or iOS. NetworkAwake initializes the Facebook SDK on first use and then marks the
 * app active.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook;

public class AnalyticsEventHelper
{
	/// <summary>
	/// Adds game-specific event names next to the SDK's own, so inherited and custom names can both
	/// be reached through this class.
	/// </summary>
	public class RpgmEventName : FBAppEventName
	{
		public const string CreateGame = "rpgm_create_game";
	}

	public static void DeviceRegistered(int count)
	{
		// Only a positive count triggers ADINIT; zero or negative counts do nothing.
		if( 0 < count)
		{
			EEATHelper.ADINIT();
		}
	}

	public static void AppLaunched()
	{
		PartytrackHelper.Start();
		EEATHelper.CPI("rpgm", "", "");
	}

	public static void NetworkAwake()
	{
		// ActivateApp needs an initialized SDK, so otherwise it is deferred into the Init
		// completion callback; DAU below runs either way, without waiting for that callback.
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
		else
		{
			FB.Init(() => {
				FB.ActivateApp();
			});
		}

		EEATHelper.DAU();
	}

	protected static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
	{
		FB.AppEvents.LogEvent(logEvent, valueToSum, parameters);
	}

	protected static void LogPurchase(float logPurchase, string currency = "USD", Dictionary<string, object> parameters = null)
	{
		FB.AppEvents.LogPurchase( logPurchase , currency , parameters );
	}

	public static void SetUserID(int userid)
	{
		// The numeric id is sent as its decimal string, e.g. 42 becomes "42".
		GoogleAnalyticsV4.getInstance().SetUserIDOverride(userid.ToString());
	}

	public static void LogHeartBeat(string action, long value = 0)
	{
		GoogleAnalyticsV4.getInstance().LogEvent(
			new EventHitBuilder()
			.SetEventCategory("HeartBeat")
			.SetEventAction(action)
			.SetEventValue(value)
		);
	}

	public static void LogScreen(ESCENE_STATUS screen)
	{
		// Scenes without a mapping below hit the default branch and return, so no screen hit is
		// sent for them.
		string screenName = null;
		switch ( screen )
		{
			case ESCENE_STATUS.ESS_LOADING:
				screenName = "Loading";
				break;
			case ESCENE_STATUS.ESS_MAINMENU:
				screenName = "MainMenu";
				break;
			case ESCENE_STATUS.ESS_SHOP:
				screenName = "Shop";
				break;
			case ESCENE_STATUS.ESS_BATTLE:
				screenName = "Battle";
				break;
			case ESCENE_STATUS.ESS_REWARD:
				screenName = "Reward";
				break;
			case ESCENE_STATUS.ESS_RESULT:
				screenName = "Result";
				break;
			case ESCENE_STATUS.ESS_DECKEDIT:
				screenName = "DeckEdit";
				break;
			case ESCENE_STATUS.ESS_DECKSELECT:
				screenName = "DeckSelect";
				break;
			case ESCENE_STATUS.ESS_DUNGEON:
				screenName = "Dungeon";
				break;
			case ESCENE_STATUS.ESS_RANKING:
				screenName = "Ranking";
				break;
			case ESCENE_STATUS.ESS_FRIEND:
				screenName = "Friend";
				break;
			case ESCENE_STATUS.ESS_LIMITEDPVE:
				screenName = "LimitedPVE";
				break;
			default:
				return;
		}
		GoogleAnalyticsV4.getInstance().LogScreen(new AppViewHitBuilder().SetScreenName(screenName));
	}

	public static void LogTutorialStep(string step, bool skip = false)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("step", step);
		parameters.Add("skip", skip);
		// The same step goes to both services: Facebook gets a completed-tutorial event with step
		// and skip parameters, and Google Analytics gets a Tutorial event labelled "skip" or left
		// empty.
		FB.AppEvents.LogEvent(FBAppEventName.CompletedTutorial, null, parameters);

		GoogleAnalyticsV4.getInstance().LogEvent(
			new EventHitBuilder()
			.SetEventCategory("Tutorial")
			.SetEventAction(step)
			.SetEventLabel(skip == true ? "skip" : "")
		);
	}

	public static void LogAchievedLevel(int index, int difficulty, int floor)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("index", index);
		parameters.Add("difficulty", difficulty);
		parameters.Add("floor", floor);
		FB.AppEvents.LogEvent(FBAppEventName.AchievedLevel, null, parameters);
		// The label joins the three numbers with underscores, e.g. index 3, difficulty 1, floor 12
		// gives "3_1_12".
		GoogleAnalyticsV4.getInstance().LogEvent(
			new EventHitBuilder()
			.SetEventCategory("Game")
			.SetEventAction("AchievedLevel")
			.SetEventLabel(string.Format("{0}_{1}_{2}", index, difficulty, floor))
        );
	}

	public static void LogCreateGame()
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// The event is sent with an empty parameter dictionary rather than null.
		FB.AppEvents.LogEvent(RpgmEventName.CreateGame, null, parameters);

		GoogleAnalyticsV4.getInstance().LogEvent(
			new EventHitBuilder()
			.SetEventCategory("Game")
			.SetEventAction("CreateGame")
		);
	}

	public static void LogInappPurchase(string trasactionid, DataShopItem shopItem)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("id", shopItem.GetInAppID());
		parameters.Add("price", shopItem.GetCash());
		parameters.Add("discount", shopItem.GetDiscount());

		// The discount is a percent applied with integer division before dividing by 100 for
		// revenue: cash 499 with discount 20 gives 499*80/100 = 399, revenue 3.99. The "price"
		// parameter above keeps the undiscounted cash.
		int resultPrice = shopItem.GetCash() * (100 - shopItem.GetDiscount()) / 100;
		float revenue = (resultPrice) / 100.0f;

		FB.AppEvents.LogPurchase(revenue, "USD", parameters);
		// Google Analytics gets one transaction hit and one item hit sharing the same transaction
		// id, with quantity 1 and zero shipping and tax.
		GoogleAnalyticsV4.getInstance().LogTransaction(
			new TransactionHitBuilder().SetTransactionID(trasactionid)
			.SetAffiliation("AutoRaid")
			.SetRevenue(revenue)
			.SetShipping(0)
			.SetTax(0)
			.SetCurrencyCode("USD")
		);
		GoogleAnalyticsV4.getInstance().LogItem(
			new ItemHitBuilder().SetTransactionID(trasactionid)
			.SetName(shopItem.GetInAppID())
			.SetSKU(shopItem.GetInAppID())
			.SetCategory(string.Format("{0}{1}", shopItem.GetItemType(), shopItem.GetTimelimit()))
			.SetPrice(revenue)
			.SetQuantity(1)
			.SetCurrencyCode("USD")
		);

		PartytrackHelper.LogPurchase(shopItem.GetInAppID(), "USD", revenue);
		// EEATHelper gets the discounted integer price as a string, e.g. "399", not the divided
		// revenue.
		EEATHelper.CPA("1", "", "" + resultPrice);
	}

	public class EEATHelper
	{
		public const string CSID = "YOUR_EEAT_CSID";
		public const string HASH = "YOUR_EEAT_HASH";

		public static void ADINIT()
		{
			if (Application.isEditor)
				return;
		}

		public static void CPI(string schemes, string schemes_param, string uid)
		{
			if (Application.isEditor)
				return;
		}

		public static void CPA(string cp, string uid, string sales)
		{
			if (Application.isEditor)
				return;
		}

		public static void DAU()
		{
			if (Application.isEditor)
				return;
		}
	}

	public class PartytrackHelper
	{
		/// <summary>
		/// Set by Start: true only on Android or iOS; every other platform, and any call made
		/// before Start, leaves purchase reporting off.
		/// </summary>
		private static bool IsInit = false;
		public static void Start()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				Partytrack.start(0, "YOUR_PARTYTRACK_ANDROID_APP_KEY");
				IsInit = true;
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Partytrack.start(0, "YOUR_PARTYTRACK_IOS_APP_KEY");
				IsInit = true;
			}
			else
				IsInit = false;
		}

		/// <summary>
		/// Reports quantity 1 for each call, and returns silently when Start has not enabled
		/// tracking.
		/// </summary>
		public static void LogPurchase(string item_name, string currency, double price)
		{
			if (false == IsInit)
			{
				return;
			}
			Partytrack.sendPayment(item_name, 1, currency, price);
		}
	}

}
