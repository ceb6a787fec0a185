/*
 * Offers to unlock a level in exchange for watching a video ad. The static zoneToUnlock and
 * levelToUnlock choose the level. On a device, Yes sets that level's unlockedFlag, saves and plays
 * the ad; in the editor it triggers the ad-finished path after one second instead. VideoAdFinished
 * unlocks and saves again, restarts music, and then either refreshes the level-select screen or
 * loads the next scene. Input is press, drag and release over a button, with Escape as Cancel.
 */
using UnityEngine;
using System.Collections;

public class WatchVideoAd_Script : MonoBehaviour
{
		public Transform[] buttonTlist;	
		public Camera cam;
		private ActiveButton activeButton;
		Transform[] allButtonVTlist;

		/// <summary>
		/// Static, so they can be set without a reference to the popup. Zones 1 to 3 map to
		/// levelsZone1 to levelsZone3, 4 to levelsZoneHard1 and 5 to levelsBedroom; any other value
		/// unlocks nothing.
		/// </summary>
		public static int levelToUnlock = 1;
		public static int zoneToUnlock = 1;

		void Start ()
		{
				if (GameObject.Find ("MenuGroup")) {
						cam = GameObject.Find ("Main Camera").GetComponent<Camera> ();
				} else if (GameObject.Find ("Level_Stage_Group")) {
						cam = GameObject.Find ("Level_Stage_Group/HUD_Camera").GetComponent<Camera> ();
				}
				
				activeButton = null;
				SetButtonsAccordingToAspectRatio ();
			
				allButtonVTlist = new Transform[buttonTlist.Length];
				for (int i = 0; i < buttonTlist.Length; i++) {
						allButtonVTlist [i] = buttonTlist [i].parent.Find ("Visual_Group");
				}
				
				Localization_Script.instance.ChangeVideoAdScreenText(this.transform);
				
		}

		/// <summary>
		/// There is no shown-on-screen gate here, so clicks and Escape are handled on every frame
		/// while this component is enabled.
		/// </summary>
		void Update ()	{
								
				getButtonClicks ();

				ButtonDance ();

				if (Input.GetKeyDown (KeyCode.Escape)) {
						print ("Cancel in Watch Video Ad");
						AnalyticsManager.logEvent ("Cancel in Watch Video Ad");
						DestroyPopup (true);
				}
		}
	
	

		void getButtonClicks ()		{
				//wait for mouse down
				if (Input.GetMouseButtonDown (0)) {
						activeButton = null;

						for (int i = 0; i < buttonTlist.Length; i++) {
								if (buttonClicked (buttonTlist [i])) {							
										activeButton = new ActiveButton (buttonTlist [i], buttonTlist [i].parent.localScale, 1, i);
								}
						}
				}


				if (activeButton != null) {
						if (buttonClicked (activeButton.buttonT))
								activeButton.growScale (0);
						else
								activeButton.resetScale ();				
				}
		
		
				//wait for mouse up
				if (Input.GetMouseButtonUp (0) && activeButton != null) {

						if (buttonClicked (activeButton.buttonT)) {						
								if (GameControler_Script.instance)
										GameControler_Script.instance.PlayTapSound();													
								
								if (activeButton.buttonType == 1) {
										doButtonAction (activeButton.buttonIndex);
								} 
						}
						
						activeButton.resetScale ();
						activeButton = null;						
				}
		}
	

		bool buttonClicked (Transform b)		{				
				RaycastHit hit;			
				if (Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit)) {				
						if (hit.transform.name == b.name)
								return true;
						else
								return false;
				} else 
						return false;
		}

		void doButtonAction (int index)		{
				if (index == 0){					//Cancel Button
						print ("Cancel in Watch Video Ad");
						AnalyticsManager.logEvent ("Cancel in Watch Video Ad");
						DestroyPopup (true);
						
				} else if (index == 1) {			//Yes Button
						print ("Yes in Watch Video Ad");
						AnalyticsManager.logEvent ("Yes in Watch Video Ad");
						// Moves the popup off-screen at once while the ad or the editor delay
						// runs; it stays in the scene, so VideoAdFinished can still run on it.
						transform.localPosition = new Vector3 (1000, 1000, 1000);
						if (!Application.isEditor) {
								if (Ads_Script.IsVideoAvailable (GameControler_Script.adColonyUnlockZoneID)) {
										
										// On a device the level is unlocked and saved before the
										// ad is shown, so the unlock holds even if VideoAdFinished
										// is never called.
										if (zoneToUnlock == 1)
												GameControler_Script.levelsZone1 [levelToUnlock].unlockedFlag = true;
										else if (zoneToUnlock == 2)
												GameControler_Script.levelsZone2 [levelToUnlock].unlockedFlag = true;
										else if (zoneToUnlock == 3)
												GameControler_Script.levelsZone3 [levelToUnlock].unlockedFlag = true;
										else if (zoneToUnlock == 4)
												GameControler_Script.levelsZoneHard1 [levelToUnlock].unlockedFlag = true;
										else if (zoneToUnlock == 5)
												GameControler_Script.levelsBedroom [levelToUnlock].unlockedFlag = true;

										GameControler_Script.instance.SaveData ();

										// Music is stopped while the video plays; VideoAdFinished turns
										// it back on.
										if (GameControler_Script.musicEnabled) {
												Music_Manager_Script.instance.StopAllMusic ();
										}

										Ads_Script.ShowVideoAd (GameControler_Script.adColonyUnlockZoneID, 1);
								} else {
										// With no video to show, VideoAdFinished never comes, so the
										// popup closes as Cancel does.
										DestroyPopup (true);
								}
						} else {
								// In the editor no ad is requested; CallVideoAdFinished runs the
								// finish path after one second with ad_was_shown false.
								StartCoroutine ("CallVideoAdFinished");
						}
				}
		}

		System.Collections.IEnumerator CallVideoAdFinished()		{
				yield return new WaitForSeconds (1);
				VideoAdFinished (false);
		}


		void  SetButtonsAccordingToAspectRatio ()	{						
				
				
		}
		
		void ButtonDance()	{
				float xOffset, yOffset;				
				float jump = 1f / (allButtonVTlist.Length + 1);
				
				
				for (int i = 0; i < allButtonVTlist.Length; i++) {
						xOffset = (Mathf.PerlinNoise ((Time.time * 0.7f) + (jump * i), 0) - 0.5f) * 0.4f;
						yOffset = (Mathf.PerlinNoise (0, (Time.time * 0.7f) + (jump * i)) - 0.5f) * 0.4f;
						
						
						allButtonVTlist [i].localPosition = new Vector3 (xOffset * 0.5f, yOffset * 0.5f, 0);
						
						allButtonVTlist [i].localEulerAngles = new Vector3 (0, 0, xOffset * 50);
						allButtonVTlist [i].localScale = new Vector3 (xOffset / 2 + 1, yOffset / 2 + 1, 1);
				}
				
				
		}
	
		/// <summary>
		/// Destroy is deferred to the end of the frame, so the flag resets after it still run. The
		/// pause-menu flag is cleared only when destroying, while the menu-select flag is cleared
		/// in both cases.
		/// </summary>
		private void DestroyPopup (bool shouldDestroy)		{
				if (shouldDestroy) {
						this.enabled = false;
					
						Destroy (this.gameObject);
						PauseMenu_Script.disableAllButtonClicks = false;
				} else					
						transform.localPosition = new Vector3 (1000, 1000, 1000);
				
					
				MenuSelect_Script.disableAllClicks = false;
		}


		void OnEnable(){
		}
		
		void OnDisable(){
		}
		
		public void VideoAdFinished(bool ad_was_shown){

				print ("VideoAdFinished : ad_was_shown = " + ad_was_shown);
				
			// Music restarts and the level unlocks whatever ad_was_shown says; the flag is only
			// printed.
			if (GameControler_Script.musicEnabled) {
					Music_Manager_Script.instance.StartAllMusic ();
			}
				if (zoneToUnlock == 1)
						GameControler_Script.levelsZone1 [levelToUnlock].unlockedFlag = true;
				else if (zoneToUnlock == 2)
						GameControler_Script.levelsZone2 [levelToUnlock].unlockedFlag = true;
				else if (zoneToUnlock == 3)
						GameControler_Script.levelsZone3 [levelToUnlock].unlockedFlag = true;
				else if (zoneToUnlock == 4)
						GameControler_Script.levelsZoneHard1 [levelToUnlock].unlockedFlag = true;
				else if (zoneToUnlock == 5)
						GameControler_Script.levelsBedroom [levelToUnlock].unlockedFlag = true;
				
				// On a device this repeats the unlock and save made before the ad, setting the
				// same flag true again.
				GameControler_Script.instance.SaveData ();
				

				if(GameObject.Find("MenuGroup")){				//Menu Scene
						GameObject.Find("MenuGroup/LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(LevelSelectScreen_Script.selectedZone);	//refreshing
						DestroyPopup(true);
				} else if(GameObject.Find("Level_Stage_Group")){		//Game Scene
						AnalyticsManager.logEvent("Level Skipped in Pause Menu");
						Camera_Script.cameraInitialZoomFlag = 1;
						// The next scene is loaded by build index unless currentLevelNumber equals
						// numberOfLevelsZone1. In either case the popup is only parked, not
						// destroyed.
						if(InGame_Script.currentLevelNumber != GameControler_Script.numberOfLevelsZone1)
								StartCoroutine(GameControler_Script.instance.LoadLevel(Application.loadedLevel + 1));
						
						DestroyPopup(false);
				}
		}
	
}
