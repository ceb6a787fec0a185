/*
 * Runs a two-button quit confirmation, using the same press mechanism as the other popups. Mouse
 * down chooses the button under the cursor, holding swells it, and release over it plays a tap and
 * runs slot 0 (cancel) or slot 1 (quit). Escape also cancels. The buttons wobble with Perlin noise
 * each frame, and closing the popup re-enables menu clicks.
 */
using UnityEngine;

public class ExitGame_Script : MonoBehaviour {

	public Transform[] buttonTlist;
	public Camera cam;
	private ActiveButton activeButton;
	private Transform[] allButtonVTlist;
	/// <summary>
	/// Static and shared across instances; Start resets it to 1.
	/// </summary>
	static public float fontScaling=1.0f; 

	ActiveButton highlightedButton;

	void  Start (){
		int i=0;
		fontScaling=1;

		if(GameObject.Find("MenuGroup")){
			cam=GameObject.Find("Main Camera").GetComponent<Camera>();
		}else if(GameObject.Find("Level_Stage_Group")){
			cam=GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		}

		activeButton=null;
		
		SetButtonsAccordingToAspectRatio();
		
		allButtonVTlist=new Transform[buttonTlist.Length];
		
		for(i=0;i<buttonTlist.Length;i++){
			allButtonVTlist[i]=buttonTlist[i].parent.Find("Visual_Group");
		}
		Localization_Script.instance.ChangeExitGameText(transform);

		// The keyboard highlight starts on slot 0, the cancel slot.
		highlightedButton=new ActiveButton(buttonTlist[0] ,buttonTlist[0].parent.localScale,1,0);
	}

	void Update () {

		getButtonClicks();

		ButtonDance();

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			print ("Cancel in Exit Game Menu");
			AnalyticsManager.logEvent ("Cancel in Exit Game Menu");
			DestroyPopup(true);
		}
	}

	void  getButtonClicks ()  {
		int i=0;
		
		if(Input.GetMouseButtonDown(0)){
			activeButton=null;
			for(i=0;i<buttonTlist.Length;i++){
				if(buttonClicked(buttonTlist[i])){
					// When several listed buttons are under the cursor, the last one in list order
					// becomes active.
					activeButton=new ActiveButton(buttonTlist[i] ,buttonTlist[i].parent.localScale,1,i);
				}
			}
		}
		
		if(activeButton!=null){
			if(buttonClicked(activeButton.buttonT)){		
				activeButton.growScale(0);
			}else{
				activeButton.resetScale();
			}
			
		}
		
		
		if(Input.GetMouseButtonUp(0) && activeButton!=null){
			if(buttonClicked(activeButton.buttonT)){
				if(GameControler_Script.instance){
					GameControler_Script.instance.PlayTapSound();
				}
				if(activeButton.buttonType==1){
					doButtonAction(activeButton.buttonIndex);
				}
			}
			
			activeButton.resetScale();
			activeButton=null;
		} 
	}

	bool  buttonClicked (Transform b)  {
		RaycastHit hit;
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition) , out hit)){
			// Compares names against the nearest collider under the cursor, so buttons need
			// distinct names.
			if(hit.transform.name==b.name){
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}

	void  doButtonAction (int index){
		

		
		if(index==0){  //cancel
			print ("Cancel in Exit Game Menu");
			AnalyticsManager.logEvent ("Cancel in Exit Game Menu");
			DestroyPopup(true);
		}else if(index==1){ //exit game yes
			print ("Yes in Exit Game Menu");
			AnalyticsManager.logEvent ("Yes in Exit Game Menu");
			
			// Moves the popup off-screen before quitting. In the editor, where Application.Quit is
			// ignored, the popup is still destroyed on the next line.
			base.transform.localPosition=new Vector3(1000,1000,1000);
			
			Application.Quit();
			DestroyPopup(true);
		}
	}

	void  SetButtonsAccordingToAspectRatio ()  {
	}

	void  ButtonDance ()  {
		float modifierX;
		float modifierY;

		float offset=1f/(allButtonVTlist.Length+1f);
		
		// Each modifier is (noise − 0.5) × 0.4, about ±0.2. At 0.2 a visual shifts 0.1, turns 10°
		// and scales to 1.1.
		for(int i=0; i<allButtonVTlist.Length;i++){
			modifierX=(Mathf.PerlinNoise(Time.time*0.7f+offset*i,0)-0.5f)*0.4f;
			modifierY=(Mathf.PerlinNoise(0,Time.time*0.7f+offset*i)-0.5f)*0.4f;
			
			//wobble position
			allButtonVTlist[i].localPosition=new Vector3(modifierX*0.5f,modifierY*0.5f,0);
			//wobble rotation
			allButtonVTlist[i].localEulerAngles=new Vector3(0,0,modifierX*50);
			
			//wobble size
			allButtonVTlist[i].localScale=new Vector3(modifierX/2+1,modifierY/2+1,1);
		}
	}

	/// <summary>
	/// Passing false only parks the popup at 1000,1000,1000. Either way, clicks in the menu scene
	/// are re-enabled.
	/// </summary>
	void  DestroyPopup ( bool shouldDestroy )  {
		if(shouldDestroy){
			this.enabled=false;
			Destroy(gameObject);
		}else{
			transform.localPosition=new Vector3(1000,1000,1000);
		}
		
		MenuSelect_Script.disableAllClicks=false;
	}

	/// <summary>
	/// Enter runs the highlighted slot. Left moves from slot 0 to slot 1 and right moves from slot
	/// 1 to slot 0, and the highlight is rebuilt on every call.
	/// </summary>
	void  GetKeyInputs ()  {
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)){
			int i=highlightedButton.buttonIndex;
			highlightedButton.resetScale();
			GameControler_Script.instance.PlayTapSound();
			doButtonAction(i);
			return;
		}
		
		int index=highlightedButton.buttonIndex;
		
		if(highlightedButton.buttonIndex==0){
			if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.A)){
				index=1;
			}
		}else if(highlightedButton.buttonIndex==1){
			if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.D)){
				index=0;
			}
		}
		
		highlightedButton.resetScale();
		highlightedButton=new ActiveButton(buttonTlist[index] ,buttonTlist[index].parent.localScale,1,index);
		highlightedButton.growScaleHighlight(0);
	}

	void  ScaleDownButtons ()  {
		// Shrinks the Yes and No hit areas and visuals, then places the buttons 3 units to the
		// left and right, at y −2.5.
		transform.Find("Yes/YesButton").localScale=new Vector3(0.25f,0.25f,1);       
		transform.Find("Yes/Visual_Group/Visual").localScale=new Vector3(0.2f,0.2f,1);
		transform.Find("No/NoButton").localScale=new Vector3(0.25f,0.25f,1);       
		transform.Find("No/Visual_Group/Visual").localScale=new Vector3(0.18f,0.18f,1);
		transform.Find("Yes").localPosition=new Vector3(-3,-2.5f,15);
		transform.Find("No").localPosition=new Vector3(3,-2.5f,15);
	}
}
