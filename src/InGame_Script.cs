/*
 * Runs one level scene. Start finds the scene objects by path, resets the static level state,
 * reads the zone and level numbers from the scene name and marks the level as started in the saved
 * progress. Each frame, Update lets the player switch control between the boy and the girl. After
 * StartSuccess sets a stage number, Update drives SuccessAnimation, which moves both characters
 * into the final gate and hands over to the success menu. Pausing, hint popups and hint video
 * playback all set and clear the shared static gamePaused flag along with input and pause-menu
 * flags. SuggestHint runs for the whole level and pulses the hint bulb until a hint is played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGame_Script : MonoBehaviour 
{
	/// <summary>
	/// Set to this component in Start. StartSuccess and HintButton reach the character transforms
	/// and hint overlay through it.
	/// </summary>
	public static InGame_Script instance;
	/// <summary>
	/// Equals 1.5 minus the screen's width/height. It is zero at 3:2 and negative on wider screens:
	/// 1920x1080 gives 1.5 - 1.778 = -0.278.
	/// </summary>
	public static float aspectFactor;
	public static float aspectRatio = 1.5f;	
	/// <summary>
	/// Static, so it keeps its value across scene reloads. Start plays the in-game music only while
	/// it is true, then clears it.
	/// </summary>
	public static bool firstTimeFromMenu = true;
	/// <summary>
	/// Both are parsed from the scene name in Start. They are 1-based, so every per-zone array
	/// lookup uses currentLevelNumber-1.
	/// </summary>
	public static int currentZoneNumber = 1, currentLevelNumber = 1;

	private Shuffle_Script shuffleScriptHandle;
	private Camera_Script cameraScriptHandle;
	private Objects_Script objectsScriptHandle;

	[HideInInspector]
	public Transform boyTransform;
	[HideInInspector]
	public Transform girlTransform;

	/// <summary>
	/// The character the player controls. SetCharacter replaces it, and currentCharacterCenter is
	/// refreshed from it after each switch.
	/// </summary>
	public static Transform currentCharacter;
	public static Transform currentCharacterCenter;
	public static Transform boyCenter;
	public static Transform girlCenter;

	Renderer boyHUDRenderer,girlHUDRenderer;

	/// <summary>
	/// Reset to 0 in Start and raised by StarCollected. Its value picks the HUD star to light, so
	/// the nth star collected lights HUD_Star_n.
	/// </summary>
	public static int starsCollected;
	Vector3 finalGatePosition;
	
	public static bool levelSuccess;
	
	public Part boyCurrentPart, girlCurrentPart;
	
	public static bool gamePaused;
	
	public CharacterMovement_Script currentCharacterMovementScript;
	
	public Material starOffMaterial;
	public Material starOnMaterial;
	
	/// <summary>
	/// Stage of the success sequence. 0 means idle, StartSuccess sets 5, and SuccessAnimation then
	/// steps through 10 to 80 and ends at 90, which matches no branch and so stops the animation.
	/// </summary>
	int charactersShouldGoInsideGate=0;
	/// <summary>
	/// Holds Time.time captured in Start. StartSuccess subtracts it to get the time spent in the
	/// level.
	/// </summary>
	float timeCompleted;
	/// <summary>
	/// Set to true in Start when a GameController object exists, and only ever set to true here.
	/// While it is false, started flags, success progress and saves are skipped.
	/// </summary>
	public static bool loadedFromMenu;

	public Texture loadingTexture;


	public GameObject wormHoleParticles;
	public GameObject successFlare;
	
	public GameObject shopPrefab;
	public GameObject watchVideoAdPrefab;
	public GameObject localizationPrefab;
	
	public static Transform highlighterTransform;
	public GameObject highlighter;

	public static bool charSwitchDisabled = false;
	
	/// <summary>
	/// While true, Update sends the skip keys to the video player.
	/// </summary>
	bool hintVideoPlaying = false;
	/// <summary>
	/// Cached by SetHintButton from the current level's saved data. HintButton reads it to allow a
	/// free replay.
	/// </summary>
	bool hintUnlocked;

	public GameObject hintFGGroup;
	public Transform hintFG;

	/// <summary>
	/// Set while a hint video is on screen and cleared 0.7 s after it ends.
	/// </summary>
	public static bool dontBringPauseMenu;

	Transform bulbVisualTransform;

	/// <summary>
	/// Used both as the length of one bulb pulse and as part of the gap between pulses. It is 5
	/// before any hint has been used and 2 after.
	/// </summary>
	float scalingTime = 2f;
	/// <summary>
	/// Once true, SuggestHint exits and stops suggesting hints for this level.
	/// </summary>
	bool hintPlayedThisTime = false;

	void Start()
	{
		// These statics would otherwise carry values over from the previous level.
		dontBringPauseMenu = false;
		charSwitchDisabled = false;

		highlighterTransform = (Instantiate(highlighter) as GameObject).transform;

		instance = this;
		// GameObject.Find returns null when the object is absent, and Unity treats null as false.
		if(GameObject.Find("GameController"))
		{
			loadedFromMenu = true;
		}

		// Without the menu scene, the localization object is created here so that
		// Localization_Script.instance exists before ChangeLanguage is called.
		if(!loadedFromMenu)
		{
			GameObject tempLoc = Instantiate(localizationPrefab) as GameObject;
			tempLoc.GetComponent<Localization_Script>().Init();
		}
		Localization_Script.instance.ChangeLanguage();

		// The level starts paused, and MakeGameUnPause clears the flag. While paused, SuggestHint
		// does not count time.
		gamePaused = true;
		Application.targetFrameRate = 60;
		
		Help_Script.helpImagesDone = false;
		

		// For example, 1920x1080 gives aspectRatio 1.778 and aspectFactor -0.278, which
		// SetButtonsAccordingToAspectRatio uses.
		aspectRatio = ((float)Screen.width) / ((float)Screen.height);
		aspectFactor = 1.5f - aspectRatio;

		shuffleScriptHandle = GameObject.Find("Level_Parts_Group").GetComponent<Shuffle_Script>();
		cameraScriptHandle = GameObject.Find("Camera").GetComponent<Camera_Script>();
		
		objectsScriptHandle = GameObject.Find("Objects_Group").GetComponent<Objects_Script>();
		
		boyTransform = GameObject.Find("Boy").transform;
		girlTransform = GameObject.Find("Girl").transform;
		
		// The boy is controlled first. The HUD shows the girl icon as the character to switch to,
		// and the controlled character's collider is the trigger, matching SetCharacter(0).
		currentCharacter = boyTransform;
		currentCharacterCenter = currentCharacter.Find("centerPosition");
		boyCenter = boyTransform.Find("centerPosition");
		girlCenter = girlTransform.Find("centerPosition");
		
		boyHUDRenderer = GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Visual_Group/Boy_Char").GetComponent<Renderer>(); 
		girlHUDRenderer = GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Visual_Group/Girl_Char").GetComponent<Renderer>();
		
		boyHUDRenderer.enabled = false;
		girlHUDRenderer.enabled = true;
		
		starsCollected = 0;
		levelSuccess = false;
		
		GameObject.Find("Boy_Collider").GetComponent<Collider>().isTrigger = true;
		GameObject.Find("Girl_Collider").GetComponent<Collider>().isTrigger = false;
		
		currentCharacterMovementScript = currentCharacter.GetComponent<CharacterMovement_Script>();
		
		// All three HUD stars start off, at scale 1.7. StarCollected turns each one on at scale 2.
		for(int counter = 0;counter<3;counter++)
		{
			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_"+(counter+1)).transform.localScale = new Vector3(1.7f,1.7f,1.7f);

			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_"+(counter+1)).GetComponent<Renderer>().material = starOffMaterial;
		}
		
		SetButtonsAccordingToAspectRatio();
		
		if(firstTimeFromMenu)
		{
			if(Music_Manager_Script.instance)
			{
				Music_Manager_Script.instance.ChangeMusic(2);
			}
			else
			{
				GameObject.Find("InGame_Music").GetComponent<AudioSource>().Play();
			}
		}
		firstTimeFromMenu = false;
		
		// Splits the scene name on '_'. A name whose second and third parts are 2 and 5 gives zone
		// 2, level 5. int.Parse throws if those parts are not numbers.
		string[] splittedNames = Application.loadedLevelName.Split("_"[0]);
		
		currentZoneNumber = int.Parse(splittedNames[1]);
		currentLevelNumber = int.Parse(splittedNames[2]);
		
		timeCompleted = Time.time;
		
		Ach_Script.numCharacterSwitches = 0;
		Ach_Script.numZoomOuts = 0;
		
		// The analytics level number is level + (zone-1)*11, so zone 3 level 4 is logged as level
		// 26. The "Started" event is logged only the first time the flag is still false.
		if(loadedFromMenu) // do not do for level editor
		{
			if(currentZoneNumber==1)
			{
				if(!GameControler_Script.levelsZone1[currentLevelNumber-1].levelStartedFlag)
				{
					AnalyticsManager.logEvent("Level "+(currentLevelNumber + (currentZoneNumber-1)*11)+" Started");
				}
				GameControler_Script.levelsZone1[currentLevelNumber-1].levelStartedFlag = true;
			}
			else if(currentZoneNumber==2)
			{
				if(!GameControler_Script.levelsZone2[currentLevelNumber-1].levelStartedFlag)
				{
					AnalyticsManager.logEvent("Level "+(currentLevelNumber + (currentZoneNumber-1)*11)+" Started");
				}
				GameControler_Script.levelsZone2[currentLevelNumber-1].levelStartedFlag = true;
			}
			else if(currentZoneNumber==3)
			{
				if(!GameControler_Script.levelsZone3[currentLevelNumber-1].levelStartedFlag)
				{
					AnalyticsManager.logEvent("Level "+(currentLevelNumber + (currentZoneNumber-1)*11)+" Started");
				}
				GameControler_Script.levelsZone3[currentLevelNumber-1].levelStartedFlag = true;
			}
			else if(currentZoneNumber==4)
			{
				if(!GameControler_Script.levelsZoneHard1[currentLevelNumber-1].levelStartedFlag)
				{
					AnalyticsManager.logEvent("Level "+(currentLevelNumber + (currentZoneNumber-1)*11)+" Started");
				}
				GameControler_Script.levelsZoneHard1[currentLevelNumber-1].levelStartedFlag = true;
			}
			else if(currentZoneNumber==5)
			{
				if(!GameControler_Script.levelsBedroom[currentLevelNumber-1].levelStartedFlag)
				{
					AnalyticsManager.logEvent("Level "+(currentLevelNumber + (currentZoneNumber-1)*11)+" Started");
				}
				GameControler_Script.levelsBedroom[currentLevelNumber-1].levelStartedFlag = true;
			}

			GameControler_Script.instance.SaveData();
			// SetHintButton is reached through the Main_Controller object, which may be this same
			// component, so the hint label shows the saved count.
			if(GameObject.Find("Level_Stage_Group"))
			{
				GameObject.Find("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().SetHintButton();
			}
		}

		Tut1_Script.waitForEvent = false;

		bulbVisualTransform = GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/Hint_Visual_Group").transform;

		// Once any hint has been used, the hint arrow is moved off screen and the bulb pulses are
		// shortened.
		if(GameControler_Script.hintUsed)
		{
			scalingTime = 2f;
			GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/HintArrow_Group").transform.localPosition = new Vector3(-40,1000,0);
		}
		else
		{
			scalingTime = 5f;
			GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/HintArrow_Group").transform.localPosition = new Vector3(-40,0,0);	
		}
		// Runs for the life of the level and stops on its own once a hint is played.
		StartCoroutine("SuggestHint");
		
	}
	
	void Update()
	{
		// Any of these keys skips the hint video and stops skip handling until the next video.
		if(hintVideoPlaying)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
			{
				CombinedVideoPlayer_Script.instance.skipVideo();
				hintVideoPlaying = false;
			}
		}

		// After success only the gate sequence runs. Character switching is no longer read.
		if(levelSuccess)
		{
			if(charactersShouldGoInsideGate>0)
			{
				SuccessAnimation();
			}
		}
		else 
		{
			
			// Switch input is read only in the two camera states tested here. Any other state
			// returns early.
			if(Camera_Script.cameraState!=cameraStates.levelStartTutScaleWait && Camera_Script.cameraState!=30)
			{
				return;
			}
			
			if(Input.GetKeyDown(KeyCode.C) || Input_Script.charSwitchButtonDown || Input.GetKeyDown(KeyCode.RightShift) || Input.GetKeyDown(KeyCode.LeftShift))
			{
				// A switch is refused while switching is disabled or while the current character's
				// deadState is not zero.
				if(!charSwitchDisabled && currentCharacterMovementScript.deadState==0)
				{
					if(currentCharacter==boyTransform)
					{
						SetCharacter(1);
						currentCharacterMovementScript.charSwitchComplete = false;
						shuffleScriptHandle.SetBottomDeathCollider();
					}
					else 
					{
						SetCharacter(0);
						currentCharacterMovementScript.charSwitchComplete = false;
						shuffleScriptHandle.SetBottomDeathCollider();
					}
					
					// The camera follows currentCharacterCenter, so it must be refreshed before
					// SetCamDistance runs.
					currentCharacterCenter = currentCharacter.Find("centerPosition");
					cameraScriptHandle.SetCamDistance();
					
					Ach_Script.numCharacterSwitches++;
				}
				
			}
		}
		
	}

	/// <summary>
	/// Index 0 selects the boy and any other value selects the girl. The character left behind gets
	/// its animation speeds reset, and the HUD icon shows the one not in control. The controlled
	/// character's collider becomes the trigger, the other becomes solid, and jump pitch is 1 for
	/// the boy and 2 for the girl.
	/// </summary>
	private void SetCharacter(int characterIndex)
	{
		if(characterIndex == 0)
		{
			//change character to Boy
			
			currentCharacter = boyTransform;
			currentCharacterMovementScript = currentCharacter.GetComponent<CharacterMovement_Script>();
			
			girlTransform.GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(false);
			
			boyHUDRenderer.enabled = false;
			girlHUDRenderer.enabled = true;
			
			GameObject.Find("Boy_Collider").GetComponent<Collider>().isTrigger = true;
			GameObject.Find("Girl_Collider").GetComponent<Collider>().isTrigger = false;
			
			Sound_Manager_Script.instance.SetJumpPitch(1);

		}
		else 
		{
			//change character to Girl
			
			currentCharacter = girlTransform;
			currentCharacterMovementScript = currentCharacter.GetComponent<CharacterMovement_Script>();
			
			boyTransform.GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(false);
			
			boyHUDRenderer.enabled = true;
			girlHUDRenderer.enabled = false;
			
			GameObject.Find("Boy_Collider").GetComponent<Collider>().isTrigger = false;
			GameObject.Find("Girl_Collider").GetComponent<Collider>().isTrigger = true;
			
			Sound_Manager_Script.instance.SetJumpPitch(2);
		}
	}
	
	/// <summary>
	/// Shared progress value for the success stages. Most stages add 3*deltaTime, about a third of
	/// a second per stage, and each transition resets it to 0.
	/// </summary>
	float lerpValue;
	Quaternion girlIntendedRotation=Quaternion.identity, boyIntendedRotation=Quaternion.identity;
	LensFlare successLensFlare;	
	/// <summary>
	/// Reused across stages: it holds the girl's x in stage 20 and her z in stage 30.
	/// </summary>
	float girlStartingPos;
	float boyStartingPos;	
	void SuccessAnimation()
	{
		float tempPos = 0;
		
		// Each frame both characters move 15*deltaTime of the way toward 0.1 above the gate, about
		// a quarter of the remaining gap at 60 fps. They snap into place once both are within 0.1.
		if(charactersShouldGoInsideGate==5)
		{
			//floating stage
			
			float tempHeight = 0;
			
			tempHeight = Mathf.Lerp(boyTransform.position.y,GameObject.Find("Final_Gate_Group").transform.position.y+0.1f,Time.deltaTime*15);
			boyTransform.position = new Vector3(boyTransform.position.x,tempHeight,boyTransform.position.z);
			tempHeight = Mathf.Lerp(girlTransform.position.y,GameObject.Find("Final_Gate_Group").transform.position.y+0.1f,Time.deltaTime*15);
			girlTransform.position = new Vector3(girlTransform.position.x,tempHeight,girlTransform.position.z);

			boyTransform.GetComponent<CharacterMovement_Script>().SetColliderGlowShadow();
			girlTransform.GetComponent<CharacterMovement_Script>().SetColliderGlowShadow();

			if(	Mathf.Abs(boyTransform.position.y-(GameObject.Find("Final_Gate_Group").transform.position.y+0.1f))<0.1f
				&& Mathf.Abs(girlTransform.position.y-(GameObject.Find("Final_Gate_Group").transform.position.y+0.1f))<0.1f)
			{
				tempHeight = GameObject.Find("Final_Gate_Group").transform.position.y+0.1f;
				boyTransform.position = new Vector3(boyTransform.position.x,tempHeight,boyTransform.position.z);
				girlTransform.position = new Vector3(girlTransform.position.x,tempHeight,girlTransform.position.z);
				
				charactersShouldGoInsideGate = 10;
			}
		}
		else if(charactersShouldGoInsideGate==10)
		{
			//turn Girl to face the gate first
			
			girlTransform.Find("girl_anim").GetComponent<Animation>().CrossFade("run");
			// The girl faces 170 or 190 degrees depending on which side of the gate she stands.
			if(girlTransform.position.x>finalGatePosition.x)
				girlIntendedRotation = Quaternion.Euler(0,170,0);
			else
				girlIntendedRotation = Quaternion.Euler(0,190,0);
			
			girlStartingPos = girlTransform.position.x;
			lerpValue = 0;

			charactersShouldGoInsideGate = 20;
		}
		else if(charactersShouldGoInsideGate==20)
		{
			//move girl towards gate first

			lerpValue+=3 * Time.deltaTime;
			
			tempPos = Mathf.Lerp(girlStartingPos,finalGatePosition.x,lerpValue);
			girlTransform.rotation = Quaternion.RotateTowards(girlTransform.rotation,girlIntendedRotation,Time.deltaTime*180);
			
			girlTransform.position = new Vector3(tempPos,girlTransform.position.y,girlTransform.position.z);
			
			boyTransform.GetComponent<CharacterMovement_Script>().SetColliderGlowShadow();
			girlTransform.GetComponent<CharacterMovement_Script>().SetColliderGlowShadow();
			
			// Once the girl reaches the gate's x, the boy turns and starts running, and the girl's
			// start value switches to her z for the next stage.
			if(lerpValue>1)
			{		
				//change boy animations and turn towards the gate
				
				boyTransform.Find("boy_anim").GetComponent<Animation>().CrossFade("run");
				if(boyTransform.position.x>finalGatePosition.x)
					boyIntendedRotation = Quaternion.Euler(0,170,0);
				else
					boyIntendedRotation = Quaternion.Euler(0,190,0);
				
				boyStartingPos = boyTransform.position.x;
				girlStartingPos = girlTransform.position.z;
				lerpValue = 0;
				
				charactersShouldGoInsideGate = 30;
			}
		}
		else if(charactersShouldGoInsideGate==30)
		{	
			//move both towards the gate
			lerpValue+=3 * Time.deltaTime;
			
			// The girl moves in z toward the gate, rises 2 units per second and shrinks from 1.2
			// to 0.4. At the same time the boy slides in x to the gate.
			tempPos = Mathf.Lerp(girlStartingPos,finalGatePosition.z,lerpValue);
			girlTransform.rotation = Quaternion.RotateTowards(girlTransform.rotation,girlIntendedRotation,Time.deltaTime*180);
			
			girlTransform.position = new Vector3(girlTransform.position.x,girlTransform.position.y+Time.deltaTime*2,tempPos);
			girlTransform.localScale = ( Vector3.Lerp(new Vector3(1.2f,1.2f,1.2f),new Vector3(0.4f,0.4f,0.4f),lerpValue));
			
			tempPos = Mathf.Lerp(boyStartingPos,finalGatePosition.x,lerpValue);
			
			boyTransform.rotation = Quaternion.RotateTowards(boyTransform.rotation,boyIntendedRotation,Time.deltaTime*180);
			
			boyTransform.position = new Vector3(tempPos,boyTransform.position.y,boyTransform.position.z);
			
			boyTransform.GetComponent<CharacterMovement_Script>().SetColliderGlowShadow();
			girlTransform.GetComponent<CharacterMovement_Script>().SetColliderGlowShadow();
			
			// The girl is hidden behind particles, and the gate animation plays in reverse.
			if(lerpValue>1)
			{		
				//girl vanish
				
				Instantiate(wormHoleParticles,girlTransform.position+new Vector3(0,-0.4f, 0),Quaternion.identity);
				girlTransform.Find("girl_anim/girl").GetComponent<Renderer>().enabled = false;
				
				boyStartingPos = boyTransform.position.z;
				
				GameObject.Find("Final_Gate_Group").GetComponent<Final_Gate_Script>().PlayGateAnimReverse();
				
				lerpValue = 0;
				
				charactersShouldGoInsideGate = 40;
			}
		}
		else if(charactersShouldGoInsideGate==40)
		{
			//boy half the way is in gate already
			
			lerpValue+=3 * Time.deltaTime;
			
			// Same motion as the girl in stage 30, now for the boy alone.
			tempPos = Mathf.Lerp(boyStartingPos,finalGatePosition.z,lerpValue);
			
			boyTransform.rotation = Quaternion.RotateTowards(boyTransform.rotation,boyIntendedRotation,Time.deltaTime*180);
			
			boyTransform.position = new Vector3(boyTransform.position.x,boyTransform.position.y+Time.deltaTime*2,tempPos);
			boyTransform.localScale = Vector3.Lerp(new Vector3(1.2f,1.2f,1.2f),new Vector3(0.4f,0.4f,0.4f),lerpValue);
			
			boyTransform.GetComponent<CharacterMovement_Script>().SetColliderGlowShadow();
			girlTransform.GetComponent<CharacterMovement_Script>().SetColliderGlowShadow();
			
			if(lerpValue>1)
			{
				//boy vanish
				
				GameObject.Find("ShadowPlaneBoy").transform.localPosition = new Vector3(1000,1000,1000);
				GameObject.Find("ShadowPlaneGirl").transform.localPosition = new Vector3(1000,1000,1000);
				
				Instantiate(wormHoleParticles,boyTransform.position+new Vector3(0,-0.4f, 0),Quaternion.identity);
				boyTransform.Find("boy_anim/Box03").GetComponent<Renderer>().enabled = false;
				
				// boyStartingPos is reused to hold the gate's height for stage 50.
				boyStartingPos = GameObject.Find("Final_Gate_Group").transform.position.y;
				
				lerpValue = 0;
				
				charactersShouldGoInsideGate = 50;
			}
		}
		else if(charactersShouldGoInsideGate==50)
		{
			//gate goes down
			
			lerpValue+=3 * Time.deltaTime;
			
			// Over about a third of a second, the gate rises 1.5 units and scales from 0.5 to 0.
			tempPos = Mathf.Lerp(boyStartingPos,boyStartingPos+1.5f,lerpValue);
			GameObject.Find("Final_Gate_Group").transform.localScale = Vector3.Lerp(new Vector3(0.5f,0.5f,0.5f),new Vector3(0,0,0),lerpValue);
			GameObject.Find("Final_Gate_Group").transform.position = new Vector3(GameObject.Find("Final_Gate_Group").transform.position.x,tempPos,GameObject.Find("Final_Gate_Group").transform.position.z);
			
			if(lerpValue>1)
			{
				//flare,flash and transport to success menu

				GameObject tempObj = Instantiate(wormHoleParticles,boyTransform.position+new Vector3(0,-0.4f, 0),Quaternion.identity) as GameObject;
				tempObj = Instantiate(successFlare,finalGatePosition + new Vector3(0,0,-3),Quaternion.identity) as GameObject;
				successLensFlare = tempObj.GetComponent<LensFlare>();
				// The flare starts at brightness 15, which stage 60 fades out.
				successLensFlare.brightness = 15;
				
				lerpValue = 0;
				
				charactersShouldGoInsideGate = 60;
			}	
		}
		else if(charactersShouldGoInsideGate==60)
		{
			//flare decreases and camera moves near the gate
			
			lerpValue += Time.deltaTime*2;
			
			// lerpValue*2 reaches 1 at lerpValue 0.5, so the flare fades from 15 to 0 in 0.25 s
			// and the stage ends there.
			successLensFlare.brightness = Mathf.Lerp(15,0,lerpValue*2);
			
			if(lerpValue>0.5f)
			{
				// Sets the camera's zoom-in field of view to 25.
				cameraScriptHandle.fovZI = 25;
				lerpValue = 0;
				
				charactersShouldGoInsideGate = 70;	
			}
			
		}
		else if(charactersShouldGoInsideGate==70)
		{
			//screen whitens
			
			lerpValue += Time.deltaTime;
			// Brightness climbs to 50 over one second to whiten the screen.
			successLensFlare.brightness = lerpValue*50;
			
			if(lerpValue*1>1)
			{
				lerpValue = 0;
				charactersShouldGoInsideGate = 80;
			}
		}
		else if(charactersShouldGoInsideGate==80)
		{
			//HUD goes away, success menu will come moments after this
			lerpValue += Time.deltaTime;
			
			if(lerpValue>0.5f)
			{
				// The HUD is pushed off screen, and successStatus 5 lets the success menu
				// continue. Stage 90 ends the sequence.
				GameObject.Find("HUD_Main_Group/HUD_Group").transform.localPosition = new Vector3(0,1000,0);
				SuccessMenu_Script.successStatus = 5;
				
				lerpValue = 0;
				charactersShouldGoInsideGate = 90;
			}
		}


	}
	
	//----------Functions-----------
	
	public void SetFinalGatePosition()
	{
		// Cached here and read in every movement stage. StartSuccess calls this before setting
		// stage 5.
		finalGatePosition = GameObject.Find("Final_Gate_Group/centerPosition").transform.position;
	}
	
	/// <summary>
	/// Does nothing if already paused. Otherwise it pauses objects and both characters' animations,
	/// then sets pauseStatus 5 to bring up the pause menu.
	/// </summary>
	public void MakeGamePause()
	{
		Debug.Log("startgamepause");
		
		if(!gamePaused)
		{
			Debug.Log("gamepause");
			shuffleScriptHandle.GoingZoomedIn();
			objectsScriptHandle.GamePausing();
			boyTransform.GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(false);
			girlTransform.GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(false);
			gamePaused = true;


			PauseMenu_Script.pauseStatus = 5;
		}
	}
	
	/// <summary>
	/// Animation speeds are restored only for the controlled character, and only in the
	/// levelStartTutScaleWait camera state.
	/// </summary>
	public void MakeGameUnPause()
	{
		if(gamePaused)
		{
			objectsScriptHandle.GameUnpausing();
			
			if(Camera_Script.cameraState==cameraStates.levelStartTutScaleWait)
			{
				
				if(currentCharacter==boyTransform)
				{
					boyTransform.GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(true);
				}
				else {
					girlTransform.GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(true);
				}
			}
			gamePaused = false;
			
		}
	}
	
	
	/// <summary>
	/// Coroutine. The play time is rounded to the nearest 10 seconds: 47 s gives 4.7, rounds to 5,
	/// and is logged as 50.
	/// </summary>
	public IEnumerator StartSuccess()
	{
		//	Log session level completed
		int tempTime = Mathf.RoundToInt((Time.time-timeCompleted)/10f)*10;

		Dictionary<string,string> myDict = new Dictionary<string,string>();
		myDict.Add("Stars Collected",""+starsCollected);
		myDict.Add("Time Completed",""+tempTime);
		AnalyticsManager.logEvent("Level "+(currentLevelNumber + (currentZoneNumber-1)*11)+" Completed", myDict);
		
		
		Sound_Manager_Script.instance.PlaySound(soundsList.levelCleared);
		
		if(GameObject.Find("Music_Manager") && GameControler_Script.soundEnabled)
		{
			Music_Manager_Script.instance.MakeMusicLow(3.5f);
		}
		
		instance.boyTransform.GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(false);
		instance.girlTransform.GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(false);
		
		
		//success menu part -50 to 0
		SuccessMenu_Script.successStatus = -50;
		
		levelSuccess = true;
		// Progress and achievements are saved before the gate animation starts.
		if(loadedFromMenu)
		{
			SetCurrentLevelSuccessVariables();
			Ach_Script.instance.CheckForAchievementsAtLevelEnd();
			GameControler_Script.instance.SaveData();
		}
		
		GameObject.Find("Final_Gate_Group").GetComponent<Final_Gate_Script>().PlayGateAnim();
		
		transform.GetComponent<Input_Script>().ResetButtonScales();
		
		// After 0.3 s, the gate position is cached, physics stopped and both characters set to
		// idle. Setting stage 5 lets Update start SuccessAnimation.
		yield return new WaitForSeconds(0.3f);
		
		SetFinalGatePosition();
		
		instance.boyTransform.GetComponent<CharacterMovement_Script>().stopPhysics = true;
		instance.girlTransform.GetComponent<CharacterMovement_Script>().stopPhysics = true;
		
		GameObject.Find("Boy").GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(true);
		GameObject.Find("Girl").GetComponent<CharacterMovement_Script>().ResetAnimationSpeeds(true);
		
		boyTransform.Find("boy_anim").GetComponent<Animation>().CrossFade("idle1");
		girlTransform.Find("girl_anim").GetComponent<Animation>().CrossFade("idle1");
		
		charactersShouldGoInsideGate = 5;	// next part success menu part 0 to 50
	}
	
	/// <summary>
	/// Marks the level cleared and unlocks the next level, which sits at index currentLevelNumber,
	/// unless this is the zone's last level. The star count is stored only if it beats the saved
	/// best. For level 3, index 2 is cleared and index 3 unlocked.
	/// </summary>
	void SetCurrentLevelSuccessVariables()
	{
		if(currentZoneNumber==1)
		{
			GameControler_Script.levelsZone1[currentLevelNumber-1].clearedFlag = true;
			if(currentLevelNumber != GameControler_Script.numberOfLevelsZone1)
				GameControler_Script.levelsZone1[currentLevelNumber].unlockedFlag = true;
			if(GameControler_Script.levelsZone1[currentLevelNumber-1].starsCollected < starsCollected)
				GameControler_Script.levelsZone1[currentLevelNumber-1].starsCollected = starsCollected;
		}
		else if(currentZoneNumber==2)
		{
			GameControler_Script.levelsZone2[currentLevelNumber-1].clearedFlag = true;
			if(currentLevelNumber != GameControler_Script.numberOfLevelsZone2)
				GameControler_Script.levelsZone2[currentLevelNumber].unlockedFlag = true;
			if(GameControler_Script.levelsZone2[currentLevelNumber-1].starsCollected < starsCollected)
				GameControler_Script.levelsZone2[currentLevelNumber-1].starsCollected = starsCollected;
		}
		else if(currentZoneNumber==3)
		{
			GameControler_Script.levelsZone3[currentLevelNumber-1].clearedFlag = true;
			if(currentLevelNumber != GameControler_Script.numberOfLevelsZone3)
				GameControler_Script.levelsZone3[currentLevelNumber].unlockedFlag = true;
			if(GameControler_Script.levelsZone3[currentLevelNumber-1].starsCollected < starsCollected)
				GameControler_Script.levelsZone3[currentLevelNumber-1].starsCollected = starsCollected;
		}
		else if(currentZoneNumber==4)
		{
			GameControler_Script.levelsZoneHard1[currentLevelNumber-1].clearedFlag = true;
			if(currentLevelNumber != GameControler_Script.numberOfLevelsZoneHard1)
				GameControler_Script.levelsZoneHard1[currentLevelNumber].unlockedFlag = true;
			if(GameControler_Script.levelsZoneHard1[currentLevelNumber-1].starsCollected < starsCollected)
				GameControler_Script.levelsZoneHard1[currentLevelNumber-1].starsCollected = starsCollected;
		}
		else if(currentZoneNumber==5)
		{
			GameControler_Script.levelsBedroom[currentLevelNumber-1].clearedFlag = true;
			if(currentLevelNumber != GameControler_Script.numberOfLevelsbedroom)
				GameControler_Script.levelsBedroom[currentLevelNumber].unlockedFlag = true;
			if(GameControler_Script.levelsBedroom[currentLevelNumber-1].starsCollected < starsCollected)
				GameControler_Script.levelsBedroom[currentLevelNumber-1].starsCollected = starsCollected;
		}
	}

	public void StarCollected()
	{
		 // The incremented count doubles as the star's HUD index, so the first star collected
		 // lights HUD_Star_1.
		 starsCollected+=1;
		 
		 GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_"+starsCollected).transform.localScale = new Vector3(2f,2f,2f);
	     GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_"+starsCollected).GetComponent<Renderer>().material = starOnMaterial;
	}
	
	/// <summary>
	/// Moves the left group by 80*aspectFactor and the right group by the opposite amount. At 16:9
	/// the factor is -0.278, so each side moves about 22 units outward.
	/// </summary>
	void SetButtonsAccordingToAspectRatio()
	{
		Transform tempTransform = GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group").transform;
		tempTransform.localPosition = new Vector3(tempTransform.localPosition.x+80*aspectFactor,tempTransform.localPosition.y,tempTransform.localPosition.z);
		
		tempTransform = GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group").transform;
		tempTransform.localPosition = new Vector3(tempTransform.localPosition.x-80*aspectFactor,tempTransform.localPosition.y,tempTransform.localPosition.z);
	}
	
	/// <summary>
	/// Reads this level's hintUnlocked. An unlocked level hides the count label and shows the
	/// replay icon; otherwise the reverse. The label always shows the global hint count.
	/// </summary>
	public void SetHintButton()
	{
		if(currentZoneNumber==1)
		{
			hintUnlocked = GameControler_Script.levelsZone1[currentLevelNumber-1].hintUnlocked;
		}
		else if(currentZoneNumber==2)
		{
			hintUnlocked = GameControler_Script.levelsZone2[currentLevelNumber-1].hintUnlocked;
		}
		else if(currentZoneNumber==3)
		{
			hintUnlocked = GameControler_Script.levelsZone3[currentLevelNumber-1].hintUnlocked;
		}
		else if(currentZoneNumber==4)
		{
			hintUnlocked = GameControler_Script.levelsZoneHard1[currentLevelNumber-1].hintUnlocked;
		}
		else if(currentZoneNumber==5)
		{
			hintUnlocked = GameControler_Script.levelsBedroom[currentLevelNumber-1].hintUnlocked;
		}

		Color tempColor = GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/Hint_Visual_Group/number").GetComponent<UILabel>().color;

		if(hintUnlocked)
		{
			tempColor = new Color(tempColor.r,tempColor.g,tempColor.b,0);
			GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/Hint_Visual_Group/replay").GetComponent<Renderer>().material.color = new Color(1,1,1,1);
		}
		else
		{
			tempColor = new Color(tempColor.r,tempColor.g,tempColor.b,1);
			GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/Hint_Visual_Group/replay").GetComponent<Renderer>().material.color = new Color(1,1,1,0);
		}
		GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/Hint_Visual_Group/number").GetComponent<UILabel>().color = tempColor;
		GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/Hint_Visual_Group/number").GetComponent<UILabel>().text = ""+GameControler_Script.numHints;
	}

	/// <summary>
	/// Checked in order: a free first hint when none has been used and hints remain (spends one and
	/// plays); a replay of an already unlocked hint; a confirmation popup when hints remain;
	/// otherwise the buy popup.
	/// </summary>
	public void HintButton()
	{
		Debug.Log("Hint Button");
		hintPlayedThisTime = true;
		if(!GameControler_Script.hintUsed && GameControler_Script.numHints > 0)
		{
			SavePermanentHintToThisLevel();
			SetHintButton();
			PlayHintVideo(true);

			if(instance.hintFG)
				instance.hintFG.GetComponent<ForceHint_Script>().DestroyFadeFG();
		}
		else if(hintUnlocked)
		{
			PlayHintVideo(true);
		}
		else if(GameControler_Script.numHints>0)
		{
			DisplayWatchHintVideoConfirmationPopup();
		}
		else
		{
			DisplayBuyHintsPopup();
		}

	}

	/// <summary>
	/// The popup is moved on screen at the origin, and inputs, pause-menu clicks and game time are
	/// stopped while it is shown.
	/// </summary>
	void DisplayWatchHintVideoConfirmationPopup()
	{
		GameObject.Find("HUD_Main_Group/WatchHintConfirmation").transform.localPosition = new Vector3(0,0,0);
		GameObject.Find("HUD_Main_Group/WatchHintConfirmation").GetComponent<WatchHintConfirmationPopup>().Init();
		Input_Script.stopInputs = true;
		PauseMenu_Script.disableAllButtonClicks = true;
		gamePaused = true;
	}

	void DisplayBuyHintsPopup()
	{
		GameObject.Find("HUD_Main_Group/BuyHints").transform.localPosition = new Vector3(0,0,0);
		GameObject.Find("HUD_Main_Group/BuyHints").GetComponent<BuyHintsPopup>().Init();
		Input_Script.stopInputs = true;
		PauseMenu_Script.disableAllButtonClicks = true;
		gamePaused = true;
	}


	/// <summary>
	/// Spends one hint and records hintUsed. It also marks this level's hint as permanently
	/// unlocked, saves, and refreshes the button.
	/// </summary>
	public void SavePermanentHintToThisLevel()
	{
		GameControler_Script.numHints--;
		GameControler_Script.hintUsed = true;
		
		if(currentZoneNumber==1)
		{
			GameControler_Script.levelsZone1[currentLevelNumber-1].hintUnlocked = true;
		}
		else if(currentZoneNumber==2)
		{
			GameControler_Script.levelsZone2[currentLevelNumber-1].hintUnlocked = true;
		}
		else if(currentZoneNumber==3)
		{
			GameControler_Script.levelsZone3[currentLevelNumber-1].hintUnlocked = true;
		}
		else if(currentZoneNumber==4)
		{
			GameControler_Script.levelsZoneHard1[currentLevelNumber-1].hintUnlocked = true;
		}
		else if(currentZoneNumber==5)
		{
			GameControler_Script.levelsBedroom[currentLevelNumber-1].hintUnlocked = true;
		}

		GameControler_Script.instance.SaveData();
		if(GameObject.Find("Level_Stage_Group"))
		{
			GameObject.Find("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().SetHintButton();
		}
	}

	/// <summary>
	/// Marks a hint as used, hides the suggestion arrow, stops input and pauses the game before
	/// showing the video panel. The stream path is built from the zone and level numbers.
	/// </summary>
	public void PlayHintVideo(bool controlsEnabled)
	{
		hintPlayedThisTime = true;
		dontBringPauseMenu = true;
		
		GameControler_Script.hintUsed = true;
		GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/HintArrow_Group").transform.localPosition = new Vector3(-40,1000,0);
		scalingTime = 2f;
		hintVideoPlaying = true;

		Input_Script.stopInputs = true;
		gamePaused = true;

		GameControler_Script.instance.SaveData();
		
		GameObject.Find("HintVideoGroup").transform.localPosition = new Vector3(0f, 0f, 0);

		// In the editor no video plays. CallVideoFinished stands in for the player's completion
		// callback after 1.5 s.
		if(!Application.isEditor)
		{
			CombinedVideoPlayer_Script.instance.InitVideo();
			CombinedVideoPlayer_Script.instance.PlayHintVideo(controlsEnabled,"http://www.videohost.example/LT_Data/Hh3fgY5_89kiJL_f6gghJ/Z"+currentZoneNumber+"_L"+currentLevelNumber+".mp4");
		}
		else
		{
			StartCoroutine("CallVideoFinished");
		}
	}

	IEnumerator CallVideoFinished()
	{
		yield return new WaitForSeconds(1.5f);
		VideoPlayBackCompletedNormally();
	}
	
	/// <summary>
	/// This and VideoPlaybackEndedBySkipButton undo what PlayHintVideo set. The pause menu stays
	/// blocked for another 0.7 s through SetDontBringPauseMenuFalse.
	/// </summary>
	public void VideoPlayBackCompletedNormally()
	{
		Debug.Log("Video playback complete");
		hintVideoPlaying = false;

		Input_Script.stopInputs = false;
		PauseMenu_Script.disableAllButtonClicks = false;
		gamePaused = false;

		GameObject.Find("HintVideoGroup").transform.localPosition = new Vector3(0,1000,0);
		StartCoroutine("SetDontBringPauseMenuFalse");
	}
	
	public void VideoPlaybackEndedBySkipButton()
	{
		Debug.Log("Video playback ended by Skip Button");
		hintVideoPlaying = false;

		Input_Script.stopInputs = false;
		PauseMenu_Script.disableAllButtonClicks = false;
		gamePaused = false;

		GameObject.Find("HintVideoGroup").transform.localPosition = new Vector3(0f, 1000f, 0);
		StartCoroutine("SetDontBringPauseMenuFalse");
	}
	
	IEnumerator SetDontBringPauseMenuFalse()
	{
		yield return new WaitForSeconds(0.7f);
		dontBringPauseMenu = false;
	}

	/// <summary>
	/// Hides the arrow, then waits for 35 seconds of unpaused time. After that it starts a bulb
	/// pulse every 4+scalingTime unpaused seconds (9 s while scalingTime is 5) and exits once a
	/// hint has been played.
	/// </summary>
	IEnumerator SuggestHint()
	{
		GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/HintArrow_Group/HintArrow").transform.localPosition = new Vector3(1000,1000,1000);
		float initialTime = 0f;

		while(initialTime<35)
		{
			if(!gamePaused)
				initialTime+=Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		float waitTime = 0f;

		while(true)
		{
			if(hintPlayedThisTime)
				yield break;
			
			if(!gamePaused)
				waitTime+=Time.deltaTime;
			if(waitTime>(4+scalingTime))
			{
				StartCoroutine("ScaleUpDownBulb");
				waitTime=0f;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Runs for scalingTime seconds whether or not the game is paused. The bulb scales between 1
	/// and 1.2 through |sin(10t)|, and bulbScale is then reused to slide the arrow between x -10
	/// and 10. At the end the arrow is hidden off screen again.
	/// </summary>
	IEnumerator ScaleUpDownBulb()
	{
		float bulbScale = 1;
		float lerpTime = 0;
		
		while(lerpTime < scalingTime)
		{
			bulbScale = 1+0.2f*Mathf.Abs(Mathf.Sin(lerpTime*10));
			
			bulbVisualTransform.localScale = new Vector3(bulbScale,bulbScale,1);

			bulbScale = (1+Mathf.Sin(Time.time*4))/2f;
			GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/HintArrow_Group/HintArrow").transform.localPosition = Vector3.Lerp(new Vector3(-10,0,0), new Vector3(10,0,0), bulbScale) ;

			lerpTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/HintArrow_Group/HintArrow").transform.localPosition = new Vector3(1000,1000,1000);
	}
}
