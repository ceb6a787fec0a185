/*
 * Runs the in-game shop screen: it lays out the buttons, animates their visuals, and drives a
 * small state machine held in the static busyStatus. Start calls SetBusyStatus(10), which shows
 * the busy overlay and starts the product-ID request. Store results arrive through the public
 * methods (SetProductData, PurchaseSuccess, PurchaseFailed, the restore callbacks and
 * ProductDataFailed), each of which moves busyStatus to a new state. While busyStatus is above
 * zero, Update only runs the overlay and ignores button clicks. A click is a raycast match by
 * object name: pressing and releasing on the same button runs doButtonAction for type 1 buttons or
 * doBuyButtonAction for type 2. Objects are hidden by moving them to a y or position of 1000 and
 * shown again by moving them back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shop_Script : MonoBehaviour {

	/// <summary>
	/// Indexes here are the action codes read by doButtonAction: 0 back, 1 restore, 2 remove ads, 3
	/// close connecting, 4 hints. Each element's parent must have a "Visual_Group" child, and the
	/// parent's localScale is what ActiveButton captures.
	/// </summary>
	public Transform[] buttonTlist;
	/// <summary>
	/// Element i must be the button under Frames_Group/Frame_(i+1), because Start renames it
	/// "buybutton"+(i+1) and ResetStoreFrames looks it up by that path. The same index is passed to
	/// PurchaseProduct and reported back to PurchaseSuccess.
	/// </summary>
	public Transform[] buyButtonsTList;
	/// <summary>
	/// Overwritten in Start when a menu or level group is found; buttonClicked needs it set.
	/// </summary>
	public Camera cam;

	/// <summary>
	/// Holds the button under the current press and is null between presses, so release handling
	/// only runs for a press that began on a button.
	/// </summary>
	private ActiveButton activeButton;
	/// <summary>
	/// Parallel to buttonTlist: entry i is that button's sibling Visual_Group, which ButtonDance
	/// moves every frame.
	/// </summary>
	private Transform[] allButtonVTlist;
	public static int previousMenu;
	/// <summary>
	/// Codes used: 0 idle, 10 connecting, 15 store failed, 20 purchase processing, 30 purchase
	/// success, 40 purchase failed, 50 restore processing, 60 restore success, 70 restore failed,
	/// 80 nothing to restore. The field is static, so every shop instance and outside code see the
	/// same value.
	/// </summary>
	public static int busyStatus = 0;
	/// <summary>
	/// Seconds spent in a result status. DisplayBusyStatus closes the overlay once this passes 2.
	/// </summary>
	private float busyTime;

	/// <summary>
	/// A nonzero value makes SetProductData start a purchase as soon as prices arrive, using
	/// product index automaticPurchase-2. For example, 5 buys product 3. The field is then reset to
	/// 0.
	/// </summary>
	public int automaticPurchase = 0;
	public static bool disableAllClicks = false;

	public GameObject removeAdsPrefab;
	/// <summary>
	/// Saved by BringRemoveAdsGroup before the shop is moved away, and put back by
	/// ShopBackAfterRemoveAdsGroup.
	/// </summary>
	private Vector3 shopStartingPosition;

	public static float fontScaling = 1f;

	/// <summary>
	/// Set by status 15; while true, doBuyButtonAction returns without doing anything.
	/// </summary>
	private bool storeDisconnected = false;
	private float connectingTime = 0f;
	/// <summary>
	/// True from status 10 until prices arrive or status 15 is set. While true, Escape in
	/// DisplayBusyStatus cancels the connection.
	/// </summary>
	private bool connectingToStore = false;
	/// <summary>
	/// Set when the user cancels connecting. After that, SetProductData ignores late prices, and
	/// getButtonClicks stops reading the last entry of buttonTlist and all buy buttons.
	/// </summary>
	private bool storeCompletelyDisconnected = false;

	/// <summary>
	/// Keyboard focus for GetKeyInputs. It points at the all-unlock buy button (index 3) unless
	/// globalUnlock is set, in which case it points at the back button.
	/// </summary>
	private ActiveButton highlightedButton = null;

	// Use this for initialization
	void Start () {

		int i = 0;

		fontScaling = 1f;

		// The menu scene uses the main camera and a level uses its HUD camera. If neither group
		// exists, cam keeps its inspector value.
		if(GameObject.Find ("MenuGroup")) {
			cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		} else if(GameObject.Find ("Level_Stage_Group")) {
			cam = GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		}

		if(GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon) {
			// Amazon builds hide the restore button by parking it at 1000,1000,1000.
			transform.Find("ShopRestore").localPosition = new Vector3(1000f, 1000f, 1000f);
		}

		activeButton = null;

		// The aspect shift is relative to the current positions, so it must run only once for each
		// shop instance.
		SetButtonsAccordingToAspectRatio();

		allButtonVTlist = new Transform[buttonTlist.Length];

		for(i=0; i<buttonTlist.Length; i++) {
			allButtonVTlist[i] = buttonTlist[i].parent.Find ("Visual_Group");
		}

		// buttonClicked compares names only, so unique names are what let a raycast hit tell the
		// buy buttons apart.
		for(i=0; i<buyButtonsTList.Length; i++) {
			buyButtonsTList[i].name = "buybutton" + (i+1);
		}


		transform.Find("Busy_Group/closeButton").localPosition = new Vector3(1000f, 1000f, 1000f);

		// Status 10 starts the product request right away. SetInitialPrices then writes
		// placeholders that SetProductData overwrites later.
		SetBusyStatus(10);
		ResetStoreFrames();
		SetInitialPrices();
		disableAllClicks = false;


		Localization_Script.instance.ChangeShopScreenText(transform);

		// Initial keyboard focus, using the same rule that status 30 applies after a purchase.
		if(!GameControler_Script.globalUnlock) {
			highlightedButton = new ActiveButton(buyButtonsTList[3], buyButtonsTList[3].parent.localScale, 2, 3);
		} else {
			highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The animation keeps running while the busy overlay is up.
		ButtonDance();

		// While any busy state is active, button clicks and the Escape-to-close below are skipped.
		if(busyStatus > 0) {
			DisplayBusyStatus();
		} else {
			getButtonClicks();

			// Android back button
			if (Input.GetKeyDown(KeyCode.Escape)) { 
				print("Back");
				DestroyShop();
			}
		}

	}

	void DisplayBusyStatus() {
		
		// rotate loading;
		transform.Find("Busy_Group/icon").Rotate( new Vector3(0f, 0f, 140f * Time.deltaTime));

		// Only the result states close themselves, after 2 seconds (about 120 frames at 60 fps).
		// States 10, 20 and 50 stay up until a store callback changes the status.
		if(busyStatus == 15 || busyStatus == 30 || busyStatus == 40 || busyStatus == 60 || busyStatus == 70 || busyStatus == 80) {
			busyTime += Time.deltaTime;
			
			if(busyTime > 2f) {
				busyTime = 0f;
				
				// Status 0 hides the overlay, so the next Update goes back to reading clicks.
				SetBusyStatus(0);
			}
		}

		// Pressing Escape while waiting for product data gives up on the store: status 15 hides
		// all buy buttons and marks the store as fully disconnected.
		if(connectingToStore) {
			// wait to connect
			if(Input.GetKeyDown(KeyCode.Escape)) {
				storeCompletelyDisconnected = true;
				SetBusyStatus(15);
			}
			
			// Counts connecting time; it is reset to 0 by each status 10.
			connectingTime += Time.deltaTime;

			if(connectingTime > 3f) {

			}
		}
	}

	void getButtonClicks() {
		// dont get any input, while shop is showing remove ads group
		if(disableAllClicks){
			return;
		}

		int i;

		// get touch
		if(Input.GetMouseButtonDown(0)) {

			// A new press forgets any earlier active button before scanning again.
			activeButton = null;

			// Stops one short of the end, because the last entry is only checked while the store
			// is still reachable. If two buttons share the hit object's name, the later one in the
			// scan wins.
			for(i=0; i<buttonTlist.Length-1; i++) {
				if(buttonClicked(buttonTlist[i])) {
					activeButton = new ActiveButton(buttonTlist[i], buttonTlist[i].parent.localScale, 1, i);
				}
			}
			if(!storeCompletelyDisconnected) {
				if(buttonClicked(buttonTlist[buttonTlist.Length-1])) {
					activeButton = new ActiveButton(buttonTlist[buttonTlist.Length-1], buttonTlist[buttonTlist.Length-1].parent.localScale, 1, buttonTlist.Length-1);
				}
				
				for(i=0; i<buyButtonsTList.Length; i++) {
					if(buttonClicked(buyButtonsTList[i])) {
						// Buy buttons are type 2, and their index is the product index.
						activeButton = new ActiveButton(buyButtonsTList[i], buyButtonsTList[i].parent.localScale, 2, i);
					}
				}
			}

		}

		// scale down the active bottom
		if(activeButton != null) {
			// While the press is held, the button stays grown only while the pointer is still over
			// it, and it snaps back when the pointer slides off.
			if(buttonClicked(activeButton.buttonT)) {
				activeButton.growScale(0.0f);
			} else {
				activeButton.resetScale();
			}
		}

		// if touch finishes - check if still on same button, do action
		if(Input.GetMouseButtonUp(0) && activeButton != null) {
			
			// The action fires only if the release also lands on the same button, so sliding off
			// before release cancels it.
			if(buttonClicked(activeButton.buttonT)) {
				
				if(GameControler_Script.instance) {
					GameControler_Script.instance.PlayTapSound();
				}

				if(activeButton.buttonType == 1) {
					doButtonAction(activeButton.buttonIndex);

				} else if(activeButton.buttonType == 2) {
					doBuyButtonAction(activeButton.buttonIndex);
				}
			}
			
			// The scale is reset and the press cleared whether or not the action fired.
			activeButton.resetScale();
			activeButton = null;
	
		}

	}

	bool buttonClicked(Transform b) {
		RaycastHit hit;

		// Casts from cam through the mouse position and checks only the first collider hit. An
		// object in front blocks the button, and any object with the same name counts as this
		// button.
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) {
			if(hit.transform.name == b.name) {
				return true;
			} else {
				return false;
			}
		} else { 
			return false;
		}

	}

	void doButtonAction(int index) {
		// Index meanings match the order of buttonTlist.
		if(index == 0) { // Back Button
			print("Back");
			DestroyShop();
		} else if(index == 1) { // Restore Purchase
			
			print("Restore Purchase Request");
			AnalyticsManager.logEvent("Restore Purchase Request");
			// The restore state is set before the coroutine starts. A result reported during the
			// coroutine's first step therefore replaces status 50 instead of being overwritten by
			// it.
			SetBusyStatus(50);
			StartCoroutine(IAP_Script.instance.RestorePurchases());

		}  else if(index == 2) { // Remove Ads
			
			print("Remove Ads Button from Shop");
			AnalyticsManager.logEvent("Remove Ads Button from Shop");
			BringRemoveAdsGroup();

		} else if(index == 3) { // Close Connecting to Store
			
			print("Close Connecting to Store");
			AnalyticsManager.logEvent("Close Connecting to Store");
			storeCompletelyDisconnected = true;
			// Same path as pressing Escape while connecting: this gives up on the store.
			SetBusyStatus(15);

		} else if(index == 4) { // Hints Button
			
			print("IAP Request for Hints");
			AnalyticsManager.logEvent("IAP Request for Hints");
			SetBusyStatus(20);
			// Hints are product 5, which PurchaseSuccess handles by adding hints instead of
			// unlocking a zone.
			StartCoroutine(IAP_Script.instance.PurchaseProduct(5));

		}
	}

	void doBuyButtonAction(int index) {
		
		// if store key is missing
		if(storeDisconnected) {
			return;
		}

		if(index == 0) {
			print("IAP Request for Zone 2");
			AnalyticsManager.logEvent("IAP Request for Zone 2");
		} else if(index == 1) {
			print("IAP Request for Zone 3");
			AnalyticsManager.logEvent("IAP Request for Zone 3");
		} else if(index == 2) {
			print("IAP Request for Hard Zone 1");
			AnalyticsManager.logEvent("IAP Request for Hard Zone 1");
		} else if(index == 3) {
			print("IAP Request for All Unlock");
			AnalyticsManager.logEvent("IAP Request for All Unlock");
		} else if(index == 4) {
			print("IAP Request for bedroom Unlock");
			AnalyticsManager.logEvent("IAP Request for bedroom Unlock");
		}
		// Status 20 is set before the coroutine starts, so a result reported in its first step
		// wins over it.
		SetBusyStatus(20);
		StartCoroutine(IAP_Script.instance.PurchaseProduct(index));


	}

	public void PurchaseSuccess(int index) {

		// Indices 0–4 unlock content through PurchaseItem and then refresh the frames so the
		// bought marker replaces the buy button. Any index still ends in status 30, even one not
		// listed here.
		if(index == 0) {
			print("IAP Success for Zone 2");
			AnalyticsManager.logEvent("IAP Success for Zone 2");
			GameObject.Find("GameController").GetComponent<GameControler_Script>().PurchaseItem(index);
			ResetStoreFrames();

		} else if(index == 1) {
			print("IAP Success for Zone 3");
			AnalyticsManager.logEvent("IAP Success for Zone 3");
			GameObject.Find("GameController").GetComponent<GameControler_Script>().PurchaseItem(index);
			ResetStoreFrames();
		} else if(index == 2) {
			print("IAP Success for Hard Zone 1");
			AnalyticsManager.logEvent("IAP Success for Hard Zone 1");
			GameObject.Find("GameController").GetComponent<GameControler_Script>().PurchaseItem(index);
			ResetStoreFrames();
		} else if(index == 3) {
			print("IAP Success for All Unlock");
			AnalyticsManager.logEvent("IAP Success for All Unlock");
			GameObject.Find("GameController").GetComponent<GameControler_Script>().PurchaseItem(index);
			ResetStoreFrames();
		} else if(index == 4) {
			print("IAP Success for Bedroom");
			AnalyticsManager.logEvent("IAP Success for Bedroom");
			GameObject.Find("GameController").GetComponent<GameControler_Script>().PurchaseItem(index);
			ResetStoreFrames();
		} else if(index == 5) {
			print("IAP Success for Hints");
			AnalyticsManager.logEvent("IAP Success for Hints");
			// Each hints purchase adds 3 hints, and SaveStats is called right away to store the
			// new count.
			GameControler_Script.numHints += 3;
			GameControler_Script.instance.SaveStats();

			// if coming after level was played
			if(GameObject.Find("Level_Stage_Group")) {
				GameObject.Find("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().SetHintButton();
			}

			ResetStoreFrames();
		}
		SetBusyStatus(30);
	}

	/// <summary>
	/// Status 40 shows the failure text and closes itself after 2 seconds.
	/// </summary>
	public void PurchaseFailed() {
		SetBusyStatus(40);
	}

	public void RestorePurchaseFailed() {
		SetBusyStatus(70);
	}

	public void RestorePurchaseSuccess() {
		SetBusyStatus(60);
	}

	/// <summary>
	/// Status 80 covers a restore that succeeded but found no purchases.
	/// </summary>
	public void RestorePurchaseSuccessEmpty() {
		SetBusyStatus(80);
	}

	void SetButtonsAccordingToAspectRatio() {

		Transform t = transform.Find("ShopBack").transform;
		// The back button moves right by aspectFactor*5 and the other three buttons move left by
		// the same amount. For example, aspectFactor 0.2 moves each by 1 unit.
		t.localPosition = new Vector3(t.localPosition.x + MenuSelect_Script.aspectFactor*5f ,t.localPosition.y, t.localPosition.z);
		

		t = transform.Find("ShopRestore").transform;
		t.localPosition = new Vector3(t.localPosition.x - MenuSelect_Script.aspectFactor*5f ,t.localPosition.y, t.localPosition.z);

		t = transform.Find("ShopRemoveAds").transform;
		t.localPosition = new Vector3(t.localPosition.x - MenuSelect_Script.aspectFactor*5f ,t.localPosition.y, t.localPosition.z);

		t = transform.Find("ShopHints").transform;
		t.localPosition = new Vector3(t.localPosition.x - MenuSelect_Script.aspectFactor*5f ,t.localPosition.y, t.localPosition.z);
	}

	void ButtonDance() {
		// Move pictures
		float x, y;
		// Spaces each button's noise sample by a fixed step so the buttons drift out of step. With
		// 5 buttons the step is 1/6, about 0.167.
		float phaseStep = 1f/(allButtonVTlist.Length + 1f);
		for (int i=0; i<allButtonVTlist.Length; i++) {
			// PerlinNoise returns roughly 0..1, so after centering and scaling, x and y are about
			// ±0.2, giving about ±0.1 of drift, ±10 degrees of tilt and ±10% of scale.
			x = (Mathf.PerlinNoise(Time.time*0.7f + phaseStep *i, 0.0f)-0.5f)*0.4f;
			
			y = (Mathf.PerlinNoise(0.0f, Time.time*0.7f + phaseStep *i)-0.5f)*0.4f;
			
			allButtonVTlist[i].localPosition = new Vector3(x * 0.5f, y*0.5f, 0f);
			allButtonVTlist[i].localEulerAngles = new Vector3(0f, 0f, x * 50f);
			allButtonVTlist[i].localScale = new Vector3(x/2f + 1f, y/2f+ 1f, 1f);
		}
	}

	void DestroyShop() {
		// Disabling the script stops further Update calls, because Destroy only takes effect at
		// the end of the frame.
		this.enabled = false;
		Destroy(this.gameObject);
		
		// Clears the click locks of the menu and HUD screens under the shop so they respond again
		// once it is gone.
		MenuSelect_Script.disableAllClicks = false;

		// this is for HUD
		PauseMenu_Script.disableAllButtonClicks = false;
		SuccessMenu_Script.disableAllButtonClicks = false;
		ZoneUnlockedPopup_Script.disableAllButtonClicks = false;
		NotEnoughStarsGroup_Script.disableAllButtonClicks = false;
	}

	void ResetStoreFrames() {

		// A zone counts as owned if its flag is set or its first level is unlocked, and the flag
		// is then set for good. Owned frames show "bought" at y 0 and move the buy button and
		// price up to y 1000; unowned frames do the reverse.
		if(GameControler_Script.zone2Unlock || GameControler_Script.levelsZone2[0].unlockedFlag) {
			GameControler_Script.zone2Unlock = true;
			transform.Find("Frames_Group/Frame_1/bought").localPosition = new Vector3(8f,0f, -1f);
			transform.Find("Frames_Group/Frame_1/buybutton1").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("Frames_Group/Frame_1/price").localPosition = new Vector3(7.7f,1000f, 0f);
		} else {
			transform.Find("Frames_Group/Frame_1/bought").localPosition = new Vector3(8f,1000f, -1f);
			transform.Find("Frames_Group/Frame_1/buybutton1").localPosition = new Vector3(0f,0f, 0f);
			transform.Find("Frames_Group/Frame_1/price").localPosition = new Vector3(7.7f,1.5f, 0f);
		}

		if(GameControler_Script.zone3Unlock || GameControler_Script.levelsZone3[0].unlockedFlag) {
			GameControler_Script.zone3Unlock = true;
			transform.Find("Frames_Group/Frame_2/bought").localPosition = new Vector3(8f,0f, -1f);
			transform.Find("Frames_Group/Frame_2/buybutton2").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("Frames_Group/Frame_2/price").localPosition = new Vector3(7.7f,1000f, 0f);
		} else {
			transform.Find("Frames_Group/Frame_2/bought").localPosition = new Vector3(8f,1000f, -1f);
			transform.Find("Frames_Group/Frame_2/buybutton2").localPosition = new Vector3(0f,0f, 0f);
			transform.Find("Frames_Group/Frame_2/price").localPosition = new Vector3(7.7f,1.5f, 0f);
		}

		if(GameControler_Script.hardZone1Unlock || GameControler_Script.levelsZoneHard1[0].unlockedFlag) {
			GameControler_Script.hardZone1Unlock = true;
			transform.Find("Frames_Group/Frame_3/bought").localPosition = new Vector3(8f,0f, -1f);
			transform.Find("Frames_Group/Frame_3/buybutton3").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("Frames_Group/Frame_3/price").localPosition = new Vector3(8.2f,1000f, 0f);
		} else {
			transform.Find("Frames_Group/Frame_3/bought").localPosition = new Vector3(8f,1000f, -1f);
			transform.Find("Frames_Group/Frame_3/buybutton3").localPosition = new Vector3(0f,0f, 0f);
			transform.Find("Frames_Group/Frame_3/price").localPosition = new Vector3(8.2f,1.5f, 0f);
		}

		// The bedroom zone uses Frame_5 and buybutton5, which is buy index 4.
		if(GameControler_Script.bedroomZoneUnlock || GameControler_Script.levelsBedroom[0].unlockedFlag) {
			GameControler_Script.bedroomZoneUnlock = true;
			transform.Find("Frames_Group/Frame_5/bought").localPosition = new Vector3(8f,0f, -1f);
			transform.Find("Frames_Group/Frame_5/buybutton5").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("Frames_Group/Frame_5/price").localPosition = new Vector3(8.2f,1000f, 0f);
		} else {
			transform.Find("Frames_Group/Frame_5/bought").localPosition = new Vector3(8f,1000f, -1f);
			transform.Find("Frames_Group/Frame_5/buybutton5").localPosition = new Vector3(0f,0f, 0f);
			transform.Find("Frames_Group/Frame_5/price").localPosition = new Vector3(8.2f,1.5f, 0f);
		}

		// Every level of all five zones must be unlocked. One locked level clears the flag. If a
		// zone has zero levels, it adds no check.
		bool isAllZonesUnlocked = true;
		for(int i=0; i<GameControler_Script.numberOfLevelsZone1; i++) {
			if(!GameControler_Script.levelsZone1[i].unlockedFlag) {
				isAllZonesUnlocked = false;
			}
		}

		for(int i=0; i<GameControler_Script.numberOfLevelsZone2; i++) {
			if(!GameControler_Script.levelsZone2[i].unlockedFlag) {
				isAllZonesUnlocked = false;
			}
		}

		for(int i=0; i<GameControler_Script.numberOfLevelsZone3; i++) {
			if(!GameControler_Script.levelsZone3[i].unlockedFlag) {
				isAllZonesUnlocked = false;
			}
		}
		for(int i=0; i<GameControler_Script.numberOfLevelsZoneHard1; i++) {
			if(!GameControler_Script.levelsZoneHard1[i].unlockedFlag) {
				isAllZonesUnlocked = false;
			}
		}

		for(int i=0; i<GameControler_Script.numberOfLevelsbedroom; i++) {
			if(!GameControler_Script.levelsBedroom[i].unlockedFlag) {
				isAllZonesUnlocked = false;
			}
		}

		// Global unlock also hides the restore button, since there is nothing left to restore.
		if(GameControler_Script.globalUnlock || isAllZonesUnlocked) {
			GameControler_Script.globalUnlock = true;
			transform.Find("ShopRestore").localPosition = new Vector3(1000f, 1000f, 1000f);
			transform.Find("Frames_Group/Frame_4/bought").localPosition = new Vector3(8f,0.2f, -1f);
			transform.Find("Frames_Group/Frame_4/buybutton4").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("Frames_Group/Frame_4/price").localPosition = new Vector3(7.7f,1000f, 0f);
		} else {
			transform.Find("Frames_Group/Frame_4/bought").localPosition = new Vector3(8f,1000f, -1f);
			transform.Find("Frames_Group/Frame_4/buybutton4").localPosition = new Vector3(0f,0f, 0f);
			transform.Find("Frames_Group/Frame_4/price").localPosition = new Vector3(7.7f,1.5f, 0f);
		}

		// This branch only hides the remove-ads buttons, in the shop and in the main menu. Nothing
		// here shows them again.
		if(GameControler_Script.categoryNumber == "A"|| !Ads_Script.hasCachedInterstitial("Remove_Ads")) {
			transform.Find("ShopRemoveAds").localPosition = new Vector3(1000f, 1000f, 1000f);
			if(GameObject.Find("MainRemoveAds")) {
				GameObject.Find("MainRemoveAds").transform.localPosition = new Vector3(1000f, 1000f, 1000f);
			}
		} 

		// Saves the unlock flags that may have just been set above.
		GameControler_Script.instance.SaveStore();
	}

	public void SetProductData(string[] prices) {
		
		// if store key is missing
		if(storeCompletelyDisconnected) {
			return;
		}

		transform.Find("Busy_Group/closeButton").localPosition = new Vector3(1000f, 1000f, 1000f);
		connectingToStore = false;
		print(prices[0] + "\n" + prices[1] + "\n" + prices[2]);
		
		// The prices array needs at least 6 entries, in this order: frames 1 to 5, then hints.
		transform.Find("Frames_Group/Frame_1/price").GetComponent<UILabel>().text = prices[0];
		transform.Find("Frames_Group/Frame_2/price").GetComponent<UILabel>().text = prices[1];
		transform.Find("Frames_Group/Frame_3/price").GetComponent<UILabel>().text = prices[2];
		transform.Find("Frames_Group/Frame_4/price").GetComponent<UILabel>().text = prices[3];
		transform.Find("Frames_Group/Frame_5/price").GetComponent<UILabel>().text = prices[4];
		transform.Find("ShopHints/Visual_Group/price").GetComponent<UILabel>().text = prices[5];
		
		// With no pending automatic purchase the overlay closes. Otherwise the queued purchase
		// starts at once and is cleared so it runs only one time.
		if(automaticPurchase == 0) {
			SetBusyStatus(0);
		} else {
			// Automatic Purchase
			SetBusyStatus(20);
			StartCoroutine(IAP_Script.instance.PurchaseProduct(automaticPurchase-2));
			automaticPurchase = 0;
		}
	}

	// placeholder prices until the store answers
	void SetInitialPrices() {
		transform.Find("Frames_Group/Frame_1/price").GetComponent<UILabel>().text = "--.--";
		transform.Find("Frames_Group/Frame_2/price").GetComponent<UILabel>().text = "--.--";
		transform.Find("Frames_Group/Frame_3/price").GetComponent<UILabel>().text = "--.--";
		transform.Find("Frames_Group/Frame_4/price").GetComponent<UILabel>().text = "--.--";
		transform.Find("Frames_Group/Frame_5/price").GetComponent<UILabel>().text = "--.--";
		transform.Find("ShopHints/Visual_Group/price").GetComponent<UILabel>().text = "--.--";
	}

	/// <summary>
	/// Status 15 shows the connection failure and hides every buy button.
	/// </summary>
	public void ProductDataFailed() {
		SetBusyStatus(15);
	}

	void SetBusyStatus(int status) {
		// Any code not handled below only changes busyStatus and leaves the overlay as it was.
		busyStatus = status;
		
		if(status == 0) { // none
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 1000f, 0f);
		} else if(status == 10) { // loading giant group
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 0f, 0f);
			transform.Find("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.ShopConnecting] + "...";
			// Each time status 10 is set, a new product-ID request starts and the connecting timer
			// restarts.
			StartCoroutine(IAP_Script.instance.GetProductsIDs());
			connectingTime = 0.0f;
			connectingToStore = true;
		} else if(status == 15) { // show failed items
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 0f, 0f);
			transform.Find("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.ShopConnectingFailed];
			busyTime = 0f;
			storeDisconnected = true;

			transform.Find("ShopRestore").localPosition = new Vector3(1000f, 1000f, 1000f);
			transform.Find("Busy_Group/closeButton").localPosition = new Vector3(1000f, 1000f, 1000f);
			connectingToStore = false;

			// With every buy button hidden, keyboard focus moves to the back button.
			highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);

			transform.Find("Frames_Group/Frame_1/buybutton1").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("Frames_Group/Frame_2/buybutton2").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("Frames_Group/Frame_3/buybutton3").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("Frames_Group/Frame_4/buybutton4").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("Frames_Group/Frame_5/buybutton5").localPosition = new Vector3(0f,1000f, 0f);
			transform.Find("ShopHints/HintsButton").localPosition = new Vector3(0f,1000f, 0f);

		} else if(status == 20) { // connecting to store
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 0f, 0f);
			transform.Find("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.ShopProcessingRequest] + "...";

		} else if(status == 30) { // purchase success
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 0f, 0f);
			transform.Find("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.ShopPurchaseSuccessful];
			busyTime = 0f;

			// Focus is rebuilt after a purchase, because an all-unlock purchase leaves nothing to
			// buy at index 3.
			highlightedButton.resetScale();
			if(!GameControler_Script.globalUnlock) {
				highlightedButton = new ActiveButton(buyButtonsTList[3], buyButtonsTList[3].parent.localScale, 2, 3);
			} else {
				highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
			}

		} else if(status == 40) { // purchase failed
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 0f, 0f);
			transform.Find("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.ShopPurchaseFailed];
			busyTime = 0f;

		} else if(status == 50) { // restore connecting to store
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 0f, 0f);
			transform.Find("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.ShopProcessingRequest] + "...";

		} else if(status == 60) { // restore success
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 0f, 0f);
			transform.Find("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.ShopRestoreSuccess];
			busyTime = 0f;


		} else if(status == 70) { // restore failed
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 0f, 0f);
			transform.Find("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.ShopRestoreFailed];
			busyTime = 0f;

		} else if(status == 80) { // restore nothing
			transform.Find("Busy_Group").localPosition = new Vector3(0f, 0f, 0f);
			transform.Find("Busy_Group/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.ShopNoPurchaseToRestore];
			busyTime = 0f;
			
		}
	}

	void BringRemoveAdsGroup() {
		print("Bring Remove Ads Menu");

		Transform removeAdsGroup;
		// In the menu scene the popup is left unparented at the origin. In a level it goes under
		// HUD_Main_Group at z -120.
		if(GameObject.Find ("MenuGroup")) {
			removeAdsGroup = (GameObject.Instantiate(removeAdsPrefab) as GameObject).transform;
			removeAdsGroup.localPosition = new Vector3(0f, 0f, 0f);
		} else if(GameObject.Find ("Level_Stage_Group")) {
			removeAdsGroup = (GameObject.Instantiate(removeAdsPrefab) as GameObject).transform;
			removeAdsGroup.parent = GameObject.Find("HUD_Main_Group").transform;
			removeAdsGroup.localPosition = new Vector3(0f, 0f, -120f);
		}
		// The position is saved before the shop is moved away, so the remove-ads popup can bring
		// it back through ShopBackAfterRemoveAdsGroup.
		shopStartingPosition = transform.localPosition;
		transform.localPosition = new Vector3(1000f, 1000f, 1000f);
		// disableAllClicks is static; the remove-ads popup clears it when it closes.
		disableAllClicks = true;
	}

	public void ShopBackAfterRemoveAdsGroup() {
		transform.localPosition = shopStartingPosition;
	}

	// get the click on shop close button in HUD mode
	void GetCloseButtonClick() {
		// get touch
		if(Input.GetMouseButtonDown(0)) {

			activeButton = null;

			// Same press-and-release pattern as getButtonClicks, but only button 3 (close
			// connecting) is read and only type 1 actions run.
			if(buttonClicked(buttonTlist[3])) {
				activeButton = new ActiveButton(buttonTlist[3], buttonTlist[3].parent.localScale, 1, 3);
			}
		}
		
		// scale down the active bottom
		if(activeButton != null) {
			if(buttonClicked(activeButton.buttonT)) {
				activeButton.growScale(0.0f);
			} else {
				activeButton.resetScale();
			}
		}
		
		// if touch finishes - check if still on same button, do action
		if(Input.GetMouseButtonUp(0) && activeButton != null) {
			
			if(buttonClicked(activeButton.buttonT)) {
				
				if(GameControler_Script.instance) {
					GameControler_Script.instance.PlayTapSound();
				}

				if(activeButton.buttonType == 1) {
					doButtonAction(activeButton.buttonIndex);
				}
			}
			
			activeButton.resetScale();
			activeButton = null;
			
		}
		
	}

	IEnumerator	GetKeyInputs() {

		// get SELECT button
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
			
			
			// The index is taken before waiting for the end of the frame, while the type is read
			// from highlightedButton after the wait.
			int buttonIndex = highlightedButton.buttonIndex;
			highlightedButton.resetScale();
			
			yield return new WaitForEndOfFrame();
			
			GameControler_Script.instance.PlayTapSound();

			if(highlightedButton.buttonType == 1) {
				doButtonAction(buttonIndex);
				
			} else if(highlightedButton.buttonType == 2) {
				doBuyButtonAction(buttonIndex);
			}
			
		} else { // get arrow key presses
		
			// Buy buttons are encoded as 100 plus their index so one integer covers both lists.
			// For example, buy index 2 becomes 102.
			int newIndex = highlightedButton.buttonIndex;
			if(highlightedButton.buttonType == 2) {
				newIndex += 100;
			}

			// back hitting right
			if(newIndex == 0) {
				if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
					
					if(!storeCompletelyDisconnected) {
						if(!GameControler_Script.zone2Unlock) {
							newIndex = 100;
						} else if(!GameControler_Script.hardZone1Unlock) {
							newIndex = 102;
						} else if(!GameControler_Script.zone3Unlock) {
							newIndex = 101;
						} else if(!GameControler_Script.globalUnlock) {
							newIndex = 103;
						}
					}
				}
				// restore hitting left
			} else if(newIndex == 1) {
				if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
					if(!GameControler_Script.zone2Unlock) {
						newIndex = 100;
					} else if(!GameControler_Script.hardZone1Unlock) {
						newIndex = 102;
					} else if(!GameControler_Script.zone3Unlock) {
						newIndex = 101;
					} else if(!GameControler_Script.globalUnlock) {
						newIndex = 103;
					}
				}

				// zone 2 keys
			} else if(newIndex == 100) {
				if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
					newIndex = 0;
				} else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
					newIndex = 1;
				} else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
					if(!GameControler_Script.hardZone1Unlock) {
						newIndex = 102;
					} else if(!GameControler_Script.zone3Unlock) {
						newIndex = 101;
					} else if(!GameControler_Script.globalUnlock) {
						newIndex = 103;
					}
				}

				// zone 3 keys
			} else if(newIndex == 101) {
				if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
					newIndex = 0;
				} else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
					newIndex = 1;
				} else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
					// Up from zone 3 always goes to all unlock. Down prefers the hard zone, then
					// zone 2, and stays put if both are owned.
					newIndex = 103;
				} else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
					if(!GameControler_Script.hardZone1Unlock) {
						newIndex = 102;
					} else if(!GameControler_Script.zone2Unlock) {
						newIndex = 100;
					}
				}

				// hard zone keys
			} else if(newIndex == 102) {
				if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
					newIndex = 0;
				} else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
					newIndex = 1;
				} else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
					if(!GameControler_Script.zone3Unlock) {
						newIndex = 101;
					} else if(!GameControler_Script.globalUnlock) {
						newIndex = 103;
					}
				} else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
					if(!GameControler_Script.zone2Unlock) {
						newIndex = 100;
					} 
				}
				
				// all unlock keys
			} else if(newIndex == 103) {
				if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)) {
					newIndex = 0;
				} else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)) {
					newIndex = 1;
				} else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
					if(!GameControler_Script.zone3Unlock) {
						newIndex = 101;
					} else if(!GameControler_Script.hardZone1Unlock) {
						newIndex = 102;
					} else if(!GameControler_Script.zone2Unlock) {
						newIndex = 100;
					}
				}
			}
			
			// Runs even when no key was pressed, in which case focus is rebuilt on the same
			// button.
			highlightedButton.resetScale();
				
			if(newIndex < 100) {
				highlightedButton = new ActiveButton(buttonTlist[newIndex], buttonTlist[newIndex].parent.localScale, 1, newIndex);
				highlightedButton.growScaleHighlight(0f);
			} else if (newIndex >= 100) {
				highlightedButton = new ActiveButton(buyButtonsTList[newIndex-100], buyButtonsTList[newIndex - 100].parent.localScale, 2, newIndex - 100);
				// Decoding subtracts 100 to index buyButtonsTList. For example, 101 gives buy
				// index 1, the zone 3 button.
				highlightedButton.growScaleHighlight(0.07f); // y offset for button paragraph
			}
			
		}
		
	}

	void ScaleDownButtons() {
		// Shrinks the five frames to 0.55 and stacks them 4 units apart: Frame_1 at y -8 up to
		// Frame_5 at y 8.
		transform.Find ("Frames_Group/Frame_1").localScale = new Vector3(0.55f, 0.55f, 1f);
		transform.Find ("Frames_Group/Frame_2").localScale = new Vector3(0.55f, 0.55f, 1f);
		transform.Find ("Frames_Group/Frame_3").localScale = new Vector3(0.55f, 0.55f, 1f);
		transform.Find ("Frames_Group/Frame_4").localScale = new Vector3(0.55f, 0.55f, 1f);
		transform.Find ("Frames_Group/Frame_5").localScale = new Vector3(0.55f, 0.55f, 1f);
		
		transform.Find ("Frames_Group/Frame_1").localPosition = new Vector3(0f, -8f, 0f);
		transform.Find ("Frames_Group/Frame_2").localPosition = new Vector3(0f, -4f, 0f);
		transform.Find ("Frames_Group/Frame_3").localPosition = new Vector3(0f, 0f, 0f);
		transform.Find ("Frames_Group/Frame_4").localPosition = new Vector3(0f, 4f, 0f);
		transform.Find ("Frames_Group/Frame_5").localPosition = new Vector3(0f, 8f, 0f);
		
		// The back and restore hit areas get smaller scales than their visuals.
		transform.Find ("ShopBack/BackButton").localScale = new Vector3(0.21f, 0.21f, 1f);
		transform.Find ("ShopBack/Visual_Group/Visual").localScale = new Vector3(0.3f, 0.3f, 1f);
		transform.Find ("ShopRestore/RestoreButton").localScale = new Vector3(0.25f, 0.25f, 1f);
		transform.Find ("ShopRestore/Visual_Group/Visual").localScale = new Vector3(0.35f, 0.35f, 1f);
		
	}
}
