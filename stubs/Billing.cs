// Stand-in for the store billing service (in-app purchases) under the game's StoreHelper.
// It never takes payment: every purchase is answered unpaid (purchaseFailedEvent with an error
// message) and the product query reports nothing owned. Only a test may set AnswerPaid, which
// makes purchases succeed and the query report the products bought so far as owned.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
	public static bool AnswerPaid;

	public static event Action<string> purchaseSucceededEvent;                    // product id
	public static event Action<string, string, bool> purchaseFailedEvent;        // product id, error, already owned
	public static event Action<string[], string[]> queryInventorySucceededEvent; // queried ids, owned ids

	static readonly List<string> paidProducts = new List<string>();

	public static void queryInventory(string[] skus)
	{
		List<string> owned = new List<string>();
		if (AnswerPaid) foreach (string sku in skus) if (paidProducts.Contains(sku)) owned.Add(sku);
		EngineHost.Print("Billing queryInventory " + string.Join(", ", skus) + " -> owned: " + (owned.Count == 0 ? "none" : string.Join(", ", owned)));
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(skus, owned.ToArray());
	}

	public static void purchaseProduct(string sku)
	{
		if (AnswerPaid) {
			bool alreadyOwned = paidProducts.Contains(sku);
			if (!alreadyOwned) paidProducts.Add(sku);
			EngineHost.Print("Billing purchaseProduct " + sku + (alreadyOwned ? " -> already owned" : " -> paid"));
			if (alreadyOwned) { if (purchaseFailedEvent != null) purchaseFailedEvent(sku, "Item already owned", true); }
			else if (purchaseSucceededEvent != null) purchaseSucceededEvent(sku);
			return;
		}
		EngineHost.Print("Billing purchaseProduct " + sku + " -> not paid");
		if (purchaseFailedEvent != null) purchaseFailedEvent(sku, "Payment was not completed.", false);
	}
}
