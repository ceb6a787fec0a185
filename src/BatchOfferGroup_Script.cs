/*
 * Shows an offer popup whose button visuals wobble with Perlin noise. Presses come from raycasts
 * through whichever camera the scene provides. Button 0 and Escape both log an analytics event,
 * destroy the popup and re-enable menu clicks.
 */
using UnityEngine;

public class BatchOfferGroup_Script : MonoBehaviour {
	
	public Transform[] buttonTlist;
	public Camera cam;

	
	private ActiveButton activeButton;
	private Transform[] allButtonVTlist;
	
	
	
	
	
	// Use this for initialization
	void Start () {
		int i = 0;
		
		// In a menu scene it uses the main camera and in a level the HUD camera; otherwise the
		// Inspector value stays.
		if(GameObject.Find("MenuGroup")) {
			cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		}
		else if(GameObject.Find("Level_Stage_Group")) {
			cam = GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		}
		
		activeButton = null;
		SetButtonsAccordingToAspectRatio();
		
		allButtonVTlist = new Transform[buttonTlist.Length];
		for(i = 0; i < buttonTlist.Length; i++) {
			// Each button's sibling Visual_Group is the part ButtonDance animates, so the collider
			// used for raycasts stays still.
			allButtonVTlist[i] = buttonTlist[i].parent.Find("Visual_Group");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		getButtonClicks();
		ButtonDance();
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			print("Yes in Batch Offer Menu");
			AnalyticsManager.logEvent("Yes in Batch Offer Menu");
			DestroyPopup(true);
		}
	}
	
	/// <summary>
	/// On press it records the last button under the pointer; while held, that button grows if it
	/// is still pointed at and resets if not; on release over it the action runs, so dragging off
	/// cancels the press.
	/// </summary>
	void getButtonClicks() {
		int i = 0;
		if(Input.GetMouseButtonDown(0)) {
			activeButton = null;
			for(i = 0; i < buttonTlist.Length; i++) {
				
				if(buttonClicked(buttonTlist[i])) {
					activeButton = new ActiveButton(buttonTlist[i],buttonTlist[i].parent.localScale,1,i);
				}
			}
		}
		
		if(activeButton != null) {
			if(buttonClicked(activeButton.buttonT)) {
				activeButton.growScale(0f);
			}
			else {
				activeButton.resetScale();
			}
		}
		
		if(Input.GetMouseButtonUp(0)) {
			if(activeButton != null) {
				if(buttonClicked(activeButton.buttonT)) {
					if(GameControler_Script.instance) {
						GameControler_Script.instance.PlayTapSound();
					}
					if(activeButton.buttonType == 1) {
						doButtonAction(activeButton.buttonIndex);
					}
				}
				activeButton.resetScale();
				activeButton = null;
			}
		}
		
	}
	
	
	bool buttonClicked(Transform b) {
		RaycastHit hit;
		
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) {
			// Buttons are matched by name, so any hit object with the same name counts as a click.
			if(hit.transform.name == b.name) {
				return true;
			}
			return false;
		}
		return false;
	}
	
	void doButtonAction(int index) {
		if(index == 0) {
			print("Yes in Batch Offer Menu");
			AnalyticsManager.logEvent("Yes in Batch Offer Menu");
			DestroyPopup(true);
		}
	}
	
	void SetButtonsAccordingToAspectRatio () {
	}
	
	void ButtonDance () {
		float xVarP,yVarP;
		// Gives each button a different noise offset so they move out of phase; with 3 buttons the
		// offsets are 0.25 apart.
		float stepping = 1f/(allButtonVTlist.Length+1f);
		
		for(int i = 0 ; i < allButtonVTlist.Length; i++) {
			xVarP = (Mathf.PerlinNoise(Time.time*0.7f + stepping*i,0f)-0.5f)*0.4f;
			yVarP = (Mathf.PerlinNoise(0,Time.time*0.7f + stepping*i)-0.5f)*0.4f;
			// Noise near 0–1 gives xVarP around ±0.2, so about ±0.1 of offset, ±10° of tilt and a
			// scale of 0.9–1.1.
			allButtonVTlist[i].localPosition = new Vector3(xVarP*0.5f,yVarP*0.5f,0.0f);
			allButtonVTlist[i].localEulerAngles = new Vector3(0,0,xVarP*50f);
			allButtonVTlist[i].localScale = new Vector3(xVarP/2f+1f,yVarP/2f+1f,1f);
		}		
		
	}
	
	/// <summary>
	/// true destroys the popup; false only parks it off-screen so it can be reused.
	/// </summary>
	void DestroyPopup(bool shouldDestroy) {
		if(shouldDestroy) {
			enabled = false;
			Destroy(gameObject);
		}
		else {
			transform.localPosition = new Vector3(1000f,1000f,1000f);			
		}
		
		MenuSelect_Script.disableAllClicks = false;
	}
}
