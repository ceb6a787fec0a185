/*
 * Runs the in-level pause menu as a state machine on the static pauseStatus. At 5 it lays out the
 * buttons, at 10 it slides the panel in, and at 20 it reads clicks. At 25 and 30 it slides the
 * panel out, then the game unpauses and the state returns to 0. getButtonClicks raycasts from the
 * HUD camera and passes the chosen index to doButtonAction. Outside category A, retries feed a
 * counter that shows an interstitial ad every few retries, and a keyboard coroutine moves a
 * highlight over the same buttons and fires the same actions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PauseMenu_Script : MonoBehaviour {
	
	public Transform[] buttonTlist;
	public Camera cam;
	private ActiveButton activeButton;
	public static int maxNumRetriesBeforeDisplayingAd = 3;
	
	public static int pauseStatus = 0;

	/// <summary>
	/// Phase fed to Mathf.Sin; it grows by 4 per second, so each slide runs until it passes 1.54,
	/// about 0.385 s, where the sine is already about 0.9995.
	/// </summary>
	private float Lerp_ISin_Val = 0;
	private float Lerp_Val = 0;
	/// <summary>
	/// While true, Update returns at once, so animations and input both stop; retry, exit, shop and
	/// skip-level set it when control passes elsewhere.
	/// </summary>
	public static bool disableAllButtonClicks = false;

	/// <summary>
	/// Static and not reset in Start, so the count carries across the scene reloads that
	/// RetryCurrentLevel starts.
	/// </summary>
	public static int numRetriesBeforeDisplayingAd = 0;
	
	void  Start ()  {
		print("maxNumRetriesBeforeDisplayingAd : " + maxNumRetriesBeforeDisplayingAd);
		
		// Reset here because the static flag may still be true from the previous scene, for
		// example after a retry reload.
		disableAllButtonClicks = false;
		cam = GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		pauseStatus = 0;
		activeButton = null;
		
		SetMuteButton();
		SetButtonsAccordingToAspectRatio();
		
		// The localized label's @@ placeholder becomes zone-level, for example "2-3".
		transform.Find("LevelNumber/Visual").GetComponent<UILabel>().text = 
			Localization_Script.instance.menuStrings[(int)menuKeys.LevelNumber].Replace("@@", InGame_Script.currentZoneNumber + "-" + InGame_Script.currentLevelNumber );
		
		// Outside category A, preload the interstitial keyed by the absolute level,
		// currentLevelNumber + (zone - 1) * 11; zone 2 level 3 gives Level_14_End, the same key
		// RetryCurrentLevel checks and shows.
		if(GameControler_Script.categoryNumber != "A"){
			if (! Ads_Script.hasCachedInterstitial ("Level_" + (InGame_Script.currentLevelNumber + (InGame_Script.currentZoneNumber - 1) * 11) + "_End")) {
				Ads_Script.cacheInterstitial ("Level_" + (InGame_Script.currentLevelNumber + (InGame_Script.currentZoneNumber - 1) * 11) + "_End");
			}
		}
		// GetKeyInputs dereferences this without a null check, so Start must run before it.
		highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
	}
	
	void  Update ()  {
		
		if(disableAllButtonClicks){
			return;
		}
		
		// Animate in !!
		if(pauseStatus == 0){
			return;
		}
		else if(pauseStatus == 5) {
			Lerp_ISin_Val = 0;
			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group").transform.localPosition = new Vector3(-87, 85, 20);
			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Stars_Group").transform.localPosition = new Vector3(-120, 85, 20);
			
			// The layout is rechecked on every opening because it depends on unlock flags and
			// video availability at that moment.
			SetPauseButtons();
			
			pauseStatus = 10;
		}
		// Animate in !!
		else if(pauseStatus == 10) {
			
			Lerp_ISin_Val += Time.deltaTime * 4;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			
			transform.localPosition = 
				Vector3.Lerp(new Vector3(-400, 0, 20), new Vector3(0, 0, 20), Lerp_Val);
			
			GameObject.Find("HUD_Main_Group/HUD_Group/Pause_Group").transform.localPosition = 
				Vector3.Lerp(new Vector3(0, 85, 50), new Vector3(0, 130, 50), Lerp_Val);
			GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Refresh_Group").transform.localPosition =
				Vector3.Lerp(new Vector3(125, 85, 50), new Vector3(125, 130, 50), Lerp_Val);
			
			// Sin is still short of 1 at the threshold, so positions are snapped to their exact
			// end values before input starts.
			if(Lerp_ISin_Val > 1.54){
				transform.localPosition = new Vector3(0, 0, 20);
				
				GameObject.Find("HUD_Main_Group/HUD_Group/Pause_Group").transform.localPosition = new Vector3(0, 130, 50);
				GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Refresh_Group").transform.localPosition = new Vector3(125, 130, 50);
				
				pauseStatus = 20;
			}
		}
		// Read button clicks !!
		else if(pauseStatus == 20){
			
			getButtonClicks();
		}

		else if(pauseStatus == 25){
			

			
			InGame_Script.highlighterTransform.localPosition = new Vector3(1000,1000,1000);
			print("1000");
			
			Lerp_ISin_Val = 0;
			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group").transform.localPosition = new Vector3(-87, 85, 50);
			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Stars_Group").transform.localPosition = new Vector3(-120, 85, 50);
			
			pauseStatus = 30;
		}

		else if(pauseStatus == 30) {
			
			// The same easing runs backwards through 1 - sin, returning the panel toward x -400
			// and the Pause and Refresh groups to y 85.
			Lerp_ISin_Val += Time.deltaTime * 4;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			
			transform.localPosition = 
				Vector3.Lerp(new Vector3(-400, 0, 20), new Vector3(0, 0, 20), 1f - Lerp_Val);
			
			GameObject.Find("HUD_Main_Group/HUD_Group/Pause_Group").transform.localPosition = 
				Vector3.Lerp(new Vector3(0, 85, 50), new Vector3(0, 130, 50), 1f - Lerp_Val);
			GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Refresh_Group").transform.localPosition =
				Vector3.Lerp(new Vector3(125, 85, 50), new Vector3(125, 130, 50), 1f - Lerp_Val);
			
			if(Lerp_ISin_Val > 1.54){
				transform.localPosition = new Vector3(-400, 0, 20);
				
				GameObject.Find("HUD_Main_Group/HUD_Group/Pause_Group").transform.localPosition = new Vector3(0, 85, 50);
				GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Refresh_Group").transform.localPosition = new Vector3(125, 85, 50);
				
				// Unpausing waits until the slide-out ends; state 0 then leaves Update idle.
				InGame_Script.instance.MakeGameUnPause();
				
				pauseStatus = 0;
			}
		}
		
	}
	
	private void getButtonClicks(){
		
		// Escape starts closing, but the rest of this call still runs, so a release in the same
		// frame can still fire an action.
		if(Input.GetKeyDown (KeyCode.Escape)) {
			
			print ("Resume");
			
			pauseStatus = 25;
		}
		
		int i = 0;
		// check if button is pressed
		if(Input.GetMouseButtonDown(0)){
			// Each press clears the previous choice; every button is compared with the same
			// raycast hit, so among matching names the last one in buttonTlist wins.
			activeButton = null;
			for( i = 0; i < buttonTlist.Length; i++ ){
				
				if(buttonClicked( buttonTlist[i] )){
					activeButton = new ActiveButton(buttonTlist[i], buttonTlist[i].parent.localScale, 1, i);
				}
			}
		}
		
		// While held, the button grows only while the pointer stays over it and shrinks back on
		// drag-off.
		if(activeButton != null){
			if(buttonClicked(activeButton.buttonT)){
				activeButton.growScale(3);
			}
			else{
				activeButton.resetScale();
			}
		}
		
		
		// An action fires only if the release lands on the pressed button; the selection is
		// cleared either way.
		if(Input.GetMouseButtonUp(0) && activeButton != null){
			if(buttonClicked(activeButton.buttonT)){
				Sound_Manager_Script.instance.PlaySound(soundsList.buttonClick);
				doButtonAction(activeButton.buttonIndex);
			}
			
			activeButton.resetScale();
			activeButton = null;
		}
	}
	
	/// <summary>
	/// Casts one ray from the HUD camera through the pointer and matches by name, not reference, so
	/// any object with that name counts; no hit gives false.
	/// </summary>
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
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		
		// Indices follow buttonTlist order: 0 resume, 1 retry, 2 exit, 3 mute, 4 shop, 5 skip
		// level; any other index does nothing.
		if(index == 0){
			
			print ("Resume");
			
			pauseStatus = 25;
		}
		else if(index == 1){
			
			print ("Retrry");
			
			parameters.Add("Level Number ", string.Empty + (InGame_Script.currentLevelNumber + (InGame_Script.currentZoneNumber - 1) * 11) );
			AnalyticsManager.logEvent("Retry in Pause Menu Clicked", parameters);
			
			disableAllButtonClicks = true;
			
			RetryCurrentLevel();
		}
		else if(index == 2){
			
			print ("Exit");
			
			parameters.Add("Level Number ", string.Empty + (InGame_Script.currentLevelNumber + (InGame_Script.currentZoneNumber - 1) * 11) );
			AnalyticsManager.logEvent("Exit in Pause Menu Clicked", parameters);
			
			disableAllButtonClicks = true;
			
			// Tells the menu scene to open level select on the current zone, shows the loading
			// texture, then starts the load.
			MenuSelect_Script.screenToLoad = Screens.levelSelectScreen;
			LevelSelectScreen_Script.selectedZone = InGame_Script.currentZoneNumber;
			GameObject.Find("LoadingScreen").GetComponent<Renderer>().material.mainTexture = InGame_Script.instance.loadingTexture;
			StartCoroutine( GameControler_Script.instance.LoadMenu() );
		}

		else if(index == 3){
			
			AnalyticsManager.logEvent("Mute in Pause Menu Clicked");
			
			// One toggle for both settings: if either is on, both go off; only when both are off
			// do both turn on, and the choice is saved at once.
			if(GameControler_Script.soundEnabled || GameControler_Script.musicEnabled){
				GameControler_Script.soundEnabled = false;
				GameControler_Script.musicEnabled = false;
			}
			else{
				GameControler_Script.soundEnabled = true;
				GameControler_Script.musicEnabled = true;
			}
			SetMuteButton();
			GameControler_Script.instance.SaveData();
		}
		else if(index == 4){
			
			AnalyticsManager.logEvent("Shop in Pause Menu Clicked");
			
			// The shop popup is parented under HUD_Main_Group at z -120, and both click flags are
			// raised so neither the menu scene nor this menu reacts while it is open.
			Transform t = (Instantiate( GameObject.Find ("Main_Controller").GetComponent<InGame_Script>().shopPrefab ) as GameObject).transform;
			t.parent = GameObject.Find("HUD_Main_Group").transform;
			t.localPosition = new Vector3(0,0,-120);
			
			MenuSelect_Script.disableAllClicks = true;
			
			disableAllButtonClicks = true;
		}
		else if(index == 5){
			
			print ("Skip Level");
			
			parameters.Add("Level Number ", string.Empty + (InGame_Script.currentLevelNumber + (InGame_Script.currentZoneNumber - 1) * 11) );
			AnalyticsManager.logEvent("Skip Level in Pause Menu", parameters);
			
			
			// Hands the current level and zone to the video-ad popup through its static fields
			// before creating it.
			WatchVideoAd_Script.levelToUnlock = InGame_Script.currentLevelNumber;
			WatchVideoAd_Script.zoneToUnlock = InGame_Script.currentZoneNumber;
			
			Transform t = (Instantiate( GameObject.Find ("Main_Controller").GetComponent<InGame_Script>().watchVideoAdPrefab ) as GameObject).transform;
			t.parent = GameObject.Find("HUD_Main_Group").transform;
			t.localPosition = new Vector3(0,0,-120);
			
			MenuSelect_Script.disableAllClicks = true;
			disableAllButtonClicks = true;
		}
		
	}
	
	/// <summary>
	/// VisualOn shows when sound or music is enabled, VisualOff only when both are off; both sit
	/// under the mute button's parent.
	/// </summary>
	private void SetMuteButton(){
		
		if(GameControler_Script.soundEnabled || GameControler_Script.musicEnabled){
			buttonTlist[3].parent.Find("VisualOff").GetComponent<Renderer>().enabled = false;
			buttonTlist[3].parent.Find("VisualOn").GetComponent<Renderer>().enabled = true;
		}
		else{
			buttonTlist[3].parent.Find("VisualOff").GetComponent<Renderer>().enabled = true;
			buttonTlist[3].parent.Find("VisualOn").GetComponent<Renderer>().enabled = false;
		}
	}
	
	// Set buttons
	private void SetButtonsAccordingToAspectRatio(){
		
		// Mute and Shop move left, Exit and LevelNumber right, by aspectFactor * 80 from their
		// current spot (0.5 gives 40 units); each call adds the offset again, so it runs once from
		// Start.
		Transform t;

		t = transform.Find("Mute").transform;
		t.localPosition = new Vector3(t.localPosition.x - (InGame_Script.aspectFactor * 80), t.localPosition.y, t.localPosition.z);
		
		t = transform.Find("Exit").transform;
		t.localPosition = new Vector3(t.localPosition.x + (InGame_Script.aspectFactor * 80), t.localPosition.y, t.localPosition.z);

		t = transform.Find("Shop").transform;
		t.localPosition = new Vector3(t.localPosition.x - (InGame_Script.aspectFactor * 80), t.localPosition.y, t.localPosition.z);

		t = transform.Find("LevelNumber").transform;
		t.localPosition = new Vector3(t.localPosition.x + (InGame_Script.aspectFactor * 80), t.localPosition.y, t.localPosition.z);
		
	}
	
	private void SetPauseButtons(){
		
		// Skip Level is offered only for a level opened from the menu whose number differs from
		// numberOfLevelsZone1, that is not zone 1 level 1, and whose entry in its zone's level
		// array is still locked.
		bool showSkipLevel = false;
		
		if(InGame_Script.loadedFromMenu && InGame_Script.currentLevelNumber != GameControler_Script.numberOfLevelsZone1){
			if(InGame_Script.currentLevelNumber != 1 || InGame_Script.currentZoneNumber != 1){
				
				if(InGame_Script.currentZoneNumber == 1 && ! GameControler_Script.levelsZone1[InGame_Script.currentLevelNumber].unlockedFlag){
					showSkipLevel = true;
				}
				if(InGame_Script.currentZoneNumber == 2 && ! GameControler_Script.levelsZone2[InGame_Script.currentLevelNumber].unlockedFlag){
					showSkipLevel = true;
				}
				if(InGame_Script.currentZoneNumber == 3 && ! GameControler_Script.levelsZone3[InGame_Script.currentLevelNumber].unlockedFlag){
					showSkipLevel = true;
				}
				if(InGame_Script.currentZoneNumber == 4 && ! GameControler_Script.levelsZoneHard1[InGame_Script.currentLevelNumber].unlockedFlag){
					showSkipLevel = true;
				}
				if(InGame_Script.currentZoneNumber == 5 && ! GameControler_Script.levelsBedroom[InGame_Script.currentLevelNumber].unlockedFlag){
					showSkipLevel = true;
				}
			}
		}
		// Outside the editor a video must also be ready for the unlock zone; the editor skips that
		// check.
		if(showSkipLevel && ! (Application.isEditor) && ! Ads_Script.IsVideoAvailable(GameControler_Script.adColonyUnlockZoneID)){
			showSkipLevel = false;
		}

		if(! showSkipLevel){
			
			// Without skip, Resume takes the top slot, wider at x scale 24, Retry sits below and
			// SkipLevel is parked at y 1000; with skip, Resume and Retry share the bottom row and
			// SkipLevel takes the top.
			transform.Find("Resume").localPosition = new Vector3(0, 20, -5);
			transform.Find("Resume").localScale = new Vector3(24, 12, 10);
			transform.Find("Retry").localPosition = new Vector3(0, -35, -5);
			
			transform.Find("SkipLevel").localPosition = new Vector3(0, 1000, -5);
		}
		else{
			
			transform.Find("Resume").localPosition = new Vector3(-45, -35, -5);
			transform.Find("Resume").localScale = new Vector3(22, 12, 10);
			transform.Find("Retry").localPosition = new Vector3(45, -35, -5);
			
			transform.Find("SkipLevel").localPosition = new Vector3(0, 20, -5);
		}
	}

	public void RetryCurrentLevel() {
		if(GameControler_Script.categoryNumber != "A"){
			// With a maximum of 3, the third retry shows the ad and resets the count; if no ad is
			// cached the count keeps climbing, so the next retry that finds one shows it.
			numRetriesBeforeDisplayingAd ++;
			if(numRetriesBeforeDisplayingAd >= maxNumRetriesBeforeDisplayingAd  &&
			   Ads_Script.hasCachedInterstitial ("Level_" + (InGame_Script.currentLevelNumber + (InGame_Script.currentZoneNumber - 1) * 11) + "_End")){
				numRetriesBeforeDisplayingAd = 0;
				Ads_Script.showInterstitial ("Level_" + (InGame_Script.currentLevelNumber + (InGame_Script.currentZoneNumber - 1) * 11) + "_End");
			}
		}
		// Reloads the current scene by index whether or not an ad was shown.
		StartCoroutine(GameControler_Script.instance.LoadLevel(Application.loadedLevel));
	}
	
	
	// Button selection through keyboard
	private ActiveButton highlightedButton;
	/// <summary>
	/// Enter resets the highlight's scale, waits for the end of the frame, then plays the click and
	/// runs the highlighted action.
	/// </summary>
	IEnumerator GetKeyInputs(){

		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)){
			int selectedIndex = highlightedButton.buttonIndex;
			highlightedButton.resetScale();
			yield return new WaitForEndOfFrame();
			Sound_Manager_Script.instance.PlaySound(soundsList.buttonClick);
			doButtonAction(selectedIndex);
			yield break;
		}
		
		// Arrow or WASD keys follow a fixed map, for example from Resume (0) up goes to Mute (3),
		// right to Retry (1), down to Exit (2); index 5 has no branch, so it stays put.
		int newIndex = highlightedButton.buttonIndex;
		
		// Navigate among the buttons using arrows/w/a/s/d keys
		if(highlightedButton.buttonIndex == 0){

			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)){ 
				newIndex = 3;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)){  
				newIndex = 1;
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)){ 
				newIndex = 2;
			}

		}
		else if(highlightedButton.buttonIndex == 1){

			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) ||  
			   Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)){ 
				newIndex = 3;
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)){  
				newIndex = 0;
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)){ 
				newIndex = 4;
			}

		}
		
		else if(highlightedButton.buttonIndex == 2){

			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)){  
				newIndex = 0;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)){  
				newIndex = 4;
			}
		}
		
		else if(highlightedButton.buttonIndex == 3){

			if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) ||  
			   Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)){  
				newIndex = 1;
			}
		}
		
		else if(highlightedButton.buttonIndex == 4){

			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)){  
				newIndex = 1;
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)){  
				newIndex = 2;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)){  
				newIndex = 3;
			}
		}
		
		
		// Runs even when no key moved the index, so the highlight is reset, rebuilt and grown on
		// the same button.
		highlightedButton.resetScale();
		highlightedButton = new ActiveButton(buttonTlist[newIndex], buttonTlist[newIndex].parent.localScale, 1, newIndex);
		highlightedButton.growScaleHighlight(1);
	}
	
	private void ScaleDownButtons(){
	}

	
}
