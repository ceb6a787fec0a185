/*
 * Runs a scripted, timed tutorial for one level as a state machine that Update advances, keyed on
 * the integer tutState. Start caches HUD transforms and parks every bubble, arrow and the finger
 * at 10000, 10000. It also records each HUD button group's resting position plus a shifted
 * position. Each state counts waitTime up to a delay, tweens a HUD group, or polls static values
 * on other scripts (stars collected, current character, gate proximity, camera state, puzzle
 * parts). It then shows or clears text through SetText, SetMorganText and SetArrows and moves on,
 * toggling static switches on those scripts to lock or unlock zoom, character switching, image
 * collection, shuffling and input.
 */
using UnityEngine;

public class Tut1_Script : MonoBehaviour {

	/// <summary>
	/// Update moves this group every frame so the character speech bubble follows
	/// currentCharacterTransform; pointing that field at emptyGroupTransform is how SetText
	/// detaches the bubble.
	/// </summary>
	Transform 		textTransformGroup;
	Transform 		currentCharacterTransform;
	UILabel 		tutTextMesh;
	Transform		emptyGroupTransform;

	Transform		mainCameraTransform;

	/// <summary>
	/// Seconds spent in the current state; every transition resets it to 0, so each delay is
	/// measured from entering the state.
	/// </summary>
	float 			waitTime;
	/// <summary>
	/// Lerp_ISin_Val is a per-state counter used as a sine angle or as a finger alpha; Lerp_Val is
	/// its sine, used as the tween factor when sliding HUD groups.
	/// </summary>
	float			Lerp_ISin_Val, Lerp_Val;

	Transform 		morganTextGroup;
	UILabel 		morganTextMesh;

	Transform		arrow1Transform, arrow2Transform;
	/// <summary>
	/// World-space targets the arrows follow; null means the arrow stays at the fixed HUD position
	/// given to SetArrows.
	/// </summary>
	Transform		transformForArrow1, transformForArrow2;

	/// <summary>
	/// Right cap and middle piece of each speech bubble, moved and stretched by SetText and
	/// SetMorganText through their scaleFactor.
	/// </summary>
	Transform		morganRight, morganMid;
	Transform 		normalRight, normalMid;

	/// <summary>
	/// Each pair holds a HUD group's resting local position and a shifted copy that keeps it out of
	/// place until the tutorial reveals it; the tweens run from the shifted copy back to rest.
	/// </summary>
	Vector3			leftRightGroupIntialPosition, leftRightGroupFinalPosition;
	Vector3			jumpGroupIntialPosition, jumpGroupFinalPosition;
	Vector3 		zoomGroupIntialPosition, zoomGroupFinalPosition;
	Vector3 		charswitchGroupIntialPosition, charswitchGroupFinalPosition;

	/// <summary>
	/// Set true in Start and cleared only in state 50.
	/// </summary>
	public static bool waitForEvent = false;

	/// <summary>
	/// Current step: states mostly step by 10, with 171-173 and 321-323 inserted, 220-240 loop, and
	/// 1000 has no branch, so the machine stops there.
	/// </summary>
	int	tutState = 10;

	void Start () {

		waitForEvent = true;

		emptyGroupTransform = GameObject.Find("emptyGroup").transform;
		textTransformGroup = GameObject.Find("Text_Transform_Group").transform;
		tutTextMesh = GameObject.Find("Tut_HUD_Group/Text_Transform_Group/Text_Group/text").GetComponent<UILabel>();

		Camera_Script.cameraInitialZoomFlag = 2;
		mainCameraTransform = GameObject.Find("Level_Stage_Group/Camera").transform;

		// Starts bound to the empty group, so the speech bubble follows nothing until SetText
		// binds a character.
		currentCharacterTransform = GameObject.Find("emptyGroup").transform;

		morganTextGroup = GameObject.Find("Tut_HUD_Group/Morgan_Text_Group").transform;
		morganTextMesh = morganTextGroup.Find("text").GetComponent<UILabel>();

		arrow1Transform = GameObject.Find("Tut_HUD_Group/Arrow_Transform_Group_1/Arrow_Group_1/arrow1").transform;
		arrow2Transform = GameObject.Find("Tut_HUD_Group/Arrow_Transform_Group_2/Arrow_Group_2/arrow2").transform;

		normalRight = GameObject.Find("Tut_HUD_Group/Text_Transform_Group/Text_Group/Bubble_Group/right").transform;
		normalMid = GameObject.Find("Tut_HUD_Group/Text_Transform_Group/Text_Group/Bubble_Group/mid").transform;

		morganRight = GameObject.Find("Tut_HUD_Group/Morgan_Text_Group/Bubble_Group/right").transform;
		morganMid = GameObject.Find("Tut_HUD_Group/Morgan_Text_Group/Bubble_Group/mid").transform;

		// Parks Morgan's bubble and both arrows at 10000, 10000 and unbinds the character bubble
		// before the first Update.
		SetMorganText(10000, 10000, string.Empty, 0);
		SetText(0, string.Empty, 0);
		SetArrows(1, 10000, 10000, 0, emptyGroupTransform);
		SetArrows(2, 10000, 10000, 0, emptyGroupTransform);

		GameObject.Find("Tut_HUD_Group/Finger_Group").transform.localPosition = new Vector3(10000, 10000, 5);

		// The shifted positions are offsets from the resting ones, e.g. the jump group moves 50
		// right and 50 down and the zoom group 55 left.
		leftRightGroupIntialPosition = GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group").transform.localPosition;
		leftRightGroupFinalPosition = leftRightGroupIntialPosition + new Vector3(0, -50, 0);

		jumpGroupIntialPosition = GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group").transform.localPosition;
		jumpGroupFinalPosition = jumpGroupIntialPosition + new Vector3(50, -50, 0);

		zoomGroupIntialPosition = GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition;
		zoomGroupFinalPosition = zoomGroupIntialPosition + new Vector3(-55, 0, 0);

		charswitchGroupIntialPosition = GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group").transform.localPosition;
		charswitchGroupFinalPosition = charswitchGroupIntialPosition + new Vector3(55, 0, 0);
	}

	/// <summary>
	/// Each frame keeps the bubble and arrows on their targets, runs at most one state branch from
	/// the else-if chain, then checks the puzzle while the finger hint loops.
	/// </summary>
	void Update () {

		// Returning here also freezes every waitTime and tween, since they only advance in this
		// method.
		if (InGame_Script.gamePaused) {
			return;
		}

		// Converts the world offset between the bound character and the camera into HUD units with
		// a factor of 8.65; the +3 raises the bubble, e.g. a character 1 unit right of the camera
		// and level with it puts the bubble at (8.65, 25.95).
		float calcX = (currentCharacterTransform.position.x - mainCameraTransform.position.x) * 8.65f;
		float calcY = (currentCharacterTransform.position.y - mainCameraTransform.position.y + 3) * 8.65f;
		textTransformGroup.localPosition = new Vector3(calcX, calcY, 0);

		// Both arrows bob sideways in their own local space with amplitude 10 and a period of
		// about 1.57 seconds (2π / 4); the offset from SetArrows lives on the parent, so the bob
		// and the offset don't overwrite each other.
		arrow1Transform.localPosition = new Vector3(10 * Mathf.Sin(Time.time*4), 0, 0);
		arrow2Transform.localPosition = new Vector3(10 * Mathf.Sin(Time.time * 4), 0, 0);

		// Only with a target set is the arrow's grandparent moved to the target's camera-relative
		// position, using 7.5 instead of 8.65 for an object named Image.
		if (transformForArrow1) {
			if (transformForArrow1.name == "Image") {
				calcX = (transformForArrow1.position.x - mainCameraTransform.position.x) * 7.5f;
				calcY = (transformForArrow1.position.y - mainCameraTransform.position.y) * 7.5f;
			} else {
				calcX = (transformForArrow1.position.x - mainCameraTransform.position.x) * 8.65f;
				calcY = (transformForArrow1.position.y - mainCameraTransform.position.y) * 8.65f;
			}

			arrow1Transform.parent.parent.localPosition = new Vector3(calcX, calcY, 0);
		}
		
		if (transformForArrow2) {
			calcX = (transformForArrow2.position.x - mainCameraTransform.position.x) * 8.65f;
			calcY = (transformForArrow2.position.y - mainCameraTransform.position.y) * 8.65f;

			arrow2Transform.parent.parent.localPosition = new Vector3(calcX, calcY, 0);
		}

		// Runs once: shifts all four HUD button groups out of their resting places and locks zoom,
		// character switching and image collection.
		if (tutState == 10) {

			JigsawImage_Script.collectionDisabled = true;

			// Plays idle2 once, then idle1 queued after it.
			GameObject.Find("Boy/boy_anim").GetComponent<Animation>().Play("idle2");
			GameObject.Find("Boy/boy_anim").GetComponent<Animation>().PlayQueued("idle1");

			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition = zoomGroupFinalPosition;
			GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group").transform.localPosition = charswitchGroupFinalPosition;
			GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group").transform.localPosition = jumpGroupFinalPosition;
			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group").transform.localPosition = leftRightGroupFinalPosition;
			
			Camera_Script.zoomInOutDisabled = true;
			InGame_Script.charSwitchDisabled = true;	

			waitTime = 0;
			tutState = 20;
		}
		else if (tutState == 20) {

			// Typical delay state: accumulate frame time, and past the limit show the next line
			// and reset waitTime so the next state counts from zero.
			waitTime += Time.deltaTime;
			if (waitTime > 2) { 
				SetText(1, Localization_Script.instance.tutStrings[(int)tutKeys.BoyWhatHappened], 0f);
				
				waitTime = 0;
				tutState = 30;
			}
		}
		else if (tutState == 30) {

			waitTime += Time.deltaTime;
			if (waitTime > 3) {
				
				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 40;
			}
		}
		else if (tutState == 40) {

			// Slide-in tween: the angle grows 8 per second and its sine is the lerp factor, so the
			// groups ease from shifted to rest. Past 1.56 (about 0.2 s) the sine is about 0.9999,
			// and the positions are snapped exactly to rest.
			Lerp_ISin_Val += Time.deltaTime * 8;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);

			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group").transform.localPosition = Vector3.Lerp(leftRightGroupFinalPosition, leftRightGroupIntialPosition, Lerp_Val);
			GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group").transform.localPosition = Vector3.Lerp(jumpGroupFinalPosition, jumpGroupIntialPosition, Lerp_Val);

			if (Lerp_ISin_Val > 1.56) {
				GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/LeftRight_Group").transform.localPosition = leftRightGroupIntialPosition;
				GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/Jump_Group").transform.localPosition = jumpGroupIntialPosition;

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 50;
			}
		}
		else if (tutState == 50) {

			waitTime += Time.deltaTime;
			if (waitTime > 1) {

				waitForEvent = false;

				SetText(0, string.Empty, 0f);
				SetMorganText(-30, -79, Localization_Script.instance.tutStrings[(int)tutKeys.MorganUsingControls], 0f);
				// Arrow x adds the button group's local x to its side group's local x to reach the
				// button in HUD space; with a null target SetArrows pins the arrow there, rotated
				// -90 and -125.
				SetArrows(1, GameObject.Find("LeftSide_HUD_Group/LeftRight_Group").transform.localPosition.x + GameObject.Find("LeftSide_HUD_Group").transform.localPosition.x, -40, -90, null);
				SetArrows(2, GameObject.Find("RightSide_HUD_Group/Jump_Group").transform.localPosition.x + GameObject.Find("RightSide_HUD_Group").transform.localPosition.x + 20, -40, -125, null);

				waitTime = 0;
				Lerp_ISin_Val = 0;

				tutState = 60;
			}
		}
		else if (tutState == 60) {
		
			// Moves on only when the star count is exactly one.
			if (InGame_Script.starsCollected == 1) {

				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);
				SetArrows(2, 10000, 10000, 0, emptyGroupTransform);

				SetText(0, string.Empty, 0f);
				SetMorganText(10000, 10000, string.Empty, 0);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 70;
			}
		}
		else if (tutState == 70) {

			waitTime += Time.deltaTime;
			if (waitTime > 1) {
				// A scaleFactor of -2 narrows the bubble: right cap at 5, middle at 2.5 with x
				// scale 0.2.
				SetText(1, Localization_Script.instance.tutStrings[(int)tutKeys.BoyWhereIsAbi], -2.0f);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 80;
			}
		}
		else if (tutState == 80) {

			waitTime += Time.deltaTime;
			if (waitTime > 2.5f) {

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 90;
			}
		}
		else if (tutState == 90) {

			Lerp_ISin_Val += Time.deltaTime * 8;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);

			// Same eased slide as state 40, applied to the character switch group.
			GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group").transform.localPosition = Vector3.Lerp(charswitchGroupFinalPosition, charswitchGroupIntialPosition, Lerp_Val);

			if (Lerp_ISin_Val > 1.56) {
			
				// Switching is unlocked only now, once the switch button is back at rest.
				InGame_Script.charSwitchDisabled = false;
				
				GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group").transform.localPosition = charswitchGroupIntialPosition;

				SetMorganText(-30, -79, Localization_Script.instance.tutStrings[(int)tutKeys.MorganCharSwitchButton], 0f);
				SetArrows(1, 87 + GameObject.Find("RightSide_HUD_Group").transform.localPosition.x, GameObject.Find("CharSwitch_Group").transform.localPosition.y, 0, null);
				
				waitTime = 0;
				Lerp_ISin_Val = 0;

				tutState = 100;
			}
		}
		else if (tutState == 100) {

			// Waits until the active character is the object named Girl, then locks switching
			// again.
			if (InGame_Script.currentCharacter == GameObject.Find("Girl").transform) {

				InGame_Script.charSwitchDisabled = true;

				SetText(0, string.Empty, 0f);
				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);
				SetMorganText(10000, 10000, string.Empty, 0);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 110;
			}
		}
		else if (tutState == 110) {

			waitTime += Time.deltaTime;
			if (waitTime > 0.5f) {

				// Binding 2 makes the bubble follow Girl.
				SetText(2, Localization_Script.instance.tutStrings[(int)tutKeys.GirlOverHere], -3.0f);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 120;
			}
		}
		else if (tutState == 120) {

			waitTime += Time.deltaTime;
			if (waitTime > 0.7f) {

				SetMorganText(-30, -70, Localization_Script.instance.tutStrings[(int)tutKeys.MorganCollectStar], 0f);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 130;
			}
		}
		else if (tutState == 130) {
			
			if (InGame_Script.starsCollected == 2) {
				
				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);
				SetText(0, string.Empty, 0f);

				SetMorganText(10000, 10000, string.Empty, 0);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 140;
			}
		}
		else if (tutState == 140) {

			waitTime += Time.deltaTime;
			if (waitTime > 0.7f) {

				SetText(2, Localization_Script.instance.tutStrings[(int)tutKeys.GirlThatGate], -2.5f);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 150;
			}
		}
		else if (tutState == 150) {

			waitTime += Time.deltaTime;
			if (waitTime > 1) {
				// Arrow 1 tracks the gate object, offset 60 up and rotated -90.
				SetArrows(1, -5, 60, -90, GameObject.Find("Final_Gate_Group").transform);
				SetMorganText(-30, -70, Localization_Script.instance.tutStrings[(int)tutKeys.MorganGotoGate], 0f);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 160;
			}
		}
		else if (tutState == 160) {

			waitTime += Time.deltaTime;
			if (waitTime > 1) {
				// Pushing waitTime to -10000 keeps it from passing 1 again for about 2.8 hours, so
				// the bubble is cleared once while the gate check below keeps running each frame.
				waitTime = -10000;
				SetText(0, string.Empty, 0f);
			}

			// Independently of the timer, Girl reaching the gate pins her at a fixed world
			// position and stops her controls.
			if (Final_Gate_Script.girlNear) {

				GameObject.Find("Girl").transform.position = new Vector3(7.2f, 4.1f, 0.5f);
				GameObject.Find("Girl").GetComponent<CharacterMovement_Script>().stopItsControls = true;

				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);
				SetText(0, string.Empty, 0f);

				SetMorganText(10000, 10000, string.Empty, 0);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 170;
			}
		}
		else if (tutState == 170) {

			waitTime += Time.deltaTime;
			if (waitTime > 0.5f) {

				SetText(2, Localization_Script.instance.tutStrings[(int)tutKeys.GirlBenNeededForGate], -2.0f);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 171;
			}
		}
		else if (tutState == 171) {

			waitTime += Time.deltaTime;
			if (waitTime > 1) {

				InGame_Script.charSwitchDisabled = false;

				SetMorganText(-30, -70, Localization_Script.instance.tutStrings[(int)tutKeys.MorganCharSwitchButtonAgain], 0f);
				SetArrows(1, 87 + GameObject.Find("RightSide_HUD_Group").transform.localPosition.x, GameObject.Find("CharSwitch_Group").transform.localPosition.y, 0, null);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 172;
			}
		}
		else if (tutState == 172) {

			if (InGame_Script.currentCharacter == GameObject.Find("Boy").transform) {

				InGame_Script.charSwitchDisabled = true;

				// Shifts the switch button out of place again after Boy is selected.
				GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group").transform.localPosition = charswitchGroupFinalPosition;

				SetText(0, string.Empty, 0f);
				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);
				SetMorganText(10000, 10000, string.Empty, 0);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 173;
			}
		}
		else if (tutState == 173) {

			waitTime += Time.deltaTime;
			if (waitTime > 1) {

				SetText(1, Localization_Script.instance.tutStrings[(int)tutKeys.BoyCantGotoGate], -3.0f);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 180;
			}
		}
		else if (tutState == 180) {

			waitTime += Time.deltaTime;
			if (waitTime > 1) {
				
				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 190;
			}
		}
		else if (tutState == 190) {

			Lerp_ISin_Val += Time.deltaTime * 8;
			Lerp_Val = Mathf.Sin(Lerp_ISin_Val);

			// Same eased slide, for the zoom group.
			GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition = Vector3.Lerp(zoomGroupFinalPosition, zoomGroupIntialPosition, Lerp_Val);
			
			if (Lerp_ISin_Val > 1.56) {

				GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition = zoomGroupIntialPosition;

				Camera_Script.zoomInOutDisabled = false;

				SetMorganText(-30, -79, Localization_Script.instance.tutStrings[(int)tutKeys.MorganShuffleButton], 0f);
				// The x mirrors the switch-button arrow (negated), and 180 degrees flips the arrow
				// to point the other way.
				SetArrows(1, -87 - GameObject.Find("RightSide_HUD_Group").transform.localPosition.x, GameObject.Find("Zoom_Group").transform.localPosition.y, 180, null);

				waitTime = 0;
				Lerp_ISin_Val = 0;

				tutState = 200;
			}
		}
		else if (tutState == 200) {
		
			// Moves on once the camera leaves levelStartTutScaleWait, then relocks zoom.
			if (Camera_Script.cameraState != cameraStates.levelStartTutScaleWait) {

				Shuffle_Script.allowedMovement = 100;

				Camera_Script.zoomInOutDisabled = true;

				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);

				SetText(0, string.Empty, 0f);
				SetMorganText(10000, 10000, string.Empty, 0);
				
				waitTime = 0;
				Lerp_ISin_Val = 0;

				tutState = 210;
			}
		}
		else if (tutState == 210) {

			waitTime += Time.deltaTime;
			if (waitTime > 1) {
				
				// Limits shuffle movement to 3 during the slide hint; the puzzle check at the end
				// of Update sets it back to 100.
				Shuffle_Script.allowedMovement = 3;
							
				GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition = zoomGroupFinalPosition;

				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);

				SetText(0, string.Empty, 0f);

				SetMorganText(-85, 40, Localization_Script.instance.tutStrings[(int)tutKeys.MorganSlideBox], -2.0f);
				
				waitTime = 0;
				Lerp_ISin_Val = 0;

				// The finger starts at (60, 25) fully transparent, ready for the fade-in of state
				// 220.
				GameObject.Find("Tut_HUD_Group/Finger_Group").transform.localPosition = new Vector3(60, 25, 5);
				GameObject.Find("Tut_HUD_Group/Finger_Group/finger").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0f));

				tutState = 220;
			}
		}
		else if (tutState == 220) {
			
			// Alpha equals the counter, so the fade-in takes about 0.125 s at 8 per second.
			Lerp_ISin_Val += Time.deltaTime * 8;

			GameObject.Find("Tut_HUD_Group/Finger_Group/finger").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, Lerp_ISin_Val));
			
			if (Lerp_ISin_Val > 1) {

				GameObject.Find("Tut_HUD_Group/Finger_Group").transform.localPosition = new Vector3(60, 25, 5);
				GameObject.Find("Tut_HUD_Group/Finger_Group/finger").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1f));

				waitTime = 0;
				Lerp_ISin_Val = 0;
				
				tutState = 230;
			} 
		}
		else if (tutState == 230) {
			
			// Slides the finger from y 25 down to y -50 over one second.
			Lerp_ISin_Val += Time.deltaTime * 1;

			GameObject.Find("Tut_HUD_Group/Finger_Group").transform.localPosition = Vector3.Lerp(new Vector3(60, 25, 5), new Vector3(60, -50, 5), Lerp_ISin_Val);
			
			if (Lerp_ISin_Val > 1) {
				
				GameObject.Find("Tut_HUD_Group/Finger_Group").transform.localPosition = new Vector3(60, -50, 5);
				GameObject.Find("Tut_HUD_Group/Finger_Group/finger").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1f));

				waitTime = 0;
				Lerp_ISin_Val = 0;

				tutState = 240;
			} 
		}
		else if (tutState == 240) {
			
			// Fades out at the same speed, then returns to 220, so the hint repeats until the
			// puzzle check ends it.
			Lerp_ISin_Val += Time.deltaTime * 8;

			GameObject.Find("Tut_HUD_Group/Finger_Group/finger").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1 - Lerp_ISin_Val));
			
			if (Lerp_ISin_Val > 1) {
				
				GameObject.Find("Tut_HUD_Group/Finger_Group").transform.localPosition = new Vector3(60, 25, 5);
				GameObject.Find("Tut_HUD_Group/Finger_Group/finger").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0f));
				
				waitTime = 0;
				Lerp_ISin_Val = 0;
				
				tutState = 220;
			}
		}
		else if (tutState == 300) {

			waitTime += Time.deltaTime;
			if (waitTime > 0.5f) {
				
				// A scaleFactor of 2 widens the bubble: right cap at 9, middle at 4.5 with x scale
				// 0.6.
				SetMorganText(-95, 40, Localization_Script.instance.tutStrings[(int)tutKeys.MorganMatchCompleteSides], 2f);
				
				waitTime = 0;
				Lerp_ISin_Val = 0;
				
				tutState = 305;
			}
		}
		else if (tutState == 305) {
			
			waitTime += Time.deltaTime;
			if (waitTime > 2.5f) {
				
				Camera_Script.zoomInOutDisabled = false;

				GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition = zoomGroupIntialPosition;
				
				SetArrows(1, -87 - GameObject.Find("RightSide_HUD_Group").transform.localPosition.x, GameObject.Find("Zoom_Group").transform.localPosition.y, 180, null);
				
				waitTime = 0;
				Lerp_ISin_Val = 0;

				tutState = 310;
			}
		}
		else if (tutState == 310) {
			
			// Same wait-on-camera step as state 200, after which zoom is locked again.
			if (Camera_Script.cameraState != 30) {
				
				Camera_Script.zoomInOutDisabled = true;
				
				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);
				
				SetText(0, string.Empty, 0f);
				SetMorganText(10000, 10000, string.Empty, 0);
				
				waitTime = 0;
				Lerp_ISin_Val = 0;
				
				tutState = 320;
			}
		}
		else if (tutState == 320) {
			
			waitTime += Time.deltaTime;
			if (waitTime > 1) {

				GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition = zoomGroupFinalPosition;
				GameObject.Find("HUD_Main_Group/HUD_Group/RightSide_HUD_Group/CharSwitch_Group").transform.localPosition = charswitchGroupFinalPosition;

				// Two paths: if the image isn't collected yet the player is sent to tap it (321),
				// otherwise straight to the gate (330).
				if (JigsawImage_Script.imageCollectedInThisLevel == false) {

					SetText(0, string.Empty, 0f);
					SetMorganText(-30, -79, Localization_Script.instance.tutStrings[(int)tutKeys.MorganTapHiddenImage], 0f);
					SetArrows(1, 0, 45, -90, GameObject.Find("Image").transform);
					// Boy's controls stop while the image hint is shown, and collection is enabled
					// only here.
					GameObject.Find("Boy").GetComponent<CharacterMovement_Script>().stopItsControls = true;

					JigsawImage_Script.collectionDisabled = false;
					tutState = 321;
				}
				else {

					SetText(1, Localization_Script.instance.tutStrings[(int)tutKeys.BoyYayBothInGate], -2.5f);
					SetMorganText(-30, -79, Localization_Script.instance.tutStrings[(int)tutKeys.MorganGateLevelComplete], 0f);
					SetArrows(1, -5, 60, -90, GameObject.Find("Final_Gate_Group").transform);

					tutState = 330;
				}
				
				// Reset after either branch so the next state starts its own timing.
				waitTime = 0;
				Lerp_ISin_Val = 0;				
			}
		}
		else if (tutState == 321) {

			if (JigsawImage_Script.imageCollectedInThisLevel) {

				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);
				
				SetText(0, string.Empty, 0f);
				SetMorganText(10000, 10000, string.Empty, 0);
				
				waitTime = 0;
				Lerp_ISin_Val = 0;
				
				tutState = 322;
			}
		}
		else if (tutState == 322) {
			
			waitTime += Time.deltaTime;
			if (waitTime > 4) {
				
				// After a 4 s pause, input is blocked and the help image is moved to the origin.
				Input_Script.stopInputs = true;
				GameObject.Find("HUD_Main_Group/HUD_Group/imageCollectionHelpImage").transform.localPosition = new Vector3(0, 0, 0.5f);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 323;
			}
		}
		else if (tutState == 323) {

			// A mouse release or any of these keys dismisses the help image by moving it to y
			// 1000, restores input and Boy's controls, and points at the gate.
			if (Input.GetMouseButtonUp(0) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
			
				Input_Script.stopInputs = false;
				GameObject.Find("imageCollectionHelpImage").transform.localPosition = new Vector3(0, 1000, 0.5f);

				SetMorganText(-30, -79, Localization_Script.instance.tutStrings[(int)tutKeys.MorganNowGateLevelComplete], 0f);
				SetArrows(1, -5, 60, -90, GameObject.Find("Final_Gate_Group").transform);

				GameObject.Find("Boy").GetComponent<CharacterMovement_Script>().stopItsControls = false;

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 330;
			}
		}
		else if (tutState == 330) {

			// Both characters must be at the gate; state 1000 has no branch, so the tutorial ends
			// here.
			if (Final_Gate_Script.boyNear && Final_Gate_Script.girlNear) {
			
				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);

				SetText(0, string.Empty, 0f);

				SetMorganText(10000, 10000, string.Empty, 0);

				waitTime = 0;
				Lerp_ISin_Val = 0;
				tutState = 1000;
			}
		}

		// Checked after the state branch so a finished arrangement ends the finger loop from
		// whichever of its three states is active.
		if ((tutState == 220) || (tutState == 230) || (tutState == 240)) {

			// The slide step is done when part 2 sits at block (0, 1) and part 1 at (1, 1); the
			// hint is then cleared and the flow jumps to 300.
			if ((Shuffle_Script.instance.allParts[2].blockX == 0)
			     && (Shuffle_Script.instance.allParts[2].blockY == 1)
			     && (Shuffle_Script.instance.allParts[1].blockX == 1)
			     && (Shuffle_Script.instance.allParts[1].blockY == 1)) {
				
				Shuffle_Script.allowedMovement = 100;
				
				GameObject.Find("HUD_Main_Group/HUD_Group/LeftSide_HUD_Group/Zoom_Group").transform.localPosition = zoomGroupFinalPosition;
				
				GameObject.Find("Tut_HUD_Group/Finger_Group").transform.localPosition = new Vector3(10000, 10000, 5);
				
				SetArrows(1, 10000, 10000, 0, emptyGroupTransform);
				
				SetText(0, string.Empty, 0f);
				
				SetMorganText(10000, 10000, string.Empty, 0);
				
				waitTime = 0;
				Lerp_ISin_Val = 0;
				
				tutState = 300;
			}
		}
	}

	/// <summary>
	/// Mode 0 rebinds to the empty group and returns before touching text or size, so the last text
	/// stays on the label but follows the empty group. Mode 1 binds Boy, mode 2 binds Girl, and
	/// other values keep the current binding. With scaleFactor 0 the right cap sits at 7 and the
	/// middle at 3.5 scaled 0.4; each unit adds 1, 0.5 and 0.1.
	/// </summary>
	void SetText (int bindedCharacter, string textToDisplay, float scaleFactor) {

		if (bindedCharacter == 0) {

			currentCharacterTransform = emptyGroupTransform;
			return;
		}
		if (bindedCharacter == 1) {

			currentCharacterTransform = GameObject.Find("Boy").transform;
		} 
		else if (bindedCharacter == 2) {

			currentCharacterTransform = GameObject.Find("Girl").transform;
		}

		normalRight.localPosition = new Vector3(7f + scaleFactor, 0, 0);
		normalMid.localPosition = new Vector3(3.5f + scaleFactor/2, 0, 0);
		normalMid.localScale = new Vector3(0.4f + scaleFactor/10, 1, 1);

		tutTextMesh.text = textToDisplay;
	}

	/// <summary>
	/// Sizes the bubble the same way as SetText but places it at a fixed HUD position with z 10 and
	/// always writes the text.
	/// </summary>
	void SetMorganText (float xValue, float yValue, string textToDisplay, float scaleFactor) {

		morganRight.localPosition = new Vector3(7f + scaleFactor, 0, 0);
		morganMid.localPosition = new Vector3(3.5f + scaleFactor/2, 0, 0);
		morganMid.localScale = new Vector3(0.4f + scaleFactor/10, 1, 1);

		morganTextGroup.localPosition = new Vector3(xValue, yValue, 10);

		morganTextMesh.text = textToDisplay;
	}

	/// <summary>
	/// The arrow's parent carries the offset and rotation, while Update moves its grandparent onto
	/// the target; arrow numbers other than 1 and 2 change nothing.
	/// </summary>
	void SetArrows (int arrowNumber, float xValue, float yValue, float zRotation, Transform transformForArrow) {

		if (arrowNumber == 1) {

			arrow1Transform.parent.localPosition = new Vector3(xValue, yValue, 5);
			arrow1Transform.parent.localEulerAngles = new Vector3(0, 0, zRotation);

			transformForArrow1 = transformForArrow;

			// Update moves the grandparent only while a target is set, so without this reset it
			// would keep the last tracked position instead of the plain HUD origin.
			if (transformForArrow1 == null) {

				arrow1Transform.parent.parent.localPosition = new Vector3(0, 0, 0);
			}

		} else if (arrowNumber == 2) {

			arrow2Transform.parent.localPosition = new Vector3(xValue, yValue, 5);
			arrow2Transform.parent.localEulerAngles = new Vector3(0, 0, zRotation);

			transformForArrow2 = transformForArrow;

			if (transformForArrow2 == null) {
			
				arrow2Transform.parent.parent.localPosition = new Vector3(0, 0, 0);
			}
		}
	}
}
