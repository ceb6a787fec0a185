/*
 * Runs the zone-selection menu: a horizontally scrolled strip of zone cards with a row of selector
 * dots, Back and Shop buttons, and buy and preview buttons on locked zones. Each frame Update
 * first lets a playing preview video be skipped. Then, unless MenuSelect_Script.disableAllClicks
 * is set, it handles taps by raycast, wobbles the button visuals and scrolls the strip. Taps and
 * drags share state: dragStarted blocks taps while a drag runs and for a frame after release, and
 * a drag that starts cancels the pressed button. The static zoneToStart and zoneToDisplay carry
 * the scroll position between visits; ResetScrollingGroupPosition places the strip from them and
 * then refreshes lock visuals, star counts and the keyboard highlight.
 */
using UnityEngine;
using System.Collections;

public class ZoneSelectScreen_Script : MonoBehaviour {

	/// <summary>
	/// Screen-level buttons: doButtonAction treats index 0 as Back and index 1 as Shop, and the
	/// keyboard highlight codes them below 100.
	/// </summary>
	public Transform[] buttonTlist;
	/// <summary>
	/// Zone card colliders in strip order. Index i opens zone i+1 and sits at strip x = -21.5*i;
	/// indices 1 to 4 can be pressed only when the first level of their zone is unlocked.
	/// </summary>
	public Transform[] zoneButtonsTList;
	/// <summary>
	/// Buy buttons for the lockable zones: index i belongs to zone i+2, so zone 1 has none.
	/// </summary>
	public Transform[] buyButtonsTList;
	/// <summary>
	/// Preview buttons, indexed like the buy buttons: index i plays the preview for zone i+2.
	/// </summary>
	public Transform[] previewButtonsTList;
	public Camera cam;
	/// <summary>
	/// Screen switcher; it also supplies the shop prefab that the Shop and buy buttons instantiate.
	/// </summary>
	public MenuSelect_Script menuSelectScript_H;


	/// <summary>
	/// Button pressed by the pointer, or null. It is set on mouse-down and cleared on release or
	/// when a drag begins.
	/// </summary>
	private ActiveButton activeButton;
	/// <summary>
	/// Visual_Group transforms of every button in four consecutive slices: screen buttons, zone
	/// cards, buy buttons, preview buttons. ButtonDance relies on this order to pick the wobble
	/// strength.
	/// </summary>
	private Transform[] allButtonVTlist;
	
	/// <summary>
	/// Strip holding all zone cards. Its local x is the scroll position: 0 for zone 1, more
	/// negative for later zones.
	/// </summary>
	private Transform zonesGroupTransform;
	/// <summary>
	/// Drag state: 0 none, 1 drag in progress, 2 pointer just released after a drag. Any nonzero
	/// value makes getButtonClicks ignore input, so the release that ends a drag never counts as a
	/// tap.
	/// </summary>
	private int dragStarted;
	/// <summary>
	/// True while a preview is shown; lets Update accept skip input even though disableAllClicks is
	/// set.
	/// </summary>
	private bool videoPlaying;
	/// <summary>
	/// Strip distance between neighbouring zone cards.
	/// </summary>
	private float scrollIncrementValue = 21.5f;
	/// <summary>
	/// Selector travel per card: the selector moves 3 units while the strip moves 21.5.
	/// </summary>
	private float selectorIncrementValue = 3.0f;
	/// <summary>
	/// Number of scroll stops. The strip target is clamped to x from 0 down to -21.5*5 = -107.5.
	/// </summary>
	private int numSlides = 6;
	/// <summary>
	/// Default used when Screen.dpi reports 0; here it is only printed.
	/// </summary>
	private float dpi = 110.0f;
	/// <summary>
	/// Title colours of the four lockable zone cards (index 0 zone 2 through index 3 the bedroom),
	/// read once by GetTextColors; colorsBW holds their grey versions.
	/// </summary>
	private Color[] colorsColored;
	private Color[] colorsBW;
	private bool gotTextColorsFlag;
	/// <summary>
	/// Keyboard-highlighted button, kept enlarged by ResetHighlightedButton.
	/// </summary>
	private ActiveButton highlightedButton;
	/// <summary>
	/// Static, so it survives screen changes: the zone whose card the strip jumps to at once when
	/// the screen is reset.
	/// </summary>
	public static int zoneToStart = 1;
	/// <summary>
	/// Zone the strip glides to after a reset. When it differs from zoneToStart, the strip holds
	/// for about a second first.
	/// </summary>
	public static int zoneToDisplay = 1;

	// Use this for initialization
	void Start () {


		// Screen.dpi is 0 when the platform cannot report it, so 110 is kept in that case.
		if(Screen.dpi != 0)
		{
			dpi = Screen.dpi;
		}

		print ("DPI : " + dpi);
		
		int i = 0;
		
		activeButton = null;
		
		// The shift is added to the current positions, so it must run only once, as it does here.
		SetButtonsAccordingToAspectRatio();
		// Places the strip and dots from the static zone values and, through ResetLocks, greys
		// locked zones, fills star counts and creates the keyboard highlight.
		ResetScrollingGroupPosition();
		// The length is the sum of the four lists, and each loop below fills its own slice by
		// offsetting i. With 2 screen buttons and 5 zone cards, zone card 0 lands in slot 2 and
		// buy button 0 in slot 7.
		allButtonVTlist = new Transform[buttonTlist.Length + zoneButtonsTList.Length + buyButtonsTList.Length + previewButtonsTList.Length];
		for(i = 0; i < buttonTlist.Length; i++ )
		{
			// Each entry is the Visual_Group child of the button's parent, so the wobble moves the
			// visible art rather than the button transform itself.
			allButtonVTlist[i] = buttonTlist[i].parent.Find("Visual_Group");
		}
		for(i = buttonTlist.Length; i < (buttonTlist.Length + zoneButtonsTList.Length); i++ )
		{
			allButtonVTlist[i] = zoneButtonsTList[i - buttonTlist.Length].parent.Find("Visual_Group");
		}
		for(i = (buttonTlist.Length + zoneButtonsTList.Length); i < (buttonTlist.Length + zoneButtonsTList.Length + buyButtonsTList.Length); i++ )
		{
			allButtonVTlist[i] = buyButtonsTList[i - buttonTlist.Length - zoneButtonsTList.Length].parent.Find("Visual_Group");
		}
		for(i = (buttonTlist.Length + zoneButtonsTList.Length + buyButtonsTList.Length); i < (buttonTlist.Length + zoneButtonsTList.Length + buyButtonsTList.Length + previewButtonsTList.Length); i++ )
		{
			allButtonVTlist[i] = previewButtonsTList[i - buttonTlist.Length - zoneButtonsTList.Length - buyButtonsTList.Length].parent.Find("Visual_Group");
		}

		// Default keyboard highlight is the first zone card. ResetScrollingGroupPosition has
		// already enlarged it, so the scale it had before that is kept.
		highlightedButton = new ActiveButton(zoneButtonsTList[0], highlightedButton.scaleHolder, 2 , 0);

	}


	void Update () {


		// Checked before the disableAllClicks gate because PlayVideo sets that flag, and this is
		// then the only input still read.
		if(videoPlaying)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
			{
				// videoPlaying is cleared here at once. In this class only the two playback-ended
				// handlers clear disableAllClicks and hide VideoGroup.
				CombinedVideoPlayer_Script.instance.skipVideo();
				videoPlaying = false;
			}
		}

		// While set, either by the shop and buy buttons or by PlayVideo, no tap, wobble, scroll or
		// Escape is handled.
		if(MenuSelect_Script.disableAllClicks)
			return;

		// Order matters: taps are read before Zones_Scroll advances dragStarted, so on the frame a
		// drag is released getButtonClicks still sees 1 and does nothing.
		getButtonClicks();
		ButtonDance();
		Zones_Scroll();

		if(Input.GetKeyDown(KeyCode.Escape) )
		{
			print("Back");
			// Turns the strip target back into a zone number: -43 / 21.5 = -2, negated is 2, plus
			// 1 gives zone 3. Setting both statics makes the strip reopen on this card with no
			// glide.
			zoneToStart = (int)(-(wantedTransformPosition/scrollIncrementValue))+1; 
			zoneToDisplay = zoneToStart;
			menuSelectScript_H.changeScreen(Screens.MainScreen);
		}


	}
	
	/// <summary>
	/// Handles taps in three steps per frame. On press it picks the button under the pointer. While
	/// held it grows or restores that button, depending on whether the pointer is still over it. On
	/// release it runs the button's action only if the pointer is still over it.
	/// </summary>
	private void getButtonClicks()
	{
		int i = 0;
		// No taps while a drag runs or in the frame after it ends.
		if(dragStarted > 0)
			return;
		if(Input.GetMouseButtonDown(0) )
		{
			
			activeButton = null;
			// Every list is tested. Buttons whose names match the hit would all pass, and the last
			// list tested wins: preview over buy over zone over screen.
			for(i = 0; i < buttonTlist.Length; i++)
			{
				if(buttonClicked(buttonTlist[i]))
					activeButton = new ActiveButton(buttonTlist[i], buttonTlist[i].parent.localScale, 1 , i);
			}
			// Locked zone cards are skipped so they never become active: index 1 checks zone 2's
			// first level, and so on up to index 4 for the bedroom. Zone 1 at index 0 can always
			// be pressed.
			for(i = 0; i < zoneButtonsTList.Length; i++)
			{
				//if a zone is not unlocked, dont send the input to that button script. also to work on wherenunlocked zones, buttons show "unlock this zone after pasring previous zones"
				if(i == 1 && !GameControler_Script.levelsZone2[0].unlockedFlag)
					continue;
				if(i == 2 && !GameControler_Script.levelsZone3[0].unlockedFlag)
					continue;
				if(i == 3 && !GameControler_Script.levelsZoneHard1[0].unlockedFlag)
					continue;		
				if(i == 4 && !GameControler_Script.levelsBedroom[0].unlockedFlag)
					continue;
				if(buttonClicked(zoneButtonsTList[i]))
					activeButton = new ActiveButton(zoneButtonsTList[i], zoneButtonsTList[i].parent.localScale, 2 , i);
			}
			for(i = 0; i < buyButtonsTList.Length; i++)
			{
				
				if(buttonClicked(buyButtonsTList[i]))
					activeButton = new ActiveButton(buyButtonsTList[i], buyButtonsTList[i].parent.localScale, 3 , i);
			}
			for(i = 0; i < previewButtonsTList.Length; i++)
			{
				if(buttonClicked(previewButtonsTList[i]))
					activeButton = new ActiveButton(previewButtonsTList[i], previewButtonsTList[i].parent.localScale, 4 , i);
			}

		}
		
		if(activeButton != null)
		{
			
			// Re-raycasts every frame the button stays active, so sliding off restores its scale
			// and sliding back on grows it again.
			if(buttonClicked(activeButton.buttonT))
			{
				// Zone cards are not grown on press; only screen, buy and preview buttons show the
				// press scale.
				if(activeButton.buttonType != 2)
				{
					activeButton.growScale(0);
				}
			}
			else
			{
				activeButton.resetScale();
			}
			
		}
		
		// Releasing elsewhere than over the pressed button only restores its scale and runs no
		// action.
		if(Input.GetMouseButtonUp(0))
		{
			
			if(activeButton != null)
			{
				if(buttonClicked(activeButton.buttonT))
				{
					GameControler_Script.instance.PlayTapSound();
					// buttonType picks the handler (1 screen, 2 zone, 3 buy, 4 preview), and
					// buttonIndex is the position in that list.
					if(activeButton.buttonType == 1)
						doButtonAction(activeButton.buttonIndex);
					else if(activeButton.buttonType == 2)
						doZoneButtonAction(activeButton.buttonIndex);
					else if(activeButton.buttonType == 3)
						doBuyButtonAction(activeButton.buttonIndex);
					else if(activeButton.buttonType == 4)
						doPreviewButtonAction(activeButton.buttonIndex);
				}
				
				activeButton.resetScale();
				activeButton = null;
			}
		}
	}

	/// <summary>
	/// Casts one physics ray from the camera through the pointer. A hit counts when the nearest
	/// collider's object has the same name as b, so two buttons sharing a name cannot be told
	/// apart. No hit returns false.
	/// </summary>
	private bool buttonClicked(Transform b)
	{
		RaycastHit hit;
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
		{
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
	/// Index 0 goes back to the main screen and, like Escape, stores the current zone so the strip
	/// reopens there. Index 1 opens the shop.
	/// </summary>
	private void doButtonAction(int index)
	{
		if(index == 0)
		{
			print ("Back");
			zoneToStart = (int)(-(wantedTransformPosition/scrollIncrementValue))+1; 
			zoneToDisplay = zoneToStart;
			menuSelectScript_H.changeScreen(Screens.MainScreen);
		}
		else if(index == 1)
		{
			print ("Shop from Zone Select");
			AnalyticsManager.logEvent("Shop from Zone Select");
			Instantiate(menuSelectScript_H.shopPrefab);
			// Blocks this screen's input behind the shop; in this class only the video-ended
			// handlers clear the flag again.
			MenuSelect_Script.disableAllClicks = true;
		}
	}

	/// <summary>
	/// Card index i switches to the level-select screen for zone i+1 and stores i+1 in both
	/// statics, so coming back places the strip straight on this card.
	/// </summary>
	private void doZoneButtonAction(int index)
	{
		if(index == 0)
		{
			print ("Zone 1 Opened");
			AnalyticsManager.logEvent("Zone 1 Opened");
			menuSelectScript_H.changeScreen(Screens.levelSelectScreen);
			// The level-select screen is found by name as a child of this object's parent.
			transform.parent.Find("LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(1);
			zoneToDisplay = 1;
			zoneToStart = 1;
			
		}
		else if(index == 1)
		{
			// Zone 2 opens only when its first level is unlocked; otherwise the press does
			// nothing. The branches below follow the same pattern.
			if(GameControler_Script.levelsZone2[0].unlockedFlag)
			{
				print ("Zone 2 Opened");
				AnalyticsManager.logEvent("Zone 2 Opened");
				menuSelectScript_H.changeScreen(Screens.levelSelectScreen);
				transform.parent.Find("LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(2);
				zoneToDisplay = 2;
				zoneToStart = 2;
			}
			
			
		}
		else if(index == 2)
		{
			
			if(GameControler_Script.levelsZone3[0].unlockedFlag)
			{
				
				print ("Zone 3 Opened");
				AnalyticsManager.logEvent("Zone 3 Opened");
				menuSelectScript_H.changeScreen(Screens.levelSelectScreen);
				transform.parent.Find("LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(3);
				zoneToDisplay = 3;
				zoneToStart = 3;
				
			}
			
		}
		else if(index == 3)
		{
			
			if(GameControler_Script.levelsZoneHard1[0].unlockedFlag)
			{
				
				print ("Zone Hard 1 Opened");
				AnalyticsManager.logEvent("Zone Hard 1 Opened");
				menuSelectScript_H.changeScreen(Screens.levelSelectScreen);
				transform.parent.Find("LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(4);
				zoneToDisplay = 4;
				zoneToStart = 4;
				
			}
			
		}
		else if(index == 4)
		{
			
			if(GameControler_Script.levelsBedroom[0].unlockedFlag)
			{
				
				print ("Zone Bedroom Opened");
				AnalyticsManager.logEvent("Zone Bedroom Opened");
				menuSelectScript_H.changeScreen(Screens.levelSelectScreen);
				transform.parent.Find("LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(5);
				zoneToDisplay = 5;
				zoneToStart = 5;
				
			}
			
		}
	}

	/// <summary>
	/// Buy index i corresponds to zone i+2, since zone 1 has no buy button. automaticPurchase tells
	/// the new shop which product to buy: its index + 2, so the bedroom, product 4, is 6.
	/// </summary>
	private void doBuyButtonAction(int index)
	{
		// The shop is created before the index is checked, so an index outside 0 to 3 still opens
		// it, with automaticPurchase left as the prefab has it.
		GameObject shopScreen = (GameObject)Instantiate(menuSelectScript_H.shopPrefab);
		MenuSelect_Script.disableAllClicks = true;
		if(index == 0)
		{
			print ("Shop from Zone 2");
			AnalyticsManager.logEvent("Shop from Zone 2");
			shopScreen.GetComponent<Shop_Script>().automaticPurchase = 2;
		}
		else if(index == 1)
		{
			print ("Shop from Zone 3");
			AnalyticsManager.logEvent("Shop from Zone 3");
			shopScreen.GetComponent<Shop_Script>().automaticPurchase = 3;
		}
		else if(index == 2)
		{
			print ("Shop from Zone Hard 1");
			AnalyticsManager.logEvent("Shop from Zone Hard 1");
			shopScreen.GetComponent<Shop_Script>().automaticPurchase = 4;
		}
		else if(index == 3)
		{
			print ("Shop from Bedroom");
			AnalyticsManager.logEvent("Shop from Bedroom");
			shopScreen.GetComponent<Shop_Script>().automaticPurchase = 6;

		}
	}

	/// <summary>
	/// Index i plays the preview clip for zone i+2; indices outside 0 to 3 do nothing.
	/// </summary>
	private void doPreviewButtonAction(int index)
	{
		
		if(index == 0)
		{
			print ("Preview Video Zone 2");
			AnalyticsManager.logEvent("Preview Video Zone 2");
			PlayVideo(2);
		}
		else if(index == 1)
		{
			print ("Preview Video Zone 3");
			AnalyticsManager.logEvent("Preview Video Zone 3");
			PlayVideo(3);		
		}
		else if(index == 2)
		{
			print ("Preview Video Zone Hard 1");
			AnalyticsManager.logEvent("Preview Video Zone Hard 1");
			PlayVideo(4);		
		} 
		else if(index == 3)
		{
			print ("Preview Video Zone Bedroom");
			AnalyticsManager.logEvent("Preview Video Zone Bedroom");
			PlayVideo(5);		
		}
	}

	/// <summary>
	/// Moves Back right and Shop left by aspectFactor*10. For example, aspectFactor 0.3 moves each
	/// by 3 units.
	/// </summary>
	private void SetButtonsAccordingToAspectRatio()
	{
		//move these buttons after knowing about ratio

		Transform backT = transform.Find("ZoneSelectBack").transform;
		backT.localPosition = new Vector3(backT.localPosition.x + MenuSelect_Script.aspectFactor*10, backT.localPosition.y, backT.localPosition.z);
		Transform shopT = transform.Find("ZoneSelectShop").transform;
		shopT.localPosition = new Vector3(shopT.localPosition.x - MenuSelect_Script.aspectFactor*10, shopT.localPosition.y, shopT.localPosition.z);
	}

	//SCROLLING VARIABLES
	private float waitForLerp = 0.0f;
	/// <summary>
	/// Strip x and pointer x captured when a press begins; the drag offset is measured from these.
	/// </summary>
	private float startingTransformPosition;
	private float startingMousePosition;
	/// <summary>
	/// Scroll target. During a drag it is rebuilt from the pointer each frame and then snapped to a
	/// card. After release the strip eases toward it, and Back and Escape read it to find the
	/// current zone.
	/// </summary>
	private float wantedTransformPosition;
	/// <summary>
	/// Raw target of the previous drag frame, used to estimate drag speed.
	/// </summary>
	private float prevWantedTransformPosition;
	private float scrollCurrentVelocity;
	/// <summary>
	/// Smoothed strip x. It is kept apart from the transform and copied onto it each frame.
	/// </summary>
	private float zonesGroupTransformLocalPositionX;
	/// <summary>
	/// Selector sliding under the dots, looked up in ResetScrollingGroupPosition.
	/// </summary>
	private Transform selectorGroupTransform;
	/// <summary>
	/// Press state: 0 pointer up, 1 armed, 2 dragging with start values captured.
	/// </summary>
	private int scrollFlag = 0;
	/// <summary>
	/// Drags, eases and snaps the strip and keeps the selector and dots in step with it. While the
	/// pointer is held, the strip follows the pointer at 20 units per screen height of motion. Once
	/// it is released, the strip eases toward the snapped target, which stays within the six stops.
	/// </summary>
	void Zones_Scroll()
	{
		float dotScale;
		int i;

		//if the input is from other script in frame after a zone change, dont scroll
		if(waitForLerp >= 0.0f)
		{
			// waitForLerp is both a timer and a switch: 0 or more counts seconds since a reset,
			// and -1000 means idle. While it counts, the strip stays where the reset put it and no
			// drag is read.
			waitForLerp += Time.deltaTime;
			//give time for the lerp to occur
			if(waitForLerp > 1.0f)
			{
				// After one second the hold ends. The release branch then glides the strip to
				// zoneToDisplay's card, for example from x 0 to -43 for zone 3, and zoneToStart is
				// updated to match.
				waitForLerp = -1000.0f;
				zoneToStart = zoneToDisplay;
			}
			
			return;
		}
		
		if(Input.GetMouseButton(0))
		{
			// These are two ifs, not if/else, so on the press frame the state goes 0 to 1 to 2 and
			// the start values are captured that same frame. Setting 1 from outside forces a fresh
			// capture on the next held frame.
			if(scrollFlag == 0)
			{
				scrollFlag = 1;
			}
			if(scrollFlag == 1)
			{
				scrollFlag = 2;
				startingMousePosition = Input.mousePosition.x;
				startingTransformPosition = zonesGroupTransform.localPosition.x;
			}
			else if(scrollFlag == 2)
			{
				
				
				float curMousePosition = Input.mousePosition.x;
				
				// A drag starts once the pointer has moved more than 0.6 strip units, that is 3%
				// of the screen height: 32.4 pixels on a 1080-pixel screen. The pressed button is
				// then dropped without its action.
				if(dragStarted == 0 && Mathf.Abs(((startingMousePosition - curMousePosition)*20)/Screen.height) > 0.6f)
				{
					dragStarted = 1;
					
					if(activeButton != null)
					{
						activeButton.resetScale();
						activeButton = null;
					}
				}
				
				// The strip moves with the pointer at 20 units per screen height. On a
				// 1000-pixel-high screen, dragging 500 pixels left gives start - 10, and one card
				// (21.5) takes 1.075 screen heights.
				wantedTransformPosition = startingTransformPosition - ((startingMousePosition - curMousePosition)*20/Screen.height);
				
				
				// Lerp factor 25*deltaTime, about 0.42 per frame at 60 frames a second, so the
				// strip tracks the pointer closely. The release branch uses 6, about 0.1, for a
				// slower settle.
				zonesGroupTransformLocalPositionX = Mathf.Lerp(zonesGroupTransformLocalPositionX, wantedTransformPosition, Time.deltaTime*25);
				
				zonesGroupTransform.localPosition = new Vector3(zonesGroupTransformLocalPositionX, zonesGroupTransform.localPosition.y, zonesGroupTransform.localPosition.z);
				
				
				
				// Selector x is the strip position in cards times 3, clamped to 0..15. For
				// example, strip -43 is card 2, which puts the selector at 6.
				selectorGroupTransform.localPosition = new Vector3(Mathf.Clamp((-zonesGroupTransformLocalPositionX/scrollIncrementValue)*selectorIncrementValue, 0.0f, selectorIncrementValue*(numSlides-1)), 0, 0);
				
				for(i = 0; i < numSlides; i++)
				{
					// A dot's scale peaks at 1 when the selector sits exactly on it, since the
					// sine of pi/2 is 1, and is 0.5 half a card or more away. A quarter card past
					// dot i, that dot is about 0.85 while the next is still 0.5.
					dotScale = Mathf.Sin(Mathf.PI*Mathf.Clamp(((selectorGroupTransform.localPosition.x/selectorIncrementValue) - i + 0.5f), 0.0f, 1.0f))*0.5f + 0.5f;
					// Dots are looked up by the names dot1 to dot6 every frame, so the hierarchy
					// needs one dot per slide.
					transform.Find ("ZoneSelectSelectorGroup/Dots_Group/dot" + (i+1)).localScale = new Vector3(dotScale, dotScale, dotScale);
				}
				
				//"inertia"
				scrollCurrentVelocity = wantedTransformPosition - prevWantedTransformPosition;
				// Keeps the unthrown value, so speed is always measured between raw pointer
				// positions.
				prevWantedTransformPosition = wantedTransformPosition;
				// The target is thrown ahead by ten frames of drag speed, then clamped and snapped
				// to the nearest card. A raw -30 after -28 gives speed -2, which throws the target
				// to -50; -50/21.5 = -2.33 rounds to -2, so the target is -43.
				wantedTransformPosition = wantedTransformPosition + scrollCurrentVelocity*10;
				
				wantedTransformPosition = Mathf.Clamp(wantedTransformPosition, -scrollIncrementValue*(numSlides-1), 0);
				
				// Only the target is snapped. The strip follows the raw pointer while held and
				// reaches the snapped stop after release, and the next held frame rebuilds the
				// target from the pointer.
				wantedTransformPosition = Mathf.RoundToInt(wantedTransformPosition/scrollIncrementValue)*scrollIncrementValue;
				
			}
		}
		else
		{
			// Pointer up, so the next press captures fresh start values.
			scrollFlag = 0;
			
			// The target is clamped again here because it may also have come from a reset.
			wantedTransformPosition = Mathf.Clamp(wantedTransformPosition, -scrollIncrementValue*(numSlides-1), 0);
			
			zonesGroupTransformLocalPositionX = Mathf.Lerp(zonesGroupTransformLocalPositionX, wantedTransformPosition, Time.deltaTime*6);
			
			zonesGroupTransform.localPosition = new Vector3(zonesGroupTransformLocalPositionX, zonesGroupTransform.localPosition.y, zonesGroupTransform.localPosition.z);
			
			
			
			selectorGroupTransform.localPosition = new Vector3(Mathf.Clamp((-zonesGroupTransformLocalPositionX/scrollIncrementValue)*selectorIncrementValue, 0.0f, selectorIncrementValue*(numSlides-1)), 0, 0);
			
			for(i = 0; i < numSlides; i++)
			{
				dotScale = Mathf.Sin(Mathf.PI*Mathf.Clamp(((selectorGroupTransform.localPosition.x/selectorIncrementValue) - i + 0.5f), 0.0f, 1.0f))*0.5f + 0.5f;
				transform.Find ("ZoneSelectSelectorGroup/Dots_Group/dot" + (i+1)).localScale = new Vector3(dotScale, dotScale, dotScale);
			}
			
			
			
			
			// On release, the first frame up moves dragStarted from 1 to 2, and the next frame
			// drops any pressed button and returns it to 0. Taps resume after that.
			if(dragStarted == 1)
			{
				dragStarted = 2;
			}
			else if(dragStarted == 2)
			{
				if(activeButton != null)
				{
					activeButton.resetScale();
					activeButton = null;
				}
				dragStarted = 0;
			}
			
		}
		
		
		
	}

	/// <summary>
	/// Jumps the strip to zoneToStart's card without easing, aligns the selector and dots with it,
	/// and aims the target at zoneToDisplay's card. For example, zoneToStart 1 and zoneToDisplay 3
	/// put the strip at 0, aim at -43 and start the one-second hold before the glide; equal values
	/// skip the hold. It ends by refreshing locks, star counts and the highlight.
	/// </summary>
	public void ResetScrollingGroupPosition()
	{
		int i;
		float dotScale;

		// Cached here because Zones_Scroll uses both every frame, and Start reaches them only
		// through this call.
		selectorGroupTransform = transform.Find ("ZoneSelectSelectorGroup/Selector_Group");
		zonesGroupTransform = transform.Find ("ZoneSelectZonesGroup/Visual_Group");


		scrollFlag = 1;
		
		// Card n sits at x = -(n-1)*21.5, so zone 1 is at x 0.
		zonesGroupTransformLocalPositionX = (zoneToStart-1) * -scrollIncrementValue;
		
		zonesGroupTransform.localPosition = new Vector3(zonesGroupTransformLocalPositionX, zonesGroupTransform.localPosition.y, zonesGroupTransform.localPosition.z);
		
		
		
		selectorGroupTransform.localPosition = new Vector3(Mathf.Clamp((-zonesGroupTransformLocalPositionX/scrollIncrementValue)*selectorIncrementValue, 0.0f, selectorIncrementValue*(numSlides-1)), 0, 0);
		
		for(i = 0; i < numSlides; i++)
		{
			dotScale = Mathf.Sin(Mathf.PI*Mathf.Clamp(((selectorGroupTransform.localPosition.x/selectorIncrementValue) - i + 0.5f), 0.0f, 1.0f))*0.5f + 0.5f;
			transform.Find ("ZoneSelectSelectorGroup/Dots_Group/dot" + (i+1)).localScale = new Vector3(dotScale, dotScale, dotScale);
		}

		wantedTransformPosition = (zoneToDisplay-1) * -scrollIncrementValue;

		if(zoneToStart != zoneToDisplay)
		{
			waitForLerp = 0.0f;

		}
		else
		{
			waitForLerp = -1000.0f;
		}

		ResetLocks();
	}

	/// <summary>
	/// Handles zone 2, zone 3, hard and bedroom in turn. A locked zone (first level not unlocked)
	/// gets a grey title, _Strength 0 on its picture material, its CollectEnoughStars panel with
	/// the buy and preview buttons moved in at z -5, and its star counter moved 1000 up out of
	/// view. An unlocked zone gets the reverse, and zone 1 is never changed.
	/// </summary>
	public void ResetLocks()
	{
		// The colours are read on the first call, before this method has turned any title grey, so
		// colorsColored holds the untouched colours.
		if(!gotTextColorsFlag)
			GetTextColors();


		if(!GameControler_Script.levelsZone2[0].unlockedFlag)
		{
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").GetComponent <UILabel>().color = colorsBW[0];
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/Visual").GetComponent<Renderer>().material.SetFloat("_Strength", 0);

			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars").localPosition = new Vector3(0.0f, 0.0f, -5.0f);

			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Stars_Group").localPosition = new Vector3(0.0f, 1000.0f, 0.0f);


		}
		else
		{
			
			GameObject.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").GetComponent <UILabel>().color = colorsColored[0];
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/Visual").GetComponent<Renderer>().material.SetFloat("_Strength", 1);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars").localPosition = new Vector3(0.0f, 1000.0f, -5.0f);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Stars_Group").localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		}
		
		if(!GameControler_Script.levelsZone3[0].unlockedFlag)
		{
			
			GameObject.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").GetComponent <UILabel>().color = colorsBW[1];
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/Visual").GetComponent<Renderer>().material.SetFloat("_Strength", 0);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars").localPosition = new Vector3(0.0f, 0.0f, -5.0f);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Stars_Group").localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
			
		}
		else
		{
			
			GameObject.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").GetComponent <UILabel>().color = colorsColored[1];
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/Visual").GetComponent<Renderer>().material.SetFloat("_Strength", 1);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars").localPosition = new Vector3(0.0f, 1000.0f, -5.0f);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Stars_Group").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			
		}
		
		if(!GameControler_Script.levelsZoneHard1[0].unlockedFlag)
		{
			
			GameObject.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").GetComponent <UILabel>().color = colorsBW[2];
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/Visual").GetComponent<Renderer>().material.SetFloat("_Strength", 0);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars").localPosition = new Vector3(0.0f, 0.0f, -5.0f);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Stars_Group").localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
			
		}
		else
		{
			
			GameObject.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").GetComponent <UILabel>().color = colorsColored[2];
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/Visual").GetComponent<Renderer>().material.SetFloat("_Strength", 1);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars").localPosition = new Vector3(0.0f, 1000.0f, -5.0f);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Stars_Group").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			
		}

		if(!GameControler_Script.levelsBedroom[0].unlockedFlag)
		{
			
			GameObject.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").GetComponent <UILabel>().color = colorsBW[3];
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/Visual").GetComponent<Renderer>().material.SetFloat("_Strength", 0);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/CollectEnoughStars").localPosition = new Vector3(0.0f, 0.0f, -5.0f);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Stars_Group").localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
			
		}
		else
		{
			
			GameObject.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").GetComponent <UILabel>().color = colorsColored[3];
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/Visual").GetComponent<Renderer>().material.SetFloat("_Strength", 1);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/CollectEnoughStars").localPosition = new Vector3(0.0f, 1000.0f, -5.0f);
			
			transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Stars_Group").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			
		}


		// Star totals are refreshed on every reset, for locked zones too, even though their
		// counters are out of view.
		SetStarsCollected();

		// Moves the keyboard highlight off a buy or preview button whose zone is now unlocked.
		ResetHighlightedButton();
	}

	/// <summary>
	/// For each zone, sums starsCollected over the first numberOfLevels entries of that zone's
	/// level array and writes the total as count/33 on the zone's card.
	/// </summary>
	private void SetStarsCollected()
	{
		int i;
		int starCount = 0;
		
		starCount = 0;
		for(i = 0; i < GameControler_Script.numberOfLevelsZone1; i++)
		{
			starCount += GameControler_Script.levelsZone1[i].starsCollected;
		}
		
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone1/Stars_Group/starsCollected").GetComponent <UILabel>().text = (starCount)+"/33";
		
		starCount = 0;
		for(i = 0; i < GameControler_Script.numberOfLevelsZone2; i++)
		{
			starCount += GameControler_Script.levelsZone2[i].starsCollected;
		}
		
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Stars_Group/starsCollected").GetComponent <UILabel>().text = (starCount)+"/33";
		
		starCount = 0;
		for(i = 0; i < GameControler_Script.numberOfLevelsZone3; i++)
		{
			starCount += GameControler_Script.levelsZone3[i].starsCollected;
		}
		
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Stars_Group/starsCollected").GetComponent <UILabel>().text = (starCount)+"/33";
		starCount = 0;
		
		for(i = 0; i < GameControler_Script.numberOfLevelsZoneHard1; i++)
		{
			starCount += GameControler_Script.levelsZoneHard1[i].starsCollected;
		}
		
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Stars_Group/starsCollected").GetComponent <UILabel>().text = (starCount)+"/33";
		starCount = 0;

		for(i = 0; i < GameControler_Script.numberOfLevelsbedroom; i++)
		{
			starCount += GameControler_Script.levelsBedroom[i].starsCollected;
		}
		
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Stars_Group/starsCollected").GetComponent <UILabel>().text = (starCount)+"/33";

	}

	/// <summary>
	/// Wobbles every button's visual with smooth Perlin noise. Button i samples the noise at
	/// time*0.7 plus danceOffset*i; with 13 buttons, neighbours are 1/14 apart and move out of
	/// step. x and y come from different axes of the noise.
	/// </summary>
	void ButtonDance() {
		float xNoise;
		float yNoise;
		float danceOffset = 1.0f/(allButtonVTlist.Length+1);
		int i;
		float noiseSpeed = 0.7f;

		for(i = 0; i < buttonTlist.Length; i++)
		{
			// PerlinNoise returns about 0 to 1, so after -0.5 and *0.4 each value is about -0.2 to
			// 0.2. Screen buttons then shift up to 0.1, tilt up to 10 degrees and scale between
			// 0.9 and 1.1.
			xNoise = (Mathf.PerlinNoise(Time.time*noiseSpeed + danceOffset*i, 0) - 0.5f)*0.4f;
			yNoise = (Mathf.PerlinNoise(0, Time.time*noiseSpeed + danceOffset*i) - 0.5f)*0.4f;
			
			allButtonVTlist[i].localPosition = new Vector3(xNoise*0.5f, yNoise*0.5f, 0.0f);
			allButtonVTlist[i].localEulerAngles = new Vector3(0.0f, 0.0f, xNoise*50.0f);
			allButtonVTlist[i].localScale = new Vector3(xNoise/2 + 1, yNoise/2 + 1, 1);
		}

		// Zone cards wobble much less: shift 0.02, tilt 0.8 degrees, scale 0.98 to 1.02. Locked
		// cards for zones 2 to 5 are left still.
		for(i = buttonTlist.Length; i < (buttonTlist.Length + zoneButtonsTList.Length); i++)
		{
			if(i == (buttonTlist.Length+1)  && !GameControler_Script.levelsZone2[0].unlockedFlag)
				continue;
			if(i == (buttonTlist.Length+2) && !GameControler_Script.levelsZone3[0].unlockedFlag)
				continue;
			if(i == (buttonTlist.Length+3) && !GameControler_Script.levelsZoneHard1[0].unlockedFlag)
				continue;
			if(i == (buttonTlist.Length+4) && !GameControler_Script.levelsBedroom[0].unlockedFlag)
				continue;

			xNoise = (Mathf.PerlinNoise(Time.time*noiseSpeed + danceOffset*i, 0) - 0.5f)*0.4f;
			yNoise = (Mathf.PerlinNoise(0, Time.time*noiseSpeed + danceOffset*i) - 0.5f)*0.4f;
			
			allButtonVTlist[i].localPosition = new Vector3(xNoise*0.1f, yNoise*0.1f, 0.0f);
			allButtonVTlist[i].localEulerAngles = new Vector3(0.0f, 0.0f, xNoise*4.0f);
			allButtonVTlist[i].localScale = new Vector3(xNoise/10 + 1, yNoise/10 + 1, 1);
		}

		// Buy and preview visuals get the strong wobble; this slice starts right after the zone
		// cards.
		for(i = (buttonTlist.Length + zoneButtonsTList.Length); i < allButtonVTlist.Length; i++)
		{
			xNoise = (Mathf.PerlinNoise(Time.time*noiseSpeed + danceOffset*i, 0) - 0.5f)*0.4f;
			yNoise = (Mathf.PerlinNoise(0, Time.time*noiseSpeed + danceOffset*i) - 0.5f)*0.4f;
			
			allButtonVTlist[i].localPosition = new Vector3(xNoise*0.5f, yNoise*0.5f, 0.0f);
			allButtonVTlist[i].localEulerAngles = new Vector3(0.0f, 0.0f, xNoise*50.0f);
			allButtonVTlist[i].localScale = new Vector3(xNoise/2 + 1, yNoise/2 + 1, 1);
		}
		

	}

	/// <summary>
	/// Shows VideoGroup at the origin and blocks normal input. On a device
	/// CombinedVideoPlayer_Script plays clip preview_zoneN; in the editor a coroutine reports
	/// completion after 1.5 seconds.
	/// </summary>
	private void PlayVideo(int zoneNumber)
	{
		
		videoPlaying = true;
		
		MenuSelect_Script.disableAllClicks = true;
		transform.Find("VideoGroup").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		if(!Application.isEditor)
		{
			CombinedVideoPlayer_Script.instance.InitVideo();
			CombinedVideoPlayer_Script.instance.PlayVideo("preview_zone"+zoneNumber);
		}
		else
		{
			// Started by name, so renaming CallVideoFinished means changing this string too.
			StartCoroutine("CallVideoFinished");
		}
		
	}

	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	/// <summary>
	/// Undoes PlayVideo: clears videoPlaying and disableAllClicks and moves VideoGroup 1000 up out
	/// of view.
	/// </summary>
	public void VideoPlayBackCompletedNormally()
	{
		
		Debug.Log("Video playback complete");
		
		videoPlaying = false;
		
		MenuSelect_Script.disableAllClicks = false;
		
		transform.Find("VideoGroup").localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
	}
	
	/// <summary>
	/// Does the same reset as VideoPlayBackCompletedNormally.
	/// </summary>
	public void VideoPlaybackEndedBySkipButton()
	{
		Debug.Log("Video playback ended by Skip Button");
		
		
		videoPlaying = false;
		
		MenuSelect_Script.disableAllClicks = false;
		
		transform.Find("VideoGroup").localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
	}

	/// <summary>
	/// Editor path of PlayVideo: waits 1.5 seconds, then runs the normal-completion reset.
	/// </summary>
	IEnumerator CallVideoFinished()
	{
		yield return new WaitForSeconds(1.5f);
		VideoPlayBackCompletedNormally();
	}

	
	/// <summary>
	/// Uses Unity's luminance of the colour for all three channels and forces alpha to 1. Pure red
	/// (1,0,0), for example, gives about 0.3 grey.
	/// </summary>
	private Color ReturnGrayScale(Color inputColor)
	{
		Color newCol = new Color(inputColor.grayscale, inputColor.grayscale, inputColor.grayscale, 1.0f);
		return newCol;
	}

	/// <summary>
	/// Fills both colour tables from the four lockable titles through absolute scene paths. It
	/// therefore needs the screen at MenuGroup/ZoneSelectScreen and active on the first call,
	/// because GameObject.Find skips inactive objects. colorsBW[k] is the grey of colorsColored[k].
	/// </summary>
	private void GetTextColors()
	{
		colorsColored = new Color[4];
		colorsBW = new Color[4];
		
		colorsColored[0] = GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").GetComponent <UILabel>().color;
		colorsColored[1] = GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").GetComponent <UILabel>().color;
		colorsColored[2] = GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").GetComponent <UILabel>().color;
		colorsColored[3] = GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").GetComponent <UILabel>().color;
		colorsBW[0] = ReturnGrayScale(GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/title").GetComponent <UILabel>().color);
		colorsBW[1] = ReturnGrayScale(GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/title").GetComponent <UILabel>().color);
		colorsBW[2] = ReturnGrayScale(GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/title").GetComponent <UILabel>().color);
		colorsBW[3] = ReturnGrayScale(GameObject.Find ("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/title").GetComponent <UILabel>().color);

		gotTextColorsFlag = true;
	}

	private void GetKeyInputs() {

		if(Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
		{
			int i = highlightedButton.buttonIndex;
			highlightedButton.resetScale();
			GameControler_Script.instance.PlayTapSound();
			if(highlightedButton.buttonType == 1)
				doButtonAction(i);
			else if(highlightedButton.buttonType == 2)
				doZoneButtonAction(i);
			else if(highlightedButton.buttonType == 3)
				doBuyButtonAction(i);
			else if(highlightedButton.buttonType == 4)
				doPreviewButtonAction(i);
			else if(highlightedButton.buttonType == 5)
				doPreviewButtonAction(i);
			return;
		}

		int tempButtonIndex = highlightedButton.buttonIndex;

		if(highlightedButton.buttonType == 2)
		{
			tempButtonIndex += 100;
		}
		else if(highlightedButton.buttonType == 3)
		{
			tempButtonIndex += 200;
		}
		else if(highlightedButton.buttonType == 4)
		{
			tempButtonIndex += 300;
		}
		else if(highlightedButton.buttonType == 5)
		{
			tempButtonIndex += 400;
		}

		//101 zone2
		//102 zone3
		//103 zoneHard
		//100 shop
		//200 shop 2
		//201 shop 3
		//202 shop 4
		//300 preview 2
		//301 preview 3
		//302 preview 4
		//0 back

		if(tempButtonIndex == 0)
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) )
			{
				if(GameControler_Script.levelsZone3[0].unlockedFlag)
				{
					tempButtonIndex = 102;
				}
				else
				{
					tempButtonIndex = 301;
				}
			}
		}
		else if(tempButtonIndex == 1)
		{
			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				if(GameControler_Script.levelsZoneHard1[0].unlockedFlag)
				{
					tempButtonIndex = 103;
				}
				else
				{
					tempButtonIndex = 202;
				}
			}
		}
		else if(tempButtonIndex == 100)
		{
			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)  )
			{
				tempButtonIndex = 0;
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				if(GameControler_Script.levelsZone3[0].unlockedFlag)
				{
					tempButtonIndex = 102;
				}
				else
				{
					tempButtonIndex = 301;
				}
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				if(GameControler_Script.levelsZone2[0].unlockedFlag)
				{
					tempButtonIndex = 101;
				}
				else
				{
					tempButtonIndex = 300;
				}
			}
		}
		else if(tempButtonIndex == 101)
		{
			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A)  )
			{
				tempButtonIndex = 100;
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				if(GameControler_Script.levelsZoneHard1[0].unlockedFlag)
				{
					tempButtonIndex = 103;
				}
				else
				{
					tempButtonIndex = 302;
				}
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				tempButtonIndex = 1;
			}
		}
		else if(tempButtonIndex == 102)
		{
			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)  )
			{
				tempButtonIndex = 0;
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				tempButtonIndex = 100;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				if(GameControler_Script.levelsZoneHard1[0].unlockedFlag)
				{
					tempButtonIndex = 103;
				}
				else
				{
					tempButtonIndex = 302;
				}
			}
		}
		else if(tempButtonIndex == 103)
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)  || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				tempButtonIndex = 1;
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				if(GameControler_Script.levelsZone2[0].unlockedFlag)
				{
					tempButtonIndex = 101;
				}
				else
				{
					tempButtonIndex = 300;
				}
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				if(GameControler_Script.levelsZone3[0].unlockedFlag)
				{
					tempButtonIndex = 102;
				}
				else
				{
					tempButtonIndex = 201;
				}
			}
		}
		else if(tempButtonIndex == 200)
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				tempButtonIndex = 1;
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				if(GameControler_Script.levelsZoneHard1[0].unlockedFlag)
				{
					tempButtonIndex = 103;
				}
				else
				{
					tempButtonIndex = 202;
				}
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				tempButtonIndex = 300;
			}
		}
		else if(tempButtonIndex == 201)
		{
			if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)  )
			{
				tempButtonIndex = 0;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				if(GameControler_Script.levelsZoneHard1[0].unlockedFlag)
				{
					tempButtonIndex = 103;
				}
				else
				{
					tempButtonIndex = 302;
				}
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				tempButtonIndex = 301;
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				tempButtonIndex = 100;
			}
		}
		else if(tempButtonIndex == 202)
		{
			if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)  || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				tempButtonIndex = 1;
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				if(GameControler_Script.levelsZone2[0].unlockedFlag)
				{
					tempButtonIndex = 101;
				}
				else
				{
					tempButtonIndex = 200;
				}
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				tempButtonIndex = 302;
			}
		}
		else if(tempButtonIndex == 300)
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				tempButtonIndex = 200;
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				if(GameControler_Script.levelsZoneHard1[0].unlockedFlag)
				{
					tempButtonIndex = 103;
				}
				else
				{
					tempButtonIndex = 302;
				}
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				tempButtonIndex = 100;
			}
		}
		else if(tempButtonIndex == 301)
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)  )
			{
				tempButtonIndex = 201;
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				tempButtonIndex = 100;
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				tempButtonIndex = 0;
			}
		}
		else if(tempButtonIndex == 302)
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D)  )
			{
				tempButtonIndex = 202;
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				if(GameControler_Script.levelsZone2[0].unlockedFlag)
				{
					tempButtonIndex = 101;
				}
				else
				{
					tempButtonIndex = 300;
				}
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				if(GameControler_Script.levelsZone3[0].unlockedFlag)
				{
					tempButtonIndex = 102;
				}
				else
				{
					tempButtonIndex = 201;
				}
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				tempButtonIndex = 1;	
			}
		}


		highlightedButton.resetScale();

		if(tempButtonIndex < 100)
		{
			highlightedButton = new ActiveButton(buttonTlist[tempButtonIndex], buttonTlist[tempButtonIndex].parent.localScale, 1 , tempButtonIndex);
			highlightedButton.growScaleHighlight(0.0f);
		}
		else if(tempButtonIndex >= 100 && tempButtonIndex < 200)
		{
			highlightedButton = new ActiveButton(zoneButtonsTList[tempButtonIndex-100], zoneButtonsTList[tempButtonIndex-100].parent.localScale, 2 , tempButtonIndex-100);
			highlightedButton.growScaleHighlight(0.05f);
		}
		else if(tempButtonIndex >= 200 && tempButtonIndex < 300)
		{
			highlightedButton = new ActiveButton(buyButtonsTList[tempButtonIndex-200], buyButtonsTList[tempButtonIndex-200].parent.localScale, 3 , tempButtonIndex-200);
			highlightedButton.growScaleHighlight(0.0f);
		}
		else if(tempButtonIndex >= 300 && tempButtonIndex < 400)
		{
			highlightedButton = new ActiveButton(previewButtonsTList[tempButtonIndex-300], previewButtonsTList[tempButtonIndex-300].parent.localScale, 4 , tempButtonIndex-300);
			highlightedButton.growScaleHighlight(0.0f);
		}

	}

	private void ScaleDownButtons()
	{
		transform.Find ("ZoneSelectBack").localPosition =  new Vector3(transform.Find ("ZoneSelectBack").localPosition.x, -8.2f, transform.Find ("ZoneSelectBack").localPosition.z);
		transform.Find ("ZoneSelectBack/BackButton").localScale =  new Vector3(0.2f, 0.2f, 1.0f);
		transform.Find ("ZoneSelectBack/Visual_Group/Visual").localScale =  new Vector3(0.3f, 0.3f, 1.0f);

		transform.Find ("ZoneSelectShop").localPosition =  new Vector3(transform.Find ("ZoneSelectShop").localPosition.x, -8.2f, transform.Find ("ZoneSelectShop").localPosition.z);
		transform.Find ("ZoneSelectShop/ShopButton").localScale =  new Vector3(0.2f, 0.2f, 1.0f);
		transform.Find ("ZoneSelectShop/Visual_Group/Visual").localScale =  new Vector3(0.3f, 0.3f, 1.0f);

		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone1").localScale =  new Vector3(0.55f, 0.55f, 1.0f);
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2").localScale =  new Vector3(0.55f, 0.55f, 1.0f);
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3").localScale =  new Vector3(0.55f, 0.55f, 1.0f);
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard").localScale =  new Vector3(0.55f, 0.55f, 1.0f);
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom").localScale =  new Vector3(0.55f, 0.55f, 1.0f);

		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone1").localPosition =  new Vector3(-6.0f, 4.75f, 0.0f);
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2").localPosition =  new Vector3(6.0f, 4.75f, 0.0f);
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3").localPosition =  new Vector3(-6.0f, -3.5f, 0.0f);
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard").localPosition =  new Vector3(6.0f, -3.5f, 0.0f);
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom").localPosition =  new Vector3(6.0f, -3.5f, 0.0f);


		//changes for aspect ratio
		if(MenuSelect_Script.aspectFactor > 1.0f)
		{
			Transform zone1T = transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone1").transform;
			zone1T.localPosition = new Vector3(zone1T.localPosition.x + MenuSelect_Script.aspectFactor*10, zone1T.localPosition.y, zone1T.localPosition.z);
			Transform zone3T = transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3").transform;
			zone3T.localPosition = new Vector3(zone3T.localPosition.x + MenuSelect_Script.aspectFactor*10, zone3T.localPosition.y, zone3T.localPosition.z);

			Transform zone2T = transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2").transform;
			zone2T.localPosition = new Vector3(zone2T.localPosition.x - MenuSelect_Script.aspectFactor*10, zone2T.localPosition.y, zone2T.localPosition.z);
			Transform zoneHardT = transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard").transform;
			zoneHardT.localPosition = new Vector3(zoneHardT.localPosition.x - MenuSelect_Script.aspectFactor*10, zoneHardT.localPosition.y, zoneHardT.localPosition.z);
			Transform zoneBedroomT = transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneBedroom").transform;
			zoneBedroomT.localPosition = new Vector3(zoneBedroomT.localPosition.x - MenuSelect_Script.aspectFactor*10, zoneBedroomT.localPosition.y, zoneBedroomT.localPosition.z);

		}

		//EachZoneButtonsText
		//PreviewButton2
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/Preview2/PreviewButton2").localScale =  new Vector3(0.4f, 0.4f, 1.0f);
		//PreviewButton3
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/Preview3/PreviewButton3").localScale =  new Vector3(0.4f, 0.4f, 1.0f);
		//PreviewButton4
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Preview4/PreviewButton4").localScale =  new Vector3(0.4f, 0.4f, 1.0f);
		//PreviewButton5
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Preview5/PreviewButton5").localScale =  new Vector3(0.4f, 0.4f, 1.0f);

		//ShopButton2
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/Shop2/ShopButton2").localScale =  new Vector3(0.4f, 0.4f, 1.0f);
		//ShopButton3
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/Shop3/ShopButton3").localScale =  new Vector3(0.4f, 0.4f, 1.0f);
		//ShopButton4
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Shop4/ShopButton4").localScale =  new Vector3(0.4f, 0.4f, 1.0f);
		//ShopButton5
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Shop5/ShopButton5").localScale =  new Vector3(0.4f, 0.4f, 1.0f);
		
		//ShopButton2
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone2/Visual_Group/CollectEnoughStars/Shop2/ShopButton2").localPosition =  new Vector3(0.0f, 0.5f, 0.0f);
		//ShopButton3
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/Zone3/Visual_Group/CollectEnoughStars/Shop3/ShopButton3").localPosition =  new Vector3(0.0f, 0.5f, 0.0f);
		//ShopButton4
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Shop4/ShopButton4").localPosition =  new Vector3(0.0f, 0.5f, 0.0f);
		//ShopButton5
		transform.Find ("ZoneSelectZonesGroup/Visual_Group/ZoneHard/Visual_Group/CollectEnoughStars/Shop5/ShopButton5").localPosition =  new Vector3(0.0f, 0.5f, 0.0f);
		
	}

	/// <summary>
	/// Encodes the highlight as one number: screen buttons keep their index, zone cards add 100,
	/// buy buttons 200, preview buttons 300. If the zone of a highlighted buy or preview button is
	/// now unlocked, the highlight moves to that zone's card. Preview index 1 (301) with zone 3
	/// unlocked, for example, becomes 102, which is zone card 2.
	/// </summary>
	private void ResetHighlightedButton()
	{
		// The first call, reached from Start through ResetLocks, finds no highlight yet and starts
		// on zone card 0.
		if(highlightedButton == null)
		{
			highlightedButton = new ActiveButton(zoneButtonsTList[0], zoneButtonsTList[0].parent.localScale, 2 , 0);
		}
		int tempButtonIndex = highlightedButton.buttonIndex;
		
		if(highlightedButton.buttonType == 2)
		{
			tempButtonIndex += 100;
		}
		else if(highlightedButton.buttonType == 3)
		{
			tempButtonIndex += 200;
		}
		else if(highlightedButton.buttonType == 4)
		{
			tempButtonIndex += 300;
		}

		if(GameControler_Script.levelsZone2[0].unlockedFlag)
		{
			if(tempButtonIndex == 200 || tempButtonIndex == 300)
				tempButtonIndex = 101;
		}
		if(GameControler_Script.levelsZone3[0].unlockedFlag)
		{
			if(tempButtonIndex == 201 || tempButtonIndex == 301)
				tempButtonIndex = 102;
		}
		if(GameControler_Script.levelsZoneHard1[0].unlockedFlag)
		{
			if(tempButtonIndex == 202 || tempButtonIndex == 302)
				tempButtonIndex = 103;
		}
		if(GameControler_Script.levelsBedroom[0].unlockedFlag)
		{
			if(tempButtonIndex == 203 || tempButtonIndex == 303)
				tempButtonIndex = 104;
		}

		// resetScale runs before the new parent scale is read, so when the highlight stays on the
		// same button the recorded scale is the one after the reset.
		highlightedButton.resetScale();
		
		// Decodes the hundreds back into a list and an index.
		if(tempButtonIndex < 100)
		{
			highlightedButton = new ActiveButton(buttonTlist[tempButtonIndex], buttonTlist[tempButtonIndex].parent.localScale, 1 , tempButtonIndex);
			highlightedButton.growScaleHighlight(0.0f);
		}
		else if(tempButtonIndex >= 100 && tempButtonIndex < 200)
		{
			highlightedButton = new ActiveButton(zoneButtonsTList[tempButtonIndex-100], zoneButtonsTList[tempButtonIndex-100].parent.localScale, 2 , tempButtonIndex-100);
			// Zone cards pass 0.05 to growScaleHighlight; the other buttons pass 0.
			highlightedButton.growScaleHighlight(0.05f);
		}
		else if(tempButtonIndex >= 200 && tempButtonIndex < 300)
		{
			highlightedButton = new ActiveButton(buyButtonsTList[tempButtonIndex-200], buyButtonsTList[tempButtonIndex-200].parent.localScale, 3 , tempButtonIndex-200);
			highlightedButton.growScaleHighlight(0.0f);
		}
		else if(tempButtonIndex >= 300 && tempButtonIndex < 400)
		{
			highlightedButton = new ActiveButton(previewButtonsTList[tempButtonIndex-300], previewButtonsTList[tempButtonIndex-300].parent.localScale, 4 , tempButtonIndex-300);
			highlightedButton.growScaleHighlight(0.0f);
		}
	
	}

}
