/*
 * Runs a hint-purchase popup that stays inert until Init places its buttons and marks it shown.
 * The cancel button closes it, the ad button plays a video (simulated after 0.5 s in the editor)
 * that ends in VideoAdFinished, and the shop button pauses the game and opens the shop. Closing
 * goes through DestroyPopup(false), which parks the popup off-screen and clears the pause and
 * input locks, so the same instance can be shown again with Init.
 */
using UnityEngine;
using System.Collections;

public class BuyHintsPopup : MonoBehaviour {
	
	public Transform[] buttonTlist;
	public Camera cam;

	
	private ActiveButton activeButton;
	private Transform[] allButtonVTlist;
	
	/// <summary>
	/// Set by Init and cleared by DestroyPopup; while false, Update ignores clicks and Escape.
	/// </summary>
	private bool shownOnScreen = false;
	
	
	
	// Use this for initialization
	void Start () {
		int i = 0;
		
		if(GameObject.Find("MenuGroup")) {
			cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		}
		else if(GameObject.Find("Level_Stage_Group")) {
			cam = GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		}
		
		activeButton = null;
		SetButtonsAccordingToAspectRatio();
		
		allButtonVTlist = new Transform[buttonTlist.Length];
		for(i = 0; i < buttonTlist.Length; i++) {
			allButtonVTlist[i] = buttonTlist[i].parent.Find("Visual_Group");
		}
		Localization_Script.instance.BuyHintsScreenText(transform);
	}
	
	// Custom Methods
	
	public void Init () {
		SetButtons();
		shownOnScreen = true;
	}
	
	void SetButtons() {
		bool videoAvailable = true;
		
		// In the editor the video counts as available.
		if(!Application.isEditor && !Ads_Script.IsVideoAvailable(GameControler_Script.adColonyUnlockZoneID)) {
			videoAvailable = false;
		}
		
		if(videoAvailable) {
			transform.Find("HintAd").localPosition = new Vector3(-5f,-0.35f,15f);
			transform.Find("HintIAP").localPosition = new Vector3(5f,-0.35f,15f);
		}
		else {
			// With no video the ad button is moved out of view and the shop button is centred at x
			// = 0.
			transform.Find("HintAd").localPosition = new Vector3(1000f,1000f,15f);
			transform.Find("HintIAP").localPosition = new Vector3(0f,-0.35f,15f);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!shownOnScreen)
			return;
		
		getButtonClicks();
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			print ("Cancel in Buy Hints Screen");
			AnalyticsManager.logEvent("Cancel in Buy Hints Screen");
			DestroyPopup(false);
		}
	}
	
	void getButtonClicks() {
		int i = 0;
		// On press it records the last button under the pointer, grows it while it is still
		// pointed at, and runs its action only on release over the same button.
		if(Input.GetMouseButtonDown(0)) {
			activeButton = null;
			for(i = 0; i < buttonTlist.Length; i++) {
				
				if(buttonClicked(buttonTlist[i])) {
					activeButton = new ActiveButton(buttonTlist[i],buttonTlist[i].parent.localScale,1,i);
				}
			}
		}
		
		if(activeButton != null) {
			if(buttonClicked(activeButton.buttonT)) {
				activeButton.growScale(0f);
			}
			else {
				activeButton.resetScale();
			}
		}
		
		if(Input.GetMouseButtonUp(0)) {
			if(activeButton != null) {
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
		
	}
	
	
	bool buttonClicked(Transform b) {
		RaycastHit hit;
		
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) {
			// Matched by name, so any hit object sharing the button's name triggers it.
			if(hit.transform.name == b.name) {
				return true;
			}
			return false;
		}
		
		return false;
	}
	
	void doButtonAction(int index) {
		// Cancel the Buy Hints Popup
		if(index == 0) {
			print ("Cancel in Buy Hints Screen");
			AnalyticsManager.logEvent("Cancel in Buy Hints Screen");
			DestroyPopup(false);
		}
		
		// Watch a video ad for a hint
		else if(index == 1) {
			print ("Watch Ad in Buy Hints Popup");
			AnalyticsManager.logEvent("Watch Ad in Buy Hints Popup");
			
			// On a device, if no video is available nothing happens and the popup stays open.
			if(!Application.isEditor) {
				if(Ads_Script.IsVideoAvailable(GameControler_Script.adColonyUnlockZoneID)) {
					InGame_Script.dontBringPauseMenu = true;
					// Music stopped here is restarted in VideoAdFinished.
					Ads_Script.ShowVideoAd(GameControler_Script.adColonyUnlockZoneID,2);
					if(GameControler_Script.musicEnabled)
						Music_Manager_Script.instance.StopAllMusic();
				}
			}
			else {
				// The string overload needs the method name to match CallVideoAdFinished exactly.
				StartCoroutine("CallVideoAdFinished");
			}
		}
		
		// Get From IAP Shop
		else if(index == 2) {
			print ("IAP in Buy Hints Popup");
			
			AnalyticsManager.logEvent("IAP in Buy Hints Popup");
			transform.localPosition = new Vector3(1000f,1000f,1000f);
			// DestroyPopup clears gamePaused and disableAllButtonClicks, so the two lines after it
			// must follow it to lock the game again while the shop is open.
			DestroyPopup(false);
			PauseMenu_Script.disableAllButtonClicks = true;
			
			GameObject.Find("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().MakeGamePause();
			
			// The shop goes under HUD_Main_Group at z = -120 in local space.
			Transform shopT = (Instantiate(GameObject.Find("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().shopPrefab) as GameObject).transform;
			
			shopT.parent = GameObject.Find("HUD_Main_Group").transform;
			shopT.localPosition = new Vector3(0,0,-120);
			
			shopT.GetComponent<Shop_Script>().automaticPurchase = 7;
			
		}
	}
	
	IEnumerator CallVideoAdFinished () {
		yield return new WaitForSeconds(0.5f);
		VideoAdFinished(false);
	}
	
	void SetButtonsAccordingToAspectRatio () {
	}
	
	void ButtonDance () {
		float xVarP,yVarP;
		float stepping = 1f/(allButtonVTlist.Length+1f);
		
		for(int i = 0 ; i < allButtonVTlist.Length; i++) {
			xVarP = (Mathf.PerlinNoise(Time.time*0.7f + stepping*i,0f)-0.5f)*0.4f;
			yVarP = (Mathf.PerlinNoise(0,Time.time*0.7f + stepping*i)-0.5f)*0.4f;
			allButtonVTlist[i].localPosition = new Vector3(xVarP*0.5f,yVarP*0.5f,0.0f);
			allButtonVTlist[i].localEulerAngles = new Vector3(0,0,xVarP*50f);
			allButtonVTlist[i].localScale = new Vector3(xVarP/2f+1f,yVarP/2f+1f,1f);
		}		
		
	}
	
	/// <summary>
	/// Also releases the pause, input and click locks that were held while the popup was open.
	/// </summary>
	void DestroyPopup(bool shouldDestroy) {
		if(shouldDestroy) {
			enabled = false;
			Destroy(gameObject);
		}
		else {
			transform.localPosition = new Vector3(1000f,1000f,1000f);			
		}
		
		MenuSelect_Script.disableAllClicks = false;
		PauseMenu_Script.disableAllButtonClicks = false;
		Input_Script.stopInputs = false;
		
		InGame_Script.gamePaused = false;
		
		shownOnScreen = false;
		
	}
	
	void OnEnable() {
		
	}
	
	void OnDisable() {
		
	}
	 
	/// <summary>
	/// ad_was_shown is only printed; the hint video is requested and the popup closed in either
	/// case.
	/// </summary>
	public void VideoAdFinished (bool ad_was_shown) {
		
		print ("VideoAdFinished : ad_was_shown = " + ad_was_shown);
		
		if(GameControler_Script.musicEnabled)
			Music_Manager_Script.instance.StartAllMusic();
		
		
		GameObject.Find("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().PlayHintVideo(false);
		DestroyPopup(false);
	}
}
