/*
 * Runs the credits screen: each frame it handles touch presses on its buttons, wobbles their
 * visuals with Perlin noise, and scrolls the credit text. The text scroll follows a drag while the
 * mouse is held, then keeps drifting upward when released, always clamped between 0 and 36 local
 * units. Scrolling past 31 unlocks achievement 18. Start must run first, because it finds the text
 * group, sets the scroll state and builds the visual list that ButtonDance indexes.
 */
using UnityEngine;

public class CreditScreen_Script : MonoBehaviour {

	public Transform[] buttonTlist;
	public Camera cam;
	public MenuSelect_Script menuSelectScript_H;
	ActiveButton activeButton;

	Transform[] allButtonVTlist;

	Transform textVisualTransform;
	ActiveButton highlightedButton;

	/// <summary>
	/// 1 means a press has just begun and the start positions are captured next frame; 2 means
	/// dragging.
	/// </summary>
	int scrollFlag = 0; //0 = Not Scrolling

	float startingTransformPosition;
	float startingMousePosition;
	float wantedTransformPosition;
	float prevWantedTransformPosition;
	float scrollCurrentVelocity;
	float textVisualTransformLocalPositionY;

	// Use this for initialization
	void Start () {
		activeButton = null;

		SetButtonsAccordingToAspectRatio ();
		textVisualTransform = transform.Find ("CreditText/Visual_Group");
		ResetTextGroupPosition ();

		// Each button's visual is the sibling named Visual_Group under the button's parent, so the
		// arrays line up by index.
		allButtonVTlist = new Transform[buttonTlist.Length];
		for (int i = 0; i < buttonTlist.Length; i++) {
			allButtonVTlist [i] = buttonTlist [i].parent.Find ("Visual_Group");
		}
		// Requires at least one button; index 0 starts highlighted.
		highlightedButton = new ActiveButton (buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
	}
	
	// Update is called once per frame
	void Update () {
		getButtonClicks ();
		ButtonDance ();
		Credits_Scroll ();
		if (Input.GetKeyDown (KeyCode.Escape)) {
			print ("Back");
			menuSelectScript_H.changeScreen (Screens.MainScreen);
		}
	}

	void getButtonClicks () {
		if (Input.GetMouseButtonDown(0))
		{
			activeButton = null;
			// If several buttons report a hit, the last one in the list wins.
			for (int i = 0; i < buttonTlist.Length; i++) {
				if (buttonClicked(buttonTlist [i])) {
					activeButton = new ActiveButton (buttonTlist[i], buttonTlist [i].parent.localScale, 1, i);
				}
			}
		}

		if (activeButton != null) {
			// While held, the button grows only while the pointer stays on it, and shrinks back
			// when the pointer slides off.
			if (buttonClicked (activeButton.buttonT)) {
				activeButton.growScale (0);
			} else {
				activeButton.resetScale ();
			}
		}
			
		// An action fires only if the release happens over the same button that was pressed.
		if (Input.GetMouseButtonUp (0) && activeButton != null) {
			if (buttonClicked (activeButton.buttonT)) {
				GameControler_Script.instance.PlayTapSound ();
				doButtonAction (activeButton.buttonIndex);
			}
			activeButton.resetScale ();
			activeButton = null;
		}
	}

	bool buttonClicked(Transform b) {
		RaycastHit hit;
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
		{
			// Matches by name, so any object sharing the button's name counts as a hit.
			if(hit.transform.name == b.name)
			{
				return true;
			}
			else
				return false;
		}
		return false;
	}

	void doButtonAction (int index) {
		if (index == 0) {
			print ("Back");
			menuSelectScript_H.changeScreen (Screens.MainScreen);
		}
	}

	void SetButtonsAccordingToAspectRatio () {
		Transform creditBackT = transform.Find ("CreditBack").transform;
		// Shifts the back button horizontally by ten times the aspect factor from its scene
		// position.
		creditBackT.localPosition = new Vector3 (MenuSelect_Script.aspectFactor * 10 + creditBackT.localPosition.x, creditBackT.localPosition.y, creditBackT.localPosition.z);
	}

	void Credits_Scroll() {
		if (!Ach_Script.achUnlocked [18] && textVisualTransformLocalPositionY > 31) {
			Ach_Script.instance.UnlockAchievement (18);
		}
		float currentMousePosition = 0;
		//0 when mouse button is not clicked
		if (Input.GetMouseButton (0)) {
			//1 when mouse button has just been clicked
			if (scrollFlag == 0) {
				scrollFlag = 1;
			}
			//2 if mouse button is being held
			if (scrollFlag == 1) {
				scrollFlag = 2;
				startingMousePosition = Input.mousePosition.y;
				startingTransformPosition = textVisualTransform.localPosition.y;
			}
			//3 if player is scrolling
			else if (scrollFlag == 2) {
				currentMousePosition = Input.mousePosition.y;
				// A drag the full screen height moves the text 20 units; e.g. dragging up 540 px
				// on a 1080 px screen raises the target by 10.
				wantedTransformPosition = startingTransformPosition - ((startingMousePosition - currentMousePosition) * 20 / Screen.height);
				textVisualTransformLocalPositionY = Mathf.Lerp (textVisualTransformLocalPositionY, wantedTransformPosition, Time.deltaTime * 25);
				textVisualTransform.localPosition = new Vector3 (textVisualTransform.localPosition.x, textVisualTransformLocalPositionY, textVisualTransform.localPosition.z);
				// Per-frame change of the target is kept as velocity, and the target is pushed 150
				// times that ahead and clamped, so letting go carries a fling into the release
				// branch.
				scrollCurrentVelocity = (wantedTransformPosition - prevWantedTransformPosition);
				prevWantedTransformPosition = wantedTransformPosition;
				wantedTransformPosition = wantedTransformPosition + scrollCurrentVelocity * 150;
				wantedTransformPosition = Mathf.Clamp (wantedTransformPosition, 0, 36);
			}
		} else {
			scrollFlag = 0;
			// Released text drifts up 1.5 units per second, eased more slowly than during a drag.
			wantedTransformPosition += 1.5f * Time.deltaTime;
			wantedTransformPosition = Mathf.Clamp (wantedTransformPosition, 0, 36);
			textVisualTransformLocalPositionY = Mathf.Lerp (textVisualTransformLocalPositionY, wantedTransformPosition, Time.deltaTime * 3);
			textVisualTransform.localPosition = new Vector3 (textVisualTransform.localPosition.x, textVisualTransformLocalPositionY, textVisualTransform.localPosition.z);
		}
	}

	public void ResetTextGroupPosition () {
		textVisualTransform = transform.Find ("CreditText/Visual_Group");
		// Set to 1 rather than 0 so that a press held across the reset re-captures the start
		// positions on the next frame.
		scrollFlag = 1;
		textVisualTransformLocalPositionY = 0;
		textVisualTransform.localPosition = new Vector3 (textVisualTransform.localPosition.x, textVisualTransformLocalPositionY, textVisualTransform.localPosition.z);
		wantedTransformPosition = 0;
	}

	void ButtonDance () {
		float noiseVal;
		float noiseVal2;
		// Spreads each button's noise sample along the curve, so no two buttons move in step.
		float phaseStep = (1f/(allButtonVTlist.Length+1f));
		for (int i = 0; i < allButtonVTlist.Length; i++) {
			noiseVal = (Mathf.PerlinNoise (Time.time * 0.7f + phaseStep * i, 0) - 0.5f) * 0.4f;
			noiseVal2 = (Mathf.PerlinNoise (0, Time.time * 0.7f + phaseStep * i) - 0.5f) * 0.4f;
			allButtonVTlist [i].localPosition = new Vector3 (noiseVal * 0.5f, noiseVal2 * 0.5f, 0);
			allButtonVTlist [i].localEulerAngles = new Vector3 (0, 0, noiseVal * 50);
			// Noise lies within ±0.2, so scale stays between 0.9 and 1.1 on each axis.
			allButtonVTlist [i].localScale = new Vector3 (noiseVal / 2 + 1, noiseVal2 / 2 + 1, 1);
		}
	}

	/// <summary>
	/// Enter runs the highlighted button's action; any other frame rebuilds the highlight at the
	/// same index and grows it.
	/// </summary>
	void GetKeyInputs()
	{
		if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter))
		{
			highlightedButton.resetScale (); 
			GameControler_Script.instance.PlayTapSound ();
			doButtonAction (highlightedButton.buttonIndex);
		}
		else
		{
			int tempButtonIndex = highlightedButton.buttonIndex;
			highlightedButton.resetScale ();
			highlightedButton = new ActiveButton (buttonTlist[tempButtonIndex], buttonTlist [tempButtonIndex].parent.localScale, 1, tempButtonIndex);
			highlightedButton.growScaleHighlight(0);
		}

	}

	void ScaleDownButtons ()
	{
		transform.Find ("CreditBack/BackButton").localScale = new Vector3 (0.25f, 0.25f, 1f);
		transform.Find ("CreditBack/Visual_Group/Visual").localScale = new Vector3 (0.3f, 0.3f, 1f);
	}

}
