/*
 * Runs a settings popup whose buttons are hit-tested by raycasting from a camera picked at Start,
 * which depends on whether the menu or the level scene is loaded. A press records an ActiveButton,
 * which grows while the pointer stays on it, and the button's action runs on release through
 * doButtonAction. The actions flip music and sound, set the graphics quality or open a language
 * popup, then refresh the ticks through SetCheckBoxes and save. The static disableAllClicks is
 * shared with that popup: while it is true, clicks and Escape are ignored but the idle wobble of
 * ButtonDance keeps running.
 */
using UnityEngine;

public class SettingsScreen_Script : MonoBehaviour {
	public Transform[] buttonTlist;
	public Camera cam;
	ActiveButton activeButton;
	Transform[] allButtonVTlist;
	public static float fontScaling = 1;
	public Texture2D[] flagTextures;
	
	public static bool disableAllClicks = false;

	/// <summary>
	/// Order matters here: buttonTlist must be filled before the Visual_Group lookup, and cam must
	/// be set before any click test. If neither scene group exists, cam keeps whatever the
	/// inspector assigned.
	/// </summary>
	void Start () 
	{
		int i = 0;

		fontScaling = 1f;
		
		if(GameObject.Find ("MenuGroup"))
		{
			cam = GameObject.Find ("Main Camera").GetComponent<Camera>();
		}

		else if(GameObject.Find ("Level_Stage_Group"))
		{
			cam = GameObject.Find ("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		}

		activeButton = null;

		SetButtonsAccordingToAspectRatio ();

		allButtonVTlist = new Transform[buttonTlist.Length];
		for (i = 0; i < buttonTlist.Length; i++)
		{
			// Each clickable transform is expected to have a sibling named Visual_Group; that
			// sibling, not the collider, is what ButtonDance moves.
			allButtonVTlist [i] = buttonTlist [i].parent.Find ("Visual_Group");
		}

		disableAllClicks = false;

		SetCheckBoxes ();
		Localization_Script.instance.ChangeSettingsScreenText (transform);

		// Keyboard highlight starts on index 6, so buttonTlist needs at least seven entries or
		// this line throws.
		highlightedButton = new ActiveButton(buttonTlist[6], buttonTlist[6].parent.localScale, 1, 6);
	}
	
	
	void Update () 
	{
		// Click handling and animation run before the disableAllClicks check, so only Escape is
		// gated here; getButtonClicks has its own guard.
		getButtonClicks ();

		ButtonDance ();

		if (disableAllClicks) 
				return;

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			print ("Cancel");
				DestroyPopup (true);
		}
	}
	
	/// <summary>
	/// The press loop does not break, so if several entries match the hit name, the last one wins.
	/// Release fires the action only if the pointer is still over the same button, which lets a
	/// user cancel by dragging off.
	/// </summary>
	void getButtonClicks()
	{

		if (disableAllClicks) 
			return;

		int i = 0;

		if (Input.GetMouseButtonDown (0) ) 
		{
			activeButton = null;
			for (i = 0; i < buttonTlist.Length; i++)
			{
				if(buttonClicked (buttonTlist[i]))
				{
					activeButton = new ActiveButton(buttonTlist[i], buttonTlist[i].parent.localScale, 1, i);
				}
			}
		}
		
		
		if(activeButton != null)
		{
			if(buttonClicked (activeButton.buttonT))
			{
				// Called every frame while held, and resetScale runs when the pointer leaves, so
				// the button grows and shrinks as the pointer moves on and off it.
				activeButton.growScale(0f);
			}
			else
			{
				activeButton.resetScale();
			}
		}
		
		
		if(Input.GetMouseButtonUp(0) && activeButton !=  null)
		{
			if(buttonClicked (activeButton.buttonT))
			{
				if(GameControler_Script.instance)
					GameControler_Script.instance.PlayTapSound();
				
				// Every ActiveButton built in this class passes 1 as its type, so this check
				// passes for any button pressed here.
				if(activeButton.buttonType == 1)
				doButtonAction(activeButton.buttonIndex);
			}
			
			activeButton.resetScale();
			activeButton = null;
		}
	}

	/// <summary>
	/// Only the first collider hit counts, and it is compared by name, so a collider in front of a
	/// button blocks it, and any object sharing the button's name also counts as a hit.
	/// </summary>
	bool buttonClicked(Transform b)
	{
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		
		
		if(Physics.Raycast(ray, out hit ))
		{
			if(hit.transform.name == b.name)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// The index is the position in buttonTlist: 0 back, 1 music, 2 sound, 3 to 5 low, medium and
	/// high quality, 6 language.
	/// </summary>
	void doButtonAction(int index)
	{
		if(index == 0)
		{
			print ("Cancel");
			DestroyPopup (true);
		}

		else if(index == 1)
		{
			print ("Music Mute Clicked");
			AnalyticsManager.logEvent("Music Mute Clicked");
			
			GameControler_Script.musicEnabled = !GameControler_Script.musicEnabled;
			SetCheckBoxes ();
			GameControler_Script.instance.SaveStats();
		}

		else if(index == 2)
		{
			print ("Sound Mute Clicked");
			AnalyticsManager.logEvent("Sound Mute Clicked");
			
			GameControler_Script.soundEnabled = !GameControler_Script.soundEnabled;
			SetCheckBoxes ();
			GameControler_Script.instance.SaveStats();
		}

		else if(index == 3)
		{
			print ("Low Quality Clicked");
			AnalyticsManager.logEvent("Low Quality Clicked");
			
			// SetGraphics applies the new quality before the ticks are refreshed and the choice is
			// saved.
			GameControler_Script.qualitySetting = (int)Quality.Low;

			GameControler_Script.SetGraphics();
			
			SetCheckBoxes ();
			GameControler_Script.instance.SaveQualitySettings();
		}

		else if(index == 4)
		{
			print ("Medium Quality Clicked");
			AnalyticsManager.logEvent("Medium Quality Clicked");
			
			GameControler_Script.qualitySetting = (int)Quality.Medium;
			
			GameControler_Script.SetGraphics();
			
			SetCheckBoxes ();
			GameControler_Script.instance.SaveQualitySettings();
		}

		else if(index == 5)
		{
			print ("High Quality Clicked");
			AnalyticsManager.logEvent("High Quality Clicked");
			
			GameControler_Script.qualitySetting = (int)Quality.Good;
			
			GameControler_Script.SetGraphics();
			
			SetCheckBoxes ();
			GameControler_Script.instance.SaveQualitySettings();
		}

		else if (index == 6) {

			GameObject languageSelectPopup = Instantiate<GameObject> (GameObject.Find ("MenuGroup").GetComponent<MenuSelect_Script> ().languageSelectPrefab);
			languageSelectPopup.transform.localPosition = new Vector3(0,0,-11f);
			// Blocks this screen's input while the language popup is open; nothing in this class
			// sets the flag back to false.
			disableAllClicks = true;

		}
	}

	void SetButtonsAccordingToAspectRatio()
	{
		Transform backB = transform.Find ("Back").transform;
		// Shifts Back to the right by ten times aspectFactor; for example, an aspectFactor of 0.1
		// moves it 1 unit.
		backB.localPosition = new Vector3 (backB.localPosition.x + MenuSelect_Script.aspectFactor * 10f, backB.localPosition.y, backB.localPosition.z);
	}

	/// <summary>
	/// Each visual group drifts on Perlin noise, with phases offset by tOff so the buttons move out
	/// of step. With seven buttons tOff is 1/8, so button 3 samples at time*0.7 + 0.375.
	/// </summary>
	void ButtonDance()
	{
		float x;
		float y;
		
		float tOff = 1f / (allButtonVTlist.Length + 1);
		int i = 0;
		for(; i < allButtonVTlist.Length - 1 ; i ++)
		{
			// Perlin output is roughly 0 to 1, so x and y fall near -0.2 to 0.2. This gives
			// offsets up to about 0.1, rotation up to about 10 degrees and scale near 0.9 to 1.1.
			x = (Mathf.PerlinNoise (Time.time * .7f + tOff* i, 0) - 0.5f) * 0.4f;
			y = (Mathf.PerlinNoise (0, Time.time * .7f + tOff * i) - 0.5f) * 0.4f;
			
			allButtonVTlist [i].localPosition = new Vector3 (x * 0.5f, y * 0.5f, 0);
			allButtonVTlist [i].localEulerAngles = new Vector3 (0,0, x * (50f));
			allButtonVTlist [i].localScale = new Vector3 (x/2 + 1f,y/2 + 1f, 1);
		}

		// Only the last entry is left, and it gets a gentler wobble: offsets up to about 0.04,
		// rotation about 1 degree and scale near 0.97 to 1.03.
		for(; i < allButtonVTlist.Length ; i ++)
		{
			x = (Mathf.PerlinNoise (Time.time * .7f + tOff* i, 0) - 0.5f) * 0.4f;
			y = (Mathf.PerlinNoise (0, Time.time * .7f + tOff * i) - 0.5f) * 0.4f;
			
			allButtonVTlist [i].localPosition = new Vector3 (x * 0.2f, y * 0.2f, 0);
			allButtonVTlist [i].localEulerAngles = new Vector3 (0,0, x * (5f));
			allButtonVTlist [i].localScale = new Vector3 (x/6 + 1f,y/6 + 1f, 1);
		}
	}
	
	/// <summary>
	/// When true, disabling the component stops Update at once, because Destroy only takes effect
	/// at the end of the frame; the pause menu's clicks are also re-enabled. When false, the popup
	/// is moved far out of view instead. Either way, menu clicks are re-enabled.
	/// </summary>
	void DestroyPopup(bool shouldDestroy)
	{
		if(shouldDestroy)
		{
			enabled = false;
			Destroy(gameObject);
			PauseMenu_Script.disableAllButtonClicks = false;
		}
		else
		{
			transform.localPosition = new Vector3(1000, 1000, 1000);
		}
		
		MenuSelect_Script.disableAllClicks = false;
	}

	void SetCheckBoxes()
	{
		if(GameControler_Script.musicEnabled)
		{
			transform.Find ("Music/Visual_Group/Tick").GetComponent<Renderer>().enabled = true;
		}
		else
		{
			transform.Find ("Music/Visual_Group/Tick").GetComponent<Renderer>().enabled = false;
		}


		if(GameControler_Script.soundEnabled)
		{
			transform.Find ("Sound/Visual_Group/Tick").GetComponent<Renderer>().enabled = true;
		}
		else
		{
			transform.Find ("Sound/Visual_Group/Tick").GetComponent<Renderer>().enabled = false;
		}


		// If qualitySetting matches none of the three values, the quality ticks are left as they
		// were.
		if(GameControler_Script.qualitySetting == (int)Quality.Low)
		{
			transform.Find ("QualityLow/Visual_Group/Tick").GetComponent<Renderer>().enabled = true;
			transform.Find ("QualityMedium/Visual_Group/Tick").GetComponent<Renderer>().enabled = false;
			transform.Find ("QualityHigh/Visual_Group/Tick").GetComponent<Renderer>().enabled = false;
		}
		else if(GameControler_Script.qualitySetting == (int)Quality.Medium)
		{
			transform.Find ("QualityLow/Visual_Group/Tick").GetComponent<Renderer>().enabled = false;
			transform.Find ("QualityMedium/Visual_Group/Tick").GetComponent<Renderer>().enabled = true;
			transform.Find ("QualityHigh/Visual_Group/Tick").GetComponent<Renderer>().enabled = false;
		}
		else if(GameControler_Script.qualitySetting == (int)Quality.Good)
		{
			transform.Find ("QualityLow/Visual_Group/Tick").GetComponent<Renderer>().enabled = false;
			transform.Find ("QualityMedium/Visual_Group/Tick").GetComponent<Renderer>().enabled = false;
			transform.Find ("QualityHigh/Visual_Group/Tick").GetComponent<Renderer>().enabled = true;
		}

		// Also refreshes the localized text and flag, so Start updates the text twice: once here
		// and once directly.
		ChangeLanguage ();
	}

	public void ChangeLanguage()
	{
		Localization_Script.instance.ChangeSettingsScreenText (transform);

		// flagTextures is indexed by the language enum's integer value, so it needs one texture
		// for every language, in enum order.
		transform.Find ("Language/Visual_Group/icon").GetComponent<Renderer>().material.mainTexture = flagTextures [(int)GameControler_Script.currentLanugage];
	}

	ActiveButton highlightedButton;
	/// <summary>
	/// Enter fires the highlighted button's action; otherwise arrow keys or WASD move the highlight
	/// through a fixed map. For example, from music (1), Up goes to language (6) and Down goes to
	/// sound (2). The highlight is rebuilt every frame even with no key pressed, with a reset
	/// followed by a grow on the same button.
	/// </summary>
	void GetKeyInputs()
	{
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			int i = highlightedButton.buttonIndex;
			
			highlightedButton.resetScale ();
			GameControler_Script.instance.PlayTapSound();
			doButtonAction(i);
		}
		else
		{
			int desired = highlightedButton.buttonIndex;
			
			if(highlightedButton.buttonIndex == 0)
			{
				if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
				{
					desired = 3;
				}
				else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
				{
					desired = 3;
				}
			}
			else if(highlightedButton.buttonIndex == 1)
			{
				if((Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)))
				{
					desired = 6;
				}
				else if((Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)))
				{
					desired = 2;
				}
				else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
				{
					desired = 0;
				}
			}
			else if(highlightedButton.buttonIndex == 2)
			{
				if((Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)))
				{
					desired = 1;
				}
				else if((Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)))
				{
					desired = 3;
				}
				else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
				{
					desired = 0;
				}
			}
			else if(highlightedButton.buttonIndex == 3)
			{
				if((Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)))
				{
					desired = 2;
				}
				else if((Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)))
				{
					desired = 0;
				}
				else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
				{
					desired = 0;
				}
				else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
				{
					desired = 4;
				}
			}
			else if(highlightedButton.buttonIndex == 4)
			{
				if((Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)))
				{
					desired = 2;
				}
				else if((Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)))
				{
					desired = 0;
				}
				else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
				{
					desired = 3;
				}
				else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
				{
					desired = 5;
				}
			}
			else if(highlightedButton.buttonIndex == 5)
			{
				if((Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)))
				{
					desired = 2;
				}
				else if((Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)))
				{
					desired = 0;
				}
				else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
				{
					desired = 4;
				}
			}
			else if (highlightedButton.buttonIndex == 6)
			{
				if((Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)))
				{
					desired = 1;
				}
				else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
				{
					desired = 0;
				}
			}
			
			
			// The old button is reset before the new one grows, so only one button stays enlarged.
			highlightedButton.resetScale ();
			highlightedButton = new ActiveButton(buttonTlist[desired],buttonTlist[desired].parent.localScale, 1, desired);
			highlightedButton.growScaleHighlight(0f);
		}
	}

	/// <summary>
	/// Sets fixed scales for each button's collider, visual and tick, then fixed positions for the
	/// title, the buttons and their labels, giving a compact layout. QualityLow's position is left
	/// unchanged, but its label is placed at x 2.
	/// </summary>
	void ScaleDownButtons()
	{
		transform.Find ("Back/BackButton").localScale = new Vector3 (.2f, .2f, 1f);
		transform.Find ("Back/Visual_Group/Visual").localScale = new Vector3 (.3f, .3f, 1f);

		transform.Find ("Music/MusicButton").localScale = new Vector3 (.2f, .2f, 1f);
		transform.Find ("Music/Visual_Group/Visual").localScale = new Vector3 (.18f, .15f, 1f);
		transform.Find ("Music/Visual_Group/Tick").localScale = new Vector3 (.2f, .2f, 1f);

		transform.Find ("Sound/SoundButton").localScale = new Vector3 (.2f, .2f, 1f);
		transform.Find ("Sound/Visual_Group/Visual").localScale = new Vector3 (.18f, .15f, 1f);
		transform.Find ("Sound/Visual_Group/Tick").localScale = new Vector3 (.2f, .2f, 1f);

		transform.Find ("QualityLow/QualityLowButton").localScale = new Vector3 (.2f, .2f, 1f);
		transform.Find ("QualityLow/Visual_Group/Visual").localScale = new Vector3 (.18f, .15f, 1f);
		transform.Find ("QualityLow/Visual_Group/Tick").localScale = new Vector3 (.18f, .15f, 1f);
		
		transform.Find ("QualityMedium/QualityMediumButton").localScale = new Vector3 (.2f, .2f, 1f);
		transform.Find ("QualityMedium/Visual_Group/Visual").localScale = new Vector3 (.18f, .15f, 1f);
		transform.Find ("QualityMedium/Visual_Group/Tick").localScale = new Vector3 (.18f, .15f, 1f);
		
		transform.Find ("QualityHigh/QualityHighButton").localScale = new Vector3 (.2f, .2f, 1f);
		transform.Find ("QualityHigh/Visual_Group/Visual").localScale = new Vector3 (.18f, .15f, 1f);
		transform.Find ("QualityHigh/Visual_Group/Tick").localScale = new Vector3 (.18f, .15f, 1f);

		transform.Find ("Language/LanguageButton").localScale = new Vector3 (.7f, .22f, 1f);
		transform.Find ("Language/Visual_Group/icon").localScale = new Vector3 (.08f, .16f, 1f);





		// Positions use z 15 to 20 for the buttons and title, while the Texts children use z 0.
		transform.Find ("Title").localPosition = new Vector3 (0, 6.5f, 20);

		transform.Find ("Language").localPosition = new Vector3 (-2f, 2.5f, 15f);
		transform.Find ("Texts/LanguageText").localPosition = new Vector3 (0, 1.7f, 0);

		transform.Find ("Sound").localPosition = new Vector3 (2f, -2.5f, 15f);
		transform.Find ("Texts/SoundText").localPosition = new Vector3 (0, -3.5f, 0);

		transform.Find ("Music").localPosition = new Vector3 (2, 0, 15f);
		transform.Find ("Texts/MusicText").localPosition = new Vector3 (0, -1, 0);

		transform.Find ("QualityMedium").localPosition = new Vector3 (5, -5, 15f);
		transform.Find ("QualityHigh").localPosition = new Vector3 (8, -5, 15f);
		transform.Find ("Texts/QualityLowText").localPosition = new Vector3 (2, -7.3f, 0);
		transform.Find ("Texts/QualityMedText").localPosition = new Vector3 (5, -7.3f, 0);
		transform.Find ("Texts/QualityHighText").localPosition = new Vector3 (8, -7.3f, 0);
	}
}
