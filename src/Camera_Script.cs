/*
 * Drives the game camera through a small state machine held in the static cameraState. The states
 * cover an optional intro flight over the boy, the girl and the final gate, a follow view that
 * tracks the current character, and sine-eased zoom-out and zoom-in transitions to and from a
 * fixed overview pose. Start reads cameraInitialZoomFlag to choose how the scene opens: with a
 * zoom-out (0), with the intro (1), or by snapping straight to the follow view (2). Each zoom
 * frame calls DoAllTasksWhenZoomingInAndOut with a progress value from 0 (zoomed in) to 1 (zoomed
 * out), which darkens shared materials, slides HUD groups and thins character outlines, and during
 * zoom-out also moves characters and objects. The tasks at the start of a zoom-out and at the end
 * of a zoom-in hand characters to or from the shuffle and object scripts and toggle the wall
 * renderers of every part.
 */
using UnityEngine;

public class Camera_Script : MonoBehaviour
{
	/// <summary>
	/// Besides the values listed below, the intro uses -110 (pause), -90 and -80 (second and third
	/// pose) and -50 (intro end), and the follow view uses cameraStates.levelStartTutScaleWait.
	/// Update compares against these literals, so a new state needs its own branch there.
	/// </summary>
	public static int cameraState = 20;
	/// <summary>
	/// Squared distance between the camera's local position and its follow target posZI. It is
	/// written by the follow state, by SetCamDistance and by the respawn start, where it becomes 0
	/// because the camera is placed exactly on the target.
	/// </summary>
	public static float actualTransformValue = 1000f;
	//-100 is initial
	//10 idle
	//20 zoom out in progress
	//30 zoomed out
	//40 zoom in in progress



	public float smoothTime = 3;

	/// <summary>
	/// Overview camera position; Start replaces it with a depth chosen from
	/// Shuffle_Script.partsCount.
	/// </summary>
	public Vector3 posZO = new Vector3 (0, 0, -120);
	/// <summary>
	/// Zoomed-in target position. It is recomputed from the current character when a zoom-in starts
	/// and while the follow view runs, and it is taken from the camera pose when the intro ends.
	/// </summary>
	Vector3 posZI;
	public Vector3 rotZO = new Vector3 (0, 0, 0);
	/// <summary>
	/// Tilt for the zoomed-in view. The intro overwrites it with its final angles, and the end of
	/// the next zoom-out restores (5,0,0).
	/// </summary>
	public Vector3 rotZI = new Vector3 (5, 0, 0);
	public float fovZI = 60;
	public float fovZO = 45;
	/// <summary>
	/// Height of the follow camera above the current character, applied before clamping.
	/// </summary>
	public float yOffsetZI = 10;
	public float zValueZI = -30;


	Transform thisTransform;
	float tX;
	float tY;
	float tZ;
	float rotX;
	Camera cameraCam;
	Transform myTransform;
	InGame_Script ingamescriptHandle;
	Shuffle_Script shuffleScriptHandle;
	CharacterMovement_Script[] characterMovementScriptHandles;
	Objects_Script objectsScriptHandle;
	/// <summary>
	/// Angle fed to Mathf.Sin to ease the zooms. It grows by Time.deltaTime * smoothTime, and a
	/// zoom finishes once it passes 1.54, just short of pi/2, where the sine is about 0.9995. With
	/// smoothTime 3 a zoom takes about 0.51 s.
	/// </summary>
	float Lerp_ISin_Val;
	float Lerp_Val;

	//for darken out anims
	public Material lightOffMaterial;
	/// <summary>
	/// Darkening reached at full zoom-out: darkened materials drop to brightness 0.3 and alpha
	/// materials rise to alpha 0.7.
	/// </summary>
	float lightOffFinalAlpha = 0.7f;
	/// <summary>
	/// Character outline width at full zoom-in; it shrinks linearly to 0 at full zoom-out.
	/// </summary>
	float charactersOutlineWidth = 0.0005f;

	/// <summary>
	/// Materials whose RGB is dimmed during zoom-out; AddMaterial can append to this list at
	/// runtime.
	/// </summary>
	public Material[] materialsListToDarken;
	/// <summary>
	/// Materials that fade in through their alpha during zoom-out.
	/// </summary>
	public Material[] materialsListToDarkenWithAlpha;

	/// <summary>
	/// The boy's position when a zoom-out began, and the clamped in-part point (boyX, boyY) he is
	/// moved toward while it runs.
	/// </summary>
	Vector3 boyInitialPos;
	float boyX;
	float boyY;

	/// <summary>
	/// Same as the boy fields, for the girl.
	/// </summary>
	Vector3 girlInitialPos;
	float girlX;
	float girlY;
	//~

	public static int cameraInitialZoomFlag = 0;

	//section for hud positions prior to hud items moving in anim
	Vector3 leftRightGroupIntialPosition;
	/// <summary>
	/// Each HUD group slides linearly from its initial to its final local position as zoom progress
	/// goes from 0 to 1. The zoom group's offset is zero, so it stays put.
	/// </summary>
	Vector3 leftRightGroupFinalPosition;
	Vector3 jumpGroupIntialPosition;
	Vector3 jumpGroupFinalPosition;
	Vector3 zoomGroupIntialPosition;
	Vector3 zoomGroupFinalPosition;
	Vector3 charswitchGroupIntialPosition;
	Vector3 charswitchGroupFinalPosition;
	Vector3 hintGroupIntialPosition;
	Vector3 hintGroupFinalPosition;
	//~

	//section for intial zoom with four targets
	float cameraTime;
	/// <summary>
	/// Prefab instantiated by SortTargetsForCamera. It must contain a child named cameraDummy,
	/// which is placed 15 units behind the pivot and used as the camera pose.
	/// </summary>
	public GameObject CameraTargetsGroup;
	/// <summary>
	/// Particle prefab spawned where a target first enters the view during the intro; each copy is
	/// destroyed 3 s later.
	/// </summary>
	public GameObject respawnParticles;

	Transform finalGateTransform;
	/// <summary>
	/// Allowed camera x and y ranges as (min, max). Start sets them only for 3 or 5 parts; for any
	/// other count both stay at zero.
	/// </summary>
	Vector2 cameraClampX;
	Vector2 cameraClampY;

	/// <summary>
	/// Intro camera poses, one per target group, so their length is the group count of 1 to 3 from
	/// SortTargetsForCamera.
	/// </summary>
	Vector3[] targetPosForCamera;
	Quaternion[] targetRotForCamera;
	Transform[] targetTransformsForCamera;
	/// <summary>
	/// For each of the three sorted transforms, the index of the intro pose that reveals it.
	/// Several transforms share a pose when they were merged as being close together.
	/// </summary>
	int[] targetTransformForCameraIndices;
	/// <summary>
	/// Per-transform flag and the time elapsed since it first became visible; scaling begins 0.5 s
	/// after that moment.
	/// </summary>
	bool[] firstTimeVisible;
	float[] charScaleTime;

	/// <summary>
	/// Material whose gray level goes from 0.18 when zoomed in to 0.02 when zoomed out.
	/// </summary>
	public Material imageMaterial;
	//~

	//section for zooming skip

	bool insideInitialShashka = false;
	Vector3 charSwitchStartPos;
	Vector3 zoomStartPos;
	//~
	public static bool zoomInOutDisabled = false;

	// Use this for initialization
	void Start ()
	{
		// Static, so a value left over from an earlier scene is cleared here.
		zoomInOutDisabled = false;
		ingamescriptHandle = GameObject.Find ("Main_Controller").GetComponent<InGame_Script> ();
		shuffleScriptHandle = GameObject.Find ("Level_Parts_Group").GetComponent<Shuffle_Script> ();

		characterMovementScriptHandles = new CharacterMovement_Script[2];
		// Index 0 is always the boy and index 1 the girl; later code relies on this order.
		characterMovementScriptHandles [0] = ingamescriptHandle.boyTransform.GetComponent<CharacterMovement_Script> ();
		characterMovementScriptHandles [1] = ingamescriptHandle.girlTransform.GetComponent<CharacterMovement_Script> ();

		objectsScriptHandle = GameObject.Find ("Objects_Group").GetComponent<Objects_Script> ();

		finalGateTransform = GameObject.Find ("Final_Gate_Group").transform;


		myTransform = transform;
		cameraCam = GetComponent<Camera> ();

		int i = 0;
		// Reset the shared materials to the zoomed-in look, since color changes made on these
		// material assets persist after the scene.
		for (i = 0; i < materialsListToDarken.Length; i++) {
			materialsListToDarken [i].SetColor ("_Color", new Color (1f, 1f, 1f, 1f));
		}

		for (i = 0; i < materialsListToDarkenWithAlpha.Length; i++) {
			materialsListToDarkenWithAlpha [i].SetColor ("_Color", new Color (1f, 1f, 1f, 0f));
		}

		imageMaterial.SetColor ("_Color", new Color (0.2f, 0.2f, 0.2f, 1f));

		// Start in the zoomed-in pose; posZI stays (0,0,-30) until a character is followed.
		cameraCam.fieldOfView = fovZI;
		myTransform.localPosition = new Vector3 (0, 0, -30);
		posZI = myTransform.localPosition;



		leftRightGroupIntialPosition = GameObject.Find ("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group").transform.localPosition;
		// Each final position offsets its group for the zoomed-out view, e.g. the jump group moves
		// by (50,-50,0) and the hint group by (0,50,0).
		leftRightGroupFinalPosition = leftRightGroupIntialPosition + new Vector3 (0, -50f, 0f);

		jumpGroupIntialPosition = GameObject.Find ("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group").transform.localPosition;
		jumpGroupFinalPosition = jumpGroupIntialPosition + new Vector3 (50f, -50f, 0f);

		zoomGroupIntialPosition = GameObject.Find ("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition;
		zoomGroupFinalPosition = zoomGroupIntialPosition + new Vector3 (0f, 0f, 0f);

		hintGroupIntialPosition = GameObject.Find ("HUD_Main_Group/HUD_Group/Hint_Group").transform.localPosition;
		hintGroupFinalPosition = hintGroupIntialPosition + new Vector3 (0f, 50f, 0f);

		SetCharGroupPositions ();

		// Overview depth is -65 for 3 parts. For 5 parts it is -85 minus 50 per unit of
		// InGame_Script.aspectFactor, so an aspectFactor of 0.2 gives -95.
		float fZO = -85;

		if (Shuffle_Script.partsCount == 3) {
			fZO = -65;
			cameraClampX = new Vector2 (-18f, 20f);
			cameraClampY = new Vector2 (-10.5f, 14f);
		} else if (Shuffle_Script.partsCount == 5) {
			fZO = -85;
			fZO -= InGame_Script.aspectFactor * 50;
			cameraClampX = new Vector2 (-34f, 36f);
			cameraClampY = new Vector2 (-10.5f, 14f);
		}
		posZO = new Vector3 (0, 0, fZO);

		if (cameraInitialZoomFlag == 0) {
			//start game from menu

			cameraState = 20;

			// State 20 together with these calls sets up a zoom-out, so the scene opens by pulling
			// back to the overview; the call with 0 applies the fully zoomed-in look first.
			DoAllTasksWhenZoomingOut ();

			DoAllTasksWhenZoomingInAndOut (0f);

		} else if (cameraInitialZoomFlag == 1) {
			//start new zone initial intro camera anim

			SortTargetsForCamera ();

			// The intro targets are computed first. The HUD is then moved 1000 units up out of
			// view, and the three target transforms are shrunk to zero so they can scale in as the
			// camera reaches them.
			cameraState = -110;

			GameObject.Find ("HUD_Main_Group/HUD_Group").transform.localPosition = new Vector3 (0f, 1000, 0f);

			// Marks the start of the 0.5 s pause in state -110.
			cameraTime = Time.time;

			for (i = 0; i < targetTransformsForCamera.Length; i++) {
				targetTransformsForCamera [i].localScale = new Vector3 (0f, 0f, 0f);
			}

		} else if (cameraInitialZoomFlag == 2) {

			//get respawn level back camera position

			Transform currentCharacter = InGame_Script.currentCharacter;

			// Respawn: place the camera directly on its clamped follow position so no zoom plays;
			// the squared distance computed below is therefore 0.
			float cameraYPos = currentCharacter.position.y + yOffsetZI;
			cameraYPos = Mathf.Clamp (cameraYPos, cameraClampY.x, cameraClampY.y);
			float cameraXPos = currentCharacter.position.x;
			cameraXPos = Mathf.Clamp (cameraXPos, cameraClampX.x, cameraClampX.y);

			posZI = new Vector3 (cameraXPos, cameraYPos, zValueZI);

			myTransform.localPosition = posZI;
			actualTransformValue = (myTransform.localPosition - posZI).sqrMagnitude;

			cameraState = cameraStates.levelStartTutScaleWait;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (InGame_Script.gamePaused)
			return;

		if (InGame_Script.levelSuccess) {
			// After a level is won, ease every frame toward a point offset by (0,2,-10) from the
			// gate's center, bypassing the state machine.
			myTransform.localPosition = Vector3.Lerp (myTransform.localPosition, GameObject.Find ("Final_Gate_Group/centerPosition").transform.position + new Vector3 (0, 2, -10), Time.deltaTime);
			cameraCam.fieldOfView = Mathf.Lerp (cameraCam.fieldOfView, fovZI, Time.deltaTime * 2);
			return;
		}

		Transform currentCharacter = InGame_Script.currentCharacter;

		int i = 0;

		if (insideInitialShashka) {
			// Any of these inputs during the intro snaps all targets to full size and ends the
			// intro.
			if (Input.GetMouseButtonUp (0) || Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetKeyDown (KeyCode.Space)) {
				SkipInitialShashka ();
			}
		}

		// The intro states form one if-else chain and the zoom states a second, separate chain. So
		// when state -50 sets 20, the zoom-out begins in the same frame.
		if (cameraState == -110) {
			//do nothing for 0.5 seconds before initial zoom

			if (Time.time - cameraTime > 0.5f) {
				insideInitialShashka = true;
				// Reset so the next state can count elapsed seconds by adding Time.deltaTime.
				cameraTime = 0;
				cameraState = -100;
			}

		} else if (cameraState == -100) {
			//do the initial zoom

			cameraTime += Time.deltaTime;

			// Each frame covers a fraction Time.deltaTime * smoothTime of the remaining distance,
			// so the approach slows near the pose instead of arriving at a fixed time.
			myTransform.localPosition = Vector3.Lerp (myTransform.localPosition, targetPosForCamera [0], Time.deltaTime * smoothTime);
			myTransform.localRotation = Quaternion.Lerp (myTransform.localRotation, targetRotForCamera [0], Time.deltaTime * smoothTime);

			// Only transforms assigned to pose 0 are revealed here. Each one spawns particles the
			// first time its position enters the viewport and starts scaling 0.5 s later, because
			// Vector3.Lerp clamps the negative progress to 0.
			for (i = 0; i < 3; i++) {
				if (targetTransformForCameraIndices [i] == 0) {
					if (PointInCamera (targetTransformsForCamera [i].position) && !firstTimeVisible [i]) {
						firstTimeVisible [i] = true;
						Destroy (Instantiate (respawnParticles, targetTransformsForCamera [i].position, Quaternion.identity) as GameObject, 3f);	
					}

					if (firstTimeVisible [i]) {
						charScaleTime [i] += Time.deltaTime;
					}
					ScaleTransform (targetTransformsForCamera [i], charScaleTime [i] - 0.5f);
				}
			}
					


			// Each pose is held for 1.75 s; when no further pose exists, the intro ends.
			if (cameraTime > 1.75f) {
				if (targetPosForCamera.Length > 1) {
					cameraState = -90;
					cameraTime = 0f;
				} else {

					//skip to idle
					cameraState = -50;
				}
			}
		} else if (cameraState == -90) {
			//do the initial zoom

			cameraTime += Time.deltaTime;
			myTransform.localPosition = Vector3.Lerp (myTransform.localPosition, targetPosForCamera [1], Time.deltaTime * smoothTime);
			myTransform.localRotation = Quaternion.Lerp (myTransform.localRotation, targetRotForCamera [1], Time.deltaTime * smoothTime);



			// The loop starts at 1 because transform 0 always belongs to pose 0.
			for (i = 1; i < 3; i++) {
				if (targetTransformForCameraIndices [i] == 1) {
					if (PointInCamera (targetTransformsForCamera [i].position) && !firstTimeVisible [i]) {
						firstTimeVisible [i] = true;
						Destroy (Instantiate (respawnParticles, targetTransformsForCamera [i].position, Quaternion.identity) as GameObject, 3f);	
					}

					if (firstTimeVisible [i]) {
						charScaleTime [i] += Time.deltaTime;
					}
					ScaleTransform (targetTransformsForCamera [i], charScaleTime [i] - 0.5f);
				}
			}
				


			if (cameraTime > 1.75f) {
				if (targetPosForCamera.Length > 2) {
					cameraState = -80;
					cameraTime = 0f;
				} else {
					//skip to idle
					cameraState = -50;
				}
			}
		} else if (cameraState == -80) {
			//do the initial zoom

			cameraTime += Time.deltaTime;

			myTransform.localPosition = Vector3.Lerp (myTransform.localPosition, targetPosForCamera [2], Time.deltaTime * smoothTime);
			myTransform.localRotation = Quaternion.Lerp (myTransform.localRotation, targetRotForCamera [2], Time.deltaTime * smoothTime);

			// Only transform 2 can belong to pose 2.
			for (i = 2; i < 3; i++) {
				if (targetTransformForCameraIndices [i] == 2) {
					if (PointInCamera (targetTransformsForCamera [i].position) && !firstTimeVisible [i]) {
						firstTimeVisible [i] = true;
						Destroy (Instantiate (respawnParticles, targetTransformsForCamera [i].position, Quaternion.identity) as GameObject, 3f);	
					}


					if (firstTimeVisible [i]) {
						charScaleTime [i] += Time.deltaTime;
					}
					ScaleTransform (targetTransformsForCamera [i], charScaleTime [i] - 0.5f);
				}
			}
				


			if (cameraTime > 1.75f) {
				cameraState = -50;
			}
		} else if (cameraState == -50) {
			//zoom is done, do initial idle intro state

			insideInitialShashka = false;

			// Cleared so a later Start does not replay the intro.
			cameraInitialZoomFlag = 0;
			GameObject.Find ("HUD_Main_Group/HUD_Group").transform.localPosition = new Vector3 (0f, 0f, 0f);
			cameraState = 20;
			cameraTime = 0;
			Lerp_ISin_Val = 0;
			// The zoom-out starts from wherever the intro left the camera, including its rotation,
			// so it begins without a jump.
			posZI = myTransform.localPosition;
			rotZI = myTransform.localEulerAngles;
			DoAllTasksWhenZoomingOut ();
			DoAllTasksWhenZoomingInAndOut (0f);
		}


		// Follow view: track the current character within the clamp ranges and wait for a zoom-out
		// request. For example, with 3 parts a character at x 30 gives a camera x of 20.
		if (cameraState == cameraStates.levelStartTutScaleWait) {

			//idle state

			float cameraYPos = currentCharacter.position.y + yOffsetZI;
			cameraYPos = Mathf.Clamp (cameraYPos, cameraClampY.x, cameraClampY.y);
			float cameraXPos = currentCharacter.position.x;
			cameraXPos = Mathf.Clamp (cameraXPos, cameraClampX.x, cameraClampX.y);

			posZI = new Vector3 (cameraXPos, cameraYPos, zValueZI);
			myTransform.localPosition = Vector3.Lerp (myTransform.localPosition, posZI, Time.deltaTime * smoothTime);

			actualTransformValue = (myTransform.localPosition - posZI).sqrMagnitude;

			// Scrolling with a negative axis value zooms out. zoomButtonDown is cleared inside
			// DoAllTasksWhenZoomingOut, so a single press is not used twice.
			if (Input_Script.zoomButtonDown || Input.GetKeyDown (KeyCode.Z) || Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetAxis ("Mouse ScrollWheel") < 0f) {
				if (!zoomInOutDisabled) {
					Ach_Script.numZoomOuts += 1;

					cameraState = 20;

					Lerp_ISin_Val = 0;
					// Capture the present camera position as the start of the zoom-out so it
					// begins without a jump.
					posZI = myTransform.localPosition;
					DoAllTasksWhenZoomingOut ();
					DoAllTasksWhenZoomingInAndOut (0f);
				}
			}
			
		} else if (cameraState == 20) {

			//zoom out state

			Lerp_ISin_Val += Time.deltaTime * smoothTime;
			// Sine easing makes progress rise quickly at first and slow near 1; for example,
			// Lerp_ISin_Val 0.5 gives 0.48.
			Lerp_Val = Mathf.Sin (Lerp_ISin_Val);
			myTransform.localPosition = Vector3.Lerp (posZI, posZO, Lerp_Val);
			myTransform.localRotation = Quaternion.Lerp (Quaternion.Euler (rotZI), Quaternion.Euler (rotZO), Lerp_Val);
			cameraCam.fieldOfView = Mathf.Lerp (fovZI, fovZO, Lerp_Val);

			DoAllTasksWhenZoomingInAndOut (Lerp_Val);

			// Past 1.54 the sine is almost 1, so the pose is snapped to the exact overview values
			// and the tasks are applied with exactly 1.
			if (Lerp_ISin_Val > 1.54) {
				rotZI = new Vector3 (5, 0, 0);
				myTransform.localPosition = posZO;
				myTransform.localEulerAngles = rotZO;
				cameraCam.fieldOfView = fovZO;
				shuffleScriptHandle.SetPartsAllowedMovement ();
				DoAllTasksWhenZoomingInAndOut (1);

				// Achievement 16 unlocks when a zoom-out in a scene loaded from the menu finishes
				// with neither character grounded.
				if (InGame_Script.loadedFromMenu && !Ach_Script.achUnlocked [16] && !characterMovementScriptHandles [0].GetGrounded () && !characterMovementScriptHandles [1].GetGrounded ()) {
					Ach_Script.instance.UnlockAchievement (16);
				}
				cameraState = 30;
			}

		} else if (cameraState == 30) {

			//zoomed out state

			myTransform.localPosition = posZO;
			// The overview pose is reasserted every frame while zoomed out.
			myTransform.localEulerAngles = rotZO;
			cameraCam.fieldOfView = fovZO;

			// Scrolling with a positive axis value zooms in.
			if (Input_Script.zoomButtonDown || Input.GetKeyDown (KeyCode.Z) || Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetAxis ("Mouse ScrollWheel") > 0f) {
				if (!zoomInOutDisabled) {
					Lerp_ISin_Val = 0;

					float cameraYPos = currentCharacter.position.y + yOffsetZI;
					cameraYPos = Mathf.Clamp (cameraYPos, cameraClampY.x, cameraClampY.y);
					float cameraXPos = currentCharacter.position.x;
					cameraXPos = Mathf.Clamp (cameraXPos, cameraClampX.x, cameraClampX.y);

					posZI = new Vector3 (cameraXPos, cameraYPos, zValueZI);

					shuffleScriptHandle.GoingZoomedIn ();


					// Cleared here so the same press is not read again by the follow view.
					Input_Script.zoomButtonDown = false;
					DoAllTasksWhenZoomingInAndOut (1);

					cameraState = 40;
				}
			}
			
		} else if (cameraState == 40) {

			//zoom in state

			Lerp_ISin_Val += Time.deltaTime * smoothTime;
			Lerp_Val = Mathf.Sin (Lerp_ISin_Val);
			myTransform.localPosition = Vector3.Lerp (posZO, posZI, Lerp_Val);
			myTransform.localRotation = Quaternion.Lerp (Quaternion.Euler (rotZO), Quaternion.Euler (rotZI), Lerp_Val);
			cameraCam.fieldOfView = Mathf.Lerp (fovZO, fovZI, Lerp_Val);

			// Zoom-in passes 1 - progress, so the darkening and HUD offsets run backward. The
			// character and object moves in DoAllTasksWhenZoomingInAndOut only run in state 20, so
			// they are not reversed.
			DoAllTasksWhenZoomingInAndOut (1 - Lerp_Val);

			if (Lerp_ISin_Val > 1.54) {
				// The completion tasks run before the final call with 0, and then the pose is
				// snapped to its exact values.
				DoAllTasksWhenZoomingInComplete ();
				DoAllTasksWhenZoomingInAndOut (0);
				myTransform.localPosition = posZI;
				myTransform.localEulerAngles = rotZI;
				cameraCam.fieldOfView = fovZI;
				cameraState = cameraStates.levelStartTutScaleWait;

			}
		}
	}

	/// <summary>
	/// Recomputes the follow target from the current character and updates actualTransformValue
	/// without moving the camera.
	/// </summary>
	public void SetCamDistance ()
	{
		Transform currentCharacter = InGame_Script.currentCharacter;

		float cameraYPos = currentCharacter.position.y + yOffsetZI;
		cameraYPos = Mathf.Clamp (cameraYPos, cameraClampY.x, cameraClampY.y);
		float cameraXPos = currentCharacter.position.x;
		cameraXPos = Mathf.Clamp (cameraXPos, cameraClampX.x, cameraClampX.y);
		
		posZI = new Vector3 (cameraXPos, cameraYPos, zValueZI);

		actualTransformValue = (myTransform.localPosition - posZI).sqrMagnitude;
	}

	/// <summary>
	/// Start-of-zoom-out tasks. It hands characters to the part and object scripts and shows the
	/// four LightsOff wall renderers of every part. It also records each character's start position
	/// and the point inside its part that it is moved to during the zoom.
	/// </summary>
	void DoAllTasksWhenZoomingOut ()
	{
		characterMovementScriptHandles [0].ResetAnimationSpeeds (false);
		characterMovementScriptHandles [1].ResetAnimationSpeeds (false);
		objectsScriptHandle.ZoomingOut ();
		shuffleScriptHandle.AddCharactersToCurrentPart ();
		Input_Script.zoomButtonDown = false;

		int i = 0;
		for (i = 0; i < shuffleScriptHandle.allParts.Length; i++) {
			shuffleScriptHandle.allParts [i].myTransform.Find ("common/walls/bottomWall/bottom_LightsOff").GetComponent<Renderer> ().enabled = true;
			shuffleScriptHandle.allParts [i].myTransform.Find ("common/walls/leftWall/left_LightsOff").GetComponent<Renderer> ().enabled = true;
			shuffleScriptHandle.allParts [i].myTransform.Find ("common/walls/rightWall/right_LightsOff").GetComponent<Renderer> ().enabled = true;
			shuffleScriptHandle.allParts [i].myTransform.Find ("common/walls/topWall/top_LightsOff").GetComponent<Renderer> ().enabled = true;
		}
			
		boyInitialPos = ingamescriptHandle.boyTransform.position;
		boyX = ingamescriptHandle.boyTransform.position.x;
		// Keeps x 1 unit inside the part's side edges, and y 1 above its bottom and 3 below its
		// top. For example, a part centered at x 0 with partWidth 20 allows x from -9 to 9.
		boyX = Mathf.Clamp (boyX, ingamescriptHandle.boyCurrentPart.myTransform.position.x - Shuffle_Script.partWidth / 2f + 1, ingamescriptHandle.boyCurrentPart.myTransform.position.x + Shuffle_Script.partWidth / 2f - 1);
		boyY = ingamescriptHandle.boyTransform.position.y;
		boyY = Mathf.Clamp (boyY, ingamescriptHandle.boyCurrentPart.myTransform.position.y - Shuffle_Script.partHeight / 2f + 1, ingamescriptHandle.boyCurrentPart.myTransform.position.y + Shuffle_Script.partHeight / 2f - 3);

		girlInitialPos = ingamescriptHandle.girlTransform.position;
		girlX = ingamescriptHandle.girlTransform.position.x;
		girlX = Mathf.Clamp (girlX, ingamescriptHandle.girlCurrentPart.myTransform.position.x - Shuffle_Script.partWidth / 2f + 1, ingamescriptHandle.girlCurrentPart.myTransform.position.x + Shuffle_Script.partWidth / 2f - 1);
		girlY = ingamescriptHandle.girlTransform.position.y;
		girlY = Mathf.Clamp (girlY, ingamescriptHandle.girlCurrentPart.myTransform.position.y - Shuffle_Script.partHeight / 2f + 1, ingamescriptHandle.girlCurrentPart.myTransform.position.y + Shuffle_Script.partHeight / 2f - 3);
	}

	/// <summary>
	/// End-of-zoom-in tasks, mirroring DoAllTasksWhenZoomingOut. Characters are removed from the
	/// part, only the current character's animation speeds are reset with true, and the wall
	/// renderers are hidden again.
	/// </summary>
	void DoAllTasksWhenZoomingInComplete ()
	{
		shuffleScriptHandle.RemoveCharactersFromCurrentPart ();
		if (InGame_Script.currentCharacter == ingamescriptHandle.boyTransform) {
			characterMovementScriptHandles [0].ResetAnimationSpeeds (true);
		} else {
			characterMovementScriptHandles [1].ResetAnimationSpeeds (true);
		}
		objectsScriptHandle.ZoomingIn ();

		int i = 0;
		for (i = 0; i < shuffleScriptHandle.allParts.Length; i++) {
			shuffleScriptHandle.allParts [i].myTransform.Find ("common/walls/bottomWall/bottom_LightsOff").GetComponent<Renderer> ().enabled = false;
			shuffleScriptHandle.allParts [i].myTransform.Find ("common/walls/leftWall/left_LightsOff").GetComponent<Renderer> ().enabled = false;
			shuffleScriptHandle.allParts [i].myTransform.Find ("common/walls/rightWall/right_LightsOff").GetComponent<Renderer> ().enabled = false;
			shuffleScriptHandle.allParts [i].myTransform.Find ("common/walls/topWall/top_LightsOff").GetComponent<Renderer> ().enabled = false;
		}
	}

	/// <summary>
	/// Applies zoom progress, 0 fully zoomed in and 1 fully zoomed out, to materials, HUD positions
	/// and character outlines, and during zoom-out also to character and object positions. It is
	/// also called with exactly 0 or 1 to set an end state.
	/// </summary>
	void DoAllTasksWhenZoomingInAndOut (float lerpValue)
	{
		// Global level index counting 11 levels per zone, so zone 2 level 3 gives 14. The hint
		// group only moves from index 5 on.
		int levelNum = InGame_Script.currentLevelNumber + (InGame_Script.currentZoneNumber - 1) * 11;

		int i = 0;

		//change material colors
		float c = 1f - lightOffFinalAlpha * lerpValue;
		// Brightness falls from 1 to 0.3 as progress goes to 1.
		for (i = 0; i < materialsListToDarken.Length; i++) {
			materialsListToDarken [i].SetColor ("_Color", new Color (c, c, c, 1f));
		}

		c = lightOffFinalAlpha * (lerpValue);
		for (i = 0; i < materialsListToDarkenWithAlpha.Length; i++) {
			materialsListToDarkenWithAlpha [i].SetColor ("_Color", new Color (1f, 1f, 1f, c));
		}
			



		// Gray level is 0.18 at progress 0 and 0.02 at progress 1.
		c = -0.16f * (lerpValue) + 0.18f;
		imageMaterial.SetColor ("_Color", new Color (c, c, c, 1f));

		//move hud items
		GameObject.Find ("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group").transform.localPosition = Vector3.Lerp (charswitchGroupIntialPosition, charswitchGroupFinalPosition, lerpValue);
		GameObject.Find ("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition = Vector3.Lerp (zoomGroupIntialPosition, zoomGroupFinalPosition, lerpValue);
		if (levelNum >= 5) {
			GameObject.Find ("HUD_Main_Group/HUD_Group/Hint_Group").transform.localPosition = Vector3.Lerp (hintGroupIntialPosition, hintGroupFinalPosition, lerpValue);
		} else {
			GameObject.Find ("HUD_Main_Group/HUD_Group/Hint_Group").transform.localPosition = hintGroupIntialPosition;
		}


		GameObject.Find ("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group").transform.localPosition = Vector3.Lerp (leftRightGroupIntialPosition, leftRightGroupFinalPosition, lerpValue);
		GameObject.Find ("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group").transform.localPosition = Vector3.Lerp (jumpGroupIntialPosition, jumpGroupFinalPosition, lerpValue);

		//character move and outline settings
		ingamescriptHandle.boyTransform.Find ("boy_anim/Box03").GetComponent<Renderer> ().material.SetFloat ("_Outline", (1 - lerpValue) * charactersOutlineWidth);
		// Both outlines go through Renderer.material, which gives the renderer its own material
		// instance.
		ingamescriptHandle.girlTransform.Find ("girl_anim/girl").GetComponent<Renderer> ().material.SetFloat ("_Outline", (1 - lerpValue) * charactersOutlineWidth);
		// Characters move only during zoom-out, and a character riding a balloon is left where it
		// is. Lerping from the recorded start point makes position follow progress directly.
		if (cameraState == 20) {
			if (!characterMovementScriptHandles [0].balloonRiding) {
				ingamescriptHandle.boyTransform.position = Vector3.Lerp (boyInitialPos, new Vector3 (boyX, boyY, ingamescriptHandle.boyTransform.position.z), lerpValue);
			}
			if (!characterMovementScriptHandles [1].balloonRiding) {
				ingamescriptHandle.girlTransform.position = Vector3.Lerp (girlInitialPos, new Vector3 (girlX, girlY, ingamescriptHandle.girlTransform.position.z), lerpValue);				
			}


			objectsScriptHandle.MoveCrates (lerpValue);
			objectsScriptHandle.MoveBalloons (lerpValue);
			objectsScriptHandle.MoveFans (lerpValue);
		}
	}

	/// <summary>
	/// Appends one material by copying into an array one element longer. A material added twice is
	/// listed twice, and the new entry is only darkened from the next DoAllTasksWhenZoomingInAndOut
	/// call.
	/// </summary>
	public void AddMaterial (Material materialToAdd)
	{
		Material[] tempMatArr = materialsListToDarken;
		materialsListToDarken = new Material[tempMatArr.Length + 1];
		for (int i = 0; i < tempMatArr.Length; i++) {
			materialsListToDarken [i] = tempMatArr [i];
		}
		materialsListToDarken [materialsListToDarken.Length - 1] = materialToAdd;
	}

	/// <summary>
	/// Builds the intro flight. It orders the boy, girl and final gate along x in a random
	/// direction, merges those within 10 units into shared poses, and computes a camera pose for
	/// each group from a pivot and its child dummy.
	/// </summary>
	void SortTargetsForCamera ()
	{
		int i = 0;

		// Random.Range with ints excludes the upper bound, so this gives 1*2-3 = -1 or 2*2-3 = 1.
		// A value of 1 sorts by ascending x and -1 by descending x.
		int sweepDirection = Random.Range (1, 3) * 2 - 3;



		Transform tempTransforms = null;

		Transform[] transformsArr = new Transform[3];
		transformsArr [0] = InGame_Script.instance.boyTransform;
		transformsArr [1] = InGame_Script.instance.girlTransform;
		transformsArr [2] = finalGateTransform;

		// Bubble sort of the three transforms by x.
		for (i = 0; i < transformsArr.Length - 1; i++) {
			for (int j = 0; j < transformsArr.Length - i - 1; j++) {
				if (sweepDirection == 1) {
					if (transformsArr [j].position.x > transformsArr [j + 1].position.x) {
						tempTransforms = transformsArr [j];
						transformsArr [j] = transformsArr [j + 1];
						transformsArr [j + 1] = tempTransforms;
					}
				} else {
					if (transformsArr [j].position.x < transformsArr [j + 1].position.x) {
						tempTransforms = transformsArr [j];
						transformsArr [j] = transformsArr [j + 1];
						transformsArr [j + 1] = tempTransforms;
					}
				}
			}
		}


		targetTransformsForCamera = new Transform[3];
		targetTransformForCameraIndices = new int[3];

		for (i = 0; i < 3; i++) {
			targetTransformsForCamera [i] = transformsArr [i];
			targetTransformForCameraIndices [i] = i;
		}

		Vector3[] posArr = new Vector3[3];
		int targetCount = 3;

		for (i = 0; i < 3; i++) {
			posArr [i] = transformsArr [i].position;
		}

		// If slots 0 and 1 are within 10 units, pose 0 becomes their midpoint and slot 2 moves to
		// pose 1 (indices 0,0,1). If that midpoint is also within 10 of slot 2, it is averaged in
		// and all three share pose 0.
		if ((posArr [0] - transformsArr [1].position).magnitude < 10f) {
			posArr [0] = (posArr [0] + transformsArr [1].position) / 2;
			posArr [1] = posArr [2];
			targetTransformForCameraIndices [1] = 0;
			targetTransformForCameraIndices [2] = 1;
			targetCount -= 1;
			if ((posArr [0] - transformsArr [2].position).magnitude < 10f) {
				posArr [0] = (posArr [0] + transformsArr [2].position) / 2;
				targetTransformForCameraIndices [2] = 0;
				targetCount -= 1;
			}
		}
		// targetCount == 3 stops the remaining checks once a merge has happened. Otherwise slot 0
		// may merge with slot 2 (indices 0,1,0) or, failing that, slot 1 with slot 2 (indices
		// 0,1,1).
		if ((posArr [0] - transformsArr [2].position).magnitude < 10f && targetCount == 3) {
			posArr [0] = (posArr [0] + transformsArr [2].position) / 2;
			targetTransformForCameraIndices [2] = 0;
			targetTransformForCameraIndices [1] = 1;

			targetCount -= 1;
		}

		if ((posArr [1] - transformsArr [2].position).magnitude < 10f && targetCount == 3) {
			posArr [1] = (posArr [1] + transformsArr [2].position) / 2;
			targetTransformForCameraIndices [2] = 1;
			targetCount -= 1;
		}



		// A pivot is placed at each group position and rotated, and the dummy 15 units behind it
		// gives the camera pose.
		Transform sideTransform = (Instantiate (CameraTargetsGroup) as GameObject).transform;
		Transform cameraDummyTransform = sideTransform.Find ("cameraDummy");

		cameraDummyTransform.localPosition = new Vector3 (0, 0, -15);

		// xMax is larger for 5 parts, which keeps the yaw below 30 degrees across the wider clamp
		// range.
		float xMax = 32;
		float yMax = 20;
		if (Shuffle_Script.partsCount == 5) {
			xMax = 48;
		}

		float posX = 0;
		float posY = 0;
		float rotY = 0;
		float rotX = 0;
		targetPosForCamera = new Vector3[targetCount];
		targetRotForCamera = new Quaternion[targetCount];
		for (i = 0; i < targetCount; i++) {
			sideTransform.position = posArr [i];

			posX = Mathf.Clamp (sideTransform.position.x, cameraClampX.x - 7f, cameraClampX.y + 7f);
			posY = Mathf.Clamp (sideTransform.position.y, cameraClampY.x - 3f, cameraClampY.y + 3f);
			sideTransform.position = new Vector3 (posX, posY, sideTransform.position.z);

			// Yaw is x/xMax*-30, so x 16 with xMax 32 gives -15 degrees. Pitch is (y+5)/20*30
			// clamped to -2..20, so y 5 gives 15 degrees.
			rotY = sideTransform.position.x / xMax * -30f;
			rotX = (sideTransform.position.y + 5) / yMax * 30f;
			rotX = Mathf.Clamp (rotX, -2, 20);


			sideTransform.localEulerAngles = new Vector3 (rotX, rotY, 0);
				
			// The dummy's world position and rotation are read as this group's camera pose.
			cameraDummyTransform.parent = null;
			targetPosForCamera [i] = cameraDummyTransform.position;
			targetRotForCamera [i] = cameraDummyTransform.rotation;
			cameraDummyTransform.parent = sideTransform;
		}


		// The camera starts at half the first group's x and y, at depth -20.
		myTransform.localPosition = new Vector3 (posArr [0].x / 2, posArr [0].y / 2, -20);

		firstTimeVisible = new bool[3];
		charScaleTime = new float[3];
		for (i = 0; i < 3; i++) {
			firstTimeVisible [i] = false;
			charScaleTime [0] = 0f;
		}
	}



	/// <summary>
	/// Moves the scale a fraction lerpValue toward 1.2, or toward 0.5 for objects whose name
	/// contains Gate. Vector3.Lerp clamps lerpValue to 0..1, so values at or below 0 change nothing
	/// and 1 snaps to the final size.
	/// </summary>
	void ScaleTransform (Transform spawningTransform, float lerpValue)
	{
		float finalScale = 1.2f;
		if (spawningTransform.name.Contains ("Gate")) {
			finalScale = 0.5f;
		}
		spawningTransform.localScale = Vector3.Lerp (spawningTransform.localScale, new Vector3 (finalScale, finalScale, finalScale), lerpValue);
	}

	/// <summary>
	/// True when the point is in front of the camera (viewport z above 0) and its viewport x and y
	/// both lie within 0..1.
	/// </summary>
	private bool PointInCamera (Vector3 point)
	{
		Vector3 screenPoint = cameraCam.WorldToViewportPoint (point);
		bool onScreen = screenPoint.z > 0 && new Rect (0, 0, 1, 1).Contains (screenPoint);

		return onScreen;
	}

	/// <summary>
	/// Ends the intro at once by snapping all three targets to full size. It is called before the
	/// state chain in Update, so state -50 is handled in the same frame.
	/// </summary>
	void SkipInitialShashka ()
	{
		ScaleTransform (targetTransformsForCamera [0], 1f);
		ScaleTransform (targetTransformsForCamera [1], 1f);
		ScaleTransform (targetTransformsForCamera [2], 1f);
		cameraState = -50;
	}

	/// <summary>
	/// Public so the char switch group's resting position can be captured again; its zoomed-out
	/// position is 55 units further along x.
	/// </summary>
	public void SetCharGroupPositions ()
	{
		charswitchGroupIntialPosition = GameObject.Find ("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group").transform.localPosition;
		charswitchGroupFinalPosition = charswitchGroupIntialPosition + new Vector3 (55f, 0f, 0f);
	}
}
