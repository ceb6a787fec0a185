/*
 * Plays an animated reveal for a newly unlocked zone over the parent success or pause screen, then
 * lets the player start that zone or close the popup. Update idles while startingStatus is 0. Once
 * startingStatus is set to 10, StartingShashka steps it through 15, 20, 30, 40 and 50 to 60, using
 * lerpVal as each stage's timer; clicks and the button wobble run on every frame from then on.
 * Play loads level 1 of zoneNumberUnlocked. Cancel and Escape destroy the popup and undo the fades
 * it applied to the parent's labels and stars.
 */
using UnityEngine;
using System.Collections;

public class ZoneUnlockedPopup_Script : MonoBehaviour {

	public Transform[] buttonTlist;
	private Camera cam;
	private ActiveButton activeButton;
	Transform[] allButtonVTlist;

	/// <summary>
	/// Start clears it. The Play action sets it, which stops getButtonClicks from taking further
	/// presses or Escape while the level loads.
	/// </summary>
	public static bool disableAllButtonClicks = false;

	public static int zoneNumberUnlocked = 1;

	/// <summary>
	/// SetZoneMaterial reads zoneMaterials[zoneNumberUnlocked - 2], so zoneNumberUnlocked must be
	/// between 2 and zoneMaterials.Length + 1. For example, zone 3 uses zoneMaterials[1].
	/// </summary>
	public Material[] zoneMaterials;

	/// <summary>
	/// Animation stage: 0 idle, 10 set-up, 15 short wait, 20 reveal and fade, 30 text slide, 40
	/// brief pause, 50 button slide, 60 done.
	/// </summary>
	public static int startingStatus = 0;

	//Animation curves for starting shashka title
	public AnimationCurve easeInOutElastic;
	public AnimationCurve sinCurve;
	public AnimationCurve scaleCurve;
	/// <summary>
	/// Progress through the current stage in scaled seconds. It is reset to 0 on every stage
	/// change, so each stage starts its curve from the beginning; sinLerpVal holds the latest curve
	/// sample.
	/// </summary>
	private float lerpVal = 0;
	private float sinLerpVal = 0;
	Vector3 cancelStartingPos, playStartingPos, textStartingPos;
	ActiveButton highlightedButton;
	
	
	
	void Start () {
		startingStatus = 0;
		disableAllButtonClicks = false;
		cam = GameObject.Find ("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		activeButton = null;
		
		SetButtonsAccordingToAspectRatio ();
		
		allButtonVTlist = new Transform[buttonTlist.Length];
		for (int i = 0; i < buttonTlist.Length; i++) {
			allButtonVTlist[i] = buttonTlist[i].parent.Find("Visual_Group");
		}

		// Authored positions are captured once. Stage 10 shifts Cancel and the text up by 150 and
		// Play down by 100 from these, and stages 30 and 50 slide them back.
		cancelStartingPos = transform.Find ("Cancel").localPosition;
		playStartingPos = transform.Find ("Play").localPosition;
		textStartingPos = transform.Find ("Text_Group").localPosition;

		// The keyboard highlight starts on button 0, which doButtonAction treats as Play.
		highlightedButton = new ActiveButton (buttonTlist [0], buttonTlist [0].parent.localScale, 1, 0);
	}

	
	void Update ()
	{				
		// Nothing runs, clicks included, until startingStatus leaves 0.
		if (startingStatus == 0) return;
		StartingShashka ();
		
		
		
		getButtonClicks();
		
		
		ButtonDance ();
    }
	

	
	
	
	void getButtonClicks(){
		if(disableAllButtonClicks)
			return;
	

		// Escape destroys the popup, but the mouse handling below still runs in the same frame
		// because Destroy is deferred.
		if(Input.GetKeyDown(KeyCode.Escape)){
		   print ("Cancel");
		   DestroyPopup();

		} 
		

		
		

		//wait for mouse down
		if(Input.GetMouseButtonDown(0)) {
			activeButton = null;	
			for(int i =0; i < buttonTlist.Length; i++){				
				if(buttonClicked(buttonTlist[i])){
					activeButton = new ActiveButton(buttonTlist[i], buttonTlist[i].parent.localScale, 1, i);
				}
			}
		}
	
	
		if(activeButton != null){
			if(buttonClicked(activeButton.buttonT)){
				activeButton.growScale(0);

			} else
				activeButton.resetScale();				
			
		}
	
	
		//wait for mouse up
		if(Input.GetMouseButtonUp(0) && activeButton != null) {
		
		
			if(buttonClicked(activeButton.buttonT)){						
				// There is no buttonType check here, so a release over any button runs its action.
				Sound_Manager_Script.instance.PlaySound (soundsList.buttonClick);
				
				doButtonAction (activeButton.buttonIndex);
			}
		
			activeButton.resetScale();
			activeButton = null;
		}
	}
	
	
	
	bool buttonClicked(Transform b){
		RaycastHit hit;			
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)){
		   if(hit.transform.name == b.name) return true;
				
		     else return false; 		
		   } else
				return false; 		
	}


	void doButtonAction(int index){

		if(index == 0) {						//Play Button
			print ("Play Now in Zone Unlocked Popup for Zone " + zoneNumberUnlocked);
			AnalyticsManager.logEvent("Play Now in Zone Unlocked Popup for Zone "+zoneNumberUnlocked);

			Camera_Script.cameraInitialZoomFlag = 1;
			disableAllButtonClicks= true;
			StartCoroutine(GameControler_Script.instance.LoadLevel(zoneNumberUnlocked, 1));

		} else if(index == 1) {					//Cancel Button
			print ("Cancel");
			DestroyPopup();
		} 
	}

	
	
	void  SetZoneMaterial ()	{
		transform.Find ("UnlockedZone_Group/UnlockedZone").GetComponent<Renderer>().material = zoneMaterials[zoneNumberUnlocked-2];
	}
	
	void DestroyPopup(){
		this.enabled = false;
		Destroy(this.gameObject);

		MenuSelect_Script.disableAllClicks = false;
		PauseMenu_Script.disableAllButtonClicks = false;

		SuccessMenu_Script.disableAllButtonClicks = false;
		SuccessMenu_Script.successStatus = 97;

		// Restores the alphas that stage 20 lowered and keeps each label's RGB. transform.parent
		// still resolves here because Destroy waits until the frame ends.
		Color levelNumberColor = transform.parent.Find ("LevelNumber/Visual").GetComponent<UILabel>().color;
		transform.parent.Find ("LevelNumber/Visual").GetComponent<UILabel>().color = new Color (levelNumberColor.r, levelNumberColor.g, levelNumberColor.b, 1);

		UILabel successTitle = transform.parent.parent.Find ("Success_Title_Group/Title").GetComponent<UILabel>();
		UILabel pauseTitle = transform.parent.parent.Find ("PauseScreen/Title").GetComponent<UILabel>();
		successTitle.color = new Color (successTitle.color.r, successTitle.color.g, successTitle.color.b, 1);
		pauseTitle.color = new Color (pauseTitle.color.r, pauseTitle.color.g, pauseTitle.color.b, 1);

		transform.parent.Find ("Stars_Group/Star_Group_1/filled").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,1));
		transform.parent.Find ("Stars_Group/Star_Group_2/filled").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,1));
		transform.parent.Find ("Stars_Group/Star_Group_3/filled").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,1));
	}
	

	
	
	
	
	
	void  SetButtonsAccordingToAspectRatio ()	{
		
	}
	
	void ButtonDance(){
		float xOffset,yOffset;
		// Same noise wobble as the other popups but gentler: offsets near ±0.2 give rotation of
		// about ±3 degrees and scale of about 0.96 to 1.04.
		float jump = 1f/(allButtonVTlist.Length+1);
		for(int i= 0; i < allButtonVTlist.Length; i++){
			xOffset  = (Mathf.PerlinNoise((Time.time*0.7f)+(jump*i),0) - 0.5f)*0.4f;
			yOffset  = (Mathf.PerlinNoise(0, (Time.time*0.7f)+(jump*i)) - 0.5f)*0.4f;
			
			
			allButtonVTlist[i].localPosition = new Vector3(xOffset*0.5f, yOffset*0.5f, 0);
			
			allButtonVTlist[i].localEulerAngles = new Vector3 (0,0, xOffset*15);
			allButtonVTlist[i].localScale = new Vector3(xOffset / 5 + 1, yOffset / 5 + 1, 1);
		}
		
		
	}
	
	void StartingShashka ()	{
		// The rays spin at 20 degrees per second in every non-idle stage, including 60.
		transform.Find ("rays").Rotate (0, 0, 20 * Time.deltaTime);
		if (startingStatus == 10) {
			SetZoneMaterial();
			// Everything starts hidden: the zone group at scale 0, BG fully transparent and the
			// rays black, so stage 20 can bring them in.
			transform.localPosition = new Vector3(0,0,-30);
			transform.Find ("UnlockedZone_Group").localScale = new Vector3 (0, 0, 0);
			
			transform.Find("Cancel").localPosition 		= cancelStartingPos + new Vector3(0,150,0);			//offset for closing (up ward) animation
			transform.Find("Play").localPosition 			= playStartingPos + new Vector3(0,-100,0);
			transform.Find("Text_Group").localPosition 	= textStartingPos + new Vector3(0,150,0);				//offset for closing (up ward) animation
			
			
			transform.Find("BG").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,0));
			transform.Find ("rays").GetComponent<Renderer> ().material.SetColor("_Color", new Color(0,0,0,1));
			
			
			startingStatus = 15;
		} else if (startingStatus == 15) {				//doing nothing
			lerpVal += Time.deltaTime;
			if (lerpVal > 0.5f) {
				lerpVal = 0;
				startingStatus = 20;
			}
		} else if (startingStatus == 20) {
			lerpVal += Time.deltaTime * 1;
			
			sinLerpVal = scaleCurve.Evaluate (0.4f + lerpVal * 0.6f);											//animation curve for scale...starting from 0.4 to 1
			// openVector3Lerp does not clamp, so a curve value above 1 briefly overshoots scale 1.
			// At lerpVal 0 the scale is scaleCurve at 0.4, not necessarily 0.
			transform.Find ("UnlockedZone_Group").localScale = openVector3Lerp(new Vector3(0,0,0), new Vector3(1,1,1), sinLerpVal);
			
			
			sinLerpVal = sinCurve.Evaluate (lerpVal);
			transform.Find("BG").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1, sinLerpVal*0.9f));		//adding a little whiteout to bg button since it increases as well
			transform.Find ("rays").GetComponent<Renderer> ().material.SetColor("_Color", new Color(sinLerpVal, sinLerpVal, sinLerpVal, 1));

			// The level number's alpha falls from 1 at sinLerpVal 0 to 0.1 at sinLerpVal 1; at 0.5
			// it is 0.55.
			Color levelNumberColor = transform.parent.Find ("LevelNumber/Visual").GetComponent<UILabel>().color;
			UILabel successTitle = transform.parent.parent.Find ("Success_Title_Group/Title").GetComponent<UILabel>();
			UILabel pauseTitle = transform.parent.parent.Find ("PauseScreen/Title").GetComponent<UILabel>();
			// Label alphas reuse each label's own colour; titles and stars fade twice as fast, so
			// they are gone at sinLerpVal 0.5.
			transform.parent.Find ("LevelNumber/Visual").GetComponent<UILabel>().color = new Color (levelNumberColor.r, levelNumberColor.g, levelNumberColor.b, 0.1f + 0.9f * (1 - sinLerpVal));
			successTitle.color = new Color (successTitle.color.r, successTitle.color.g, successTitle.color.b, 1-sinLerpVal*2);
			pauseTitle.color = new Color (pauseTitle.color.r, pauseTitle.color.g, pauseTitle.color.b, 1-sinLerpVal*2);

			transform.parent.Find ("Stars_Group/Star_Group_1/filled").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,1-sinLerpVal*2));
			transform.parent.Find ("Stars_Group/Star_Group_2/filled").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,1-sinLerpVal*2));
			transform.parent.Find ("Stars_Group/Star_Group_3/filled").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,1-sinLerpVal*2));

			// After about one second, every value is snapped to its end, so the last curve sample
			// does not linger. The stars end at alpha 0.
			if (lerpVal > 1) {
				transform.Find ("UnlockedZone_Group").localScale = new Vector3(1,1,1);
				transform.Find("BG").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,0.9f));		//adding a little whiteout to bg button since it increases as well
				transform.Find ("rays").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1, 1));

				transform.parent.Find ("Stars_Group/Star_Group_1/filled").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,0));
				transform.parent.Find ("Stars_Group/Star_Group_2/filled").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,0));
				transform.parent.Find ("Stars_Group/Star_Group_3/filled").GetComponent<Renderer> ().material.SetColor("_Color", new Color(1,1,1,0));
				lerpVal = 0; startingStatus = 30;
			}
			
		} else if (startingStatus == 30) {
			// At 1.2x speed the text slide takes about 0.83 s; the button slide at 1.4x takes
			// about 0.71 s.
			lerpVal += Time.deltaTime*1.2f;
			
			sinLerpVal = scaleCurve.Evaluate (0.4f + lerpVal * 0.6f);
			transform.Find ("Text_Group").localPosition = openVector3Lerp(textStartingPos + new Vector3(0,150,0), textStartingPos, sinLerpVal);
			
			if (lerpVal > 1) {
				transform.Find ("Text_Group").localPosition = textStartingPos;
				lerpVal = 0; startingStatus = 40;
			}
		} else if (startingStatus == 40) {
			lerpVal += Time.deltaTime;
			// Any frame longer than 0.01 s ends this stage, so below 100 fps it lasts a single
			// frame.
			if (lerpVal > 0.01f) {
				lerpVal = 0; startingStatus = 50;
			}
			
		} else if (startingStatus == 50) {
			lerpVal += Time.deltaTime*1.4f;
			
			
			sinLerpVal = scaleCurve.Evaluate (0.4f + lerpVal * 0.6f);
			transform.Find("Cancel").localPosition = openVector3Lerp(cancelStartingPos + new Vector3(0,150,0), cancelStartingPos, sinLerpVal);
			transform.Find("Play").localPosition = openVector3Lerp(playStartingPos + new Vector3(0,-100,0), playStartingPos, sinLerpVal);
			
			if (lerpVal > 1) {
				transform.Find("Cancel").localPosition = cancelStartingPos;
				transform.Find("Play").localPosition = playStartingPos;
				// No branch matches 60, so from here only the rays rotation runs.
				lerpVal = 0; startingStatus = 60;
			}
		}
	}
	
	/// <summary>
	/// Linear interpolation without clamping t, unlike Vector3.Lerp. Start (0,150,0), end (0,0,0)
	/// and t 1.1 give (0,-15,0), which lets curves overshoot.
	/// </summary>
	Vector3 openVector3Lerp (Vector3 startVector, Vector3 endVector3, float t) {
		return new Vector3(startVector.x + (endVector3.x - startVector.x)*t, startVector.y + (endVector3.y - startVector.y)*t, startVector.z + (endVector3.z - startVector.z)*t);
	}
	
	
	/// <summary>
	/// Enter runs the highlighted button's action. Up, right, W or D move from 0 to 1, and down,
	/// left, S or A move from 1 to 0. The index is read before the end-of-frame wait, so the action
	/// uses the button highlighted at the press.
	/// </summary>
	IEnumerator GetKeyInputs(){
		
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)){
			int i = highlightedButton.buttonIndex;
			highlightedButton.resetScale ();
			yield return new WaitForEndOfFrame ();
			Sound_Manager_Script.instance.PlaySound (soundsList.buttonClick);
			doButtonAction (i);
			
			yield break;
		}
		
		
		int newIndex = highlightedButton.buttonIndex;
		
		if(highlightedButton.buttonIndex == 0){
			if(Input.GetKeyDown(KeyCode.UpArrow) ||  Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.RightArrow) ||  Input.GetKeyDown(KeyCode.D) ) {
				newIndex = 1;
			}
		} else if(highlightedButton.buttonIndex == 1){
			if(Input.GetKeyDown(KeyCode.DownArrow) ||  Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.LeftArrow) ||  Input.GetKeyDown(KeyCode.A) ) {
				newIndex = 0;
			} 
		}
		
		// The highlight is rebuilt on every call, even when the index has not changed.
		highlightedButton.resetScale ();
		highlightedButton = new ActiveButton (buttonTlist [newIndex], buttonTlist [newIndex].parent.localScale, 1, newIndex);
		highlightedButton.growScaleHighlight (1f);
		
		
	}
	
	void ScaleDownButtons(){
		// Sets fixed local scales on the text and both buttons; nothing here restores their
		// earlier scales.
		transform.Find ("Text_Group").localScale = new Vector3(0.7f, 0.7f, 1);
		transform.Find ("Cancel").localScale = new Vector3 (5,5,1);
		transform.Find ("Play").localScale = new Vector3 (20,10,1);
		
	}
	
}
