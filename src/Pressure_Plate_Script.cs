/*
 * Drives a pressure plate tied to a gate: while something rests on it the gate's collider is off,
 * the plate's Button_Group flattens and the gate materials fade to black, and leaving reverses
 * this. Trigger events change state only while the camera is in levelStartTutScaleWait, and
 * FixedUpdate eases the visuals toward the current state. Non-crate presses feed a shared counter
 * checked for the Button Masher achievement.
 */
using UnityEngine;

public class Pressure_Plate_Script : MonoBehaviour {
	
	bool buttonPushed;
	Collider gateCollider;
	
	Transform buttonGroupTransform;
	
	/// <summary>
	/// Flattened y-scale target while pushed; the released target is 1.
	/// </summary>
	float pushedButtonScale = 0.3f;
	float currentButtonScale;
	/// <summary>
	/// Gate brightness, 1 full white, eased to 0 while pushed.
	/// </summary>
	float lerpValue = 1.0f;
	
	Material mainGateMaterial;
	Material lowerGlowMaterial;
	
	// Use this for initialization
	void  Start (){
		gateCollider = transform.parent.parent.Find("Gate_Main_Group/gate_collider").GetComponent<Collider>();
		
		mainGateMaterial = transform.parent.parent.Find("Gate_Main_Group/Gate_Scale_Group/Main_Gate").GetComponent<Renderer>().material;
		lowerGlowMaterial = transform.parent.parent.Find("Gate_Main_Group/Gate_Scale_Group/Lower_Glow").GetComponent<Renderer>().material;
		
		buttonGroupTransform = transform.parent.Find("Button_Group");
		currentButtonScale = buttonGroupTransform.localScale.y;
	}
	
	void  FixedUpdate ()  {
		if(InGame_Script.levelSuccess || InGame_Script.gamePaused){
			return;
		}
		if(buttonPushed){
			// Exponential ease: each tick covers fixedDeltaTime * 10 of the remaining gap, for
			// example 20% at a 0.02 s step.
			currentButtonScale = Mathf.Lerp(currentButtonScale, pushedButtonScale, Time.fixedDeltaTime*10f);
			lerpValue = Mathf.Lerp(lerpValue, 0f, Time.fixedDeltaTime*8f);
			mainGateMaterial.SetColor("_Color", new Color(lerpValue,lerpValue,lerpValue, 1.0f));
			lowerGlowMaterial.SetColor("_Color", new Color(lerpValue,lerpValue,lerpValue, 1.0f));
		}
		else{
			currentButtonScale = Mathf.Lerp(currentButtonScale, 1f, Time.fixedDeltaTime*10f);
			lerpValue = Mathf.Lerp(lerpValue, 1.0f, Time.fixedDeltaTime*8);
			mainGateMaterial.SetColor("_Color", new Color(lerpValue,lerpValue,lerpValue, 1.0f));
			lowerGlowMaterial.SetColor("_Color", new Color(lerpValue,lerpValue,lerpValue, 1.0f));
		}
		
		buttonGroupTransform.localScale = new Vector3(buttonGroupTransform.localScale.x, currentButtonScale, buttonGroupTransform.localScale.z);
		
	}
	
	void  OnTriggerEnter (Collider other){
		
		if(Camera_Script.cameraState != cameraStates.levelStartTutScaleWait){
			return;
		}
		
		if(!buttonPushed){
			// Crates press the plate without counting toward numButtonsPressed.
			if(!other.name.Contains("Crate")){
				Ach_Script.numButtonsPressed++;
			}
			PushButton ();
		}
	}
	
	void  OnTriggerStay (Collider other){
		
		if(Camera_Script.cameraState != cameraStates.levelStartTutScaleWait){
			return;
		}
		
		// Stay repeats Enter's check, so an object already on the plate when input becomes allowed
		// still pushes it.
		if(!buttonPushed){
			if(!other.name.Contains("Crate")){
				Ach_Script.numButtonsPressed++;
			}
			PushButton ();
		}
	}
	
	void  OnTriggerExit (Collider other){
		
		
		if(Camera_Script.cameraState != cameraStates.levelStartTutScaleWait){
			return;
		}
		
		
		if(buttonPushed){
			if(!other.name.Contains("Crate")){
				Ach_Script.numButtonsPressed--;
			}
			ReleaseButton ();
		}
	}
	
	void  PushButton (){
		// Turning the gate's collider off is what lets objects pass the gate.
		gateCollider.enabled = false;
		buttonPushed = true;
		Sound_Manager_Script.instance.PlaySound(soundsList.pressurePlate);

		if(InGame_Script.loadedFromMenu){
			if(! Ach_Script.achUnlocked[21]){
				// "Button Masher" acheivement
				if(Ach_Script.numButtonsPressed >= 2){
					Ach_Script.instance.UnlockAchievement(21);
				}
			}
		}
	}
	
	void  ReleaseButton (){
		gateCollider.enabled = true;
		buttonPushed = false;
		Sound_Manager_Script.instance.PlaySound(soundsList.pressurePlateReverse);
	}
	
	
}
