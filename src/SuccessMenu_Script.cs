/*
 * Drives a level-complete screen as a frame-by-frame state machine keyed on the static
 * successStatus. Start resets that status to 0, which makes Update idle until some writer sets 5
 * (full sequence) or -50 (title-only slide). State 5 slides the panel in and reveals one star per
 * collected star. State 95 then checks zone unlocks by total stars. State 97 raises the buttons
 * and may show a rate dialog or an interstitial, and state 100 polls pointer clicks. Button
 * presses are resolved by raycasting from the HUD camera and dispatched by list index, and dialog
 * callbacks are wired through static events while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class SuccessMenu_Script : MonoBehaviour
{
	/// <summary>
	/// Order matters: doButtonAction treats index 0 as Next, 1 Retry, 2 Exit, 3 the leaderboard
	/// button and 4 Shop; SetGCLBButton and GetKeyInputs also rely on these positions.
	/// </summary>
	public Transform[] buttonTlist;
	/// <summary>
	/// Overwritten in Start by the HUD camera found in the scene, so an inspector value is not
	/// kept.
	/// </summary>
	public Camera cam;
	ActiveButton activeButton;
	/// <summary>
	/// In minutes; Update multiplies it by 60, so 10 means at least 600 seconds of Time.time
	/// between interstitials.
	/// </summary>
	public static int adWaitTime = 10;
	
	/// <summary>
	/// Current step of the Update state machine; 0 is idle, and every other value is a stage that
	/// advances itself when its animation or timer finishes.
	/// </summary>
	public static int successStatus;
	/// <summary>
	/// Shared phase or timer for whichever state is running; each state that uses it resets it to 0
	/// when it hands over, so stages never inherit a leftover value.
	/// </summary>
	float Lerp_ISin_Val;
	float Lerp_Val;
	float glowRotAngle;
	Transform successTitleGroupTransform;
	
	public GameObject successConfettiParticles;
	public GameObject successStarParticles;

	/// <summary>
	/// Static, so popups, the shop and scene loads that set it block this menu's clicks until
	/// something clears it; Start is the only place here that clears it.
	/// </summary>
	public static bool disableAllButtonClicks;
	
	/// <summary>
	/// Time.time of the last interstitial shown from here; static so the gap survives across
	/// levels.
	/// </summary>
	public static float adTime;
	
	/// <summary>
	/// Set by ShowZoneUnlockedPopup; it keeps state 95 from moving to 97, so the button rise, rate
	/// dialog and ad are skipped while an unlock popup is up.
	/// </summary>
	bool popupAlreadyShown = false;
	ActiveButton highlightedButton;

	public Material successStarMaterial;

	void Start()
	{
		disableAllButtonClicks = false;
		// Both lookups use full scene paths, so renaming either group breaks Start with a null
		// reference.
		cam = GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		successTitleGroupTransform = GameObject.Find("HUD_Main_Group/Success_Title_Group").transform;
		successStatus = 0;
		activeButton = null;
		popupAlreadyShown = false;

		SetButtonsAccordingToAspectRatio();

		// Writes zone and level joined by a dash, for example zone 2 level 7 shows "2-7".
		transform.Find("LevelNumber/Visual").GetComponent<UILabel>().text = InGame_Script.currentZoneNumber+"-"+InGame_Script.currentLevelNumber;
		print("adWaitTime : "+ adWaitTime);

		// Keyboard highlight starts on button 0 (Next).
		highlightedButton = new ActiveButton(buttonTlist[0],buttonTlist[0].parent.localScale,1,0);
	}

	void Update()
	{
		// Applies in every state above 30, including 96, 97 and 100, so the 103 set when a star
		// lands eases back toward 100 as a brief zoom pulse; state 30 itself is excluded.
		if(successStatus > 30)
		{
			cam.orthographicSize = Mathf.Lerp(cam.orthographicSize,100,Time.deltaTime*20.0f);
		}
		
		if(successStatus == 0)
			return;
		
		// Title-only path: buttons are parked at y -125, the title slides in, and the machine
		// returns to idle without showing stars or buttons.
		if(successStatus == -50)
		{
			Lerp_ISin_Val = 0.0f;
			successStatus = -40;
			
			transform.Find("Retry").localPosition = new Vector3(transform.Find("Retry").localPosition.x,-125,transform.Find("Retry").localPosition.z);
			transform.Find("Next").localPosition = new Vector3(transform.Find("Next").localPosition.x,-125,transform.Find("Next").localPosition.z);
			transform.Find("Exit").localPosition = new Vector3(transform.Find("Exit").localPosition.x,-125,transform.Find("Exit").localPosition.z);
		}
		else if(successStatus == -40)
		{
			// The phase grows by 4 per second and drives a sine ease; it crosses 1.54 after about
			// 0.385 s, when sin is almost 1, and the position is then snapped to the exact target.
			Lerp_ISin_Val += Time.deltaTime*4.0f;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			successTitleGroupTransform.localPosition = Vector3.Lerp(new Vector3(-400,0,20),new Vector3(0,0,20),Lerp_Val);
			if(Lerp_ISin_Val > 1.54)
			{
				successTitleGroupTransform.localPosition = new Vector3(0,0,20);
				Lerp_ISin_Val = 0.0f;
				successStatus = 0;
			}
		}
		else if(successStatus == 5)
		{
			// Stars are hidden and the leaderboard button placed before the panel slides in, so
			// nothing flashes in its final state.
			SetStars();
			SetGCLBButton();
			Lerp_ISin_Val = 0.0f;
			successStatus = 10;
		}
		else if(successStatus == 10)
		{
			Lerp_ISin_Val += Time.deltaTime*4.0f;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			transform.localPosition = Vector3.Lerp(new Vector3(-400,0,20),new Vector3(0,0,20),Lerp_Val);
			if(Lerp_ISin_Val > 1.54)
			{
				transform.localPosition = new Vector3(0,0,20);
				Lerp_ISin_Val = 0.0f;
				successStatus = 20;
			}
		}
		else if(successStatus == 20)
		{
			// A 0.2 s pause; with no stars collected the star reveal is skipped and the sequence
			// goes straight to 95.
			Lerp_ISin_Val += Time.deltaTime;
			if(Lerp_ISin_Val > 0.2f)
			{
				Lerp_ISin_Val = 0.0f;
				if(InGame_Script.starsCollected > 0)
					successStatus = 30;
				else
					successStatus = 95;
			}
		}
		else if(successStatus == 30)
		{
			RotateStarGlows();

			// Each star enters at scale 30, and the next state shrinks it to 1.
			transform.Find("Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().enabled = true;
			transform.Find("Stars_Group/Star_Group_1/filled").localScale = new Vector3(30,30,30);
			Lerp_ISin_Val = 0.0f;
			successStatus = 33; 
		}
		else if(successStatus == 33)
		{
			RotateStarGlows();

			// At 8 per second the shrink passes 1.54 after about 0.19 s.
			Lerp_ISin_Val += Time.deltaTime*8.0f;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			transform.Find("Stars_Group/Star_Group_1/filled").localScale = Vector3.Lerp(new Vector3(30,30,30),new Vector3(1,1,1),Lerp_Val);
			if(Lerp_ISin_Val > 1.54)
			{
				// On landing, a particle burst is spawned 10 units behind the star, the empty
				// outline is hidden, the glow is shown and the camera is bumped to 103.
				GameObject ob = (GameObject)Instantiate(successStarParticles);
				ob.transform.position = transform.Find("Stars_Group/Star_Group_1/filled").position+new Vector3(0,0,10);
				transform.Find("Stars_Group/Star_Group_1/filled").localScale = new Vector3(1,1,1);

				transform.Find("Stars_Group/Star_Group_1/empty").GetComponent<Renderer>().enabled = false;
				transform.Find("Stars_Group/Star_Group_1/glow").GetComponent<Renderer>().enabled = true;

				Sound_Manager_Script.instance.PlaySound(soundsList.starsEffect);

				cam.orthographicSize = 103;

				Lerp_ISin_Val = 0.0f;
				// A second star is shown only when more than one was collected; 2 stars run states
				// 30 to 43 and then stop at 95.
				if(InGame_Script.starsCollected > 1)
					successStatus = 36;
				else
					successStatus = 95;
			}
		}
		else if(successStatus == 36)
		{
			// 0.4 s gap before the next star, while the glows keep turning.
			Lerp_ISin_Val += Time.deltaTime;

			RotateStarGlows();

			if(Lerp_ISin_Val > 0.4f)
			{
				Lerp_ISin_Val = 0.0f;
				successStatus = 40;
			}
		}
		else if(successStatus == 40)
		{
			RotateStarGlows();

			transform.Find("Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().enabled = true;
			transform.Find("Stars_Group/Star_Group_2/filled").localScale = new Vector3(30,30,30);
			Lerp_ISin_Val = 0.0f;
			successStatus = 43; 
		}
		else if(successStatus == 43)
		{
			RotateStarGlows();

			Lerp_ISin_Val += Time.deltaTime*8.0f;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			transform.Find("Stars_Group/Star_Group_2/filled").localScale = Vector3.Lerp(new Vector3(30,30,30),new Vector3(1,1,1),Lerp_Val);
			if(Lerp_ISin_Val > 1.54)
			{
				GameObject ob = (GameObject)Instantiate(successStarParticles);
				ob.transform.position = transform.Find("Stars_Group/Star_Group_2/filled").position+new Vector3(0,0,10);
				transform.Find("Stars_Group/Star_Group_2/filled").localScale = new Vector3(1,1,1);

				transform.Find("Stars_Group/Star_Group_2/empty").GetComponent<Renderer>().enabled = false;
				transform.Find("Stars_Group/Star_Group_2/glow").GetComponent<Renderer>().enabled = true;

				Sound_Manager_Script.instance.PlaySound(soundsList.starsEffect);
				cam.orthographicSize = 103;

				Lerp_ISin_Val = 0.0f;
				if(InGame_Script.starsCollected > 2)
					successStatus = 46;
				else
					successStatus = 95;
			}
		}
		else if(successStatus == 46)
		{
			Lerp_ISin_Val += Time.deltaTime;
			
			RotateStarGlows();
			
			if(Lerp_ISin_Val > 0.4f)
			{
				Lerp_ISin_Val = 0.0f;
				successStatus = 50;
			}
		}
		else if(successStatus == 50)
		{
			RotateStarGlows();
			
			transform.Find("Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().enabled = true;
			transform.Find("Stars_Group/Star_Group_3/filled").localScale = new Vector3(30,30,30);
			Lerp_ISin_Val = 0.0f;
			successStatus = 53; 
		}
		else if(successStatus == 53)
		{
			RotateStarGlows();

			Lerp_ISin_Val += Time.deltaTime*8.0f;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			transform.Find("Stars_Group/Star_Group_3/filled").localScale = Vector3.Lerp(new Vector3(30,30,30),new Vector3(1,1,1),Lerp_Val);
			if(Lerp_ISin_Val > 1.54)
			{
				GameObject ob = (GameObject)Instantiate(successStarParticles);
				ob.transform.position = transform.Find("Stars_Group/Star_Group_3/filled").position+new Vector3(0,0,10);
				transform.Find("Stars_Group/Star_Group_3/filled").localScale = new Vector3(1,1,1);

				transform.Find("Stars_Group/Star_Group_3/empty").GetComponent<Renderer>().enabled = false;
				transform.Find("Stars_Group/Star_Group_3/glow").GetComponent<Renderer>().enabled = true;

				Sound_Manager_Script.instance.PlaySound(soundsList.starsEffect);
				cam.orthographicSize = 103;

				// After the third star there is nothing left to check, so the sequence always goes
				// to 95.
				successStatus = 95;
			}
		}
		else if(successStatus == 95)
		{
			Lerp_ISin_Val = 0.0f;
			int totalStarsCollected = 0;
			int i;
			// Unlocks are only evaluated for levels entered from the menu; otherwise the stars are
			// still recoloured and the sequence continues to 97.
			if(InGame_Script.loadedFromMenu)
			{
				for(i=0;i<GameControler_Script.numberOfLevelsZone1;++i)
				{
					totalStarsCollected+=GameControler_Script.levelsZone1[i].starsCollected;
				}

				for(i=0;i<GameControler_Script.numberOfLevelsZone2;++i)
				{
					totalStarsCollected+=GameControler_Script.levelsZone2[i].starsCollected;
				}

				for(i=0;i<GameControler_Script.numberOfLevelsZone3;++i)
				{
					totalStarsCollected+=GameControler_Script.levelsZone3[i].starsCollected;
				}
	
				for(i=0;i<GameControler_Script.numberOfLevelsZoneHard1;++i)
				{
					totalStarsCollected+=GameControler_Script.levelsZoneHard1[i].starsCollected;
				}
	
				for(i=0;i<GameControler_Script.numberOfLevelsbedroom;++i)
				{
					totalStarsCollected+=GameControler_Script.levelsBedroom[i].starsCollected;
				}

				// Thresholds are 30, 60, 90 and 120 total stars. If one pass unlocks several
				// zones, each unlock is saved, but every call overwrites the popup's static zone
				// number, so the popup shows the highest one; with 65 stars and zones 2 and 3 both
				// locked, it shows 3.
				if(totalStarsCollected >= 30 && !GameControler_Script.levelsZone2[0].unlockedFlag)
				{
					GameControler_Script.levelsZone2[0].unlockedFlag = true;
					GameControler_Script.instance.SaveData();
					ShowZoneUnlockedPopup(2);
					successStatus = 96;
				}

				if(totalStarsCollected >= 60 && !GameControler_Script.levelsZone3[0].unlockedFlag)
				{
					GameControler_Script.levelsZone3[0].unlockedFlag = true;
					GameControler_Script.instance.SaveData();
					ShowZoneUnlockedPopup(3);
					successStatus = 96;
				}

				if(totalStarsCollected >= 90 && !GameControler_Script.levelsZoneHard1[0].unlockedFlag)
				{
					GameControler_Script.levelsZoneHard1[0].unlockedFlag = true;
					GameControler_Script.instance.SaveData();
					ShowZoneUnlockedPopup(4);
					successStatus = 96;
				}

				if(totalStarsCollected >= 120 && !GameControler_Script.levelsBedroom[0].unlockedFlag)
				{
					GameControler_Script.levelsBedroom[0].unlockedFlag = true;
					GameControler_Script.instance.SaveData();
					ShowZoneUnlockedPopup(5);
					successStatus = 96;
				}
			}
			// Runs once per pass through 95, because 95 always leaves for 96 or 97 in the same
			// frame.
			StartCoroutine("ChangeSuccessStarsMaterial");
			if(!popupAlreadyShown)
				successStatus = 97;
		}
		else if(successStatus == 96)
		{
			// Holding state for the unlock popup; this class has no transition out of 96.
			Lerp_ISin_Val = 0.0f;
		}
		else if(successStatus == 97)
		{
			Lerp_ISin_Val += Time.deltaTime*8.0f;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);
			
			// Buttons rise from y -125 to -55 on the same sine ease, taking about 0.19 s.
			float newHeight = Mathf.Lerp(-125,-55,Lerp_Val);
			
			transform.Find("Retry").localPosition = new Vector3(transform.Find("Retry").localPosition.x,newHeight,transform.Find("Retry").localPosition.z);
			transform.Find("Next").localPosition = new Vector3(transform.Find("Next").localPosition.x,newHeight,transform.Find("Next").localPosition.z);
			transform.Find("Exit").localPosition = new Vector3(transform.Find("Exit").localPosition.x,newHeight,transform.Find("Exit").localPosition.z);
			
			if(Lerp_ISin_Val > 1.54)
			{
				transform.Find("Retry").localPosition = new Vector3(transform.Find("Retry").localPosition.x,-55,transform.Find("Retry").localPosition.z);
				transform.Find("Next").localPosition = new Vector3(transform.Find("Next").localPosition.x,-55,transform.Find("Next").localPosition.z);
				transform.Find("Exit").localPosition = new Vector3(transform.Find("Exit").localPosition.x,-55,transform.Find("Exit").localPosition.z);
				if(!popupAlreadyShown)
				{
					print(GameControler_Script.rateNumber);	
					
					bool rateTurnReached = false;
					// The rate counter only moves on level numbers divisible by 5. When it is
					// already 2 on such a level, the turn is reached, it resets to 0, and the
					// shared increment makes it 1; from 1 the next such level brings it to 2, so
					// turns then fall on every second qualifying level.
					if((InGame_Script.currentLevelNumber%5 == 0))
					{
						if(GameControler_Script.rateNumber == 2)
						{
							rateTurnReached = true;
							GameControler_Script.rateNumber = 0;
						}
						GameControler_Script.rateNumber++;
					}

					// The rate dialog takes priority; an interstitial is considered only when no
					// rate dialog is shown, the category is not "A" and the wait has passed.
					if(GameControler_Script.showRateDialog && rateTurnReached)
					{
						AnalyticsManager.logEvent("Rate Menu Came");
						AndroidDialogAndToastBinding.instance.dialogBoxWithThreeButtons(Localization_Script.instance.dialogBoxStrings[4],Localization_Script.instance.dialogBoxStrings[5],Localization_Script.instance.dialogBoxStrings[4],Localization_Script.instance.dialogBoxStrings[6],Localization_Script.instance.dialogBoxStrings[7],"dialogicon","rate_tag");
					}
					else if(GameControler_Script.categoryNumber != "A" && Time.time - adTime > adWaitTime *60)
					{
						// The ad label numbers levels with 11 per zone, for example zone 2 level 3
						// gives "Level_14_End".
						Ads_Script.showInterstitial("Level_"+((InGame_Script.currentLevelNumber+(InGame_Script.currentZoneNumber-1)*11))+"_End");
						adTime = Time.time;
					}
				}
				successStatus = 100;
			}
		}
		else if(successStatus == 100)
		{
				// Clicks are read only once the sequence has fully finished.
				getButtonClicks();
				RotateStarGlows();
		}
	}

	/// <summary>
	/// Follows a press, hold and release cycle. A press picks the button under the pointer, holding
	/// keeps it grown only while the pointer stays over it, and releasing over the same button
	/// plays the click and runs its action. Escape exits to the menu on any frame this runs.
	/// </summary>
	void getButtonClicks()
	{
		if(disableAllButtonClicks) return;

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ExitToMenu();
		}
		int i = 0;
		if(Input.GetMouseButtonDown(0))
		{
			activeButton = null;
			// The loop does not stop at the first hit, so if several list entries match, the last
			// one wins.
			for(i = 0; i < buttonTlist.Length; i++)
			{
				if(buttonClicked(buttonTlist[i]))
				{
					activeButton = new ActiveButton(buttonTlist[i],buttonTlist[i].parent.localScale,1,i);
				}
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
		
		
		if(Input.GetMouseButtonUp(0))
		{
			if(activeButton != null)
			{
				if(buttonClicked(activeButton.buttonT))
				{
					Sound_Manager_Script.instance.PlaySound(soundsList.buttonClick);
					doButtonAction(activeButton.buttonIndex);
				}
				// The scale is reset and the selection cleared on every release, including one
				// made off the button, which cancels the press.
				activeButton.resetScale();
				activeButton = null;
			}
			
		}
	}
	
	/// <summary>
	/// Casts from the pointer through the HUD camera and compares only the first hit's name with
	/// the button's name. A button's own collider therefore counts only when nothing else is in
	/// front, and two objects with the same name count as the same button.
	/// </summary>
	bool buttonClicked(Transform b)
	{
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast (ray, out hit))
		{
			if(hit.transform.name == b.name)
			{
				return true;
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Dispatches by position in buttonTlist; an index outside 0 to 4 does nothing.
	/// </summary>
	void doButtonAction(int index)
	{
		if(index == 0)
		{
			print("Next");
			AnalyticsManager.logEvent("Next in Success Menu Clicked");
			Camera_Script.cameraInitialZoomFlag = 1;
			disableAllButtonClicks = true;
			// Any level except the last one loads the next scene by build index. The last-level
			// check compares with zone 1's level count whatever the current zone is.
			if(InGame_Script.currentLevelNumber!= GameControler_Script.numberOfLevelsZone1)
				StartCoroutine(GameControler_Script.instance.LoadLevel(Application.loadedLevel+1));
			else
			{
				// At a zone's last level, going on requires the next zone's first level to be
				// unlocked. Zones 5 and above have no next zone and go back to the menu, and a
				// locked next zone opens the not-enough-stars popup instead.
				bool canEnterNextZone = false;
				if(InGame_Script.currentZoneNumber == 1)
				{
					if(GameControler_Script.levelsZone2[0].unlockedFlag)
						canEnterNextZone = true;
				}
				else if(InGame_Script.currentZoneNumber == 2)
				{
					if(GameControler_Script.levelsZone3[0].unlockedFlag)
						canEnterNextZone = true;
				}
				else if(InGame_Script.currentZoneNumber == 3)
				{
					if(GameControler_Script.levelsZoneHard1[0].unlockedFlag)
						canEnterNextZone = true;
				}
				else if(InGame_Script.currentZoneNumber == 4)
				{
					if(GameControler_Script.levelsBedroom[0].unlockedFlag)
						canEnterNextZone = true;
				}
				if(canEnterNextZone)
					ShowGoingToNextZonePopup(InGame_Script.currentZoneNumber+1);
				else
				{
					if(InGame_Script.currentZoneNumber >= 5)
						ExitToMenu();
					else
						ShowNotEnoughStarsPopup(InGame_Script.currentZoneNumber+1);
				}
			}
		}
		else if(index == 1)
		{
			print("Retry");
			AnalyticsManager.logEvent("Retry in Success Menu Clicked");
			disableAllButtonClicks = true;
			StartCoroutine (GameControler_Script.instance.LoadLevel(Application.loadedLevel));
		}
		else if(index == 2)
		{
			ExitToMenu();
		}
		else if(index == 3)
		{
			AnalyticsManager.logEvent("GPGS leaderboard in Success Menu Clicked");
			if(InGame_Script.loadedFromMenu)
			{
				// The leaderboard opens only for levels entered from the menu and only while
				// signed in; otherwise the click is logged and ignored.
				if(GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().isSignedIn())
				{
					AchCommon_Script.ShowDashboardLeaderboard();
				}
			}
		}
		else if(index == 4)
		{
			AnalyticsManager.logEvent("Shop in Success Menu Clicked");
			// The shop prefab comes from the in-game controller and is parented under the HUD at z
			// -120. Clicks on both this menu and the menu-select script are blocked, and the shop
			// must clear them.
			Transform shopTransform = ((GameObject)Instantiate(GameObject.Find("Main_Controller").GetComponent<InGame_Script>().shopPrefab)).transform;
			shopTransform.parent = GameObject.Find("HUD_Main_Group").transform;
			shopTransform.localPosition = new Vector3(0,0,-120);
			MenuSelect_Script.disableAllClicks = true;
			disableAllButtonClicks = true;
		}
	}

	/// <summary>
	/// Positions button 3 (the leaderboard button). When the level was entered from the menu but
	/// the player is not signed in, it is moved to 1000,1000,1000, out of reach of the camera's
	/// raycast, and its visual is hidden.
	/// </summary>
	void SetGCLBButton()
	{
		if(InGame_Script.loadedFromMenu)
		{
			if(GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().isSignedIn())
			{
				buttonTlist[3].localPosition = new Vector3(0,0,-1);
				buttonTlist[3].parent.Find("Visual").GetComponent<MeshRenderer>().enabled = true;
			}
			else
			{
				buttonTlist[3].localPosition = new Vector3(1000,1000,1000);
				buttonTlist[3].parent.Find("Visual").GetComponent<MeshRenderer>().enabled = false;
			}
		}
		else
		{
			buttonTlist[3].localPosition = new Vector3(0,0,-1);
			buttonTlist[3].parent.Find("Visual").GetComponent<MeshRenderer>().enabled = true;
		}
	}

	/// <summary>
	/// Moves side elements outward by aspectFactor times 80, for example 40 units when the factor
	/// is 0.5: GCLB and Shop to the left, Exit and LevelNumber to the right. The shift adds to the
	/// current position, so each call moves them again; Start calls it once.
	/// </summary>
	void SetButtonsAccordingToAspectRatio()
	{
		Transform temp = transform.Find("GCLB").transform;
		temp.localPosition = new Vector3(temp.localPosition.x - InGame_Script.aspectFactor*80,temp.localPosition.y,temp.localPosition.z);
		temp = transform.Find("Exit").transform;
		temp.localPosition = new Vector3(temp.localPosition.x + InGame_Script.aspectFactor*80,temp.localPosition.y,temp.localPosition.z);
		temp = transform.Find("Shop").transform;
		temp.localPosition = new Vector3(temp.localPosition.x - InGame_Script.aspectFactor*80,temp.localPosition.y,temp.localPosition.z);
		temp = transform.Find("LevelNumber").transform;
		temp.localPosition = new Vector3(temp.localPosition.x + InGame_Script.aspectFactor*80,temp.localPosition.y,temp.localPosition.z);
	}

	/// <summary>
	/// The angle accumulates at 30 degrees per second and is applied to all three glows, including
	/// ones still hidden.
	/// </summary>
	void RotateStarGlows()
	{
		int i = 0;
		glowRotAngle+=Time.deltaTime*30;
		for(i = 0; i < 3; i++)
		{
			
			transform.Find("Stars_Group/Star_Group_"+(i+1)+"/glow").localEulerAngles = new Vector3(0,0,glowRotAngle);
		}
	}
	
	/// <summary>
	/// Hides the filled star and glow of all three groups; the empty outlines are left as they are.
	/// </summary>
	void SetStars()
	{
		int i = 0;
		for(i = 0; i < 3; i++)
		{
			transform.Find("Stars_Group/Star_Group_"+(i+1)+"/filled").GetComponent<Renderer>().enabled = false;
			transform.Find("Stars_Group/Star_Group_"+(i+1)+"/glow").GetComponent<Renderer>().enabled = false;
		}
	}

	
	/// <summary>
	/// Subscribes to the dialog events only while enabled; OnDisable removes the same three
	/// handlers so a disabled or destroyed menu receives no callbacks.
	/// </summary>
	void OnEnable()
	{
		AndroidDialogAndToastBinding.pressedPositiveEvent += OnDialogButtonClickedPositive;
		AndroidDialogAndToastBinding.pressedNegativeEvent += OnDialogButtonClickedNegative;
		AndroidDialogAndToastBinding.pressedNeutralEvent += OnDialogButtonClickedNeutral;
	}
	
	void OnDisable()
	{
		AndroidDialogAndToastBinding.pressedPositiveEvent -= OnDialogButtonClickedPositive;
		AndroidDialogAndToastBinding.pressedNegativeEvent -= OnDialogButtonClickedNegative;
		AndroidDialogAndToastBinding.pressedNeutralEvent -= OnDialogButtonClickedNeutral;
	}
	
	void OnDialogButtonClickedPositive( string Tag )
	{
		Debug.Log( "Dialog Button Clicked. Tag: " + Tag);
		// Only tags containing "rate" act here. The rate dialog is switched off and saved before
		// the store page opens, and the address is the line at index htmlPading+2 of webData split
		// on newlines.
		if(Tag.Contains("rate"))
		{
			GameControler_Script.showRateDialog = false;
			GameControler_Script.instance.SaveStats();
			AnalyticsManager.logEvent("Yes in Rate Menu");
			Application.OpenURL(GameControler_Script.webData.Split('\n')[GameControler_Script.htmlPading+2]);
		}
	}
	
	void OnDialogButtonClickedNegative( string Tag )
	{
		Debug.Log( "Dialog Button Clicked. Tag: " + Tag);
		// Any tag turns the rate dialog off permanently, since the tag is not checked.
		GameControler_Script.showRateDialog = false;
		GameControler_Script.instance.SaveStats();
		AnalyticsManager.logEvent("No in Rate Menu");
	}

	void OnDialogButtonClickedNeutral( string Tag )
	{
		Debug.Log( "Dialog Button Clicked. Tag: " + Tag);
		// "Later" changes no flag, so the dialog can return on the next rate turn.
		AnalyticsManager.logEvent("Later in Rate Menu");
	}

	/// <summary>
	/// Returns 4.3 off iOS. On iOS the major version is parsed, so "10.2" gives 10; a failed parse
	/// gives 0.
	/// </summary>
	public static float GetIOSVersion()
	{
		float result = 4.3f;

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string osVersion = SystemInfo.operatingSystem.Replace("iPhone OS ",string.Empty);
			float.TryParse(osVersion.Split('.')[0],out result);
		}

		return result;
	}

	/// <summary>
	/// Like the other two popup helpers, it passes the zone through the popup script's static
	/// fields and sets its startingStatus to 10. It also blocks this menu's clicks and marks a
	/// popup as shown.
	/// </summary>
	void ShowZoneUnlockedPopup(int zoneNumber)
	{
		popupAlreadyShown = true;
		ZoneUnlockedPopup_Script.zoneNumberUnlocked = zoneNumber;
		ZoneUnlockedPopup_Script.startingStatus = 10;
		disableAllButtonClicks = true;
	}

	void ShowGoingToNextZonePopup(int zoneNumber)
	{
		GoingToNextZone_Script.zoneNumberUnlocked = zoneNumber;
		GoingToNextZone_Script.startingStatus = 10;
		disableAllButtonClicks = true;
	}

	void ShowNotEnoughStarsPopup(int zoneNumber)
	{
		NotEnoughStarsGroup_Script.zoneNumberToShow = zoneNumber;
		NotEnoughStarsGroup_Script.startingStatus = 10;
		disableAllButtonClicks = true;
	}
	
	/// <summary>
	/// After a one-second delay, swaps the material on all three filled stars, hidden or not.
	/// </summary>
	IEnumerator ChangeSuccessStarsMaterial()
	{
		yield return new WaitForSeconds(1);
		transform.Find("Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().material = successStarMaterial;
		transform.Find("Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().material = successStarMaterial;
		transform.Find("Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().material = successStarMaterial;
	}

	/// <summary>
	/// The target screen and zone are set before LoadMenu starts, and the loading screen texture is
	/// set first, so it shows during the load.
	/// </summary>
	void ExitToMenu()
	{
		print("Exit");
		AnalyticsManager.logEvent("Exit in Success Menu Clicked");
		MenuSelect_Script.screenToLoad = Screens.levelSelectScreen;
		LevelSelectScreen_Script.selectedZone = InGame_Script.currentZoneNumber;
		disableAllButtonClicks = true;
		GameObject.Find("LoadingScreen").GetComponent<Renderer>().material.mainTexture = InGame_Script.instance.loadingTexture;
		StartCoroutine(GameControler_Script.instance.LoadMenu());
	}

	/// <summary>
	/// Keyboard navigation over the same indices as doButtonAction. Enter resets the highlight,
	/// waits for the end of the frame, then runs the action. Up from 0, 1, 2 or 4 goes to 3; from
	/// 3, Down goes to 4 and Left to 0. Left and right move between 2, 1, 0 and 4 as mapped below.
	/// </summary>
	IEnumerator GetKeyInputs()
	{
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			int index = highlightedButton.buttonIndex;
			highlightedButton.resetScale();
			yield return new WaitForEndOfFrame();
			Sound_Manager_Script.instance.PlaySound(soundsList.buttonClick);
			doButtonAction(index);
			yield break;
		}
		int newIndex = highlightedButton.buttonIndex;
		if(highlightedButton.buttonIndex == 0)
		{
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				newIndex = 3;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				newIndex = 4;
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				newIndex = 1;
			}
		}
		else if(highlightedButton.buttonIndex == 1)
		{
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				newIndex = 3;
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				newIndex = 2;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				newIndex = 0;
			}
		}
		else if(highlightedButton.buttonIndex == 2)
		{
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				newIndex = 3;
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				newIndex = 1;
			}
		}
		else if(highlightedButton.buttonIndex == 3)
		{
			if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			{
				newIndex = 4;
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				newIndex = 0;
			}
		}
		else if(highlightedButton.buttonIndex == 4)
		{
			if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				newIndex = 3;
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				newIndex = 0;
			}
		}
		// The highlight is rebuilt and regrown on every call, even when no key moved it.
		highlightedButton.resetScale();
		highlightedButton = new ActiveButton(buttonTlist[newIndex],buttonTlist[newIndex].parent.localScale,1,newIndex);
		highlightedButton.growScaleHighlight(1);
	}

	/// <summary>
	/// Sets fixed local scales for the buttons and shrinks the title, image and next-zone text
	/// groups to 0.7. The title and image groups are found through the parent, so this object must
	/// sit beside them.
	/// </summary>
	void ScaleDownButtons()
	{
		transform.Find("Retry").localScale = new Vector3(20,9.5f,10);
		transform.Find("Next").localScale = new Vector3(18,9,10);
		transform.Find("Exit").localScale = new Vector3(10,10,10);;
		transform.Find("Shop").localScale = new Vector3(10,10,10);;
		transform.Find("Mute").localScale = new Vector3(5,5,10);;
		transform.parent.Find("Success_Title_Group").localScale = new Vector3(0.7f,0.7f,1);
		transform.parent.Find("Success_Title_Group/Title").localPosition = new Vector3(0,80,-5);
		transform.parent.Find("ImageCollection_Group/scaleGroup").localScale = new Vector3(0.7f,0.7f,1);
		transform.Find("GoingToNextZoneGroup/Text_Group").localScale = new Vector3(0.7f,0.7f,1);
	}
}
