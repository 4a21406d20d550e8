// Stand-in for the Partytrack ad-tracking SDK: start and payments are written to the log, nothing is sent.
using UnityEngine;

public class Partytrack
{
	public static void start(int appId, string appKey)
	{
		Debug.Log("Partytrack.start " + appId);
	}

	public static void sendPayment(string itemName, int itemNum, string currency, double price)
	{
		Debug.Log("Partytrack.sendPayment " + itemName + " x" + itemNum + " " + price + " " + currency);
	}
}
