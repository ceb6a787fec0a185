/*
 * Runs a popup that shows how many more stars the next zone needs and offers level select, shop or
 * cancel. It starts when the static startingStatus is set to 10. Update then steps StartingShashka
 * through 10, 15, 20, 30 and 40, which animates in the zone image, background and buttons and dims
 * the level number, titles and stars behind them, and it idles at 50. Mouse presses and releases
 * are raycast against the HUD camera and passed to doButtonAction by index. DestroyPopup parks the
 * popup, sets status back to 0 and restores the dimmed elements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotEnoughStarsGroup_Script : MonoBehaviour {

	/// <summary>
	/// SetZoneMaterial reads zoneMaterials[zoneNumberToShow - 2], so this must be at least 2 when
	/// the popup opens.
	/// </summary>
	public static int zoneNumberToShow = 1;

	/// <summary>
	/// The index matches doButtonAction: 0 is level select, 1 is the shop and 2 is cancel. Each
	/// entry's parent needs a Visual_Group child.
	/// </summary>
	public Transform[] buttonTlist;

	Camera cam;
	ActiveButton activeButton;
	private Transform[] allButtonVTlist;
	public static bool disableAllButtonClicks = false;

	public Material[] zoneMaterials;

	/// <summary>
	/// State machine step: 0 is hidden, 10 is setup, 15 and 30 are short pauses, 20 and 40 are
	/// animations, and 50 is shown and idle.
	/// </summary>
	public static int startingStatus = 0;
	public AnimationCurve easeInOutElastic;
	public AnimationCurve sinCurve;
	public AnimationCurve scaleCurve;

	float lerpVal;
	float sinLerpVal;

	/// <summary>
	/// Resting local positions are captured in Start, and the intro slides each part in from an
	/// offset of these.
	/// </summary>
	Vector3 cancelStartingPos, levelselectStartingPos, shopStartingPos, textStartingPos;

	/// <summary>
	/// Set when the shop opens from this popup, so Update can check the purchase result once clicks
	/// are enabled again.
	/// </summary>
	private bool shopOpened = false;

	ActiveButton highlightedButton;

	// Use this for initialization
	void Start () {
		startingStatus = 0;
		disableAllButtonClicks = false;
		cam = GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		activeButton = null;

		SetButtonsAccordingToAspectRatio();
		allButtonVTlist = new Transform[buttonTlist.Length];
		for (int i = 0; i < buttonTlist.Length; i++)
			allButtonVTlist[i] = buttonTlist[i].parent.Find("Visual_Group");

		cancelStartingPos = transform.Find("Cancel").localPosition;
		levelselectStartingPos = transform.Find("LevelSelect").localPosition;
		shopStartingPos = transform.Find("Shop").localPosition;
		textStartingPos = transform.Find("Text_Group").localPosition;

		highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
	}

	// Update is called once per frame
	void Update () {

		if (startingStatus == 0)
			return;

		StartingShashka();

		// Returning here still lets StartingShashka animate while clicks are blocked, for example
		// while the shop is open.
		if (disableAllButtonClicks)
			return;

		if (shopOpened)
		{
			// This is reached on the first frame that disableAllButtonClicks is false while
			// shopOpened is set. The purchase counts if the next zone's first level is unlocked;
			// for example, zone 2 checks levelsZone3[0]. Zone numbers other than 1 to 4 never
			// count.
			bool successfullyPurchased = false;

			if (InGame_Script.currentZoneNumber == 1)
			{
				if (GameControler_Script.levelsZone2[0].unlockedFlag == true)
					successfullyPurchased = true;
			}
			else if (InGame_Script.currentZoneNumber == 2)
			{
				if (GameControler_Script.levelsZone3[0].unlockedFlag == true)
					successfullyPurchased = true;
			}
			else if (InGame_Script.currentZoneNumber == 3)
			{
				if (GameControler_Script.levelsZoneHard1[0].unlockedFlag == true)
					successfullyPurchased = true;
			}
			else if (InGame_Script.currentZoneNumber == 4)
			{
				if (GameControler_Script.levelsBedroom[0].unlockedFlag == true)
					successfullyPurchased = true;
			}

			if (successfullyPurchased)
			{
				DestroyPopup();
				// These are set after DestroyPopup because it clears
				// SuccessMenu_Script.disableAllButtonClicks. In the opposite order, the success
				// menu would stay clickable under the unlocked popup.
				ZoneUnlockedPopup_Script.zoneNumberUnlocked = InGame_Script.currentZoneNumber + 1;
				ZoneUnlockedPopup_Script.startingStatus = 10;
				SuccessMenu_Script.disableAllButtonClicks = true;
			}
			else
				disableAllButtonClicks = false;

			shopOpened = false;
		}

		getButtonClicks();
		ButtonDance();
	}

	void getButtonClicks() 
	{
		if (disableAllButtonClicks)
			return;

		// Escape cancels like button 2, but the rest of this method still runs in the same frame.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			print("Cancel");
			DestroyPopup();
		}

		int i = 0;

		if (Input.GetMouseButtonDown (0)) 
		{
			activeButton = null;

			// Every button is tested and the last one hit wins. A press that hits no button leaves
			// activeButton null.
			for (i = 0; i < buttonTlist.Length; i++)
			{
				// If we have a valid click.
				if (buttonClicked (buttonTlist [i]))
				{
					activeButton = new ActiveButton (buttonTlist [i], buttonTlist [i].parent.localScale, 1, i);
				}
			}
		}

		// Grow on PreClick.
		if (activeButton != null) 
		{
			// While the button is held, it grows only when the pointer is over it and returns to
			// normal when dragged off.
			if (buttonClicked (activeButton.buttonT)) 
			{
				activeButton.growScale (0);
			} 
			else 
			{
				activeButton.resetScale ();
			}
		}

		// The final click, do the action!
		if (Input.GetMouseButtonUp (0) && activeButton != null) 
		{
			// The action fires only if the release lands on the same button that was pressed.
			if (buttonClicked (activeButton.buttonT))
			{
				// Do button action.
				Sound_Manager_Script.instance.PlaySound(soundsList.buttonClick);
				doButtonAction(activeButton.buttonIndex);
			}
			activeButton.resetScale ();
			activeButton = null;
		}
	}

	/// <summary>
	/// Compares the first raycast hit by name, not by reference, so any collider with the button's
	/// name counts, and an object in front of the button blocks it.
	/// </summary>
	bool buttonClicked(Transform b) {
		RaycastHit hit;
		if (Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit)) {
			if (hit.transform.name == b.name) {
				return true;
			}
			else
				return false;
		}
		return false;
	}

	// These are the triggers that should happen after button click.
	void doButtonAction(int index)
	{
		if (index == 0)
		{
			print ("Exit");
			AnalyticsManager.logEvent("Level Select in Not Enough Stars Clicked");
			MenuSelect_Script.screenToLoad = Screens.levelSelectScreen;
			LevelSelectScreen_Script.selectedZone = InGame_Script.currentZoneNumber;
			
			disableAllButtonClicks = true;
			// The loading texture is swapped before the menu load coroutine starts, and clicks
			// stay disabled from here on.
			GameObject.Find("LoadingScreen").GetComponent<Renderer>().material.mainTexture = InGame_Script.instance.loadingTexture;
			StartCoroutine(GameControler_Script.instance.LoadMenu());
		} 
		else if (index == 1)
		{
			print ("Shop Opened in Not Enough Stars Popup for Zone " + zoneNumberToShow);
			AnalyticsManager.logEvent("Shop Opened in Not Enough Stars Popup for Zone " + zoneNumberToShow);

			Transform shopTransform = Instantiate(GameObject.Find("Main_Controller").GetComponent<InGame_Script>().shopPrefab).transform;
			shopTransform.parent = GameObject.Find("HUD_Main_Group").transform;
			shopTransform.localPosition = new Vector3(0, 0, -120);
			disableAllButtonClicks = true;
			// Zone 5 maps to purchase 6; every other zone number is passed through unchanged.
			shopTransform.GetComponent<Shop_Script>().automaticPurchase = zoneNumberToShow == 5 ? 6 : zoneNumberToShow;
			
			shopOpened = true;
		}
		else if (index == 2)
		{
			print ("Cancel");
			DestroyPopup();
		}
	}

	private void SetZoneMaterial()
	{
		// For example, zoneNumberToShow 3 uses zoneMaterials[1].
		transform.Find("UnlockedZone_Group/UnlockedZone").GetComponent<Renderer>().material = zoneMaterials[zoneNumberToShow - 2];
	}

	private void DestroyPopup()
	{
		startingStatus = 0;
		// The popup is moved to y 500 rather than destroyed; setting startingStatus to 10 brings
		// it back to y 0.
		transform.localPosition = new Vector3(0f, 500f, -30f);
		MenuSelect_Script.disableAllClicks = false;
		PauseMenu_Script.disableAllButtonClicks = false;
		SuccessMenu_Script.disableAllButtonClicks = false;

		// Only alpha is restored here, and both title labels take their RGB from the LevelNumber
		// label.
		Color labelColor = transform.parent.Find("LevelNumber/Visual").GetComponent<UILabel>().color;
		transform.parent.Find("LevelNumber/Visual").GetComponent<UILabel>().color = new Color(labelColor.r, labelColor.g, labelColor.b, 1);
		transform.parent.parent.Find("Success_Title_Group/Title").GetComponent<UILabel>().color = new Color(labelColor.r, labelColor.g, labelColor.b, 1);
		transform.parent.parent.Find("PauseScreen/Title").GetComponent<UILabel>().color = new Color(labelColor.r, labelColor.g, labelColor.b, 1);
		transform.parent.Find("Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1));
		transform.parent.Find("Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1));
		transform.parent.Find("Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1));
	}

	private void SetButtonsAccordingToAspectRatio()
	{
	}
	
	private void ButtonDance()
	{
		float xNoise, yNoise;
		// Offsets each button's noise phase; for example, three buttons give phaseStep 0.25 and
		// offsets of 0, 0.25 and 0.5.
		float phaseStep = 1f / (allButtonVTlist.Length + 1);

		for (int i = 0; i < allButtonVTlist.Length; i++)
		{
			xNoise = (Mathf.PerlinNoise(Time.time * 0.7f + phaseStep*i, 0)-0.5f)*0.4f;
			yNoise = (Mathf.PerlinNoise(0, Time.time * 0.7f + phaseStep*i)-0.5f)*0.4f;

			// Noise of about plus or minus 0.2 gives offsets of about 0.1, a tilt of about 3
			// degrees and a scale between 0.96 and 1.04. It moves Visual_Group, not the clickable
			// button.
			allButtonVTlist[i].localPosition = new Vector3(xNoise*0.5f, yNoise*0.5f, 0f);
			allButtonVTlist[i].localEulerAngles = new Vector3(0f, 0f, xNoise*15f);
			allButtonVTlist[i].localScale = new Vector3(xNoise/5+1, yNoise/5+1, 1);
		}
	}

	private void StartingShashka()
	{
		if (startingStatus == 10)
		{
			SetZoneMaterial();

			int starsLeft = 3;
			if (InGame_Script.loadedFromMenu)
			{
				// The next room opens at 30 stars per room before it. For example, zone 2 with 31
				// stars collected gives 60 - 31 = 29. The result can be zero or negative if more
				// stars were collected. When not loaded from the menu it stays at 3.
				starsLeft = InGame_Script.currentZoneNumber*30 - GameControler_Script.GetTotalStarsCollected();
			}
			
			// The @@ placeholder in the localized string is replaced with starsLeft.
			transform.Find("Text_Group/Visual").GetComponent<UILabel>().text = (Localization_Script.instance.menuStrings[(int)menuKeys.NeedMoreStars].Replace("@@", starsLeft + ""));

			// Each part is placed at its offset start and the background made transparent, so the
			// first animated frame starts from hidden.
			transform.localPosition = new Vector3(0f, 0f, -30f);
			transform.Find("UnlockedZone_Group").localScale = new Vector3(0f, 0f, 0f);
			transform.Find("Cancel").localPosition = cancelStartingPos + new Vector3(0, 150, 0);
			transform.Find("LevelSelect").localPosition = levelselectStartingPos + new Vector3(0, -100, 0);
			transform.Find("Shop").localPosition = shopStartingPos + new Vector3(0, -100, 0);
			transform.Find("Text_Group").localPosition = textStartingPos + new Vector3(0, 150, 0);
			transform.Find("BG").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0));

			startingStatus = 15;
		}
		else if (startingStatus == 15)
		{
			lerpVal += Time.deltaTime;

			// At 60 fps one frame adds about 0.017, which is already past 0.01, so this is usually
			// a one-frame pause.
			if (lerpVal > 0.01f)
			{
				lerpVal = 0;
				startingStatus = 20;
			}
		}
		else if (startingStatus == 20)
		{
			lerpVal += Time.deltaTime * 1;
			// lerpVal goes from 0 to 1 in about a second, and the scale curve is sampled from 0.4
			// to 1.0 of its range.
			sinLerpVal = scaleCurve.Evaluate(0.4f + lerpVal * 0.6f);

			transform.Find("UnlockedZone_Group").localScale = openVector3Lerp(new Vector3(0, 0, 0), new Vector3(1, 1, 1), sinLerpVal);
			transform.Find("Text_Group").localPosition = openVector3Lerp(textStartingPos + new Vector3(0, 150, 0), textStartingPos, sinLerpVal);

			sinLerpVal = sinCurve.Evaluate(lerpVal);

			transform.Find("BG").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, sinLerpVal*0.9f));

			Color c = transform.parent.Find("LevelNumber/Visual").GetComponent<UILabel>().color;
			// The level number dims to an alpha of 0.1. Titles and stars use 1 - 2s, so they reach
			// zero once sinCurve reaches 0.5.
			transform.parent.Find("LevelNumber/Visual").GetComponent<UILabel>().color = new Color(c.r, c.g, c.b, 0.1f + 0.9f*(1-sinLerpVal));
			transform.parent.parent.Find("Success_Title_Group/Title").GetComponent<UILabel>().color = new Color(c.r, c.g, c.b, 1 - sinLerpVal * 2);
			transform.parent.parent.Find("PauseScreen/Title").GetComponent<UILabel>().color = new Color(c.r, c.g, c.b, 1 - sinLerpVal * 2);
			transform.parent.Find("Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1 - sinLerpVal*2));
			transform.parent.Find("Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1 - sinLerpVal*2));
			transform.parent.Find("Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1 - sinLerpVal*2));

			// Final values are snapped in place so the last frame's overshoot past 1 does not
			// remain.
			if (lerpVal > 1f)
			{
				transform.Find("UnlockedZone_Group").localScale = new Vector3(1, 1, 1);
				transform.Find("Text_Group").localPosition = textStartingPos;
				transform.Find("BG").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0.9f));
				transform.parent.Find("Stars_Group/Star_Group_1/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0));
				transform.parent.Find("Stars_Group/Star_Group_2/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0));
				transform.parent.Find("Stars_Group/Star_Group_3/filled").GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0));
				lerpVal = 0;
				startingStatus = 30;
			}
		}
		else if (startingStatus == 30)
		{
			lerpVal += Time.deltaTime;
			
			if (lerpVal > 0.01f)
			{
				lerpVal = 0;
				startingStatus = 40;
			}
		}
		else if (startingStatus == 40)
		{
			// A rate of 1.4 makes the button slide take about 0.71 seconds.
			lerpVal += Time.deltaTime*1.4f;
			sinLerpVal = scaleCurve.Evaluate(0.4f + lerpVal * 0.6f);

			transform.Find("Cancel").localPosition = openVector3Lerp(cancelStartingPos + new Vector3(0, 150, 0), cancelStartingPos, sinLerpVal);
			transform.Find("LevelSelect").localPosition = openVector3Lerp(levelselectStartingPos + new Vector3(0, -100, 0), levelselectStartingPos, sinLerpVal);
			transform.Find("Shop").localPosition = openVector3Lerp(shopStartingPos + new Vector3(0, -100, 0), shopStartingPos, sinLerpVal);

			if (lerpVal > 1f)
			{
				transform.Find("Cancel").localPosition = cancelStartingPos;
				transform.Find("LevelSelect").localPosition = levelselectStartingPos;
				transform.Find("Shop").localPosition = shopStartingPos;
				lerpVal = 0;
				// No branch handles 50, so the popup stays still until DestroyPopup resets the
				// status.
				startingStatus = 50;
			}
		}
	}
	
	/// <summary>
	/// This lerp is unclamped, so a t outside 0 to 1 overshoots; for example, t 1.1 from 0 to 10
	/// gives 11.
	/// </summary>
	private Vector3 openVector3Lerp(Vector3 startVector, Vector3 endVector3, float t)
	{
		return new Vector3(startVector.x + (endVector3.x - startVector.x)*t, startVector.y + (endVector3.y - startVector.y)*t, startVector.z + (endVector3.z - startVector.z)*t);
	}

	/// <summary>
	/// Enter runs the highlighted button's action after the frame ends. From 0, up goes to 2 and
	/// right to 1. From 1, up or right goes to 2 and left to 0. From 2, down or left goes to 1.
	/// </summary>
	IEnumerator GetKeyInputs()
	{
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			// The index is read before the wait, so the action uses the button highlighted when
			// the key was pressed.
			int buttonIndex = highlightedButton.buttonIndex;
			highlightedButton.resetScale();

			yield return new WaitForEndOfFrame();
			Sound_Manager_Script.instance.PlaySound(soundsList.buttonClick);
			doButtonAction(buttonIndex);
			yield break;
		}

		int newIndex = highlightedButton.buttonIndex;

		if (highlightedButton.buttonIndex == 0)
		{
			if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			{
				newIndex = 2;
			}
			else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				newIndex = 1;
			}
		}
		else if (highlightedButton.buttonIndex == 1)
		{
			if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			{
				newIndex = 2;
			}
			else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				newIndex = 0;
			}
		}
		else if (highlightedButton.buttonIndex == 2)
		{
			if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			{
				newIndex = 1;
			}
		}

		// This runs on every call, even with no key pressed, re-creating the highlight on the same
		// button when the index is unchanged.
		highlightedButton.resetScale();
		highlightedButton = new ActiveButton(buttonTlist[newIndex], buttonTlist[newIndex].parent.localScale, 1, newIndex);
		highlightedButton.growScaleHighlight(1);
	}

	private void ScaleDownButtons()
	{
		transform.Find("Text_Group").localScale = new Vector3(0.7f, 0.7f, 1);
		transform.Find("Cancel").localScale = new Vector3(5, 5, 1);
		transform.Find("LevelSelect").localScale = new Vector3(12, 12, 1);
		transform.Find("Shop").localScale = new Vector3(12, 12, 1);
	}

}
