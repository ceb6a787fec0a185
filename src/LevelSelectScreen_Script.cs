/*
 * Runs the level-select screen. Start collects each level's button from levelsgroup, renames it,
 * and calls changeZone to paint the current zone's lock, skip, star and image state. Each frame,
 * Update animates every button through ButtonDance and handles mouse input in getButtonClicks: a
 * raycast from cam finds the pressed button, and the action fires on release through
 * doButtonAction or doLevelButtonAction. State is shared with other scripts through static fields
 * such as selectedZone, MenuSelect_Script.disableAllClicks and the ZoneSelectScreen_Script and
 * WatchVideoAd_Script zone fields. In each zone, at most one locked level is offered as a video-ad
 * skip, and skipLevelNumber records which one.
 */
using UnityEngine;

public class LevelSelectScreen_Script : MonoBehaviour 
{
	/// <summary>
	/// Non-level buttons. The array index is what doButtonAction receives: 0 returns to zone
	/// select, 1 opens the shop and 2 opens the jigsaw screen.
	/// </summary>
	public Transform[] buttonTlist; 
	public Transform levelsgroup; 
	/// <summary>
	/// The button pressed during the current mouse press, or null when no press is in progress.
	/// </summary>
	public ActiveButton activeButton;

	/// <summary>
	/// Start passes this to changeZone, so a value set before Start decides which zone is shown
	/// first.
	/// </summary>
	public static int selectedZone = 1;
	public Camera cam; 

	
	public MenuSelect_Script menuSelectScript_H ; 
	public Transform levelSelectBG ; 
	/// <summary>
	/// Entry i holds the LevelButton under child "Level(i+1)". It shares its index with levelsList.
	/// </summary>
	private Transform[] levelButtonTlist ; 
	private Level[] levelsList ;
	
	/// <summary>
	/// Visual_Group of every button, with buttonTlist entries first and level buttons after them,
	/// in the order ButtonDance animates them.
	/// </summary>
	private Transform[] allButtonVTlist ; 
	
	/// <summary>
	/// Keyboard focus used by GetKeyInputs. Start sets it to the first level button.
	/// </summary>
	private ActiveButton highlightedButton ; 
	
	public Material[] zoneMatList ; 

	/// <summary>
	/// Index of the locked level offered as a video-ad skip. 1000 stands for no offer, so the
	/// skipLevelNumber == counter test in getButtonClicks fails for every index below 1000.
	/// </summary>
	private int skipLevelNumber = 1000;
	
	
	void Start ()
	{
		
		int buttonIndex = 0 ; 
		activeButton = null; 	

		// levelButtonTlist must be filled before changeZone runs, because changeZone returns early
		// while the array is null.
		levelButtonTlist = new Transform[levelsgroup.childCount];		

		for(buttonIndex=0 ; buttonIndex<levelsgroup.childCount ; buttonIndex++)
		{
			// Children are looked up by 1-based names but renamed with 0-based numbers. For
			// example, Level3/LevelButton becomes "Level2Button". buttonClicked matches by name,
			// so each button needs a unique name. A missing LevelN child makes Find return null,
			// and the rename then throws.
			levelButtonTlist[buttonIndex] = levelsgroup.Find("Level"+(buttonIndex+1)+"/LevelButton") ; 	
			levelButtonTlist[buttonIndex].name = "Level" + buttonIndex + "Button" ; 
		}
		

		// This is the first call that paints the buttons. Any earlier changeZone call only stored
		// the zone.
		changeZone(selectedZone);
		SetButtonsAccordingToAspectRatio () ;
		
		allButtonVTlist = new Transform[buttonTlist.Length + levelsgroup.childCount] ; 
		
		for(buttonIndex= 0 ; buttonIndex<buttonTlist.Length; buttonIndex++)
		{
			allButtonVTlist[buttonIndex] = buttonTlist[buttonIndex].parent.Find("Visual_Group") ; 
		}
		// The second loop offsets its index by buttonTlist.Length, so level i lands at slot
		// buttonTlist.Length + i.
		for(buttonIndex= buttonTlist.Length ; buttonIndex<buttonTlist.Length + levelsgroup.childCount; buttonIndex++)
		{
			allButtonVTlist[buttonIndex] = levelButtonTlist[buttonIndex-buttonTlist.Length].parent.Find("Visual_Group") ; 
		}

		// Type 2 marks a level button, and type 1 marks a buttonTlist button. Both the click and
		// keyboard paths dispatch on this value.
		highlightedButton = new ActiveButton(levelButtonTlist[0] , levelButtonTlist[0].parent.localScale , 2 , 0) ; 
		
	}

	/// <summary>
	/// Selects the static level array and count for zones 1 to 5, then paints each button. For any
	/// other zone, levelLen stays 0 and nothing is painted, while levelsList keeps its previous
	/// value.
	/// </summary>
	void setLevelsFor(int zone)
	{
		int counter = 0 ; 
		int levelLen = 0 ; 

		if(zone == 1) 		
		{ 
			levelsList = GameControler_Script.levelsZone1 ; 
			levelLen = GameControler_Script.numberOfLevelsZone1; 
		} 
		else if(zone ==2 ) 
		{ 	
			levelsList = GameControler_Script.levelsZone2; 
			levelLen = GameControler_Script.numberOfLevelsZone2; 
		} 
		else if(zone == 3) 
		{ 	
			levelsList = GameControler_Script.levelsZone3 ; 
			levelLen = GameControler_Script.numberOfLevelsZone3; 
		} 
		else if(zone == 4) 
		{ 	
			levelsList = GameControler_Script.levelsZoneHard1; 
			levelLen = GameControler_Script.numberOfLevelsZoneHard1; 
		} 
		else if(zone == 5) 
		{ 	
			levelsList = GameControler_Script.levelsBedroom; 
			levelLen = GameControler_Script.numberOfLevelsbedroom; 
		} 
		
		// Reset on every zone change, so an offer from the previous zone does not carry over.
		skipLevelNumber = 1000; 

		// SKIP LOGIC
		bool skipOfferDone = true;
		// skipOfferDone false means one skip offer is still open. Outside the editor, the offer
		// opens only when Ads_Script reports a video available; in the editor it is always open.
		if (Application.isEditor == false) {

			Debug.Log("AdColony Video Available : " + Ads_Script.IsVideoAvailable(GameControler_Script.adColonyUnlockZoneID));

			if(Ads_Script.IsVideoAvailable(GameControler_Script.adColonyUnlockZoneID) == true)
			{
				Debug.Log("AdColony Video is Available!!! YOHOOO!!!");
				skipOfferDone = false;
			}
		} else {
			skipOfferDone = false;
		}

		

		// Unlocked levels are shown normally. The first locked level takes the skip icon while an
		// offer is open, and later locked levels show the lock. Example: flags T,T,F,F with a
		// video available give levels 0 and 1 unlocked, level 2 as the skip (skipLevelNumber = 2)
		// and level 3 locked.
		for(counter=0 ; counter<levelLen ; counter++)
		{						
			if(levelsList[counter].unlockedFlag)
			{
				UnlockLevel(levelButtonTlist[counter].parent , levelsList[counter]) ;
			}

			else if(!skipOfferDone)
			{
				print("VIDEO_ICON");
				skipOfferDone = true;
				skipLevelNumber = counter;
				LockLevel(levelButtonTlist[counter].parent , true) ;
			}
			else
			{
				LockLevel(levelButtonTlist[counter].parent , false) ;
			}
		}
	}	
	
	void Update () 
	{
		// While disableAllClicks is set, this screen neither animates nor reacts to clicks or
		// Escape. doButtonAction and doLevelButtonAction set it when they open the shop or
		// video-ad prefab.
		if(MenuSelect_Script.disableAllClicks)
		{
			return ;
		}

		ButtonDance();
		getButtonClicks();

		// Escape does the same as the back button, index 0 in doButtonAction.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ZoneSelectScreen_Script.zoneToStart = selectedZone ; 
			ZoneSelectScreen_Script.zoneToDisplay = selectedZone ; 
			menuSelectScript_H.changeScreen(Screens.ZoneSelectScreen) ;	
		}
	}
	
	/// <summary>
	/// Hides the background, numbers, all stars and both images, then shows either the SkipLevel
	/// icon or the Lock icon. The Number children are optional, so each one is tested with Find
	/// first; a missing child converts to false.
	/// </summary>
	void LockLevel(Transform levelT , bool applySkip )
	{
		levelT.Find("Visual_Group/Visual/BG").GetComponent<MeshRenderer>().enabled = false ;		
		if(levelT.Find("Visual_Group/Number"))
		{
			levelT.Find("Visual_Group/Number").GetComponent<MeshRenderer>().enabled = false ; 
		}
		if(levelT.Find("Visual_Group/Number_1"))
		{
			levelT.Find("Visual_Group/Number_1").GetComponent<MeshRenderer>().enabled = false ; 
		}
		if(levelT.Find("Visual_Group/Number_2"))
		{
			levelT.Find("Visual_Group/Number_2").GetComponent<MeshRenderer>().enabled = false ; 
		}
		levelT.Find("Visual_Group/Visual/Stars_Empty/star1").GetComponent<MeshRenderer>().enabled = false ; 
		levelT.Find("Visual_Group/Visual/Stars_Empty/star2").GetComponent<MeshRenderer>().enabled = false ; 
		levelT.Find("Visual_Group/Visual/Stars_Empty/star3").GetComponent<MeshRenderer>().enabled = false ; 
		levelT.Find("Visual_Group/Visual/Stars/star1").GetComponent<MeshRenderer>().enabled = false ; 
		levelT.Find("Visual_Group/Visual/Stars/star2").GetComponent<MeshRenderer>().enabled = false ; 
		levelT.Find("Visual_Group/Visual/Stars/star3").GetComponent<MeshRenderer>().enabled = false ; 	
		levelT.Find("Visual_Group/Visual/Image_Group/imageempty").GetComponent<MeshRenderer>().enabled = false ; 
		levelT.Find("Visual_Group/Visual/Image_Group/imagefull").GetComponent<MeshRenderer>().enabled = false ; 

		if(applySkip)
		{
			levelT.Find("Visual_Group/Visual/SkipLevel").GetComponent<MeshRenderer>().enabled = true ; 
			levelT.Find("Visual_Group/Visual/Lock").GetComponent<MeshRenderer>().enabled = false ; 
		}
		else
		{
			levelT.Find("Visual_Group/Visual/SkipLevel").GetComponent<MeshRenderer>().enabled = false ; 
			levelT.Find("Visual_Group/Visual/Lock").GetComponent<MeshRenderer>().enabled = true ; 
		}
	}
	
	
	/// <summary>
	/// First resets the button to the empty-stars, empty-image look, so a button reused across
	/// zones does not keep the previous zone's stars. It then fills stars 1 through starsCollected
	/// if the level is cleared, and shows the full image if it was collected.
	/// </summary>
	void UnlockLevel(Transform levelT , Level l)
	{
		levelT.Find("Visual_Group/Visual/BG").GetComponent<MeshRenderer>().enabled = true ;		
		if(levelT.Find("Visual_Group/Number"))
		{
			levelT.Find("Visual_Group/Number").GetComponent<MeshRenderer>().enabled = true ; 
		}
		if(levelT.Find("Visual_Group/Number_1"))
		{
			levelT.Find("Visual_Group/Number_1").GetComponent<MeshRenderer>().enabled = true ; 
		}
		if(levelT.Find("Visual_Group/Number_2"))
		{
			levelT.Find("Visual_Group/Number_2").GetComponent<MeshRenderer>().enabled = true ; 
		}
		levelT.Find("Visual_Group/Visual/Stars_Empty/star1").GetComponent<MeshRenderer>().enabled = true ; 
		levelT.Find("Visual_Group/Visual/Stars_Empty/star2").GetComponent<MeshRenderer>().enabled = true ; 
		levelT.Find("Visual_Group/Visual/Stars_Empty/star3").GetComponent<MeshRenderer>().enabled = true ; 
		levelT.Find("Visual_Group/Visual/Stars/star1").GetComponent<MeshRenderer>().enabled = false ; 
		levelT.Find("Visual_Group/Visual/Stars/star2").GetComponent<MeshRenderer>().enabled = false ; 
		levelT.Find("Visual_Group/Visual/Stars/star3").GetComponent<MeshRenderer>().enabled = false ; 	
		levelT.Find("Visual_Group/Visual/Image_Group/imageempty").GetComponent<MeshRenderer>().enabled = true ; 
		levelT.Find("Visual_Group/Visual/Image_Group/imagefull").GetComponent<MeshRenderer>().enabled = false ; 

		if(l.clearedFlag)
		{
			// Example: starsCollected = 2 enables Stars/star1 and Stars/star2 and leaves star3
			// off.
			for(int counter = 1 ; counter <= l.starsCollected ; counter ++)
			{
				levelT.Find("Visual_Group/Visual/Stars/star"+counter).GetComponent<MeshRenderer>().enabled = true ; 
			}
		}
		if(l.imageCollected)
		{
			levelT.Find("Visual_Group/Visual/Image_Group/imagefull").GetComponent<MeshRenderer>().enabled = true ; 
		}
		
		levelT.Find("Visual_Group/Visual/Lock").GetComponent<MeshRenderer>().enabled = false ; 
		levelT.Find("Visual_Group/Visual/SkipLevel").GetComponent<MeshRenderer>().enabled = false ;
	}
	
	/// <summary>
	/// On press, picks the button under the pointer. While the press is held, the button is grown
	/// when the pointer is on it and reset when it is off. On release, the action fires only if the
	/// pointer is still on that same button.
	/// </summary>
	void getButtonClicks()
	{
		int counter = 0 ; 
		
		if(Input.GetMouseButtonDown(0))
		{			
			// Cleared on each new press, so a press on empty space or on a locked level leaves no
			// active button.
			activeButton = null ; 
			for(counter = 0 ; counter < buttonTlist.Length ; counter ++)
			{			
				
				if(buttonClicked(buttonTlist[counter]))
				{				
					activeButton = new ActiveButton(buttonTlist[counter] , buttonTlist[counter].parent.localScale , 1 , counter ) ; 
				}
			}
			for(counter = 0 ; counter < levelButtonTlist.Length ; counter ++)
			{
				if(buttonClicked(levelButtonTlist[counter]))
				{
					// A locked level can only become active if it is the current skip offer, which
					// then leads to the video-ad branch of doLevelButtonAction.
					if(levelsList[counter].unlockedFlag || skipLevelNumber == counter)
					{
						activeButton = new ActiveButton(levelButtonTlist[counter] , levelButtonTlist[counter].parent.localScale , 2 , counter ) ; 
					}
				}
			}
		}
		
		if(activeButton != null)
		{
			// Runs every frame while activeButton is set, so the grow or reset follows the pointer
			// moving on and off the button.
			if(buttonClicked(activeButton.buttonT))
			{				
				activeButton.growScale(0) ; 
			}
			else
			{
				activeButton.resetScale() ; 
			}
		}
				
		if(Input.GetMouseButtonUp(0) && activeButton != null)
		{
			if(buttonClicked(activeButton.buttonT))
			{
				GameControler_Script.instance.PlayTapSound();
				
				if(activeButton.buttonType == 1)
				{
					doButtonAction(activeButton.buttonIndex) ; 
				}
				else if(activeButton.buttonType == 2)
				{
					doLevelButtonAction(activeButton.buttonIndex);
				}
			}
			
			// The scale is reset and the press ended whether or not the release landed on the
			// button, so releasing elsewhere cancels the press.
			activeButton.resetScale();
			activeButton = null ;
		}
		
	}
	
	/// <summary>
	/// Casts a ray from cam through the mouse position. It returns true only when the first
	/// collider hit has the same name as b, and false when nothing is hit. Because it compares
	/// names rather than references, any object sharing that name also counts, which is why Start
	/// gives level buttons distinct names.
	/// </summary>
	bool buttonClicked(Transform b) {		

		RaycastHit hit ;
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit)) {
			if (hit.transform.name == b.name) {
				return true ; 
			} else {
				return false ; 
			}
		} else {
			return false ; 
		}		
	}
	
	/// <summary>
	/// Index follows buttonTlist order. Indexes other than 0, 1 and 2 do nothing.
	/// </summary>
	void doButtonAction (int index) 
	{	
		if(index == 0)
		{
			ZoneSelectScreen_Script.zoneToStart = selectedZone ; 
			ZoneSelectScreen_Script.zoneToDisplay = selectedZone ; 
			menuSelectScript_H.changeScreen(Screens.ZoneSelectScreen) ;
		}
		else if(index == 1) 
		{
			print("Shop from Level Select Zone " + selectedZone); 		
			AnalyticsManager.logEvent("Shop from Level Select "+ selectedZone);
			// Opening the shop sets disableAllClicks, so this screen stays idle until that flag is
			// cleared.
			Instantiate (menuSelectScript_H.shopPrefab) ; 				
			MenuSelect_Script.disableAllClicks = true ; 
		}
		else if(index == 2)
		{			
			print("Jigsaw Screen from Level Select Zone " + selectedZone); 		
			AnalyticsManager.logEvent("Jigsaw Screen from Level Select Zone " + selectedZone);
			Jigsaw_Script.zoneNumber = selectedZone ; 
			print(selectedZone);
			menuSelectScript_H.changeScreen(Screens.JigsawScreen) ; 
		}
	}
	
	/// <summary>
	/// An unlocked level is loaded by its 1-based number. Any other level opens the video-ad prefab
	/// and passes it the 0-based index and the current zone through static fields.
	/// </summary>
	void doLevelButtonAction (int index)
	{		
		if(levelsList[index].unlockedFlag)
		{
			InGame_Script.firstTimeFromMenu = true ; 
			Camera_Script.cameraInitialZoomFlag = 1 ; 
			// Example: index 4 loads level 5 of selectedZone.
			StartCoroutine (GameControler_Script.instance.LoadLevel(selectedZone,index + 1)) ; 
			print("Zone" + selectedZone + "Level" + index) ;
		}
		else
		{
			print("Video Ad Button Clicked in Level Select");
			AnalyticsManager.logEvent("Video Ad Button Clicked in Level Select");
			Instantiate (menuSelectScript_H.watchVideoAdPrefab) ; 
			
			WatchVideoAd_Script.levelToUnlock = index ;
			WatchVideoAd_Script.zoneToUnlock = selectedZone ; 
			
			MenuSelect_Script.disableAllClicks = true ; 
		}	
	}

	/// <summary>
	/// Stores the zone even before Start has run. Once buttons exist, it repaints them, swaps the
	/// background material and shows the zone's total stars.
	/// </summary>
	public void changeZone(int zoneNumber)
	{				
		int starCount = 0 ; 
		
		selectedZone = zoneNumber ;

		if(levelButtonTlist == null)
		{
			return ;  
		}

		setLevelsFor(zoneNumber);		
		
		// zoneMatList is 0-based, so zone 1 uses element 0. A zone outside 1 to zoneMatList.Length
		// throws here.
		levelSelectBG.GetComponent<MeshRenderer>().material = zoneMatList[zoneNumber-1]; 
		
		// Sums starsCollected over every level of the zone, including levels that are not cleared.
		if(zoneNumber == 1)
		{
			for(int counter = 0 ; counter<GameControler_Script.numberOfLevelsZone1 ; counter ++)
			{
				starCount += GameControler_Script.levelsZone1[counter].starsCollected ; 
			}
		}
		else if(zoneNumber == 2)
		{
			for(int counter = 0 ; counter<GameControler_Script.numberOfLevelsZone2 ; counter ++)
			{
				starCount += GameControler_Script.levelsZone2[counter].starsCollected ; 
			}
		}
		else if(zoneNumber == 3)
		{
			for(int counter = 0 ; counter<GameControler_Script.numberOfLevelsZone3 ; counter ++)
			{
				starCount += GameControler_Script.levelsZone3[counter].starsCollected ; 
			}
		}
		else if(zoneNumber == 4)
		{
			for(int counter = 0 ; counter<GameControler_Script.numberOfLevelsZoneHard1 ; counter ++)
			{
				starCount += GameControler_Script.levelsZoneHard1[counter].starsCollected ; 
			}
		}
		else if(zoneNumber == 5)
		{
			for(int counter = 0 ; counter<GameControler_Script.numberOfLevelsbedroom ; counter ++)
			{
				starCount += GameControler_Script.levelsBedroom[counter].starsCollected ; 
			}
		}
		
		
		// Example: levels with 3, 2 and 0 stars produce "5/33". The denominator is fixed text.
		this.transform.Find("LevelSelectStarsCollectedGroup/text").GetComponent<TextMesh>().text = starCount + "/33" ; 		
	}
	
	/// <summary>
	/// Shifts the back and shop buttons right and the star counter left by aspectFactor*10. For
	/// example, an aspectFactor of 0.2 moves each by 2 units. Start calls this once, and each
	/// further call would add the shift again.
	/// </summary>
	void SetButtonsAccordingToAspectRatio () 
	{
		Transform buttonT ; 
		
		buttonT = this.transform.Find("LevelSelectBack").transform ; 
		buttonT.localPosition = new Vector3(buttonT.localPosition.x + (MenuSelect_Script.aspectFactor*10) , buttonT.localPosition.y , buttonT.localPosition.z) ; 
				
		buttonT = this.transform.Find("LevelSelectShop").transform ; 
		buttonT.localPosition = new Vector3(buttonT.localPosition.x + (MenuSelect_Script.aspectFactor*10) , buttonT.localPosition.y , buttonT.localPosition.z) ; 		
		
		buttonT = this.transform.Find("LevelSelectStarsCollectedGroup").transform ; 
		buttonT.localPosition = new Vector3(buttonT.localPosition.x - (MenuSelect_Script.aspectFactor*10) , buttonT.localPosition.y , buttonT.localPosition.z) ; 
	}
	
	
	void ButtonDance ()
	{
		int buttonIndex = 0 ; 
		float movex , movey ; 
		
		// offMod spreads the buttons along the noise curve so they do not move in step. Example: 3
		// non-level buttons and 11 levels give offMod = 1/15.
		float timeMod = 0.7f; 
		float offMod = 1/(allButtonVTlist.Length+1f);
		
		for(buttonIndex= 0 ; buttonIndex<buttonTlist.Length; buttonIndex++)
		{
			// PerlinNoise gives about 0 to 1, so movex and movey fall in about -0.2 to 0.2. For
			// non-level buttons, this means a tilt of up to about 10 degrees and a scale of about
			// 0.9 to 1.1.
			movex = (Mathf.PerlinNoise(Time.time*timeMod + offMod * buttonIndex , 0 ) - 0.5f) * 0.4f ;  
			movey = (Mathf.PerlinNoise(0 , Time.time*timeMod + offMod * buttonIndex) - 0.5f) * 0.4f ;  
			
			allButtonVTlist[buttonIndex].localPosition = new Vector3(movex*0.5f , movey*0.5f , 0) ; 
			allButtonVTlist[buttonIndex].localEulerAngles = new Vector3(0,0,movex*50) ; 
			allButtonVTlist[buttonIndex].localScale = new Vector3(movex/2 + 1f , movey/2 + 1f , 1) ; 
		}
	
		// Level buttons move less: movey is scaled by 0.2 instead of 0.5, the tilt reaches about 2
		// degrees, and their scale is left alone.
		for(buttonIndex= buttonTlist.Length ; buttonIndex<buttonTlist.Length + levelsgroup.childCount; buttonIndex++)
		{
			movex = (Mathf.PerlinNoise(Time.time*timeMod + offMod * buttonIndex , 0 ) - 0.5f) * 0.4f ;  
			movey = (Mathf.PerlinNoise(0 , Time.time*timeMod + offMod * buttonIndex) - 0.5f) * 0.4f ;  
			
			allButtonVTlist[buttonIndex].localPosition = new Vector3(movex*0.5f , movey*0.2f , 0 ) ; 			
			allButtonVTlist[buttonIndex].localEulerAngles = new Vector3(0,0,movex*10) ; 
		}
	}
	
	
	/// <summary>
	/// Keyboard navigation. Focus is encoded as one int: buttonTlist entries as 0 to 2 and level
	/// buttons as 100 plus the level index. Enter fires the focused action just as a mouse release
	/// does. Arrow and WASD keys move through a hand-written grid that often skips locked levels by
	/// checking unlockedFlag. The grid reads levelsList up to index 10, so the zone's list must
	/// hold at least 11 entries.
	/// </summary>
	void GetKeyInputs () 
	{
		int actionIndex = highlightedButton.buttonIndex ; 
		
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			actionIndex = highlightedButton.buttonIndex ; 
			highlightedButton.resetScale();
			GameControler_Script.instance.PlayTapSound();
			
			if(highlightedButton.buttonType == 1)
			{
				doButtonAction(actionIndex) ; 
			}
			else if(highlightedButton.buttonType == 2)
			{
				doLevelButtonAction(actionIndex);
			}
			return;
		}
		
		int tempButtonIndex = highlightedButton.buttonIndex ; 
		
		if(highlightedButton.buttonType == 2)
		{
			// Example: focus on level index 6 becomes 106.
			tempButtonIndex += 100 ; 
		}
		
		if(tempButtonIndex == 0 )
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				tempButtonIndex = 2 ; 
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) )
			{
				// From the back button, Up goes to level 6 if it is unlocked, otherwise to level
				// 0.
				if(levelsList[6].unlockedFlag)
				{
					tempButtonIndex = 106 ; 
				}
				else
				{
					tempButtonIndex = 100 ; 
				}
			}
		}
		else if(tempButtonIndex == 1 )
		{
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) )
			{
				// Tries the rightmost unlocked level in each row. If neither is unlocked, focus
				// stays on the button.
				if(levelsList[10].unlockedFlag)
				{
					tempButtonIndex = 110  ;
				}
				else if(levelsList[5].unlockedFlag)
				{
					tempButtonIndex = 105  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 2  ;
			}
		}
		else if(tempButtonIndex == 2)			
		{					
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) )
			{
				// Searches from level 8, then 3, 2 and 1, falling back to level 0, which is
				// entered even when it is locked.
				if(levelsList[8].unlockedFlag)
				{
					tempButtonIndex = 108  ;
				}
				else if(levelsList[3].unlockedFlag)
				{
					tempButtonIndex = 103  ;
				}
				else if(levelsList[2].unlockedFlag)
				{
					tempButtonIndex = 102  ;
				}
				else if(levelsList[1].unlockedFlag)
				{
					tempButtonIndex = 101  ;
				}
				else
				{
					tempButtonIndex = 100  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 0  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				tempButtonIndex = 1  ;
			}
		}
		else if(tempButtonIndex == 100)
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				if(levelsList[1].unlockedFlag)
				{	
					tempButtonIndex = 101  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				if(levelsList[6].unlockedFlag)
				{
					tempButtonIndex = 106  ;
				}
				else
				{
					tempButtonIndex = 0 ;
				}
			}
		}
		else if(tempButtonIndex == 101)
		{
			
			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 100  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				if(levelsList[2].unlockedFlag)
				{
					tempButtonIndex = 102  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				if(levelsList[7].unlockedFlag)
				{
					tempButtonIndex = 107  ;
				}
				else if(levelsList[6].unlockedFlag)
				{
					tempButtonIndex = 106  ;
				}
				else
				{
					tempButtonIndex = 0 ;
				}
			}
		}
		else if(tempButtonIndex == 102)
		{

			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 101  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				if(levelsList[3].unlockedFlag)
				{
					tempButtonIndex = 103  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				if(levelsList[8].unlockedFlag)
				{
					tempButtonIndex = 108  ;
				}
				else if(levelsList[7].unlockedFlag)
				{
					tempButtonIndex = 107  ;
				}
				else if(levelsList[6].unlockedFlag)
				{
					tempButtonIndex = 106  ;
				}
				else
				{
					tempButtonIndex = 2 ;
				}
			}
		}
		else if(tempButtonIndex == 103)
		{

			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 102  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				if(levelsList[4].unlockedFlag)
				{
					tempButtonIndex = 104  ;
				}
				else
				{
					tempButtonIndex = 1  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				if(levelsList[9].unlockedFlag)
				{
					tempButtonIndex = 109  ;
				}
				else if(levelsList[8].unlockedFlag)
				{
					tempButtonIndex = 108  ;
				}
				else if(levelsList[7].unlockedFlag)
				{
					tempButtonIndex = 107  ;
				}
				else if(levelsList[6].unlockedFlag)
				{
					tempButtonIndex = 106  ;
				}
				else
				{
					tempButtonIndex = 2 ;
				}
			}
		}
		else if(tempButtonIndex == 104)
		{

			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 103  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				if(levelsList[5].unlockedFlag)
				{
					tempButtonIndex = 105  ;
				}
				else
				{
					tempButtonIndex = 1  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				if(levelsList[10].unlockedFlag)
				{
					tempButtonIndex = 110  ;
				}
				else if(levelsList[9].unlockedFlag)
				{
					tempButtonIndex = 109  ;
				}
				else if(levelsList[8].unlockedFlag)
				{
					tempButtonIndex = 108  ;
				}
				else if(levelsList[7].unlockedFlag)
				{
					tempButtonIndex = 107  ;
				}
				else if(levelsList[6].unlockedFlag)
				{
					tempButtonIndex = 106  ;
				}
				else
				{
					tempButtonIndex = 2 ;
				}
			}
		}
		else if(tempButtonIndex == 105)
		{

			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 104 ;
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				if(levelsList[10].unlockedFlag)
				{
					tempButtonIndex = 110  ;
				}	
				else if(levelsList[9].unlockedFlag)
				{
					tempButtonIndex = 109  ;
				}
				else if(levelsList[8].unlockedFlag)
				{
					tempButtonIndex = 108  ;
				}
				else if(levelsList[7].unlockedFlag)
				{
					tempButtonIndex = 107  ;
				}
				else if(levelsList[6].unlockedFlag)
				{
					tempButtonIndex = 106  ;
				}
				else
				{
					tempButtonIndex = 1 ;
				}
			}
		}
		else if(tempButtonIndex == 106)
		{
			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 0  ;
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				tempButtonIndex = 0  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				if(levelsList[7].unlockedFlag)
				{
					tempButtonIndex = 107  ;
				}
				else
				{
					tempButtonIndex = 2  ;
				}
			}
			// This is a separate if rather than an else-if, so Up in the same frame overrides an
			// earlier Left, Right or Down move. The same holds for levels 107 to 110.
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) )
			{
				tempButtonIndex = 101 ; 
			}
			
		}
		else if(tempButtonIndex == 107)
		{

			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 106  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				if(levelsList[8].unlockedFlag)
				{
					tempButtonIndex = 108  ;
				}
				else
				{
					tempButtonIndex = 2  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				tempButtonIndex = 2  ;
			}
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) )
			{
				tempButtonIndex = 102 ; 
			}
			
		}
		else if(tempButtonIndex == 108)
		{

			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 107  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				if(levelsList[9].unlockedFlag)
				{
					tempButtonIndex = 109  ;
				}
				else
				{
					tempButtonIndex = 1  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				tempButtonIndex = 2  ;
			}
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) )
			{
				tempButtonIndex = 103 ; 
			}
			
		}
		else if(tempButtonIndex == 109)
		{

			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 108  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				if(levelsList[10].unlockedFlag)
				{
					tempButtonIndex = 110  ;
				}
				else
				{
					tempButtonIndex = 1  ;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				tempButtonIndex = 2  ;
			}
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) )
			{
				tempButtonIndex = 104 ; 
			}
			
		}
		else if(tempButtonIndex == 110)
		{

			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) )
			{
				tempButtonIndex = 109  ;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) )
			{
				tempButtonIndex = 1  ;
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) )
			{
				tempButtonIndex = 1  ;
			}
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) )
			{
				tempButtonIndex = 105 ; 
			}
			
		}
		
		// Runs on every call, even with no key pressed, so the highlight is rebuilt and grown each
		// time.
		highlightedButton.resetScale(); 

		
		if(tempButtonIndex < 100)
		{
			highlightedButton = new ActiveButton(buttonTlist[tempButtonIndex] , buttonTlist[tempButtonIndex].parent.localScale , 1 , tempButtonIndex ) ; 
			highlightedButton.growScaleHighlight(0) ; 
		}
		else if(tempButtonIndex >= 100)
		{
			// Subtracting 100 recovers the level index. Example: 106 selects levelButtonTlist[6].
			highlightedButton = new ActiveButton(levelButtonTlist[tempButtonIndex-100] , levelButtonTlist[tempButtonIndex-100].parent.localScale , 2 , tempButtonIndex-100 ) ; 
			highlightedButton.growScaleHighlight(0) ; 
		}
		
	}

	/// <summary>
	/// Compact layout. The first six level buttons form an upper row at y 2.5 with x -10, -6 and so
	/// on up to 10. Later ones form a lower row at y -2 using x = -32 + 4*counter, so counter 6
	/// gives -8 and counter 10 gives 8. Every level button is scaled to 0.7.
	/// </summary>
	void ScaleDownButtons()
	{
		int counter;
		for (counter = 0; counter < levelButtonTlist.Length; counter++) {
			if (counter < 6) {
				levelButtonTlist [counter].parent.localPosition = new Vector3 (-10 + (counter * 4), 2.5f, 0f);
			} else {
				levelButtonTlist [counter].parent.localPosition = new Vector3 (-32 + (counter * 4), -2f, 0);
			}

			levelButtonTlist [counter].parent.localScale = new Vector3 (0.7f, 0.7f, 1f);
		}

		// The remaining groups are placed at z 40, and their back, shop and jigsaw visuals are
		// shrunk to match the smaller buttons.
		transform.Find("LevelSelectLevels").localPosition = new Vector3(0 , 0 , 40);
		transform.Find("LevelSelectStarsCollectedGroup").localPosition = new Vector3(2f , 6.3f , 40);
		transform.Find("LevelSelectStarsCollectedGroup").localScale = new Vector3(0.85f ,0.85f, 1f);

		transform.Find("LevelSelectJigsaw").localPosition = new Vector3(0 , -6.3f , 40);
		transform.Find("LevelSelectJigsaw").localScale = new Vector3(0.7f ,0.7f, 1f);

		transform.Find("LevelSelectBack/BackButton").localScale = new Vector3(0.2f ,0.2f, 1f);
		transform.Find("LevelSelectBack/Visual_Group/Visual").localScale = new Vector3(0.3f ,0.3f, 1f);

		transform.Find("LevelSelectShop/ShopButton").localScale = new Vector3(0.2f ,0.2f, 1f);
		transform.Find("LevelSelectShop/Visual_Group/Visual").localScale = new Vector3(0.3f ,0.3f, 1f);
		transform.Find("LevelSelectShop").localPosition = new Vector3(12 , -8 , 40);
	}
	

}
