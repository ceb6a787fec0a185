/*
 * Handles a jigsaw image that can be picked up once per level, together with its collection
 * animation. Start checks the save data: if the image is already collected, it shows the filled
 * HUD icon and destroys itself. Otherwise it attaches itself to the level part that contains it
 * and hides the flying HUD icon. Update runs an integer state machine. A tap collects the image
 * and records it in the save data. A panel then slides in, the icon flies and spins into the HUD
 * slot, and after a pause the panel slides out and the object is destroyed. The save step also
 * recounts collected images for achievements, the leaderboard and the panel label.
 */
using UnityEngine;
using System.Collections.Generic;

public class JigsawImage_Script : MonoBehaviour {

	/// <summary>
	/// State 10 waits for a tap, 20 records the pickup, 30 slides the panel in, 40 flies the icon,
	/// 50 pauses, 60 slides the panel out and 70 is terminal, matching no branch.
	/// </summary>
	int imageState = 10;
	Camera mainCamera;

	public AnimationCurve easeInOutElastic;
	float lerpVal;
	float sinLerpVal;
	
	public AnimationCurve sinCurve;
	
	/// <summary>
	/// HUD icon animated from the image's on-screen spot to the HUD slot; its start and end
	/// positions are in its parent's local space.
	/// </summary>
	Transform floatingIcon;
	Vector3 startingPosIcon;
	Vector3 endPosIcon;
	
	Transform hudScreen;
	public AnimationCurve scaleCurve;
	
	public GameObject hudParticles;
	
	int numImagesCollected;
	/// <summary>
	/// Static so other scripts can read it; Start resets it because statics survive scene loads.
	/// </summary>
	public static bool imageCollectedInThisLevel = false;
	public static bool collectionDisabled; // SCREEN TRANSITIONS ETC
	
	void Start () {
		imageCollectedInThisLevel = false;
		collectionDisabled = false;
		
		bool alreadyCollected = false;
		
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/HUD_ImageEmpty").GetComponent<Renderer>().enabled = true;
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/HUD_ImageFull").GetComponent<Renderer>().enabled = false;
		
		
		// Unity's object truth test fails when no controller exists, and then alreadyCollected
		// stays false and the image is offered.
		if(GameControler_Script.instance) {
			
			if(InGame_Script.currentZoneNumber == 1) {
				// Level numbers are 1-based, so level 1 reads element 0; zone numbers above 5
				// match no array.
				if(GameControler_Script.levelsZone1[InGame_Script.currentLevelNumber-1].imageCollected) alreadyCollected = true;  else alreadyCollected = false;
			} 
			
			if(InGame_Script.currentZoneNumber == 2) {
				if(GameControler_Script.levelsZone2[InGame_Script.currentLevelNumber-1].imageCollected) alreadyCollected = true;  else alreadyCollected = false;
			} 
			
			if(InGame_Script.currentZoneNumber == 3) {
				if(GameControler_Script.levelsZone3[InGame_Script.currentLevelNumber-1].imageCollected) alreadyCollected = true;  else alreadyCollected = false;
			} 
			
			if(InGame_Script.currentZoneNumber == 4) {
				if(GameControler_Script.levelsZoneHard1[InGame_Script.currentLevelNumber-1].imageCollected) alreadyCollected = true;  else alreadyCollected = false;
			} 
			
			if(InGame_Script.currentZoneNumber == 5) {
				if(GameControler_Script.levelsBedroom[InGame_Script.currentLevelNumber-1].imageCollected) alreadyCollected = true;  else alreadyCollected = false;
			} 
			
		} 
		
		// An image that is already collected never animates: the HUD shows it filled and the
		// pickup object removes itself.
		if(alreadyCollected) {
			imageCollectedInThisLevel = true;
			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/HUD_ImageEmpty").GetComponent<Renderer>().enabled = false;
			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/HUD_ImageFull").GetComponent<Renderer>().enabled = true;
			enabled = false;
			Destroy(gameObject);
		} else {

			mainCamera = GameObject.Find("Camera").GetComponent<Camera>();
			// Reparenting makes the image follow the transforms of the level part that contains
			// its position.
			transform.parent = GameObject.Find("Level_Parts_Group").GetComponent<Shuffle_Script>().ReturnTransfromContainingPoint(transform.position);
			
			floatingIcon = GameObject.Find("HUD_Main_Group/FloatingIconGroup/floatingImageIcon").transform;
			
			hudScreen = GameObject.Find("HUD_Main_Group/ImageCollection_Group").transform;
			// Parked far above the view until a pickup gives it a start position.
			floatingIcon.localPosition = new Vector3(0,1000,0);
		}
	}
	
	void Update () {
		
		if(imageState == 10) {
			
			// Collection needs the camera in this state, a mouse press this frame and collection
			// not disabled.
			if(Camera_Script.cameraState == cameraStates.levelStartTutScaleWait && Input.GetMouseButtonDown(0) && !collectionDisabled) { // Check for image collect
				RaycastHit hit;
				Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
				
				// The hit must be on a layer in mask 65536 and no HUD button flag may be set, so
				// presses on the HUD do not also collect.
				if(Physics.Raycast(ray,out hit, 300,65536) && !Input_Script.charSwitchButtonDown && !Input_Script.jumpButtonDown && !Input_Script.leftButtonDown && !Input_Script.rightButtonDown && !Input_Script.refreshButtonDown && !Input_Script.zoomButtonDown) {
					imageState = 20;
				}
			}
			
		} else if (imageState == 20) {
			// Runs for one frame: it saves the pickup and computes the icon's path before the
			// animation starts.
			imageCollectedInThisLevel = true;
			
			ImageCollected();
			
			// Converts the world offset from the camera into HUD units. Example: an image 4 right
			// and 2 above the camera gives (30, 30).
			float xPos = (transform.position.x - mainCamera.transform.position.x) * 7.5f; 
			float yPos = (transform.position.y - mainCamera.transform.position.y) * 7.5f + 15; 
			startingPosIcon = new Vector3(xPos, yPos, floatingIcon.position.z);
			floatingIcon.localPosition = startingPosIcon;
			
			// Moving a sibling marker to the filled icon's world position and reading its local
			// position gives the end point in the same space as floatingIcon.
			GameObject.Find("HUD_Main_Group/FloatingIconGroup/floatingImageIconEnd").transform.position = GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/HUD_ImageFull").transform.position;
			endPosIcon = GameObject.Find("HUD_Main_Group/FloatingIconGroup/floatingImageIconEnd").transform.localPosition;
			
			// Only the renderer is hidden; the object must stay alive to drive the remaining
			// states.
			GetComponent<Renderer>().enabled = false; // Don't render renderer
			lerpVal = 0; // Reset 
			imageState = 30; // Jump to next state
			
		} else if (imageState == 30) {
			// At 0.8 per second this phase lasts about 1.25 s while the panel slides in from x =
			// -400.
			lerpVal += Time.deltaTime*0.8f; // Adjust tiling speed
			sinLerpVal = easeInOutElastic.Evaluate(lerpVal);
			hudScreen.localPosition = openVector3Lerp(new Vector3(-400,0,20), new Vector3(0,0,20), sinLerpVal);
			
			// Grows the icon from 1.5 toward 4.5 as the clamped curve goes from 0 to 1.
			sinLerpVal = 1.5f + easeInOutElastic.Evaluate(Mathf.Clamp(lerpVal*1f,0 ,1)) * 3f;
			floatingIcon.localScale = new Vector3(sinLerpVal, sinLerpVal, 1);
			
			// Snaps to the exact final position, because the elastic curve may not land on 1.
			if(lerpVal > 1f) {
				hudScreen.localPosition = new Vector3(0,0,20);
				lerpVal = 0; // Reset 
				imageState = 40; // Jump to next state
			}
		} else if (imageState == 40) {
			// At 1.5 per second the flight takes about 0.67 s, with one full turn as the curve
			// reaches 1.
			lerpVal += Time.deltaTime*1.5f; // Adjust tiling speed
			sinLerpVal = sinCurve.Evaluate(lerpVal);
			
			floatingIcon.localPosition = openVector3Lerp(startingPosIcon, endPosIcon,sinLerpVal);
			floatingIcon.localEulerAngles = new Vector3(0,0,sinLerpVal*360);
			
			// Adds a sine dip that peaks 40 units down at lerpVal 0.5, then clamps y to between
			// -92 and 92.
			float heightBounce = floatingIcon.localPosition.y - Mathf.Sin(lerpVal*Mathf.PI) * 40;
			heightBounce = Mathf.Clamp(heightBounce, -92, 92);
			floatingIcon.localPosition = new Vector3(floatingIcon.localPosition.x, heightBounce, floatingIcon.localPosition.z); 
				
			// Shrinks the icon back from 4.5 toward 1.5 as it nears the slot.
			sinLerpVal = 1.5f + (1-sinCurve.Evaluate(lerpVal)) * 3f;
			floatingIcon.localScale = new Vector3(sinLerpVal, sinLerpVal, 1);
			
			// On arrival the HUD slot switches to its filled image, particles spawn where the icon
			// was, and the icon is hidden.
			if(lerpVal > 1) {
				GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/HUD_ImageEmpty").GetComponent<Renderer>().enabled = false;
				GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/HUD_Image_Group/HUD_ImageFull").GetComponent<Renderer>().enabled = true;
				Instantiate(hudParticles, floatingIcon.position,Quaternion.identity);
				floatingIcon.GetComponent<Renderer>().enabled = false;
				lerpVal = 0;
				imageState = 50; // Next State
			}
		} else if (imageState == 50) {
			// Holds for about one second before the panel leaves.
			lerpVal += Time.deltaTime*1f; // Adjust tiling speed
			if(lerpVal > 1f) {
				lerpVal = 0;
				imageState = 60;
			}
		} else if (imageState == 60) {
			lerpVal += Time.deltaTime*0.8f; // Adjust tiling speed
			sinLerpVal = easeInOutElastic.Evaluate(lerpVal);
			// Slides the panel out to x = 400 over about 1.25 s.
			hudScreen.localPosition = openVector3Lerp(new Vector3(0,0,20) , new Vector3(400,0,20), sinLerpVal);
			
			if(lerpVal > 1f) {
				// Moves to 70 so no branch runs if Update is called once more before destruction.
				enabled = false;
				Destroy(gameObject);
				imageState = 70;
			}
		}
	}
	
	/// <summary>
	/// Unlike Vector3.Lerp, which clamps t to between 0 and 1, this keeps overshoot, so elastic
	/// curve values outside that range carry into positions.
	/// </summary>
	Vector3 openVector3Lerp(Vector3 startVector, Vector3 endVector3, float t) {
		return new Vector3(startVector.x + (endVector3.x - startVector.x)*t, startVector.y + (endVector3.y - startVector.y)*t, startVector.z + (endVector3.z - startVector.z)*t);
	}
	
	/// <summary>
	/// Writes save data only when the level was started from the menu; otherwise only the animation
	/// plays.
	/// </summary>
	void ImageCollected() {
		
		if(InGame_Script.loadedFromMenu) {
			
			if(InGame_Script.currentZoneNumber == 1) GameControler_Script.levelsZone1[InGame_Script.currentLevelNumber-1].imageCollected = true;
			if(InGame_Script.currentZoneNumber == 2) GameControler_Script.levelsZone2[InGame_Script.currentLevelNumber-1].imageCollected = true;
			if(InGame_Script.currentZoneNumber == 3) GameControler_Script.levelsZone3[InGame_Script.currentLevelNumber-1].imageCollected = true;
			if(InGame_Script.currentZoneNumber == 4) GameControler_Script.levelsZoneHard1[InGame_Script.currentLevelNumber-1].imageCollected = true;
			if(InGame_Script.currentZoneNumber == 5) GameControler_Script.levelsBedroom[InGame_Script.currentLevelNumber-1].imageCollected = true;
			
			GameControler_Script.instance.SaveStats();
			CalculateImagesCollected();
			
			Dictionary<string, string> analyticDataDictionary = new Dictionary<string, string>();
			// Global level number across zones of 11: zone 3, level 4 gives 4 + 2 × 11 = 26.
			analyticDataDictionary.Add("Level Number ", string.Empty + (InGame_Script.currentLevelNumber + ((InGame_Script.currentZoneNumber-1) * 11 )));
			AnalyticsManager.logEvent("Jigsaw Collected", analyticDataDictionary);
		}
	}
	
	/// <summary>
	/// Counts the collected images in the current zone for the label and that zone's achievement,
	/// then totals every zone for the leaderboard.
	/// </summary>
	void CalculateImagesCollected() {
		
		int i = 0;
		numImagesCollected = 0;
		
		if(InGame_Script.loadedFromMenu) {
			if(InGame_Script.currentZoneNumber == 1) {
				for(i = 0; i < GameControler_Script.numberOfLevelsZone1 ; i++) {
					if(GameControler_Script.levelsZone1[i].imageCollected) numImagesCollected++;
				}
			}
			
			if(InGame_Script.currentZoneNumber == 2) {
				for(i = 0; i < GameControler_Script.numberOfLevelsZone2 ; i++) {
					if(GameControler_Script.levelsZone2[i].imageCollected) numImagesCollected++;
				}
			}
			if(InGame_Script.currentZoneNumber == 3) {
				for(i = 0; i < GameControler_Script.numberOfLevelsZone3 ; i++) {
					if(GameControler_Script.levelsZone3[i].imageCollected) numImagesCollected++;
				}
			}
			
			if(InGame_Script.currentZoneNumber == 4) {
				for(i = 0; i < GameControler_Script.numberOfLevelsZoneHard1 ; i++) {
					if(GameControler_Script.levelsZoneHard1[i].imageCollected) numImagesCollected++;
				}
			}
			
			if(InGame_Script.currentZoneNumber == 5) {
				for(i = 0; i < GameControler_Script.numberOfLevelsbedroom ; i++) {
					if(GameControler_Script.levelsBedroom[i].imageCollected) numImagesCollected++;
				}
			}
			
			/*** ACHIEVEMENTS ***/
			
			
			if(InGame_Script.currentZoneNumber == 1 && !Ach_Script.achUnlocked[2] && numImagesCollected >= GameControler_Script.numberOfLevelsZone1) Ach_Script.instance.UnlockAchievement(2); //ZONE 1 COMPLETE
			// Like the zone 1 check before it, each unlocks once, when the zone count reaches that
			// zone's level total; zone 5 has no such check.
			if(InGame_Script.currentZoneNumber == 2 && !Ach_Script.achUnlocked[6] && numImagesCollected >= GameControler_Script.numberOfLevelsZone2) Ach_Script.instance.UnlockAchievement(6); // ZONE 2 COMPLETE
			if(InGame_Script.currentZoneNumber == 3 && !Ach_Script.achUnlocked[14] && numImagesCollected >= GameControler_Script.numberOfLevelsZone3) Ach_Script.instance.UnlockAchievement(14); // ZONE 3 COMPLETE
			if(InGame_Script.currentZoneNumber == 4 && !Ach_Script.achUnlocked[10] &&  numImagesCollected >= GameControler_Script.numberOfLevelsZoneHard1) Ach_Script.instance.UnlockAchievement(10); // ZONE 4 COMPLETE	
			
			// Totals collected images across all five arrays for the leaderboard.
			int totalImagesCollected = 0;
			
			i = 0;
				for(i = 0; i < GameControler_Script.numberOfLevelsZone1 ; i++) {
					if(GameControler_Script.levelsZone1[i].imageCollected) totalImagesCollected++;
				}
			i = 0;	
				for(i = 0; i < GameControler_Script.numberOfLevelsZone2 ; i++) {
					if(GameControler_Script.levelsZone2[i].imageCollected) totalImagesCollected++;
				}
			i = 0;
				for(i = 0; i < GameControler_Script.numberOfLevelsZone3 ; i++) {
					if(GameControler_Script.levelsZone3[i].imageCollected) totalImagesCollected++;
				}
			i = 0;
				for(i = 0; i < GameControler_Script.numberOfLevelsZoneHard1 ; i++) {
					if(GameControler_Script.levelsZoneHard1[i].imageCollected) totalImagesCollected++;
				}
			i = 0;
				for(i = 0; i < GameControler_Script.numberOfLevelsbedroom ; i++) {
					if(GameControler_Script.levelsBedroom[i].imageCollected) totalImagesCollected++;
				}
			
			AchCommon_Script.ReportScore(LeaderboardNames.imagescollected, totalImagesCollected);
		}	
		// Fills the @@ slot in the localized label; for example, 7 collected gives "7/11".
		hudScreen.Find("scaleGroup/text").GetComponent<UILabel>().text = Localization_Script.instance.menuStrings[(int)menuKeys.JigsawNumCollected].Replace("@@",numImagesCollected + "/11");
	}
}
