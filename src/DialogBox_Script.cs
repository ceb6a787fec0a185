/*
 * Runs a popup that shows a message with one of three button layouts and runs a numbered action
 * when a button is released. The caller first calls InitButtons, which stores the layout type and
 * sets the texts, then InitButtonActions, which reads that type to fill a five-slot action table.
 * A press picks the button under the cursor on mouse down and swells it while the cursor stays on
 * it. Releasing over the same button plays a tap, runs the slot's action and destroys the popup.
 * Escape also closes it, and every frame the buttons wobble with Perlin noise.
 */
using UnityEngine;

public class DialogBox_Script : MonoBehaviour {

	public Transform[] buttonTlist;
	public Camera cam;
	private ActiveButton activeButton;
	private Transform[] allButtonVTlist;
	/// <summary>
	/// Static, so it is shared by every instance, and each Start resets it to 1.
	/// </summary>
	static public float fontScaling=1.0f; 

	ActiveButton highlightedButton;
	/// <summary>
	/// Indexed by button slot. For layouts 1 and 2, slots 0 and 1 are used; for layout 3, slots 2
	/// to 4. The value 100 means no action.
	/// </summary>
	int[] buttonActions;
	int currentMenuType=1; //1 - textBox,  2-  YN,  3-  3BUTTON

	void  Start (){
		int i=0;
		fontScaling=1;

		// The camera is picked by which scene group exists. If neither group is found, cam keeps
		// its Inspector value.
		if(GameObject.Find("MenuGroup")){
			cam=GameObject.Find("Main Camera").GetComponent<Camera>();
		}else if(GameObject.Find("Level_Stage_Group")){
			cam=GameObject.Find("Level_Stage_Group/HUD_Camera").GetComponent<Camera>();
		}

		activeButton=null;
		
		SetButtonsAccordingToAspectRatio();
		
		allButtonVTlist=new Transform[buttonTlist.Length];
		
		for(i=0;i<buttonTlist.Length;i++){
			// Each button collider's parent holds a "Visual_Group" child. ButtonDance moves this
			// child, so the collider itself stays still.
			allButtonVTlist[i]=buttonTlist[i].parent.Find("Visual_Group");
		}
		Localization_Script.instance.ChangeDialogBoxText(transform);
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
		
		// On mouse down, the last button in list order that is under the cursor wins.
		if(Input.GetMouseButtonDown(0)){
			activeButton=null;
			for(i=0;i<buttonTlist.Length;i++){
				if(buttonClicked(buttonTlist[i])){
					activeButton=new ActiveButton(buttonTlist[i] ,buttonTlist[i].parent.localScale,1,i);
				}
			}
		}
		
		if(activeButton!=null){
			// Dragging off a held button shrinks it back, and dragging back on swells it again.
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
				// Only buttons with type 1 run an action. Every button built here uses type 1.
				if(activeButton.buttonType==1){
					doButtonAction(activeButton.buttonIndex);
				}
			}
			
			activeButton.resetScale();
			activeButton=null;
		} 
	}

	/// <summary>
	/// Matches by name against the nearest collider hit by the ray, so two buttons that share a
	/// name would both count as hit.
	/// </summary>
	bool  buttonClicked (Transform b)  {
		RaycastHit hit;
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition) , out hit)){
			if(hit.transform.name==b.name){
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}

	/// <summary>
	/// Needs buttonActions, so InitButtonActions must run before a button can be released. Every
	/// branch, including code 100, ends by destroying the popup.
	/// </summary>
	void  doButtonAction (int index){
		if(buttonActions[index]==1){ //gc not signed
			print ("OK in GC not signed in");
			AnalyticsManager.logEvent ("OK in GC not signed in");

		}else if(buttonActions[index]==2){ //update new version
			print ("Yes in Update New Version");
			AnalyticsManager.logEvent ("Yes in Update New Version");
			// Opens the line at htmlPading+2 of the downloaded webData, after splitting it on
			// newlines.
			Application.OpenURL(GameControler_Script.webData.Split('\n')[(GameControler_Script.htmlPading+2)]);
		}else if(buttonActions[index]==3){ //skip update new version
			print("Later in Update New Version");
			AnalyticsManager.logEvent ("Later in Update New Version");
		}else if(buttonActions[index]==4){ //rate menu yes
			
			// Only Yes and No clear showRateDialog and save. Later leaves the flag as it is.
			GameControler_Script.showRateDialog=false;
			GameControler_Script.instance.SaveStats();	

			print("Yes in Rate Menu");
			AnalyticsManager.logEvent ("Yes in Rate Menu");

			Application.OpenURL("macappstore://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=YOUR_APP_ID&displayable-kind=30");
		}else if(buttonActions[index]==5){ //rate menu later
			print("Later in Rate Menu");
			AnalyticsManager.logEvent ("Later in Rate Menu");
		}else if(buttonActions[index]==6){ //rate menu NO
			
			GameControler_Script.showRateDialog=false;
			GameControler_Script.instance.SaveStats();	

			print("No in Rate Menu");
			AnalyticsManager.logEvent ("No in Rate Menu");
		}
		DestroyPopup(true);
	}

	void  SetButtonsAccordingToAspectRatio ()  {
	}

	void  ButtonDance ()  {
		float modifierX;
		float modifierY;

		// Gives each button its own phase step of 1/(n+1) through the noise; with 5 buttons that
		// is about 0.167.
		float offset=1f/(allButtonVTlist.Length+1f);
		
		// Each modifier is (noise − 0.5) × 0.4, about ±0.2. The first two visuals wobble more: at
		// 0.2 they turn 10° and scale to 1.1. The others turn 2° and scale to 1.04.
		for(int i=0; i<2;i++){
			modifierX=(Mathf.PerlinNoise(Time.time*0.7f+offset*i,0)-0.5f)*0.4f;
			modifierY=(Mathf.PerlinNoise(0,Time.time*0.7f+offset*i)-0.5f)*0.4f;
			
			allButtonVTlist[i].localPosition=new Vector3(modifierX*0.5f,modifierY*0.5f,0);
			//wobble rotation
			allButtonVTlist[i].localEulerAngles=new Vector3(0,0,modifierX*50);
			
			//wobble size
			allButtonVTlist[i].localScale=new Vector3(modifierX/2+1,modifierY/2+1,1);
			
		}
		
		for(int i=2; i<allButtonVTlist.Length;i++){
			modifierX=(Mathf.PerlinNoise(Time.time*0.7f+offset*i,0)-0.5f)*0.4f;
			modifierY=(Mathf.PerlinNoise(0,Time.time*0.7f+offset*i)-0.5f)*0.4f;
			
			allButtonVTlist[i].localPosition=new Vector3(modifierX*0.2f,modifierY*0.2f,0);
			//wobble rotation
			allButtonVTlist[i].localEulerAngles=new Vector3(0,0,modifierX*10);
			
			//wobble size
			allButtonVTlist[i].localScale=new Vector3(modifierX/5+1,modifierY/5+1,1);
		}
	}

	/// <summary>
	/// Passing false parks the popup at 1000,1000,1000 instead of destroying it. Both paths
	/// re-enable clicks in the menu and success screens.
	/// </summary>
	void  DestroyPopup ( bool shouldDestroy )  {
		if(shouldDestroy){
			this.enabled=false;
			Destroy(gameObject);
		}else{
			transform.localPosition=new Vector3(1000,1000,1000);
		}
		
		MenuSelect_Script.disableAllClicks=false;
		SuccessMenu_Script.disableAllButtonClicks=false;
	}

	/// <summary>
	/// Enter runs the highlighted slot's action. Arrows or WASD move the highlight: in layout 2
	/// between 0 and 1; in layout 3, slot 2 sits above slots 3 (left) and 4 (right). Each call
	/// rebuilds the highlight even when the index is unchanged.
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
		
		if(currentMenuType==2){ //for YN
			if(highlightedButton.buttonIndex==0){
				if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.D)){
					index=1;
				}
			}else if(highlightedButton.buttonIndex==1){
				if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.A)){
					index=0;
				}
			}			
		}else if(currentMenuType==3){ //for 3 buttons
			if(highlightedButton.buttonIndex==2){
				if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.D)){
					index=4;
				}else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.A)){
					index=3;
				}else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.S)){
					index=3;
				}
			}else if(highlightedButton.buttonIndex==3){
				if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.D)){
					index=4;
				}else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.W)){
					index=2;
				}
			}else if(highlightedButton.buttonIndex==4){
				if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.A)){
					index=3;
				}else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.W)){
					index=2;
				}
			}				
		}
		
		highlightedButton.resetScale();
		highlightedButton=new ActiveButton(buttonTlist[index] ,buttonTlist[index].parent.localScale,1,index);
		highlightedButton.growScaleHighlight(0);
	}

	void  ScaleDownButtons ()  {
	}

	/// <summary>
	/// Unused buttons are parked at 1000,1000,1000 rather than disabled. The highlight starts on
	/// slot 0, or on slot 2 for layout 3. Button texts default to empty strings.
	/// </summary>
	public void  InitButtons ( int menuType  ,   string title  ,   string button1Text ="" ,   string button2Text = ""  ,   string button3Text = "")  {
		currentMenuType=menuType;
		highlightedButton=new ActiveButton(buttonTlist[0] ,buttonTlist[0].parent.localScale,1,0);
		int index=highlightedButton.buttonIndex;
		if(menuType==1){
			index=0;
			transform.Find("button1").localPosition=new Vector3(1000,1000,1000);
			transform.Find("button2").localPosition=new Vector3(1000,1000,1000);
			transform.Find("button3").localPosition=new Vector3(1000,1000,1000);
			transform.Find("No").localPosition=new Vector3(1000,1000,1000);
			transform.Find("Yes").localPosition=new Vector3(0,-4,15);
			transform.Find("Text").localPosition=new Vector3(0,3,15);
		}else if(menuType==2){ //for yes no
			index=0;
			transform.Find("button1").localPosition=new Vector3(1000,1000,1000);
			transform.Find("button2").localPosition=new Vector3(1000,1000,1000);
			transform.Find("button3").localPosition=new Vector3(1000,1000,1000);
			transform.Find("Text").localPosition=new Vector3(0,3,15);
		}else if(menuType==3){ //for 3 button
			index=2;
			transform.Find("No").localPosition=new Vector3(1000,1000,1000);
			transform.Find("Yes").localPosition=new Vector3(1000,1000,1000);
		}
		
		transform.Find("Text").GetComponent<UILabel>().text=title;
		transform.Find("button1/Visual_Group/text").GetComponent<UILabel>().text=button1Text;
		transform.Find("button2/Visual_Group/text").GetComponent<UILabel>().text=button2Text;
		transform.Find("button3/Visual_Group/text").GetComponent<UILabel>().text=button3Text;	

		highlightedButton.resetScale();
		highlightedButton=new ActiveButton(buttonTlist[index] ,buttonTlist[index].parent.localScale,1,index);
		highlightedButton.growScaleHighlight(0);
	}


	public void  InitButtonActions ( int button1Action  ,   int button2Action = 100  ,   int button3Action = 100 )  {
		// All five slots start at 100, so slots the layout does not use do nothing except close
		// the popup.
		buttonActions=new int[5];
		for(int i=0;i<buttonActions.Length;i++){
			buttonActions[i]=100; //100 denote no action 
		}
		
		if(currentMenuType==1){ //for textbox
			buttonActions[0]=button1Action;
		}else if(currentMenuType==2){ //for yes no		
			buttonActions[0]=button1Action;
			buttonActions[1]=button2Action;
		}else if(currentMenuType==3){ //for 3 button
			buttonActions[2]=button1Action;
			buttonActions[3]=button2Action;
			buttonActions[4]=button3Action;
		}		
	}
}
