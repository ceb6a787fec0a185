/*
 * Runs a remove-ads confirmation popup whose buttons wobble on Perlin noise. It takes its raycast
 * camera from whichever scene group exists, tracks press and release like the pause menu, and
 * hands indices to doButtonAction: 0 cancels, and 1 shows the Remove_Ads interstitial. Escape also
 * cancels. DestroyPopup closes the popup and gives clicks back to the shop screen when one exists,
 * or to the main menu otherwise.
 */
using UnityEngine;

public class RemoveAds_Script : MonoBehaviour {
	
	public Transform[] buttonTlist;
	public Camera cam;
	private ActiveButton activeButton;
	
	public static int levelToUnlock = 1, zoneToUnlock = 1;
	
	private Transform[] allButtonVTlist;
	
	void  Start ()  {	
		int i = 0;
		
		// The menu scene uses Main Camera and the level scene the HUD camera; if neither group
		// exists, cam keeps its inspector value.
		if(GameObject.Find("MenuGroup")){
			cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		}
		else if(GameObject.Find("Level_Stage_Group")){
			cam = GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		}
		
		activeButton = null;
		
		SetButtonsAccordingToAspectRatio();
		
		// Each entry is the Visual_Group beside a button, so ButtonDance moves the visuals while
		// the raycast targets stay still.
		allButtonVTlist = new Transform[buttonTlist.Length];
		for( i = 0; i < buttonTlist.Length; i++ ){
			allButtonVTlist[i] = buttonTlist[i].parent.Find("Visual_Group");
		}
		
		Localization_Script.instance.ChangeRemoveAdsScreenText(transform);


	}

	void  Update ()  {	
		getButtonClicks();
		ButtonDance();
		
		if(Input.GetKeyDown (KeyCode.Escape)) {
			
			print ("Cancel in Remove Ads Menu");
			AnalyticsManager.logEvent("Cancel in Remove Ads Menu");
			
			DestroyPopup(true);
		}
	}
	
	
	private void getButtonClicks(){
		
		int i = 0;
		// check if button is pressed
		if(Input.GetMouseButtonDown(0)){
			activeButton = null;
			for( i = 0; i < buttonTlist.Length; i++ ){
				
				if(buttonClicked( buttonTlist[i] )){
					activeButton = new ActiveButton(buttonTlist[i], buttonTlist[i].parent.localScale, 1, i);
				}
			}
		}
		
		
		if(activeButton != null){
			if(buttonClicked(activeButton.buttonT)){
				activeButton.growScale(0);
			}
			else{
				activeButton.resetScale();
			}
		}
		
		
		if(Input.GetMouseButtonUp(0) && activeButton != null){
			if(buttonClicked(activeButton.buttonT)){
				
				if(GameControler_Script.instance){
					GameControler_Script.instance.PlayTapSound();
				}
				
				// Only type 1 buttons act; every button built above has type 1.
				if(activeButton.buttonType == 1){
					doButtonAction(activeButton.buttonIndex);
				}
			}
			
			activeButton.resetScale();
			activeButton = null;
		}
	}
	
	// Check if a button is clicked/touched
	private bool buttonClicked(Transform b){
		
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit)){
			if (hit.transform.name == b.name){
				return true;
			}
			return false;
		} 
		else{
			return false;
		}
	}
	
	private void doButtonAction(int index){
		
		if(index == 0){
			
			print ("Cancel in Remove Ads Menu");
			AnalyticsManager.logEvent("Cancel in Remove Ads Menu");
			
			DestroyPopup(true);
		}
		else if(index == 1){
			
			// Whether ShopRemoveAds exists decides which source the analytics event reports.
			if(GameObject.Find("ShopRemoveAds")){
				print ("Yes in Remove Ads Menu from Shop");
				AnalyticsManager.logEvent("Yes in Remove Ads Menu from Shop");
			}
			else{
				print ("Yes in Remove Ads Menu from Main Menu");
				AnalyticsManager.logEvent("Yes in Remove Ads Menu from Main Menu");
			}
			
			
			// The popup and any remove-ads buttons are moved far away before the interstitial
			// shows.
			transform.localPosition = new Vector3(1000,1000,1000);
			
			if(GameObject.Find("MainRemoveAds")){
				GameObject.Find("MainRemoveAds").transform.localPosition = new Vector3(1000,1000,40);
			}
			if(GameObject.Find("ShopRemoveAds")){
				GameObject.Find("ShopRemoveAds").transform.localPosition = new Vector3(1000,1000,10);
			}

			Ads_Script.showInterstitial("Remove_Ads");
			
			DestroyPopup(true);
		}
		
	}
	
	// Set buttons
	private void SetButtonsAccordingToAspectRatio(){
	}
	
	private void ButtonDance(){
		
		float speed = 0.7f;
		float angleFactor = 0.4f;
		
		float xNoise, yNoise;
		// Spreads the noise phases: with 2 buttons the step is 1/3, giving offsets 0 and 0.333, so
		// the buttons wobble out of step.
		float phaseStep = 1f / (allButtonVTlist.Length + 1);
		for(int i = 0; i < allButtonVTlist.Length; i++){
			// Perlin noise is roughly 0..1, so after centering and scaling, xNoise lies about
			// within ±0.2, giving up to about ±10 degrees of tilt.
			xNoise = (Mathf.PerlinNoise(Time.time * speed + phaseStep * i, 0)-0.5f) * angleFactor;
			yNoise = (Mathf.PerlinNoise(0, Time.time * speed + phaseStep * i)-0.5f) * angleFactor;
			
			// Offsets stay within about ±0.1 and scales within about 0.9 to 1.1.
			allButtonVTlist[i].localPosition = new Vector3(xNoise * 0.5f, yNoise * 0.5f, 0);
			allButtonVTlist[i].localEulerAngles = new Vector3(0.0f, 0.0f, xNoise*50f);
			allButtonVTlist[i].localScale = new Vector3((xNoise/2f) * 1.0f + 1.0f, (yNoise/2f) * 1.0f + 1.0f, 1.0f);
		}
	}

	
	/// <summary>
	/// True destroys the popup, and Destroy takes effect after this frame, so the rest still runs;
	/// false only moves it away. Either way shop clicks return, and an open shop clone takes over;
	/// otherwise menu clicks are re-enabled.
	/// </summary>
	private void DestroyPopup(bool shouldDestroy){
		
		if(shouldDestroy){
			this.enabled = false;
			Destroy (this.gameObject);
		}
		else{
			transform.localPosition = new Vector3(1000,1000,1000);
		}
		Shop_Script.disableAllClicks = false;
		if(GameObject.Find("ShopScreen(Clone)")){
			GameObject.Find("ShopScreen(Clone)").GetComponent<Shop_Script>().ShopBackAfterRemoveAdsGroup();
		}
		else{
			MenuSelect_Script.disableAllClicks = false;
		}
		
	}
	
} // End Of Class
