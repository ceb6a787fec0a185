using UnityEngine;

public class HelpScreen_Script : MonoBehaviour
{

	public Transform[] buttonTlist;// list of button names
	public Camera cam; // camera being used
	public MenuSelect_Script menuSelectScript_H;
	private ActiveButton activeButton; // our currently clicked button, will be null if no button is being clicked

	private Transform[] allButtonVTlist;

	private Transform helpGroupTransform;
	float helpGroupX;
	float wantedHelpGroupX;
	float slidesGroupIncrement = 35.6f;
	int numSlides = 8;
	int currentSlide = 1; // current slide number

	private ActiveButton highlightedButton;

	// Use this for initialization
	void Start ()
	{
		activeButton = null; // when the screen starts there is no active button
		helpGroupTransform = transform.Find ("Help_Group");
		// helpGroupX starts at 0, which is slide 1's position.
		helpGroupTransform.localPosition = new Vector3(helpGroupX,0,50);

		// Changing button positions if aspect ratio is not a perfect 16:9 window
		SetButtonsAccordingToAspectRatio();

		// ButtonDance variables
		allButtonVTlist = new Transform[buttonTlist.Length]; // just a list of all the visual components of the buttons so as we dont need to recreate it every update
		// allButtonVTlist[i] pairs with buttonTlist[i]. Each button's parent needs a
		// "Visual_Group" child.
		for (int i=0; i<buttonTlist.Length; i++)
			allButtonVTlist [i] = buttonTlist [i].parent.Find ("Visual_Group");

		// Setting which button is highlighted
		highlightedButton = new ActiveButton(buttonTlist[0], buttonTlist[0].parent.localScale, 1, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Getting button clicks from the mouse
		getButtonClicks ();

		// Moving the help group Part
		SetHelpGroupPosition();

		// Button dance animation
		ButtonDance ();

		// Escape acts like the back button but plays no tap sound.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			print("Back");
			menuSelectScript_H.changeScreen (Screens.MainScreen);
		}

	}

	void getButtonClicks()
	{
		// Getting and highlighting which button is currently clicked
		int buttonIndex = 0;
		if (Input.GetMouseButtonDown (0))
		{
			// A new press drops the previous button. A press that misses every button leaves this
			// null.
			activeButton = null; // when we find a new button being clicked, we assume no other button is being clicked

			buttonIndex = 0;
			// Every button is tested without breaking out of the loop. If several share a hit
			// name, the last one in buttonTlist becomes active.
			foreach (Transform b in buttonTlist)
			{
				if (buttonClicked(b))
				{
					activeButton = new ActiveButton(b, b.parent.localScale, 1, buttonIndex);
				}

				buttonIndex++;
			}

		}

		// If we have a new clicked button ...
		if (activeButton != null)
		{
			// This runs on the release frame too, before the release check below.
			if (buttonClicked (activeButton.buttonT))
			{
				// when we hold it on the same button ...
				activeButton.growScale(0); // grows the button in scale
			}
			else
			{
				//if we drag off the button back to its original scale
				activeButton.resetScale();
			}
		}


		// Releasing a clicked button ...
		if (Input.GetMouseButtonUp (0) && activeButton != null)
		{
			if (buttonClicked(activeButton.buttonT)) // if we release it on the same button, ...
			{
				// play the tap sound of the button
				GameControler_Script.instance.PlayTapSound();

				// doing the button action
				doButtonAction(activeButton.buttonIndex);
			}
			// The button is reset and cleared on release whether or not the cursor is still over
			// it.
			activeButton.resetScale(); // if the raycast hit does not equal activeButton then we assume we release off the button and set no active button
			activeButton = null; // and we set no active button
		}

	}


	bool buttonClicked(Transform b) // uses RayCasting to check whether the current mouse position is over the transform input. If yes -> return true
	{
		RaycastHit raycastResult = new RaycastHit();

		// The hit is matched by name, not by reference, so any collider named like b counts as b.
		// Only the nearest collider under the cursor is tested, so a button behind another
		// collider never reports a click.
		if (Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out raycastResult)) // there is something behind the mouse !!!
		{

			if (raycastResult.transform.name == b.name)
				return true;
			else
				return false;
		}
		return false;
	}
	
	/// <summary>
	/// The index is the button's position in buttonTlist, so the inspector order must be back,
	/// left, right.
	/// </summary>
	void doButtonAction(int index)
	{
		if (index == 0) // Clicked Back Button
		{
			print("Back");
			menuSelectScript_H.changeScreen (Screens.MainScreen);
		}
		else if (index == 1) // Clicked left button
		{
			currentSlide -= 1;
			// The clamp keeps the slide within 1..numSlides. Pressing left on slide 1 stays on 1
			// but still logs the event again.
			currentSlide = Mathf.Clamp(currentSlide,1,numSlides);
			// Slide 1 sits at x 0, and each later slide moves the group left by one increment. For
			// example, slide 3 gives (3-1)*-35.6 = -71.2.
			wantedHelpGroupX = (currentSlide-1)*(-slidesGroupIncrement);

			// Switching the left and Right Buttons
			SetLeftRightButtons();

			print ("Help Screen Slide No." + currentSlide);
			AnalyticsManager.logEvent("Help Screen Slide No." + currentSlide);
			print("left");
		}
		else if (index == 2) // Clicked right button
		{
			currentSlide += 1;
			currentSlide = Mathf.Clamp(currentSlide,1,numSlides);
			wantedHelpGroupX = (currentSlide-1)*(-slidesGroupIncrement);

			// Switching the left and Right Buttons
			SetLeftRightButtons();

			print ("Help Screen Slide No." + currentSlide);
			AnalyticsManager.logEvent("Help Screen Slide No." + currentSlide);
			print("right");
		}
	}

	void SetButtonsAccordingToAspectRatio()
	{
		// Back button on the top
		Transform backButtonTransform = transform.Find ("HelpBack").transform;
		// This runs once from Start. The back and left buttons move +aspectFactor*10 on x and the
		// right button moves the opposite way, so a second call would shift them twice.
		backButtonTransform.localPosition = new Vector3 (backButtonTransform.localPosition.x + MenuSelect_Script.aspectFactor*10f,
		                                                 backButtonTransform.localPosition.y,
		                                                 backButtonTransform.localPosition.z);

		// left arrow to the left
		Transform leftButtonTransform = transform.Find ("HelpLeft").transform;
		leftButtonTransform.localPosition = new Vector3 (leftButtonTransform.localPosition.x + MenuSelect_Script.aspectFactor*10f,
		                                                 leftButtonTransform.localPosition.y,
		                                                 leftButtonTransform.localPosition.z);

		// right arrow to the right
		Transform rightButtonTransform = transform.Find ("HelpRight").transform;
		rightButtonTransform.localPosition = new Vector3 (rightButtonTransform.localPosition.x - MenuSelect_Script.aspectFactor*10f,
		                                                  rightButtonTransform.localPosition.y,
		                                                  rightButtonTransform.localPosition.z);
	}

	void SetHelpGroupPosition()
	{
		// The group snaps straight to the target slide with no easing.
		helpGroupX = wantedHelpGroupX;
		helpGroupTransform.localPosition = new Vector3(helpGroupX,0,50);
	}

	public void SetGroupPosToZero()
	{
		helpGroupX = 0;
		wantedHelpGroupX = 0;
		// The group moves on the next Update, when SetHelpGroupPosition copies the zeroed target.
		currentSlide = 1;
		SetLeftRightButtons();
	}

	void SetLeftRightButtons()
	{
		// left arrow
		if (currentSlide == 1)
		{
			// An arrow is hidden by moving it to local y 1000 and shown again at y 0, so both
			// arrows must rest at local y 0.
			transform.Find("HelpLeft").localPosition = new Vector3(transform.Find("HelpLeft").localPosition.x,1000,transform.Find("HelpLeft").localPosition.z);
		}
		else
		{
			transform.Find("HelpLeft").localPosition = new Vector3(transform.Find("HelpLeft").localPosition.x,0,transform.Find("HelpLeft").localPosition.z);
		}

		// right arrow
		if (currentSlide == numSlides)
		{
			transform.Find("HelpRight").localPosition = new Vector3(transform.Find("HelpRight").localPosition.x,1000,transform.Find("HelpRight").localPosition.z);
		}
		else
		{
			transform.Find("HelpRight").localPosition = new Vector3(transform.Find("HelpRight").localPosition.x,0,transform.Find("HelpRight").localPosition.z);
		}
	}

	void ButtonDance()
	{
		float xOffset;
		float yOffset;
		// This is 1/(n+1). With 3 buttons it is 0.25, giving phases 0, 0.25 and 0.5, so no two
		// buttons share a phase.
		float offsetAmount = 1f / (allButtonVTlist.Length + 1f); // to make sure last button has different values to first button

		for (int i=0; i<allButtonVTlist.Length; i++) // making each button have a random pos, scale and rotation
		{
			// PerlinNoise gives about 0..1, so offsets span about -0.2..0.2. That means position
			// within ±0.1, rotation within ±10 degrees and scale within 0.9..1.1.
			xOffset = (Mathf.PerlinNoise(Time.time*0.7f + offsetAmount*i, 0)-0.5f)*0.4f;
			yOffset = (Mathf.PerlinNoise(0, Time.time*0.7f + offsetAmount*i)-0.5f)*0.4f;

			allButtonVTlist[i].localPosition = new Vector3(xOffset*0.5f, yOffset*0.5f, 0);
			allButtonVTlist[i].localEulerAngles = new Vector3(0,0,xOffset*50f);
			allButtonVTlist[i].localScale = new Vector3(xOffset/2f+1,yOffset/2f+1,1);
		}
	}

	/*
	 *
	 * Debug keyboard controls
	 *
	 * */
	void GetKeyInputs()
	{
		// Right arrow
		if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown("d"))
		{
			GameControler_Script.instance.PlayTapSound();
			doButtonAction(2);
		}
		// Left Arrow
		else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown("a"))
		{
			highlightedButton.resetScale();
			GameControler_Script.instance.PlayTapSound();
			doButtonAction(1);
		}
		// Neither
		else
		{
			int tempIndex = highlightedButton.buttonIndex;
			highlightedButton.resetScale();
			highlightedButton = new ActiveButton(buttonTlist[tempIndex], buttonTlist[tempIndex].parent.localScale, 1, tempIndex);
			highlightedButton.growScaleHighlight(0);
		}

	}

	void ScaleDownButtons()
	{
		transform.Find("HelpBack/BackButton").localScale = new Vector3(0.25f,0.25f,1);
		transform.Find("HelpBack/Visual_Group/Visual").localScale = new Vector3(0.3f,0.3f,1);
		transform.Find("HelpLeft/LeftButton").localScale = new Vector3(0.2f,0.2f,1);
		transform.Find("HelpLeft/Visual_Group/Visual").localScale = new Vector3(0.2f,0.2f,1);
		transform.Find("HelpRight/RightButton").localScale = new Vector3(0.2f,0.2f,1);
		transform.Find("HelpRight/Visual_Group/Visual").localScale = new Vector3(-0.2f,0.2f,1);
	}

}
