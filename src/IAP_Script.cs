using UnityEngine;
using System.Collections;
/// <summary>
/// Store kit product class, holds the productIdentifier and formatted price for a product
/// </summary>
public class StoreKitProductClass
{
	public string productIdentifier;
	public string formattedPrice;

	// Constructor
	public StoreKitProductClass()
	{
		productIdentifier = string.Empty;
		formattedPrice = string.Empty;
	}
	
	// Constructor 2
	public StoreKitProductClass(string pID, string fp)
	{
		productIdentifier = pID;
		formattedPrice = fp;
	}
}

/// <summary>
/// Store kit transaction class, holds the productIdentifier of a purchased product
/// </summary>
public class StoreKitTransactionClass
{
	public string productIdentifier;

	// Constructor
	public StoreKitTransactionClass()
	{
		productIdentifier = string.Empty;
	}
	
	// Constructor 2
	public StoreKitTransactionClass(string pID)
	{
		productIdentifier = pID;
	}
}

/// <summary>
/// IAP_Script which handles the in-app purchases
/// </summary>
public class IAP_Script : MonoBehaviour
{
	private bool enableFreePurchase = false;
	public static IAP_Script instance;
	private string[] productIDList;
	private int index;

	void OnEnable()
	{
		AndroidManager_Script.mainOnGetAvailableItemsEvent += ProductIDsSuccessAndroid;
		AndroidManager_Script.mainOnPurchaseSuccessEvent += PurchaseSuccessAndroid;
		AndroidManager_Script.mainOnPurchaseFailEvent += PurchaseFailed;
		AndroidManager_Script.mainOnGetAvailableItemsFailedEvent += ProductIDsFailed;
		// Restored items arrive through the same handler as new purchases, so each one is reported
		// to the shop as a purchase.
		AndroidManager_Script.mainOnGetPurchasedItemsSuccessEvent += PurchaseSuccessAndroid; // for restore purchase 
		AndroidManager_Script.mainOnGetPurchasedItemsFailedEvent += RestorePurchaseFailed; // for restore purchase 
	}

	/// <summary>
	/// Each subscription in OnEnable has its removal here, so a disabled instance gets no store
	/// callbacks.
	/// </summary>
	void OnDisable()
	{
		AndroidManager_Script.mainOnGetAvailableItemsEvent -= ProductIDsSuccessAndroid;
		AndroidManager_Script.mainOnPurchaseSuccessEvent -= PurchaseSuccessAndroid;
		AndroidManager_Script.mainOnPurchaseFailEvent -= PurchaseFailed;
		AndroidManager_Script.mainOnGetAvailableItemsFailedEvent -= ProductIDsFailed;
		AndroidManager_Script.mainOnGetPurchasedItemsSuccessEvent -= PurchaseSuccessAndroid; // for restore purchase 
		AndroidManager_Script.mainOnGetPurchasedItemsFailedEvent -= RestorePurchaseFailed; // for restore purchase 
	}

	void Start ()
	{
		DontDestroyOnLoad (gameObject);
		// This is assigned in Start, not Awake, so it stays null until this Start runs.
		instance = this;
		// Free mode is on only in the editor. There, products, purchases and restores all succeed
		// after one second without any store call.
		if (Application.isEditor)
			enableFreePurchase = true;

		// Positions in this list are the indices the shop receives in PurchaseSuccess and
		// SetProductData. The list must stay aligned with the six productPrices slots.
		productIDList = new string[6];
		productIDList[0] = "room2unlock";
		productIDList[1] = "room3unlock";
		productIDList[2] = "hardroom1unlock";
		productIDList[3] = "allunlock";
		productIDList[4] = "bedroomunlock";
		productIDList[5] = "buy3hints";

		BindService ();
		Init ();
	}


	/// <summary>
	/// Yields a value with product ids list to send to Shop_Script as store products available
	/// </summary>
	public IEnumerator GetProductsIDs() 
	{ 
		if (enableFreePurchase)
		{
			yield return new WaitForSeconds (1); 
			ProductIDsSuccess(null);
		} 
		else
		{
			GetAvailableItemsForPurchase(); 
		}
	}
	
	/// <summary>
	/// Reads the results of our request for AVAILABLE PURCHASE ITEMS ON ANDROID
	/// then extracts only the essential productlist needed for the shop screen
	/// </summary>
	void ProductIDsSuccessAndroid(ItemData itemData)
	{
		print ("ProductIDsSuccessAndroid START");
		// Only one item per callback
		StoreKitProductClass[] productList = new StoreKitProductClass[1];
		productList[0] = new StoreKitProductClass(itemData.sku, "" + itemData.currencyUnit + itemData.itemPrice);

		print ("ProductIDsSuccessANDROID END");
		ProductIDsSuccess(productList);
	}

	// Kept across callbacks, as the Android side sends one item per callback
	string[] productPrices = new string[6];

	/// <summary>
	/// Successfully got product ids for android 
	/// </summary>
	void ProductIDsSuccess(StoreKitProductClass[] productList)
	{
		print ("ProductIDsSuccess START");

		// This local shadows the field index, which only the free purchase path uses.
		int index = 0;

		if (enableFreePurchase)
		{
			productPrices[0] = "$0.99";
			productPrices[1] = "$0.99";
			productPrices[2] = "$0.99";
			productPrices[3] = "$3.99";
			productPrices[4] = "$0.99";
			productPrices[5] = "$0.99";
		}
		else
		{
			// productList is null only in free mode, and that branch never reaches this loop.
			foreach (StoreKitProductClass sk in productList)
			{
				// An SKU missing from productIDList gives -1 and is skipped, so its slot keeps its
				// previous value.
				index = GetProductIndex(sk.productIdentifier);
				if (index != -1)
				{
					productPrices[index] = sk.formattedPrice;
				}
			}
		}

		print ("ProductIDsSuccess END");

		// Results that arrive while no shop screen exists are dropped, apart from prices kept in
		// productPrices.
		if (GameObject.Find ("ShopScreen(Clone)")) // SHOP SCREEN
		{
			// The whole array is sent after every Android callback, one item at a time, so the
			// shop sees partly filled prices, null in unfilled slots, until all items arrive.
			GameObject.Find ("ShopScreen(Clone)").GetComponent<Shop_Script> ().SetProductData (productPrices);
		}
	}
	
	/// <summary>
	/// Failed to get product ids
	/// </summary>
	void ProductIDsFailed(string error)
	{
		if (enableFreePurchase)
		{

		}
		else
		{
			Debug.Log("Product IDs Failed. Error is = " + error);
		}

		if (GameObject.Find ("ShopScreen(Clone)")) // SHOP SCREEN
			GameObject.Find ("ShopScreen(Clone)").GetComponent<Shop_Script> ().ProductDataFailed ();
	}
	
	/// <summary>
	/// Purchase Product, Use IEnumerator and PurchaseItem
	/// </summary>
	public IEnumerator PurchaseProduct(int tempIndex) 
	{
		if (enableFreePurchase)
		{
			yield return new WaitForSeconds (1);
			// This must be set before PurchaseSuccess(null), because the free path reads this
			// field instead of the transaction.
			index = tempIndex;
			PurchaseSuccess(null);
		}
		else
		{
			PurchaseItem(productIDList[tempIndex]); 
		}
	}

	void PurchaseSuccessAndroid(PurchasedItemData purchasedSuccess)
	{
		// An empty sku means a restore found nothing to restore.
		if (purchasedSuccess.sku == string.Empty) // Enter this case only if we restore but have nothing to restore
		{
			if (GameObject.Find ("ShopScreen(Clone)")) // SHOP SCREEN
				GameObject.Find ("ShopScreen(Clone)").GetComponent<Shop_Script> ().RestorePurchaseSuccessEmpty ();
		}
		else
		{
			StoreKitTransactionClass purchasedItem = new StoreKitTransactionClass (purchasedSuccess.sku);
			PurchaseSuccess(purchasedItem);

			// Consume after buying 3 hints since they are consumable
			if (purchasedItem.productIdentifier == "buy3hints")
			{
				if (purchasedSuccess.purchaseToken != string.Empty)
				{
					Debug.Log("Consuming purchase " + purchasedItem.productIdentifier);
					AndroidManager_Script.jo.Call("consumePurchase", purchasedSuccess.purchaseToken);
				}
			}

		}

	}

	/// <summary>
	/// Purchase successful for our newly purchased product
	/// </summary>
	void PurchaseSuccess(StoreKitTransactionClass transaction)
	{
		if (enableFreePurchase)
		{
			if (GameObject.Find ("ShopScreen(Clone)")) // SHOP SCREEN
				GameObject.Find ("ShopScreen(Clone)").GetComponent<Shop_Script> ().PurchaseSuccess (index);
		}
		else
		{
			if (GameObject.Find ("ShopScreen(Clone)")) // SHOP SCREEN
				GameObject.Find ("ShopScreen(Clone)").GetComponent<Shop_Script> ().PurchaseSuccess (GetProductIndex(transaction.productIdentifier));
		}
	}

	/// <summary>
	/// Purchase failed for our newly purchased product
	/// </summary>
	void PurchaseFailed(string error)
	{
		if (enableFreePurchase)
		{
			
		}
		else
		{
			Debug.Log("Purchase Failed. Error is = " + error);
		}

		if (GameObject.Find ("ShopScreen(Clone)")) // SHOP SCREEN
			GameObject.Find ("ShopScreen(Clone)").GetComponent<Shop_Script>().PurchaseFailed ();
	}

	/// <summary>
	/// Restore purchases
	/// </summary>
	public IEnumerator RestorePurchases() 
	{
		if (enableFreePurchase)
		{
			yield return new WaitForSeconds (1);
			RestorePurchaseSuccess();
		}
		else
		{
			GetPurchasedItems ();
		}
	}

	/// <summary>
	/// Successfully restored our purchase
	/// </summary>
	void RestorePurchaseSuccess()
	{
		if (GameObject.Find ("ShopScreen(Clone)")) // SHOP SCREEN
			GameObject.Find ("ShopScreen(Clone)").GetComponent<Shop_Script> ().RestorePurchaseSuccess ();
	}

	/// <summary>
	/// Failed to restore purchases
	/// </summary>
	void RestorePurchaseFailed(string error)
	{
		if (enableFreePurchase)
		{

		}
		else
		{
			Debug.Log("Purchase Failed. Error is = " + error);
		}

		if (GameObject.Find ("ShopScreen(Clone)")) // SHOP SCREEN
			GameObject.Find ("ShopScreen(Clone)").GetComponent<Shop_Script> ().RestorePurchaseFailed ();
	}

	int GetProductIndex(string pID)
	{
		for (int i=0; (i<productIDList.Length); i++)

		{
			if (pID == productIDList[i])
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Does the Binding with the Google billing service
	/// </summary>
	void BindService()
	{
		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			Debug.Log("About to call BindService");
			// The Java binding call is made only outside the editor.
			if (!Application.isEditor)
			{
				AndroidManager_Script.jo.Call("bindService");
			}
			Debug.Log("BindService called");
		}
		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{
			Debug.Log("In-App Init Success");
		}
	}

	/// <summary>
	/// Init for Amazon Registration
	/// </summary>
	void Init()
	{
		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			Debug.Log("In-App Init Success");
		}
		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{
			if (!Application.isEditor)
				AndroidManager_Script.ajo.Call("registerObserver");
		}
	}

	/// <summary>
	/// Googles function so we can get product ids for the android version
	/// </summary>
	void GetAvailableItemsForPurchase()
	{
		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			Debug.Log ("Calling queryingForItemsAvailableForPurchase from IAP_Script");
			// The list is wrapped in object[] because a bare string[] would convert to the params
			// array and be sent as six separate arguments.
			AndroidManager_Script.jo.Call("queryingForItemsAvailableForPurchase", new object[] { productIDList });
		}
		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{
			Debug.Log ("Calling initiateItemDataRequestWithIds from IAP_Script");
			AndroidManager_Script.ajo.Call("initiateItemDataRequestWithIds", new object[] { productIDList });
			Debug.Log ("Calling initiateItemDataRequestWithIds from IAP_Script END");
		}
	}

	/// <summary>
	/// Googles function so it calls our Android Main Activity to make it open a purchase dialog 
	/// </summary>
	void PurchaseItem(string itemId)
	{
		print ("currentAndroidBuildType " + GameControler_Script.currentAndroidBuildType.ToString ());

		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			AndroidManager_Script.jo.Call("purchaseItem", "GoogleIAP_" + itemId, itemId);
		}
		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{
			AndroidManager_Script.lastPurchaseRequestItemSku = itemId;
			AndroidManager_Script.ajo.Call("initiatePurchaseRequest", new object[] { itemId });
		}
	}

	/// <summary>
	/// Googles function for ANDROID for restoring purchases
	/// </summary>
	void GetPurchasedItems()
	{
		string tokenVaribleForAndroid = "ResorePurchaseToken";

		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			Debug.Log("Calling GetPurchasedItems");
			AndroidManager_Script.jo.Call("queryingForPurchasedItems", tokenVaribleForAndroid);
			Debug.Log("Calling GetPurchasedItems END");
		}
		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{

		}
	}
}
