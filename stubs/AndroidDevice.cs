// Stands in for the phone's side of the game, reached through AndroidJavaObject: the game's Android
// activity (Google billing, analytics, Batch offers, the video view) and Amazon's purchasing object.
// It answers as a device does, by UnitySendMessage to a named object, delivered in a later frame.
// Both billing paths use one store, which knows the game's six products and answers unpaid: a
// purchase fails and a restore finds nothing until a test's own MarkPaid. Batch redeems only an
// offer a test gave with GiveBatchOffer. A video plays to its end at once. A test starts afresh with
// `AndroidDevice.instance = new AndroidDevice();`.
using System.Collections.Generic;
using UnityEngine;

public class AndroidDevice
{
	public static AndroidDevice instance = new AndroidDevice();

	// Product id and price in dollars
	public Dictionary<string, string> prices = new Dictionary<string, string>
	{
		{ "room2unlock", "0.99" }, { "room3unlock", "0.99" }, { "hardroom1unlock", "0.99" },
		{ "allunlock", "3.99" }, { "bedroomunlock", "0.99" }, { "buy3hints", "0.99" }
	};

	// Analytics: each event's name and its parameters, by the same index
	public List<string> events = new List<string>();
	public List<Dictionary<string, string>> eventParameters = new List<Dictionary<string, string>>();

	public bool videoPlaying;

	bool billingConnected;
	HashSet<string> paid = new HashSet<string>();
	string batchOffer;
	List<string[]> messages = new List<string[]>();
	static GameObject messenger;

	// Test only: the user has paid for sku
	public void MarkPaid(string sku)
	{
		paid.Add(sku);
	}

	// Test only: an offer ("UNLOCK_ROOM_2^UNLOCK_ROOM_3" ...) for the next listen to redeem
	public void GiveBatchOffer(string offer, string title, string description)
	{
		batchOffer = offer + "|" + title + "|" + description;
	}

	// Google billing

	public void bindService()
	{
		billingConnected = true;
	}

	public void queryingForItemsAvailableForPurchase(string[] ids)
	{
		SendItems(ids);
	}

	public void purchaseItem(string payload, string sku)
	{
		if (!billingConnected || !paid.Contains(sku))
			Send("AndroidManager", "onPurchaseFail", billingConnected ? "payment declined" : "billing not connected");
		else
			Send("AndroidManager", "onPurchaseSuccess", sku + "|token_" + sku);
	}

	public void queryingForPurchasedItems(string continuationToken)
	{
		if (!billingConnected)
		{
			Send("AndroidManager", "onGetPurchasedItemsFailed", "billing not connected");
			return;
		}
		List<string> items = new List<string>();
		foreach (string sku in paid)
			items.Add(sku + "|token_" + sku);
		Send("AndroidManager", "onGetPurchasedItemsSuccess", string.Join("\n", items));
	}

	// A consumed item must be paid for again
	public void consumePurchase(string purchaseToken)
	{
		paid.Remove(purchaseToken.Substring("token_".Length));
	}

	// Amazon purchasing

	public void registerObserver()
	{
		billingConnected = true;
	}

	public void initiateItemDataRequestWithIds(string[] ids)
	{
		SendItems(ids);
	}

	public void initiatePurchaseRequest(string sku)
	{
		if (!billingConnected || !paid.Contains(sku))
			Send("AndroidManager", "onPurchaseFail", billingConnected ? "payment declined" : "billing not connected");
		else
			Send("AndroidManager", "onAmazonPurchaseSuccess", string.Empty);
	}

	void SendItems(string[] ids)
	{
		List<string> items = new List<string>();
		foreach (string id in ids)
			if (prices.ContainsKey(id))
				items.Add(id + "|$|" + prices[id]);

		if (!billingConnected || items.Count == 0)
			Send("AndroidManager", "onGetAvailableItemsFailed", billingConnected ? "no such items" : "billing not connected");
		else
			Send("AndroidManager", "onGetAvailableItems", string.Join("\n", items));
	}

	// Batch

	public void initBatch()
	{
	}

	public void startBatchListeninig()
	{
		if (batchOffer != null)
		{
			Send("AndroidManager", "onBatchOfferRedeemed", batchOffer);
			batchOffer = null;
		}
	}

	// Analytics

	public void logEvent(string eventName)
	{
		logEventWithDictionary(eventName, new string[0], new string[0]);
	}

	public void logEventWithDictionary(string eventName, string[] keys, string[] values)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		for (int i = 0; i < keys.Length; i++)
			parameters[keys[i]] = values[i];
		events.Add(eventName);
		eventParameters.Add(parameters);
	}

	// The video view; CombinedVideoPlayer_Script hears from it on the "AndroidManager" object

	public void playVideo(int width, int height, string name, bool controlsEnabled, string url)
	{
		videoPlaying = true;
		Send("AndroidManager", "videoCompleted", string.Empty);
		Send("AndroidManager", "videoOver", "VideoFinishedPlaying");
	}

	public bool isVideoPlaying()
	{
		return videoPlaying;
	}

	public void closeVideoView()
	{
		videoPlaying = false;
		messages.RemoveAll(m => m[1] == "videoCompleted" || m[1] == "videoOver");
	}

	// UnitySendMessage: queued, and delivered by a hidden object's Update
	void Send(string objectName, string methodName, string message)
	{
		messages.Add(new string[] { objectName, methodName, message });
		if (messenger == null)
		{
			messenger = new GameObject("AndroidDevice");
			Object.DontDestroyOnLoad(messenger);
			messenger.AddComponent<Messenger>();
		}
	}

	class Messenger : MonoBehaviour
	{
		void Update()
		{
			string[][] delivered = instance.messages.ToArray();
			instance.messages.Clear();
			foreach (string[] m in delivered)
			{
				GameObject target = GameObject.Find(m[0]);
				if (target)
					target.SendMessage(m[1], m[2]);
			}
		}
	}
}
