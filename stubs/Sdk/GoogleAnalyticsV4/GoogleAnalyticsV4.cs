// Stand-in for the Google Analytics V4 plugin for Unity (GoogleAnalyticsV4 and its hit builders): each hit is written to the log, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4
{
	private static GoogleAnalyticsV4 sInstance;
	private string mUserId = "";

	public static GoogleAnalyticsV4 getInstance()
	{
		// Makes a plain object on the first call and returns that one from then on, so this stub
		// never gives null; in the plugin GoogleAnalyticsV4 is a MonoBehaviour, and getInstance
		// returns the instance set up by the one in the scene, or null when there is none.
		return sInstance ?? (sInstance = new GoogleAnalyticsV4());
	}

	public void SetUserIDOverride(string userId)
	{
		mUserId = userId;
	}

	public void LogEvent(EventHitBuilder builder) { Send("event", builder); }
	public void LogScreen(AppViewHitBuilder builder) { Send("screen", builder); }
	public void LogTransaction(TransactionHitBuilder builder) { Send("transaction", builder); }
	public void LogItem(ItemHitBuilder builder) { Send("item", builder); }

	private void Send(string hitType, object builder)
	{
		Debug.Log("GoogleAnalyticsV4 " + hitType + " uid=" + mUserId + " " + builder);
	}
}

public abstract class HitBuilder<T> where T : HitBuilder<T>
{
	private readonly List<string> mFields = new List<string>();

	protected T Set(string field, object value)
	{
		mFields.Add(field + "=" + value);
		return (T)this;
	}

	public override string ToString()
	{
		return string.Join(" ", mFields);
	}
}

public class EventHitBuilder : HitBuilder<EventHitBuilder>
{
	public EventHitBuilder SetEventCategory(string category) { return Set("category", category); }
	public EventHitBuilder SetEventAction(string action) { return Set("action", action); }
	public EventHitBuilder SetEventLabel(string label) { return Set("label", label); }
	public EventHitBuilder SetEventValue(long value) { return Set("value", value); }
}

public class AppViewHitBuilder : HitBuilder<AppViewHitBuilder>
{
	public AppViewHitBuilder SetScreenName(string screenName) { return Set("screen", screenName); }
}

public class TransactionHitBuilder : HitBuilder<TransactionHitBuilder>
{
	public TransactionHitBuilder SetTransactionID(string transactionID) { return Set("transaction", transactionID); }
	public TransactionHitBuilder SetAffiliation(string affiliation) { return Set("affiliation", affiliation); }
	public TransactionHitBuilder SetRevenue(double revenue) { return Set("revenue", revenue); }
	public TransactionHitBuilder SetShipping(double shipping) { return Set("shipping", shipping); }
	public TransactionHitBuilder SetTax(double tax) { return Set("tax", tax); }
	public TransactionHitBuilder SetCurrencyCode(string currencyCode) { return Set("currency", currencyCode); }
}

public class ItemHitBuilder : HitBuilder<ItemHitBuilder>
{
	public ItemHitBuilder SetTransactionID(string transactionID) { return Set("transaction", transactionID); }
	public ItemHitBuilder SetName(string name) { return Set("name", name); }
	public ItemHitBuilder SetSKU(string sku) { return Set("sku", sku); }
	public ItemHitBuilder SetCategory(string category) { return Set("category", category); }
	public ItemHitBuilder SetPrice(double price) { return Set("price", price); }
	public ItemHitBuilder SetQuantity(long quantity) { return Set("quantity", quantity); }
	public ItemHitBuilder SetCurrencyCode(string currencyCode) { return Set("currency", currencyCode); }
}
