// Stand-in for the in-app billing service (BillingService): it answers UNPAID. Purchase reports failure and no
// order, so nothing is granted; there is never a paid order for ConsumeInventory to report or the server to confirm.
using System;
using UnityEngine;

public class BillingService
{
	private static BillingService sInstance;

	public static BillingService Instance
	{
		get { return sInstance ?? (sInstance = new BillingService()); }
	}

	public void Purchase(int shopId, Action<bool, int, string> callback)
	{
		Debug.Log("BillingService.Purchase " + shopId + ": not paid");
		callback(false, shopId, string.Empty);
	}

	public void ConsumeInventory(Action<bool, int, string> callback)
	{
	}

	public void HandleServerGameServerCallback_Purchase(string orderId)
	{
	}

	public void HandleServerGameServerCallback_Transaction(string transactionId)
	{
	}
}
