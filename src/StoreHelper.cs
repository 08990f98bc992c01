/*
 * Turns billing-service callbacks into queued MessageInfo records, so the game can read store
 * results at its own pace. RegisterEventHandlers hooks the three private handlers to the Billing
 * events. QueryProducts and PurchaseProduct only start requests. Their answers arrive later
 * through those handlers, which enqueue them. Callers poll GetStoreMessageInfo to get the messages
 * back in arrival order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's wrapper over the store billing service: the service's answers are queued as
/// messages, and the main menu takes one a frame with GetStoreMessageInfo.
/// </summary>
public static class StoreHelper
{
	public enum Message { PurchaseSucceeded, PurchaseFailed, QuerySucceeded }

	public class ProductInfo
	{
		public string ProductId;
		public bool PreviouslyPurchased;
	}

	public class MessageInfo
	{
		public Message Type;
		public string ProductId;
		public bool AlreadyOwned;
		public string ErrorMessage;
		public IEnumerable<ProductInfo> ProductInfoQueryResults;
	}

	private static Queue<MessageInfo> messages = new Queue<MessageInfo>();
	// Purchases are restored once a run, from the first product query's answer.
	private static bool hasRestoredPurchases;

	/// <summary>
	/// Calling this twice subscribes each handler twice, so every answer would then be queued
	/// twice.
	/// </summary>
	public static void RegisterEventHandlers()
	{
		Billing.purchaseSucceededEvent += purchaseSucceeded;
		Billing.purchaseFailedEvent += purchaseFailed;
		Billing.queryInventorySucceededEvent += queryInventorySucceeded;
	}

	public static void DeregisterEventHandlers()
	{
		Billing.purchaseSucceededEvent -= purchaseSucceeded;
		Billing.purchaseFailedEvent -= purchaseFailed;
		Billing.queryInventorySucceededEvent -= queryInventorySucceeded;
	}

	/// <summary>The oldest waiting message, or null when none is waiting.</summary>
	public static MessageInfo GetStoreMessageInfo()
	{
		// Queue.Dequeue throws on an empty queue, so this count check turns "nothing waiting" into
		// null.
		if (messages.Count == 0) return null;
		return messages.Dequeue();
	}

	public static void QueryProducts(string[] productIds)
	{
		// Returns at once with nothing; the result shows up later as a QuerySucceeded message.
		Billing.queryInventory(productIds);
	}

	public static void PurchaseProduct(string productId)
	{
		Billing.purchaseProduct(productId);
	}

	public static bool HasRestoredPurchases()
	{
		return hasRestoredPurchases;
	}

	/// <summary>
	/// Only this call sets the flag, and nothing in this class ever clears it.
	/// </summary>
	public static void SetHasRestoredPurchases()
	{
		hasRestoredPurchases = true;
	}

	private static void purchaseSucceeded(string productId)
	{
		MessageInfo info = new MessageInfo();
		info.Type = Message.PurchaseSucceeded;
		info.ProductId = productId;
		messages.Enqueue(info);
	}

	private static void purchaseFailed(string productId, string error, bool alreadyOwned)
	{
		MessageInfo info = new MessageInfo();
		info.Type = Message.PurchaseFailed;
		info.ProductId = productId;
		info.ErrorMessage = error;
		info.AlreadyOwned = alreadyOwned;
		messages.Enqueue(info);
	}

	private static void queryInventorySucceeded(string[] queriedIds, string[] ownedIds)
	{
		List<ProductInfo> results = new List<ProductInfo>();
		foreach (string id in queriedIds) {
			ProductInfo product = new ProductInfo();
			product.ProductId = id;
			// Linear search in ownedIds: with queried {a, b} and owned {b}, a gets false and b
			// gets true.
			product.PreviouslyPurchased = System.Array.IndexOf(ownedIds, id) >= 0;
			results.Add(product);
		}
		MessageInfo info = new MessageInfo();
		info.Type = Message.QuerySucceeded;
		info.ProductInfoQueryResults = results;
		messages.Enqueue(info);
	}
}
