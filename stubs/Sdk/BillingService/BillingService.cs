// Stand-in for the in-app billing service (BillingService): it answers UNPAID. Purchase reports failure and no
// order, so nothing is granted. The one way to a paid answer is BillingService.Instance.mAnswerPaid, an internal
// field that only the test assembly (RPGM.Tests, InternalsVisibleTo) can set; no start, setting, file or
// environment variable reaches it. A paid order stays pending (ConsumeInventory reports it again) until the game
// server's callback for its order/transaction id arrives.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingService
{
	private static BillingService sInstance;
	internal bool mAnswerPaid;
	private int mOrderCount;
	private readonly List<KeyValuePair<string, int>> mPending = new List<KeyValuePair<string, int>>();

	public static BillingService Instance
	{
		get { return sInstance ?? (sInstance = new BillingService()); }
	}

	public void Purchase(int shopId, Action<bool, int, string> callback)
	{
		if (!mAnswerPaid)
		{
			Debug.Log("BillingService.Purchase " + shopId + ": not paid");
			callback(false, shopId, string.Empty);
			return;
		}
		string orderId = "order-" + (++mOrderCount);
		mPending.Add(new KeyValuePair<string, int>(orderId, shopId));
		callback(true, shopId, orderId);
	}

	// Paid orders the game server has not confirmed yet.
	public void ConsumeInventory(Action<bool, int, string> callback)
	{
		foreach (KeyValuePair<string, int> order in mPending.ToArray())
			callback(true, order.Value, order.Key);
	}

	public void HandleServerGameServerCallback_Purchase(string orderId)
	{
		mPending.RemoveAll(order => order.Key == orderId);
	}

	public void HandleServerGameServerCallback_Transaction(string transactionId)
	{
		mPending.RemoveAll(order => order.Key == transactionId);
	}
}
