/*
 * Reads touches on the HUD each frame and turns them into static button flags that other scripts
 * poll. Start looks up the HUD camera, the button colliders and their visual groups by scene path,
 * applies the tablet layout when needed, and resets every flag. Update clears the flags and
 * raycasts each touch from the HUD camera to find which button it hits. It then filters the
 * results: some buttons are blocked, jump and character switch fire once per press, and zoom,
 * refresh and hint fire only when the fingers lift. Finally it scales the button visuals and runs
 * the refresh and hint actions.
 */
using UnityEngine;

public class Input_Script : MonoBehaviour {
	
	/// <summary>
	/// Touch positions are projected through this camera, so the rays only meet HUD colliders and
	/// not level geometry.
	/// </summary>
	Camera hudCamera;
	
	public InGame_Script ingamescriptHandle;
	
	/// <summary>
	/// Rebuilt on every frame that gets past the camera-state check in Update, so a flag is true
	/// only while the condition holds in that frame.
	/// </summary>
	public static bool jumpButtonDown;
	public static bool leftButtonDown;
	public static bool rightButtonDown;
	public static bool charSwitchButtonDown;
	public static bool zoomButtonDown;
	
	public static bool refreshButtonDown;
	public static bool hintButtonDown;
	/// <summary>
	/// Carry a press across frames: while fingers are down the press is parked here, and on the
	/// first frame with no fingers it moves back into the Down flag, so these three buttons trigger
	/// on release.
	/// </summary>
	public static bool zoomButtonOn;
	public static bool refreshButtonOn;
	public static bool hintButtonOn;
	
	/// <summary>
	/// Collider transforms compared by reference against raycast hits; they are distinct from the
	/// visual groups that get scaled.
	/// </summary>
	Transform jumpButtonTransform;
	Transform leftButtonTransform;
	Transform rightButtonTransform;
	Transform charSwitchButtonTransform;
	Transform zoomButtonTransform;
	Transform pauseButtonTransform;
	Transform refreshButtonTransform;
	Transform hintButtonTransform;
	
	/// <summary>
	/// True when jump was not held in the previous processed frame; this lets jumpButtonDown be
	/// true for one frame per press.
	/// </summary>
	bool jumpButtonReleased = true;
	bool charSwitchButtonReleased = true;
	
	/// <summary>
	/// Update returns early while this is false, and it is set back to true here only when no
	/// fingers touch the screen.
	/// </summary>
	public static bool mouseReleased = true;
	public static bool someoneIsDead;
	
	Transform leftButtonVisualGroup;
	Transform rightButtonVisualGroup;
	Transform jumpButtonVisualGroup;
	Transform charSwitchButtonVisualGroup;
	Transform zoomButtonVisualGroup;
	Transform refreshButtonVisualGroup;
	Transform hintButtonVisualGroup;
	
	/// <summary>
	/// stopInputs halts all processing after the flags are cleared; stopInputsExceptHint clears
	/// only the movement, jump, switch and zoom flags.
	/// </summary>
	public static bool stopInputs = false;
	public static bool stopInputsExceptHint = false;
	
	/// <summary>
	/// Every path must exist in the scene: GameObject.Find returns null otherwise, and the
	/// following .transform access throws.
	/// </summary>
	void Start () {
		// Static fields outlive scene loads in Unity, so they are reset here for each new level.
		stopInputs = false;
		stopInputsExceptHint = false;
		
		ingamescriptHandle = GameObject.Find("Main_Controller").GetComponent<InGame_Script>();
		
		hudCamera = 				GameObject.Find("HUD_Camera").GetComponent<Camera>();
		leftButtonVisualGroup = 	GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Left_Group/Left_Visual_Group").transform;
		rightButtonVisualGroup = 	GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Right_Group/Right_Visual_Group").transform;
		jumpButtonVisualGroup = 	GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group/Jump_Visual_Group").transform;
		charSwitchButtonVisualGroup= GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Visual_Group").transform;
		zoomButtonVisualGroup = 	GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group/Zoom_Visual_Group").transform;
		
		refreshButtonVisualGroup = 			GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Refresh_Group/Refresh_Visual_Group").transform;
		hintButtonVisualGroup = 			GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/Hint_Visual_Group").transform;
		
		jumpButtonTransform = 		GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group/Jump_Button").transform;
		leftButtonTransform = 		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Left_Group/Left_Button").transform;
		rightButtonTransform = 		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Right_Group/Right_Button").transform;
		charSwitchButtonTransform = GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Button").transform;
		zoomButtonTransform = 		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group/Zoom_Button").transform;
		pauseButtonTransform = 		GameObject.Find("HUD_Main_Group/HUD_Group/Pause_Group/Pause_Button").transform;	
		
		refreshButtonTransform = 			GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Refresh_Group/Refresh_Button").transform;
		hintButtonTransform = 				GameObject.Find("HUD_Main_Group/HUD_Group/Hint_Group/Hint_Button").transform;
		
		// The tablet layout resizes the button colliders as well as the visuals, so it changes
		// where touches register.
		if (GameControler_Script.isTablet) {
			
			#region TABLET BUTTONS
			
			SetButtonsForTablet();
			
			#endregion
		}		
				
		jumpButtonDown = false;
		leftButtonDown = false;
		rightButtonDown = false;
		charSwitchButtonDown = false;
		zoomButtonDown = false;
		someoneIsDead = false;
		
		zoomButtonOn = false;
		
		refreshButtonDown = false;
		refreshButtonOn = false;		
		hintButtonDown = false;
		hintButtonOn = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Returning here also skips the scale easing, so pressed visuals stay enlarged while
		// paused or after success.
		if(InGame_Script.levelSuccess || InGame_Script.gamePaused) return;
		
		// BUTTON TOUCH SCALES
	
		leftButtonVisualGroup.localScale = Vector3.Lerp(leftButtonVisualGroup.localScale,new Vector3(1,1,1),Time.deltaTime*15);
		// Eases each visual by a frame-rate-scaled fraction: at 60 fps the left and right groups
		// close 15/60, a quarter of the remaining gap, each frame, and the others close 4/60,
		// about 7%, so the arrows snap back fastest.
		rightButtonVisualGroup.localScale = Vector3.Lerp(rightButtonVisualGroup.localScale,new Vector3(1,1,1),Time.deltaTime*15);
		jumpButtonVisualGroup.localScale = Vector3.Lerp(jumpButtonVisualGroup.localScale,new Vector3(1,1,1),Time.deltaTime*4);
		charSwitchButtonVisualGroup.localScale = Vector3.Lerp(charSwitchButtonVisualGroup.localScale,new Vector3(1,1,1),Time.deltaTime*4);
		zoomButtonVisualGroup.localScale = Vector3.Lerp(zoomButtonVisualGroup.localScale,new Vector3(1,1,1),Time.deltaTime*4);
	
		refreshButtonVisualGroup.localScale = Vector3.Lerp(refreshButtonVisualGroup.localScale,new Vector3(1,1,1),Time.deltaTime*4);
		hintButtonVisualGroup.localScale = Vector3.Lerp(hintButtonVisualGroup.localScale,new Vector3(1,1,1),Time.deltaTime*4);
		
		
		// This return comes before the clearing below, so in other camera states the flags keep
		// whatever values they last had.
		if(Camera_Script.cameraState != cameraStates.levelStartTutScaleWait && Camera_Script.cameraState != 30) return;

		int fingerCount = Input.touchCount;
		leftButtonDown = false;
		rightButtonDown = false;
		jumpButtonDown = false;
		charSwitchButtonDown = false;
		zoomButtonDown = false;
		refreshButtonDown = false;
		hintButtonDown = false;
		
		if(fingerCount == 0) {
			mouseReleased = true;
		}
		
		if(!mouseReleased) return;
		if(stopInputs) return;
		
		// Keyboard pause and hint act here, before touches are read, and stopInputsExceptHint does
		// not block them.
		if(Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape)) ingamescriptHandle.MakeGamePause();
		if(Input.GetKeyDown(KeyCode.H)) {
			AnalyticsManager.logEvent("Hint Button Clicked");
			ingamescriptHandle.HintButton();
		}
		
		// Each finger is tested on its own, so two fingers can hold two buttons at once, for
		// example left and jump.
		for(int i = 0; i < fingerCount; i++) {
			Ray ray = hudCamera.ScreenPointToRay(Input.GetTouch(i).position);
			RaycastHit hit;
			// Rays reach at most 300 units and hit only colliders on layers in mask 2048; only the
			// first collider hit is compared.
			if(Physics.Raycast(ray, out hit, 300,2048)) {
				if(hit.transform == jumpButtonTransform) {
					jumpButtonDown = true;
				} else if(hit.transform == leftButtonTransform) {
					leftButtonDown = true;
					// Set again on every held frame, which keeps the arrow enlarged until the
					// easing above pulls it back after release.
					leftButtonVisualGroup.localScale = new Vector3(2,2,2);
				} else if(hit.transform == rightButtonTransform) {
					rightButtonDown = true;
					rightButtonVisualGroup.localScale = new Vector3(2,2,2);
				} else if(hit.transform == charSwitchButtonTransform) {
					charSwitchButtonDown = true;
				} else if(hit.transform == zoomButtonTransform) {
					zoomButtonDown = true;
				} else if(hit.transform == pauseButtonTransform) {
					// Pause acts on contact, without the release handling used for the other HUD
					// actions.
					ingamescriptHandle.MakeGamePause();
				} else if(hit.transform == refreshButtonTransform) {
					refreshButtonDown = true;
				} else if(hit.transform == hintButtonTransform) {
					hintButtonDown = true;
				}
			}
		}
		
		// Runs after the raycasts, so refresh and hint still pass through, while movement arrows
		// also lose their pressed look at once.
		if(stopInputsExceptHint) {
			jumpButtonDown = false;
			leftButtonDown = false;
			rightButtonDown = false;
			charSwitchButtonDown = false;
			zoomButtonDown = false;		
			
			leftButtonVisualGroup.localScale = new Vector3(1,1,1);
			rightButtonVisualGroup.localScale = new Vector3(1,1,1);
		}
		
		// Gives one true frame per press. Trace: first touching frame, Down true and Released
		// true, so Down stays true and Released becomes false. Next held frame, Released is false,
		// so Down is cleared. Lifting the finger makes Down false, which sets Released back to
		// true.
		if(!jumpButtonDown) jumpButtonReleased  = true;
		if(!jumpButtonReleased) jumpButtonDown = false;
		if(jumpButtonDown) jumpButtonReleased = false;
		
		// Same one-frame-per-press handling as jump, applied to the character switch.
		if(!charSwitchButtonDown) charSwitchButtonReleased = true;
		if(!charSwitchButtonReleased) charSwitchButtonDown = false;
		if(charSwitchButtonDown) charSwitchButtonReleased = false;
		
		
		// Trace for hint: in a frame with a finger on it, raycast sets Down, and the else branch
		// moves it to On and clears Down. In the next frame with zero fingers, Down takes On's
		// true value and On resets, so the action below fires once.
		if(fingerCount == 0) {
			zoomButtonDown = zoomButtonOn;
			zoomButtonOn = false;
			
			refreshButtonDown = refreshButtonOn;		
			refreshButtonOn = false;
		
			hintButtonDown = hintButtonOn;
			hintButtonOn = false;
			
		} else {
			zoomButtonOn = zoomButtonDown;
			zoomButtonDown = false;
			
			refreshButtonOn = refreshButtonDown;
			refreshButtonDown = false;
			
			hintButtonOn = hintButtonDown;
			hintButtonDown = false;
		}
		
		// Zoom and character switch are blocked while someoneIsDead is set, even after their
		// release has been resolved.
		if(someoneIsDead) {
			zoomButtonDown = false;
			charSwitchButtonDown = false;
		}

		// BUTTON SCALES FOR TOUCH
		
		if(jumpButtonDown) 
			jumpButtonVisualGroup.localScale = new Vector3(1.6f,1.6f,1.6f);
			
		// Jump and switch pop only on their single press frame, whereas refresh, hint and zoom
		// grow while held because their On flags stay true throughout the touch.
		if(charSwitchButtonDown)
			charSwitchButtonVisualGroup.localScale = new Vector3(1.7f,1.7f,1.7f);
		
		if(refreshButtonOn) 
			refreshButtonVisualGroup.localScale = new Vector3(1.7f,1.7f,1.7f);
		
		if(hintButtonOn) 
			hintButtonVisualGroup.localScale = new Vector3(1.7f,1.7f,1.7f);
		
		if(zoomButtonOn)
			zoomButtonVisualGroup.localScale = new Vector3(1.7f,1.7f,1.7f);
		
		// Reached on the release frame; the pause screen object is looked up each time and must
		// exist for the retry call to succeed.
		if(refreshButtonDown) {
			refreshButtonDown = false;
			AnalyticsManager.logEvent("Retry in HUD Clicked");
			GameObject.Find("HUD_Main_Group/PauseScreen").GetComponent<PauseMenu_Script>().RetryCurrentLevel();
		}

		// Same release-frame trigger as refresh, and it logs the same analytics event as the H
		// key.
		if(hintButtonDown) {
			hintButtonDown = false;
			AnalyticsManager.logEvent("Hint Button Clicked");
			ingamescriptHandle.HintButton();
		}

	}
	
	/// <summary>
	/// Snaps all seven visual groups to scale 1 instead of waiting for the easing in Update.
	/// </summary>
	public void ResetButtonScales() {
		leftButtonVisualGroup.localScale = new Vector3(1,1,1);
		rightButtonVisualGroup.localScale = new Vector3(1,1,1);
		jumpButtonVisualGroup.localScale = new Vector3(1,1,1);
		charSwitchButtonVisualGroup.localScale = new Vector3(1,1,1);
		zoomButtonVisualGroup.localScale = new Vector3(1,1,1);
		
		refreshButtonVisualGroup.localScale = new Vector3(1,1,1);
		hintButtonVisualGroup.localScale = new Vector3(1,1,1);
	}
	
	/// <summary>
	/// Overwrites the positions and scales of HUD elements for tablets; it runs once from Start.
	/// </summary>
	void SetButtonsForTablet() {
		//// IMPORTANT OBJECTS 
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/LeftRight_BG").transform.localScale = new Vector3(0.7f,1,1);
		// The arrow visuals move 1 unit toward each other, while their colliders narrow to 0.6
		// width and shift 0.3 outward.
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Left_Group/Left_Visual_Group").transform.localPosition = new Vector3(1,0,0);
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Right_Group/Right_Visual_Group").transform.localPosition = new Vector3(-1,0,0);
		
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group").transform.localPosition = new Vector3(-107,-75,50);
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Left_Group/Left_Button").transform.localScale = new Vector3(0.6f,1,1);
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Left_Group/Left_Button").transform.localPosition = new Vector3(-0.3f,-1,0);
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Right_Group/Right_Button").transform.localScale = new Vector3(0.6f,1,1);
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group/Right_Group/Right_Button").transform.localPosition = new Vector3(0.3f,-1,0);
		
		
		// Zoom and character switch are placed symmetrically at x of minus and plus 125, and their
		// colliders are enlarged to 4 by 3.
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition = new Vector3(-125, -45 , 50);
		GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group/Zoom_Button").transform.localScale = new Vector3(4,3,1);
		GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group").transform.localPosition = new Vector3(125, -45 , 50);
		GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Button").transform.localScale = new Vector3(4,3,1);
		
		GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group").transform.localPosition = new Vector3(107 ,-75,50);
		GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group/Jump_Button").transform.localScale = new Vector3(4,3,1);
		GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group/Jump_Visual_Group/Jump_Visual").transform.localScale = new Vector3(3,3,1);
	}
}
