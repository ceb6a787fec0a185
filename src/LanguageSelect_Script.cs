/*
 * Runs a language picker popup. Each frame Update polls the pointer through getButtonClicks. That
 * method raycasts from cam to find which entry in buttonTlist was pressed, enlarges it while the
 * pointer stays over it, and on release over the same button plays a tap sound and applies the
 * language at that button's index. ButtonDance wobbles each button's "Visual_Group" child with
 * Perlin noise. Escape, or choosing a language, closes the popup through DestroyPopup. That method
 * re-enables clicks on whichever screen opened it. Start must run before Update because it sets
 * cam and allButtonVTlist.
 */
using System.Collections;
using UnityEngine;

public class LanguageSelect_Script : MonoBehaviour {
	public static float fontScaling = 1;
	public Transform[] buttonTlist;
	public Camera cam;
	/// <summary>
	/// Button under the current press; null when no press started on a button.
	/// </summary>
	ActiveButton activeButton;
	Transform[] allButtonVTlist;
	/// <summary>
	/// Keyboard highlight state, starting on the first button.
	/// </summary>
	ActiveButton highlightedButton;
	#region Unity Living Cycle Function
	private void Start() {
		int i = 0;
		// The camera is chosen by which scene root exists; if neither exists, the value set on the
		// component is kept.
		if (GameObject.Find("MenuGroup"))
			cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		else if (GameObject.Find("Level_Stage_Group"))
			cam = GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();

		///---------------- THE BUTTON CODE
		activeButton = null;
		///---------------

		SetButtonsAccordingToAspectRatio();

		// setting up the Buttons Visual Group child's transfors
		allButtonVTlist = new Transform[buttonTlist.Length];
		for (i = 0;i < buttonTlist.Length;i++) {
			// The wobble moves these sibling "Visual_Group" children, so the transforms in
			// buttonTlist that the raycast tests stay where they are.
			allButtonVTlist[i] = buttonTlist[i].parent.Find("Visual_Group");
		}
		// Needs at least one entry in buttonTlist.
		highlightedButton = new ActiveButton(buttonTlist[0],buttonTlist[0].parent.localScale,1,0);
	}

	void Update() {

		getButtonClicks();

		// Button Shake Animation
		ButtonDance();

		if (GameObject.Find("SettingsScreen(Clone)") && Input.GetKeyDown(KeyCode.Escape)) {
			print("Cancel in Language Select Menu");
			AnalyticsManager.logEvent("Cancel in Language Select Menu");

			DestroyPopup(true);
		}
	}
	#endregion

	///---------------------- THE BUTTON PRESS DETECTION METHODS START -------------
	void getButtonClicks() {
		int i = 0;
		if (Input.GetMouseButtonDown(0)) {
			// Cleared on every new press, so a press that misses all buttons leaves nothing
			// active.
			activeButton = null;

			// look for active button
			for (i = 0;i < buttonTlist.Length;i++) {
				if (buttonClicked(buttonTlist[i])) {
					activeButton = new ActiveButton(buttonTlist[i],buttonTlist[i].parent.localScale,1,i);
				}
			}
		}

		// If a button is highlighted, Scale it 
		if (activeButton != null) {
			// While held, the button stays enlarged only while the pointer remains over it;
			// dragging off restores its scale.
			if (buttonClicked(activeButton.buttonT)) {
				activeButton.growScale(0);
			} else {
				activeButton.resetScale();
			}
		}

		// on pointer release, do the actions for the button
		if (Input.GetMouseButtonUp(0)&&activeButton!=null) {

			if (buttonClicked(activeButton.buttonT)) {
				if (GameControler_Script.instance)
					GameControler_Script.instance.PlayTapSound();

				// Every ActiveButton built in this class gets type 1, so this check passes for
				// them.
				if (activeButton.buttonType == 1) {
					doButtonAction(activeButton.buttonIndex);
				}
			}
			// Runs whether or not the release landed on the button, so the scale is always
			// restored and the press ends.
			activeButton.resetScale();
			activeButton = null;
		}
	}

	bool buttonClicked(Transform b) {
		RaycastHit hit;
		if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out hit)) {

			// Matches by name, not by reference, so any hit object with the same name as the
			// button counts as a click.
			if (hit.transform.name==b.name) {
				return true;

			} else
				return false;
		} else
			return false;
	}
	///------------------ THE BUTTON PRESS DETECTION METHODS FINE ------------------------
	// This is the method that takes Care of carrying out the 
	void doButtonAction(int index) {
		string[] languageNames = {"English","French","German","Spanish","Chinese","Japanese","Korean","Arabic"};
		print("Language Selected - "+languageNames[index]);
		AnalyticsManager.logEvent("Language Selected - "+languageNames[index]);
		// The button index is cast straight to the language enum, so button order must follow the
		// enum order and the languageNames order.
		GameControler_Script.currentLanugage = (language)index;
		Localization_Script.instance.RechangeLanguage();
		DestroyPopup(true);

	}

	void SetButtonsAccordingToAspectRatio() {
	}

	// This method makes all ther Buttons dance according to perlin noise
	void ButtonDance() {
		float noise,noise2;
		// Spreads the buttons along the noise curve; for 7 buttons the offset is 1/8 = 0.125, so
		// each one moves out of step with the others.
		float offset = 1f/(allButtonVTlist.Length+1);
		for (int i = 0;i<allButtonVTlist.Length;i++) {
			// The noise is centred on zero and scaled to roughly ±0.2. That gives position offsets
			// of about ±0.06, tilts of about ±1 degree and scales of about 0.95 to 1.05.
			noise = (Mathf.PerlinNoise(Time.time*0.7f+offset*(i),0)-0.5f)*0.4f;
			noise2 = (Mathf.PerlinNoise(0,Time.time*0.7f+offset*(i))-0.5f)*0.4f;
			allButtonVTlist[i].localPosition = new Vector3(noise*0.3f,noise2*0.3f,0);
			allButtonVTlist[i].localEulerAngles = new Vector3(0,0,noise*5f);
			allButtonVTlist[i].localScale = new Vector3(noise/4+1,noise2/4+1,1);
		}
	}

	void DestroyPopup(bool shouldDestroy) {
		if (shouldDestroy) {
			this.enabled = false;
			Destroy(gameObject);
		} else
			transform.localPosition = new Vector3(1000f,1000f,1000f);
		if (GameObject.Find("SettingsScreen(Clone)")) {
			// The settings screen is also told to refresh its language so its own texts update.
			SettingsScreen_Script.disableAllClicks = false;
			GameObject.Find("SettingsScreen(Clone)").GetComponent<SettingsScreen_Script>().ChangeLanguage();
		} else
			MenuSelect_Script.disableAllClicks = false;
	}

	IEnumerator GetKeyInputs() {
		// Enter activates the highlighted button. The scale is reset first, and the action waits
		// until the end of the frame.
		if (Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown(KeyCode.KeypadEnter)) {
			int index = highlightedButton.buttonIndex;
			highlightedButton.resetScale();
			yield return new WaitForEndOfFrame();
			GameControler_Script.instance.PlayTapSound();
			doButtonAction(index);
			yield break;
		}
		int newIndex = highlightedButton.buttonIndex;
		// The buttons form a grid with indices 0 to 3 in the top row and 4 to 6 below. Down from 2
		// leads to 5, and down from 3 leads to 6.
		if (highlightedButton.buttonIndex==0) {
			if (Input.GetKeyDown(KeyCode.RightArrow)||Input.GetKeyDown(KeyCode.D)) {
				newIndex = 1;
			} else if (Input.GetKeyDown(KeyCode.DownArrow)||Input.GetKeyDown(KeyCode.S)) {
				newIndex = 4;
			}
		} else if (highlightedButton.buttonIndex==1) {
			if (Input.GetKeyDown(KeyCode.RightArrow)||Input.GetKeyDown(KeyCode.D)) {
				newIndex = 2;
			} else if (Input.GetKeyDown(KeyCode.DownArrow)||Input.GetKeyDown(KeyCode.S)) {
				newIndex = 5;
			} else if (Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.A)) {
				newIndex = 0;
			}
		} else if (highlightedButton.buttonIndex==2) {
			if (Input.GetKeyDown(KeyCode.RightArrow)||Input.GetKeyDown(KeyCode.D)) {
				newIndex = 3;
			} else if (Input.GetKeyDown(KeyCode.DownArrow)||Input.GetKeyDown(KeyCode.S)) {
				newIndex = 5;
			} else if (Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.A)) {
				newIndex = 1;
			}
		} else if (highlightedButton.buttonIndex==3) {
			if (Input.GetKeyDown(KeyCode.DownArrow)||Input.GetKeyDown(KeyCode.S)) {
				newIndex = 6;
			} else if (Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.A)) {
				newIndex = 2;
			}
		} else if (highlightedButton.buttonIndex==4) {
			if (Input.GetKeyDown(KeyCode.UpArrow)||Input.GetKeyDown(KeyCode.W)) {
				newIndex = 0;
			} else if (Input.GetKeyDown(KeyCode.RightArrow)||Input.GetKeyDown(KeyCode.D)) {
				newIndex = 5;
			}
		} else if (highlightedButton.buttonIndex==5) {
			if (Input.GetKeyDown(KeyCode.UpArrow)||Input.GetKeyDown(KeyCode.W)) {
				newIndex = 1;
			} else if (Input.GetKeyDown(KeyCode.RightArrow)||Input.GetKeyDown(KeyCode.D)) {
				newIndex = 6;
			} else if (Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.A)) {
				newIndex = 4;
			}
		} else if (highlightedButton.buttonIndex==6) {
			if (Input.GetKeyDown(KeyCode.UpArrow)||Input.GetKeyDown(KeyCode.W)) {
				newIndex = 3;
			} else if (Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.A)) {
				newIndex = 5;
			}
		}
		// Runs even when no arrow was pressed; the same button is then re-wrapped and
		// re-highlighted.
		highlightedButton.resetScale();
		highlightedButton = new ActiveButton(buttonTlist[newIndex],buttonTlist[newIndex].parent.localScale,1,newIndex);
		highlightedButton.growScaleHighlight(0);
	}


	void ScaleDownButtons() {
		transform.localScale = new Vector3(8,8,1);
		transform.Find("BG").localScale = new Vector3(8f,6f,1f);
	}
}
