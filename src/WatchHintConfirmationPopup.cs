/*
 * Asks whether to watch a hint video and plays it on Yes. Start picks the camera for the current
 * scene and collects each button's Visual_Group child. Update does nothing until Init sets
 * shownOnScreen. While shown, each frame handles press, drag and release on the buttons, wobbles
 * their visuals, and treats Escape as Cancel. Both answers call DestroyPopup, which parks the
 * popup off-screen and clears the global pause and input-lock flags.
 */
using UnityEngine;

public class WatchHintConfirmationPopup : MonoBehaviour
{
		public Transform[] buttonTlist;	
		public Camera cam;
		private ActiveButton activeButton;
		Transform[] allButtonVTlist;

		/// <summary>
		/// Gate for Update: Init sets it and DestroyPopup clears it, so a parked popup ignores
		/// input until Init is called again.
		/// </summary>
		private bool shownOnScreen = false;
	
		
		void Start ()
		{
				// The scene root that exists decides the ray camera: MenuGroup uses Main Camera
				// and Level_Stage_Group uses its HUD_Camera. With neither, cam keeps its inspector
				// value and must be non-null before Update raycasts.
				if (GameObject.Find ("MenuGroup")) {
						cam = GameObject.Find ("Main Camera").GetComponent<Camera> ();
				} else if (GameObject.Find ("Level_Stage_Group")) {
						cam = GameObject.Find ("Level_Stage_Group/HUD_Camera").GetComponent<Camera> ();
				}
				
				activeButton = null;
				SetButtonsAccordingToAspectRatio ();
			
				allButtonVTlist = new Transform[buttonTlist.Length];
				// ButtonDance moves each button's sibling Visual_Group, so every button's parent
				// needs a child with that name.
				for (int i = 0; i < buttonTlist.Length; i++) {
						allButtonVTlist [i] = buttonTlist [i].parent.Find ("Visual_Group");
				}
				
				Localization_Script.instance.WatchHintConfirmationScreenText(this.transform);
		}


		public void Init () {
				shownOnScreen = true;

				SetButtons ();
		}
		
		void SetButtons ()
		{
		}


		void Update ()
		{
				if(!shownOnScreen)
						return;
									
				getButtonClicks ();

				ButtonDance ();

				if (Input.GetKeyDown (KeyCode.Escape)) {
						print ("Cancel in Watch Hint Confirmation Screen");
						AnalyticsManager.logEvent ("Cancel in Watch Hint Confirmation Screen");
						DestroyPopup (false);
				}
		}
	
	

		void getButtonClicks ()
		{
				//wait for mouse down
				if (Input.GetMouseButtonDown (0)) {
						activeButton = null;

						for (int i = 0; i < buttonTlist.Length; i++) {
								if (buttonClicked (buttonTlist [i])) {							
										activeButton = new ActiveButton (buttonTlist [i], buttonTlist [i].parent.localScale, 1, i);
								}
						}
				}


				// While the press is held, the button stays grown only while the pointer is over
				// it, and sliding off restores its scale.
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
						
						
						
						// Runs whether or not the release was over the button, so a press dragged
						// away and then released only resets the scale.
						activeButton.resetScale ();
						
						activeButton = null;
						
				}
		}
	

		bool buttonClicked (Transform b)
		{				
				RaycastHit hit;			
				// True only when the first collider on the ray through the pointer has the same
				// name as b, so any other object with that name also counts.
				if (Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit)) {				
						if (hit.transform.name == b.name)
								return true;
						else
								return false;
				} else 
						return false;
		}

		void doButtonAction (int index)
		{
				if (index == 0) {					//Cancel Button
						print ("Cancel in Watch Hint Confirmation Screen");
						AnalyticsManager.logEvent ("Cancel in Watch Hint Confirmation Screen");
						DestroyPopup (false);
						
				} else if (index == 1) {			//Yes Button
						print ("Yes in Watch Hint Confirmation Screen");
						AnalyticsManager.logEvent ("Yes in Watch Hint Confirmation Screen");						
						
						//mark the hint as seen
						GameObject.Find ("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().SavePermanentHintToThisLevel();
						
						// The popup is parked before PlayHintVideo, so the pause and input flags
						// are already cleared when the video starts.
						DestroyPopup (false);
						GameObject.Find ("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().PlayHintVideo(true);
				}
		}
	

		void  SetButtonsAccordingToAspectRatio ()
		{						
				
				
		}
		
		void ButtonDance ()
		{
				float xOffset, yOffset;				
				// jump gives each button its own noise phase; with two buttons it is 1/3. Noise
				// near 0..1 gives offsets near ±0.2, so position moves about ±0.1, rotation about
				// ±10 degrees and scale about 0.9 to 1.1.
				float jump = 1f / (allButtonVTlist.Length + 1);
				
				
				for (int i = 0; i < allButtonVTlist.Length; i++) {
						xOffset = (Mathf.PerlinNoise ((Time.time * 0.7f) + (jump * i), 0) - 0.5f) * 0.4f;
						yOffset = (Mathf.PerlinNoise (0, (Time.time * 0.7f) + (jump * i)) - 0.5f) * 0.4f;
						
						
						allButtonVTlist [i].localPosition = new Vector3 (xOffset * 0.5f, yOffset * 0.5f, 0);
						
						allButtonVTlist [i].localEulerAngles = new Vector3 (0, 0, xOffset * 50);
						allButtonVTlist [i].localScale = new Vector3 (xOffset / 2 + 1, yOffset / 2 + 1, 1);
				}
				
				
		}
	
		private void DestroyPopup (bool shouldDestroy)
		{
				// Every call here passes false: moving to (1000,1000,1000) keeps the object and
				// its fields, so Init can show it again.
				if (shouldDestroy) {
						this.enabled = false;
						Destroy (this.gameObject);	
				} else
						this.transform.localPosition = new Vector3 (1000, 1000, 1000);
		
				MenuSelect_Script.disableAllClicks = false;
				PauseMenu_Script.disableAllButtonClicks = false;
				InGame_Script.gamePaused = false;
				Input_Script.stopInputs = false;

				shownOnScreen = false;
		}





		void OnEnable(){
		}
		
		void OnDisable(){
		}
}
