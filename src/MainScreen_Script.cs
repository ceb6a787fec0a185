/*
 * Runs the main menu. It lays out a ring of secondary buttons around the docs button to suit the
 * store build, and slides the remove-ads and Google Play Games icons into view once their
 * conditions hold. It also wobbles the buttons with Perlin noise and turns raycast clicks into
 * screen changes or overlays. Start must run first, because it shifts buttons for the aspect ratio
 * and then records the home positions that later animations return to. Each frame, Update advances
 * three integer-coded state machines before checking MenuSelect_Script.disableAllClicks, so
 * animations keep playing while an overlay blocks input. The docs ring, clicks and Escape handling
 * share docStatus, and all three animations write Lerp_Val before reading it.
 */
using UnityEngine;

public class MainScreen_Script : MonoBehaviour {
	/// <summary>
	/// Click targets. Each entry's position in this array is the index doButtonAction dispatches
	/// on, so order matters. Entry 2 is set up as the settings button, and the last two entries
	/// wobble less in ButtonDance.
	/// </summary>
	public Transform[] buttonTlist;
	public Camera cam;
	
	/// <summary>
	/// Each button's sibling Visual_Group, in the same order as buttonTlist. ButtonDance moves
	/// these, so the click targets themselves stay still.
	/// </summary>
	private Transform[] allButtonVTlist;
	public MenuSelect_Script menuSelectScript_H;
	
	/// <summary>
	/// Open-ring position of each docs child, captured in Start before the ring is collapsed.
	/// SetDocsButton interpolates toward these.
	/// </summary>
	private Vector3[] docButtonsFinalPos;
	/// <summary>
	/// Centre of the collapsed ring: the MainDocs position pushed 3 units along local z.
	/// </summary>
	private Vector3 docStartingPos;
	private Transform[] docTransforms;
	
	public Texture googleAch;
	public Texture googleLeaderboard;
	public Texture amazonGC;
	
	public GameObject exitGamePrefab;
	public GameObject removeAdsPrefab;
	
	/// <summary>
	/// Remove-ads reveal state: 0 off, 10 start, 20 and 25 waiting, 30 sliding in, 100 done. No
	/// branch handles 100, so the group stays where it landed.
	/// </summary>
	private int removeAdsStatus = 10;
	private Vector3 removeAdsGroupStartPosition;
	private Vector3 leaderboardGPGSPosition;
	private Vector3 achievementGPGSPosition;
	/// <summary>
	/// GPGS icon state: 10 checks sign-in, 20 polls until signed in, 30 slides in, and 50 polls
	/// until signed out before going back to 10.
	/// </summary>
	private int iconsForGPGSStatus = 10;
	
	private ActiveButton activeButton;
	private ActiveButton highlightedButton;
	
	/// <summary>
	/// Docs ring state: 0 closed, 10 start opening, 20 opening, 30 open, 40 start closing, 50
	/// closing. Clicks are only read at 0 or 30.
	/// </summary>
	private int docStatus;
	/// <summary>
	/// Sine phase in radians for the ring. It runs from 0 up to 2.2 while opening and from 2.2 back
	/// below 0 while closing.
	/// </summary>
	private float Lerp_ISin_Val;
	private float Lerp_Val;
	/// <summary>
	/// Radians per second, so an open or close takes about 2.2 / 7 = 0.31 s.
	/// </summary>
	private float docOpeningSpeed = 7f;
	private float lerpSinValue;
	private float lerpSinValueGPGS;

	// Use this for initialization
	void Start () {
		int i = 0;
		activeButton = null;
		
		SetMuteButton();
		// Must run before any localPosition below is read, so that the saved home positions
		// include the aspect shift.
		SetButtonsAccordingToAspectRatio();
		
		allButtonVTlist = new Transform[buttonTlist.Length] ;
		for(i = 0; i < buttonTlist.Length; i++)
		{
			allButtonVTlist[i] = buttonTlist[i].parent.Find("Visual_Group");
		}
		
		int numberOfDocsButtons = 5;
		float radiusOfDocs = 3f;
		float startingAngleOffset = 0f;
		
		print("Type: " + GameControler_Script.currentAndroidBuildType);
		
		// Google Play layout: three children spaced 120 degrees apart starting at PI/10, which
		// puts them at 18, 138 and 258 degrees on a radius of 3. MainGC takes the achievements
		// texture but stays outside the ring; IconsForGPGSChecker reveals it instead.
		if(GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			numberOfDocsButtons = 3;
			startingAngleOffset = Mathf.PI/10f;
			
			transform.Find("MainGC/Visual_Group/Visual").GetComponent<Renderer>().material.mainTexture = googleAch;
			
			docTransforms = new Transform[]{
			transform.Find("MainHelp"),
			transform.Find("MainMute"),
			transform.Find("MainCredits")
			};
			
			for(i = 0; i < numberOfDocsButtons; i++)
			{
				docTransforms[i].Find("Visual_Group/shadow").GetComponent<Renderer>().enabled = true;
			}
			
			// The background bars are hidden in this layout, although SetDocsButton still scales
			// them.
			transform.Find("docs_bg_hor_group/bg").GetComponent<Renderer>().enabled = false;
			
			transform.Find("docs_bg_vert_group/bg").GetComponent<Renderer>().enabled = false;
		}
		else if(GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{
			numberOfDocsButtons = 4;
			startingAngleOffset = 0;
			
			transform.Find("MainGC/Visual_Group/Visual").GetComponent<Renderer>().material.mainTexture = amazonGC;
			
			docTransforms = new Transform[]{
				transform.Find("MainGC"),
				transform.Find("MainHelp"),
				transform.Find("MainMute"),
				transform.Find("MainCredits")
			};
			
			for(i = 0; i < numberOfDocsButtons; i++)
			{
				docTransforms[i].Find("Visual_Group/shadow").GetComponent<Renderer>().enabled = false;
			}
			transform.Find("MainGCLB").localPosition = new Vector3(1000f,1000f,1000f);
		}
		
		// numberOfDocsButtons must equal docTransforms.Length, since this loop and SetDocsButton
		// index both arrays in step.
		docButtonsFinalPos = new Vector3[numberOfDocsButtons];
		docStartingPos = transform.Find("MainDocs").localPosition + new Vector3(0,0 ,3);
		float angleBetween = 2*Mathf.PI/numberOfDocsButtons;
		
		// Places each child on its circle point, then records that point as its open position.
		for(i = 0; i < numberOfDocsButtons; i++)
		{
			docTransforms[i].localPosition = docStartingPos + new Vector3(radiusOfDocs*Mathf.Cos(i*angleBetween + startingAngleOffset), radiusOfDocs*Mathf.Sin(i*angleBetween + startingAngleOffset),0); 
			docButtonsFinalPos[i] = docTransforms[i].localPosition;
		}
		
		// Collapses the ring. The open positions are already saved, so the ring can reopen later.
		SetDocsButton(0);
		
		// Each home position is stored first, then the group is moved to a far point until its
		// reveal state machine slides it in.
		removeAdsGroupStartPosition = transform.Find ("MainRemoveAds").localPosition;
		transform.Find ("MainRemoveAds").localPosition = new Vector3(1000,1000,40);
		
		leaderboardGPGSPosition = transform.Find ("MainGCLB").localPosition;
		transform.Find ("MainGCLB").localPosition = new Vector3(1000,1000,40);
		achievementGPGSPosition = transform.Find ("MainGC").localPosition;
		transform.Find ("MainGC").localPosition = new Vector3(1000,1000,40);
		
		// Category A turns the remove-ads reveal off, because Update skips the checker at 0.
		// SetRemoveAdsStatus(10) can switch it back on.
		if(GameControler_Script.categoryNumber == "A"){
			removeAdsStatus = 0;
		}else{
			removeAdsStatus = 10;
		}
		
		
		// The keyboard highlight starts on button 0.
		highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// These state machines run before the click guard, so the icons and the ring keep
		// animating under an overlay.
		IconsForGPGSChecker();
		
		if(removeAdsStatus > 0)
		{
			RemoveAdsChecker();
		}
		
		if(docStatus > 0)
		{
			MoveDocumentButtons();
			// Escape starts closing the ring whenever it is not closed. This sets 40 before the
			// check below, so Escape with the ring open only closes it and does not also open the
			// exit menu in the same frame.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				docStatus = 40;
			}
		}
		
		if(MenuSelect_Script.disableAllClicks)
		{
			return;
		}
		
		ButtonDance();		
		
		// Input is ignored while the ring is animating (states 10, 20, 40 and 50).
		if(docStatus == 0 || docStatus == 30)
		{
			if(GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore || GameControler_Script.currentAndroidBuildType == androidBuildType.MAC)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					ExitGameMenu();
				}
			}
			
			getButtonClicks();
		}
		
	}
	
	/// <summary>
	/// Tracks a press from mouse-down to mouse-up. The pressed button grows while the pointer stays
	/// on it and shrinks back if dragged off. Its action fires only if the release happens over the
	/// same button.
	/// </summary>
	void getButtonClicks()
	{
		int i = 0;
		
		if(Input.GetMouseButtonDown(0))
		{
			activeButton = null;
			// Every button is tested, and if several match, the last index wins.
			for(i = 0; i < buttonTlist.Length; i++)
			{
				if (buttonClicked(buttonTlist[i]))
				{
					activeButton = new ActiveButton(buttonTlist[i], buttonTlist[i].parent.localScale, 1, i);
				}
			}
			
			// A press that hits no button closes an open ring.
			if(activeButton == null && docStatus > 0)
			{
				docStatus = 40;//to close the docs
			}
		}
		
		if(activeButton != null)
		{
			if(buttonClicked(activeButton.buttonT))
			{
				activeButton.growScale(0);
			}
			else
			{
				activeButton.resetScale();
			}
		}
		
		if(Input.GetMouseButtonUp(0) && activeButton != null)
		{
			if(buttonClicked(activeButton.buttonT))
			{
				GameControler_Script.instance.PlayTapSound();
				doButtonAction(activeButton.buttonIndex);//do button action based on which button was released
			}
			if(activeButton.buttonIndex != 2){
				activeButton.resetScale();//settings button does not want its scale restored
			}
			activeButton = null;
		}
		
	}

	/// <summary>
	/// Casts a ray from the mouse through cam and matches the nearest hit by name, not by
	/// reference, so any collider with the same name counts as this button. With no hit it returns
	/// false.
	/// </summary>
	bool buttonClicked(Transform b)
	{
		RaycastHit hit;
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out hit)) {
			if(hit.transform.name == b.name)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Dispatches on the buttonTlist index. Actions 0 to 4 snap the ring shut at once with
	/// SetDocsButton(0) and docStatus 0. Actions 5, 7, 8 and 9 start the animated close (40) only
	/// if the ring is not closed. Actions 10 and 11 leave the ring as it is.
	/// </summary>
	void doButtonAction(int index)
	{
		if(index == 0)
		{
			print ("TapToSelect");
			SetDocsButton(0f);
			docStatus = 0;
			// If the first level of zone 1 is not cleared, zone select is skipped and level 1,1
			// loads directly, with the first-time flags set in InGame_Script and Camera_Script.
			if(GameControler_Script.levelsZone1[0].clearedFlag)
			{
				AnalyticsManager.logEvent("Zone Select Opened");
				menuSelectScript_H.changeScreen(Screens.ZoneSelectScreen);	
			}
			else{
				InGame_Script.firstTimeFromMenu = true;
				Camera_Script.cameraInitialZoomFlag = 1;
				StartCoroutine(GameControler_Script.instance.LoadLevel(1,1));
			}
		}
		else if(index == 1)
		{
			print ("Credit");	
			
			SetDocsButton(0f);
			docStatus = 0;
			AnalyticsManager.logEvent("Credits Opened");
			MenuSelect_Script.disableAllClicks = true;
			
			menuSelectScript_H.changeScreen(Screens.CreditScreen);
		}
		else if(index == 2)
		{
			print ("Settings from Main Screen");	
			AnalyticsManager.logEvent("Settings from Main Screen");
			SetDocsButton(0f);
			docStatus = 0;
			
			// Credits, settings, shop, exit and remove-ads all open on top and set
			// disableAllClicks, which stops this script's button handling in Update.
			Instantiate(menuSelectScript_H.settingsScreen);
			MenuSelect_Script.disableAllClicks = true;
		}
		else if(index == 3)
		{
			print ("Help");	
			
			SetDocsButton(0f);
			docStatus = 0;
			AnalyticsManager.logEvent("Help Screen Opened");
			menuSelectScript_H.changeScreen(Screens.HelpScreen);
			transform.parent.Find ("HelpScreen").GetComponent<HelpScreen_Script>().SetGroupPosToZero();
		}
		else if(index == 4)
		{
			print ("Shop from Main Screen");	
			AnalyticsManager.logEvent("Shop from Main Screen");
			SetDocsButton(0f);
			docStatus = 0;
			
			Instantiate(menuSelectScript_H.shopPrefab);
			MenuSelect_Script.disableAllClicks = true;
		}
		else if(index == 5)
		{
			if(GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
			{
				print ("GPGS Achievements Button");
				AnalyticsManager.logEvent("GPGS Achievements Button");
			}
			else if(GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
			{
				print ("GameCircle Button");
				AnalyticsManager.logEvent("GameCircle Button");
			}
			if(docStatus > 0)
			{
				docStatus = 40;
			}
			
			AchCommon_Script.ShowDashboard();
		}
		else if(index == 6)
		{
			print ("Docs Button");
			// Clicks are only read at docStatus 0 or 30, so this gives 10 (open) from closed or 40
			// (close) from open. MoveDocumentButtons handles both.
			docStatus = docStatus + 10;//will be 20 and the document will be displayed
		}
		else if(index == 7)
		{
			print ("More Game Button");
			AnalyticsManager.logEvent("More Apps Button");
			if(docStatus > 0)
			{
				docStatus = 40;
			}
			Ads_Script.showMoreApps("mainMenu");
		}
		else if(index == 8)
		{
			print ("Exit Button");
			if(docStatus > 0)
			{
				docStatus = 40;
			}
			ExitGameMenu();
		}
		else if(index == 9)
		{
			print ("GPGS Leaderboards Button");
			AnalyticsManager.logEvent("GPGS Leaderboards Button");
			if(docStatus > 0)
			{
				docStatus = 40;
			}
			AchCommon_Script.ShowDashboardLeaderboard();
		}
		else if(index == 10)
		{
			print ("Remove Ads Button Clicked");
			AnalyticsManager.logEvent("Remove Ads Button Clicked");
			BringRemoveAdsGroup();
		}
		else if(index == 11)
		{
			print ("GPGS Sign In-Out Button Clicked");
			AnalyticsManager.logEvent("GPGS Sign In-Out Button Clicked");
			// Toggles sign-in. IconsForGPGSChecker polls once a second, so the icons appear or
			// hide within about a second.
			if( GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().isSignedIn() ){
				GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().signOut();
			}else{
				GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().signIn();
			}
		}
	}
	
	
	/// <summary>
	/// Animates the ring along a sine. When opening, the phase rises from 0 past 2.2, so t =
	/// 1.2*sin(phase) reaches 1.2 at PI/2 (overshoot), falls to about 0.97 at 2.2, then snaps to 1.
	/// Closing plays the same curve backwards from 2.2 until the phase drops below 0, then snaps to
	/// 0. States 10 and 40 only reset the phase and pose, so the next frame animates from a known
	/// start.
	/// </summary>
	void MoveDocumentButtons()
	{
		if(docStatus == 10)
		{
			Lerp_ISin_Val = 0;
			SetDocsButton(0);
			docStatus = 20;
		}
		else if(docStatus == 20)
		{
			Lerp_ISin_Val += Time.deltaTime*docOpeningSpeed;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			SetDocsButton(Lerp_Val*1.2f);
			if(Lerp_ISin_Val > 2.2)
			{
				SetDocsButton(1f);
				Lerp_ISin_Val = 0;
				docStatus = 30;
			}	
		}
		else if(docStatus == 40)
		{
			Lerp_ISin_Val = 2.2f;
			SetDocsButton(1);
			docStatus = 50;
		}
		else if(docStatus == 50)
		{
			Lerp_ISin_Val -= Time.deltaTime*docOpeningSpeed;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			SetDocsButton(Lerp_Val*1.2f);
			if(Lerp_ISin_Val < 0)
			{
				SetDocsButton(0);
				Lerp_ISin_Val = 0;
				docStatus = 0;
			}	
		}
	}
	
	/// <summary>
	/// Unclamped linear interpolation on each axis: t = 0 gives the start, 1 gives the end, and 1.2
	/// lands 20% past the end. The sine animations rely on this for their overshoot.
	/// </summary>
	Vector3 openVector3Lerp(Vector3 startVector, Vector3 endVector3, float t)
	{
		return new Vector3(startVector.x + (endVector3.x - startVector.x)*t,
		                   startVector.y + (endVector3.y - startVector.y)*t,
		                   startVector.z + (endVector3.z - startVector.z)*t);
	}
	
	/// <summary>
	/// Poses the whole ring for the given t. Each child moves from docStartingPos to its open
	/// position and scales from 0.5 to 1, reaching 1.1 at the 1.2 overshoot. Meanwhile the
	/// horizontal background grows along x and the vertical one along y, both from 0. Requires
	/// Start to have filled docTransforms and docButtonsFinalPos.
	/// </summary>
	void SetDocsButton(float lerpVal)
	{
		int i = 0;
		
		for(i = 0; i < docTransforms.Length ; i++)
		{
			docTransforms[i].localPosition = openVector3Lerp(docStartingPos,docButtonsFinalPos[i],lerpVal);
			docTransforms[i].localScale = openVector3Lerp(new Vector3(0.5f,0.5f,0.5f),new Vector3(1f,1f,1f),lerpVal);
		}
		
		transform.Find("docs_bg_hor_group").localScale = openVector3Lerp(new Vector3(0,1,1),new Vector3(1,1,1),lerpVal);
		transform.Find("docs_bg_vert_group").localScale = openVector3Lerp(new Vector3(1,0,1),new Vector3(1,1,1),lerpVal);
		
	}
	
	
	/// <summary>
	/// Spreads buttons horizontally by aspectFactor*10 local units; with aspectFactor 0.1, each
	/// moves 1 unit. MainDocs, Remove Ads, Credits, GC, GCLB, Help, Mute and both background bars
	/// move toward +x, while More Apps, GPGS, Shop and Exit move toward -x. MainExit is first
	/// parked at 1000, so its later shift keeps it off-screen.
	/// </summary>
	void SetButtonsAccordingToAspectRatio()
	{
		transform.Find("MainExit").transform.localPosition = new Vector3(1000,1000,1000);
		
		Transform tempT  = transform.Find("MainDocs").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x + MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		tempT  = transform.Find("MainMoreApps").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x - MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		tempT  = transform.Find("MainGPGS").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x - MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		tempT  = transform.Find("MainShop").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x - MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		
		tempT  = transform.Find("MainExit").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x - MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		
		tempT  = transform.Find("MainRemoveAds").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x + MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
	
		tempT  = transform.Find("MainCredits").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x + MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		tempT  = transform.Find("MainGC").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x + MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		tempT  = transform.Find("MainGCLB").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x + MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		
		tempT  = transform.Find("MainHelp").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x + MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		tempT  = transform.Find("MainMute").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x + MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		
		tempT  = transform.Find("docs_bg_hor_group").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x + MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		tempT  = transform.Find("docs_bg_vert_group").transform;
		tempT.localPosition = new Vector3(tempT.localPosition.x + MenuSelect_Script.aspectFactor*10f, tempT.localPosition.y, tempT.localPosition.z);
		
	}
	
	/// <summary>
	/// Button 2 shows its Options art and hides both on/off visuals, which matches its settings
	/// action in doButtonAction.
	/// </summary>
	void SetMuteButton()
	{
		buttonTlist[2].parent.Find("Visual_Group/Visual/VisualOff").GetComponent<Renderer>().enabled = false;
		buttonTlist[2].parent.Find("Visual_Group/Visual/VisualOn").GetComponent<Renderer>().enabled = false;
		buttonTlist[2].parent.Find("Visual_Group/Visual/Options").GetComponent<Renderer>().enabled = true;
	}
	
	/// <summary>
	/// Wobbles each Visual_Group with Perlin noise sampled at Time.time*0.7 plus an offset of
	/// i/(n+1), so neighbouring buttons move out of step; with 12 buttons the offset step is 1/13.
	/// Noise near 0..1 becomes roughly -0.2..0.2. Most buttons drift about 0.1 units, tilt about 10
	/// degrees and scale about 10%. The last two drift about 0.06, tilt about 2 degrees and scale
	/// about 4%. Expects at least two buttons.
	/// </summary>
	void ButtonDance()
	{
		
		float tempXLength = 0f;
		float tempYLength = 0f;
		float timeDistanceBetweenButtons = 1f/(allButtonVTlist.Length + 1);
		for(int i = 0 ; i < allButtonVTlist.Length-2 ; i++)
		{
			tempXLength = (Mathf.PerlinNoise(Time.time*0.7f+ timeDistanceBetweenButtons*i, 0f) - 0.5f)*0.4f;
			tempYLength = (Mathf.PerlinNoise(0f, Time.time*0.7f+ timeDistanceBetweenButtons*i) - 0.5f)*0.4f;
			allButtonVTlist[i].localPosition = new Vector3(tempXLength*0.5f, tempYLength*0.5f, 0f);
			allButtonVTlist[i].localEulerAngles = new Vector3(0f, 0f, tempXLength*50f);
			allButtonVTlist[i].localScale = new Vector3(tempXLength/2f + 1f, tempYLength/2f+1f, 1f);
		}
		for(int i = allButtonVTlist.Length-2 ; i < allButtonVTlist.Length ; i++)
		{
			tempXLength = (Mathf.PerlinNoise(Time.time*0.7f+ timeDistanceBetweenButtons*i, 0f) - 0.5f)*0.4f;
			tempYLength = (Mathf.PerlinNoise(0f, Time.time*0.7f+ timeDistanceBetweenButtons*i) - 0.5f)*0.4f;
			allButtonVTlist[i].localPosition = new Vector3(tempXLength*0.3f, tempYLength*0.3f, 0f);
			allButtonVTlist[i].localEulerAngles = new Vector3(0f, 0f, tempXLength*10f);
			allButtonVTlist[i].localScale = new Vector3(tempXLength/5f + 1f, tempYLength/5f+1f, 1f);
		}
		
	}
	
	/// <summary>
	/// Spawns the exit overlay and blocks clicks. It is reached from Escape on Google Play or MAC
	/// builds, or from button 8.
	/// </summary>
	void ExitGameMenu()
	{
		print("Quit Application Menu");
		Instantiate(exitGamePrefab);
		MenuSelect_Script.disableAllClicks = true;
	}
	
	/// <summary>
	/// Reveals the remove-ads group once a Remove_Ads interstitial is cached and
	/// GameControler_Script.onlineFileRead is true. If nothing is cached, it requests one and
	/// checks both conditions every second (state 20). If one is already cached, it only checks the
	/// online flag every half second (state 25). State 30 drops the group from 5 units above with
	/// the ring's sine overshoot, then stops at 100.
	/// </summary>
	void RemoveAdsChecker(){
		if(removeAdsStatus == 10){
			if(!Ads_Script.hasCachedInterstitial("Remove_Ads")){
				Ads_Script.cacheInterstitial("Remove_Ads");
				removeAdsStatus = 20;
			}else{
				removeAdsStatus = 25;
			}
			lerpSinValue = 0;
		}else if(removeAdsStatus == 20){
			lerpSinValue += Time.deltaTime;
			if(lerpSinValue > 1){
				if(Ads_Script.hasCachedInterstitial("Remove_Ads") && GameControler_Script.onlineFileRead){
					removeAdsStatus = 30;
				}
				lerpSinValue = 0;
			}
		}else if(removeAdsStatus == 25){
			lerpSinValue += Time.deltaTime;
			if(lerpSinValue > 0.5f){
				lerpSinValue = 0;
				if(GameControler_Script.onlineFileRead){
					removeAdsStatus = 30;
				}
			}
		}else if(removeAdsStatus == 30){
			// lerpSinValue was reset to 0 just before entering 30, so the slide always starts from
			// the top.
			lerpSinValue += Time.deltaTime*7;
			Lerp_Val = Mathf.Sin(lerpSinValue);
			transform.Find ("MainRemoveAds").localPosition = openVector3Lerp(removeAdsGroupStartPosition + new Vector3(0,5,0),removeAdsGroupStartPosition,Lerp_Val*1.2f);
			if(lerpSinValue > 2.2)
			{
				transform.Find ("MainRemoveAds").localPosition = removeAdsGroupStartPosition;
				removeAdsStatus = 100;
			}
		}
	}
	
	/// <summary>
	/// Shows the leaderboard and achievements icons while the Google Play binding on AndroidManager
	/// reports signed in. It polls once a second and slides both icons up from 5 units below over
	/// about 0.31 s. It then keeps polling, and on sign-out parks the icons far away again and
	/// restarts at 10.
	/// </summary>
	void IconsForGPGSChecker(){
		if(iconsForGPGSStatus == 10){
			if( GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().isSignedIn() ){
				iconsForGPGSStatus = 30;
			}else{
				iconsForGPGSStatus = 20;
			}
			lerpSinValueGPGS = 0;
		}else if(iconsForGPGSStatus == 20){
			lerpSinValueGPGS += Time.deltaTime;
			if(lerpSinValueGPGS > 1){
				if( GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().isSignedIn() ){
					iconsForGPGSStatus = 30;
				}
				lerpSinValueGPGS = 0;
			}
		}else if(iconsForGPGSStatus == 30){
			lerpSinValueGPGS += Time.deltaTime*7;
			Lerp_Val = Mathf.Sin(lerpSinValueGPGS);
			transform.Find ("MainGCLB").localPosition = openVector3Lerp(leaderboardGPGSPosition + new Vector3(0,-5,0),leaderboardGPGSPosition,Lerp_Val*1.2f);
			transform.Find ("MainGC").localPosition = openVector3Lerp(achievementGPGSPosition + new Vector3(0,-5,0),achievementGPGSPosition,Lerp_Val*1.2f);
			if(lerpSinValueGPGS > 2.2)
			{
				transform.Find ("MainGCLB").localPosition = leaderboardGPGSPosition;
				transform.Find ("MainGC").localPosition = achievementGPGSPosition;
				lerpSinValueGPGS = 0;
				iconsForGPGSStatus = 50;
			}
		}else if(iconsForGPGSStatus == 50){
			lerpSinValueGPGS += Time.deltaTime;
			if(lerpSinValueGPGS > 1){
				if( !GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().isSignedIn() ){
					transform.Find ("MainGCLB").localPosition = new Vector3(1000,1000,40);
					transform.Find ("MainGC").localPosition = new Vector3(1000,1000,40);
					iconsForGPGSStatus = 10;
				}
				lerpSinValueGPGS = 0;
			}
		}
		
	}
	
	/// <summary>
	/// Opens the remove-ads overlay and blocks menu clicks, as the other overlays do.
	/// </summary>
	void BringRemoveAdsGroup(){
		print ("Bring Remove Ads Menu");
		Instantiate(removeAdsPrefab);
		MenuSelect_Script.disableAllClicks = true;
	}
	
	/// <summary>
	/// Status 10 only restarts the reveal from the off state 0, so it cannot rewind a reveal that
	/// is waiting, sliding or finished. Any other value is taken as given; for example, 0 turns the
	/// checker off.
	/// </summary>
	public void SetRemoveAdsStatus(int status){
		if(status == 10){
			if(removeAdsStatus == 0){
				removeAdsStatus = status;
			}
		}else{
			removeAdsStatus = status;
		}
	}
	
	/// <summary>
	/// Keyboard navigation over the same indices as clicks. Enter or keypad Enter runs the
	/// highlighted action, first moving the highlight back to 0 for buttons 1, 2, 3 and 5.
	/// Otherwise arrows or WASD follow a fixed neighbour map; for example, Up from 4 goes to 8 and
	/// Down from 8 returns to 4. Keys with no entry keep the current index.
	/// </summary>
	void GetKeyInputs()
	{
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) )
		{
			int selectedIndex = highlightedButton.buttonIndex;
			highlightedButton.resetScale();
			if(highlightedButton.buttonIndex == 1 || highlightedButton.buttonIndex == 2 || highlightedButton.buttonIndex == 3 || highlightedButton.buttonIndex == 5){
				highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
			}
			GameControler_Script.instance.PlayTapSound();
			doButtonAction(selectedIndex);
		}else{
			int newHighlightedButton = highlightedButton.buttonIndex;
			if(highlightedButton.buttonIndex == 0){
				if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) ){
					newHighlightedButton = 4;
				}
				// Left reaches the docs button only while the ring is fully closed or fully open,
				// never mid-animation.
				if(docStatus == 0){
					if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) ){
						newHighlightedButton = 6;
					}
				}else if(docStatus == 30){
					if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) ){
						newHighlightedButton = 6;
					}
				}
			}else if(highlightedButton.buttonIndex == 1){
				if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) ){
					newHighlightedButton = 6;
				}else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) ){
					newHighlightedButton = 0;
				}else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) ){
					newHighlightedButton = 2;
				}
			}else if(highlightedButton.buttonIndex == 2){
				if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) ){
					newHighlightedButton = 6;
				}else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) ){
					newHighlightedButton = 3;
				}else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) ){
					newHighlightedButton = 1;
				}
			}else if(highlightedButton.buttonIndex == 3){
				if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) ){
					newHighlightedButton = 6;
				}else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) ){
					newHighlightedButton = 0;
				}else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) ){
					newHighlightedButton = 2;
				}
			}else if(highlightedButton.buttonIndex == 4){
				if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) ){
					newHighlightedButton = 8;
				}else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) ){
					newHighlightedButton = 0;
				}
			}else if(highlightedButton.buttonIndex == 5){
				if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) ){
					newHighlightedButton = 0;
				}else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) ){
					newHighlightedButton = 6;
				}else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) ){
					newHighlightedButton = 3;
				}else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) ){
					newHighlightedButton = 1;
				}
			}else if(highlightedButton.buttonIndex == 6){
				// With the ring open, the arrows reach its children. With it closed, only Right
				// back to 0 works.
				if(docStatus == 0){
					if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) ){
						newHighlightedButton = 0;
					}
				}else if(docStatus == 30){
					if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) ){
						newHighlightedButton = 0;
					}else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) ){
						newHighlightedButton = 2;
					}else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) ){
						newHighlightedButton = 3;
					}else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) ){
						newHighlightedButton = 1;
					}
				}
			}else if(highlightedButton.buttonIndex == 8){
				if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) ){
					newHighlightedButton = 4;
				}
			}
			// The highlight is rebuilt and regrown on every call, even when the index has not
			// changed.
			highlightedButton.resetScale();
			highlightedButton = new ActiveButton(buttonTlist[newHighlightedButton], buttonTlist[newHighlightedButton].parent.localScale, 1, newHighlightedButton);
			highlightedButton.growScaleHighlight(0);
		}
	}
	
	/// <summary>
	/// Sets fixed small scales on the visuals and the button children of the main buttons. It
	/// overwrites the scales rather than multiplying them, so repeated calls give the same result.
	/// </summary>
	void ScaleDownButtons()
	{
		transform.Find("MainTapToStart/TapToStartButton").localScale = new Vector3(0.4f,0.4f,1);
		transform.Find("MainShop/Visual_Group/Visual").localScale = new Vector3(0.4f,0.4f,1);
		transform.Find("MainShop/ShopButton").localScale = new Vector3(0.3f,0.3f,1);
		transform.Find("MainExit/Visual_Group/Visual").localScale = new Vector3(0.4f,0.4f,1);
		transform.Find("MainExit/ExitButton").localScale = new Vector3(0.22f,0.22f,1);
		transform.Find("MainDocs/Visual_Group/Visual").localScale = new Vector3(0.4f,0.4f,1);
		transform.Find("MainDocs/DocsButton").localScale = new Vector3(0.25f,0.25f,1);
		transform.Find("MainCredits/Visual_Group/Visual").localScale = new Vector3(0.3f,0.3f,1);
		transform.Find("MainCredits/CreditsButton").localScale = new Vector3(0.22f,0.22f,1);
		transform.Find("MainGC/Visual_Group/Visual").localScale = new Vector3(0.3f,0.3f,1);
		transform.Find("MainGC/GCButton").localScale = new Vector3(0.22f,0.22f,1);
		transform.Find("MainHelp/Visual_Group/Visual").localScale = new Vector3(0.31f,0.31f,1);
		transform.Find("MainHelp/HelpButton").localScale = new Vector3(0.22f,0.22f,1);
		transform.Find("MainMute/Visual_Group/Visual/Options").localScale = new Vector3(0.28f,0.28f,1);
		transform.Find("MainMute/MuteButton").localScale = new Vector3(0.22f,0.22f,1);
	}
}
