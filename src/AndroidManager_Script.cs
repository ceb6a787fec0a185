using UnityEngine;
using System;

/// <summary>
/// Sits on the boot scene's "AndroidManager" object and lives through every scene. jo is the game's
/// Android activity, ajo Amazon's purchasing object. The Android side answers by messages sent to
/// this object, raised here as the events IAP_Script listens to. A message with several fields
/// separates them with '|', and its items with '\n'.
/// </summary>
public class AndroidManager_Script : MonoBehaviour
{
	public static AndroidJavaObject jo;
	public static AndroidJavaObject ajo;

	// An Amazon purchase answer does not name its sku, so the request keeps it here
	public static string lastPurchaseRequestItemSku;

	public static event Action<ItemData> mainOnGetAvailableItemsEvent;
	public static event Action<string> mainOnGetAvailableItemsFailedEvent;
	public static event Action<PurchasedItemData> mainOnPurchaseSuccessEvent;
	public static event Action<string> mainOnPurchaseFailEvent;
	public static event Action<PurchasedItemData> mainOnGetPurchasedItemsSuccessEvent;
	public static event Action<string> mainOnGetPurchasedItemsFailedEvent;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		ajo = new AndroidJavaObject("AmazonPurchasing");
	}

	/// <summary>
	/// "sku|currencyUnit|itemPrice" per item
	/// </summary>
	public void onGetAvailableItems(string items)
	{
		foreach (string item in items.Split('\n'))
		{
			string[] fields = item.Split('|');
			if (mainOnGetAvailableItemsEvent != null)
				mainOnGetAvailableItemsEvent(new ItemData(fields[0], fields[1], fields[2]));
		}
	}

	public void onGetAvailableItemsFailed(string error)
	{
		if (mainOnGetAvailableItemsFailedEvent != null)
			mainOnGetAvailableItemsFailedEvent(error);
	}

	/// <summary>
	/// "sku|purchaseToken"
	/// </summary>
	public void onPurchaseSuccess(string purchase)
	{
		string[] fields = purchase.Split('|');
		if (mainOnPurchaseSuccessEvent != null)
			mainOnPurchaseSuccessEvent(new PurchasedItemData(fields[0], fields[1]));
	}

	/// <summary>
	/// Amazon's answer carries no sku and no token to consume
	/// </summary>
	public void onAmazonPurchaseSuccess(string empty)
	{
		if (mainOnPurchaseSuccessEvent != null)
			mainOnPurchaseSuccessEvent(new PurchasedItemData(lastPurchaseRequestItemSku, string.Empty));
	}

	public void onPurchaseFail(string error)
	{
		if (mainOnPurchaseFailEvent != null)
			mainOnPurchaseFailEvent(error);
	}

	/// <summary>
	/// "sku|purchaseToken" per item; empty when nothing was bought, raised as one empty sku
	/// </summary>
	public void onGetPurchasedItemsSuccess(string items)
	{
		foreach (string item in items.Split('\n'))
		{
			string[] fields = (item == string.Empty) ? new string[] { string.Empty, string.Empty } : item.Split('|');
			if (mainOnGetPurchasedItemsSuccessEvent != null)
				mainOnGetPurchasedItemsSuccessEvent(new PurchasedItemData(fields[0], fields[1]));
		}
	}

	public void onGetPurchasedItemsFailed(string error)
	{
		if (mainOnGetPurchasedItemsFailedEvent != null)
			mainOnGetPurchasedItemsFailedEvent(error);
	}

	/// <summary>
	/// "offer|title|description"; the offer's '^'-separated tokens are applied by MenuSelect_Script
	/// </summary>
	public void onBatchOfferRedeemed(string offer)
	{
		string[] fields = offer.Split('|');
		MenuSelect_Script.batchOfferRedeemed = fields[0];
		MenuSelect_Script.batchTitle = fields[1];
		MenuSelect_Script.batchDesc = fields[2];
	}
}
