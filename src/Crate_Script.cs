/*
 * Moves a physics crate, remembers where it last stood safely, and respawns it there after it
 * touches a layer-12 object. Each physics step decides whether the crate is grounded. Once it
 * lands or has moved far enough, it stores its offset from the level part beneath it in one of two
 * alternating slots. A hit from a layer-12 object puts it in a timed sink, wait and regrow
 * sequence driven by deadState. For the camera zoom-out, SetInitialVariablesForCameraZoomOut must
 * run before MoveCrateWhenCameraZoomingOut, which blends between the positions it stored.
 */
using UnityEngine;

public class Crate_Script : MonoBehaviour {

	/// <summary>
	/// The two slots hold the crate's offset from the level part under it rather than a world
	/// position, so a respawn point follows that part if it moves.
	/// </summary>
	private Vector3 lastKnownGroundedPosition1;
	private Vector3 lastKnownGroundedPosition2;
	private Transform lastGoodGroundedTransform1;
	private Transform lastGoodGroundedTransform2;
	private Transform myTransform;

	/// <summary>
	/// Names the slot the next recording goes into. It starts at 2, so the first recording
	/// overwrites slot 2 and slot 1 keeps the spawn offset from Start.
	/// </summary>
	private int groundedPositionIndex = 2;
	/// <summary>
	/// 0 means alive, 10 sinking, 20 hidden and waiting, 30 growing back; DeathMode steps through
	/// them.
	/// </summary>
	private int deadState;

	private float deadTime;

	private float deadY;

	private float velocityY;

	private bool grounded=true;
	private Vector3 crateInitialPos;
	private float crateX, crateY;
	private bool crateWasInAir;

	void  Start (){
		myTransform = transform;

		RaycastHit hit;
		// Casts a ray from 1 unit above the crate, 10 units downward. On a layer-8 hit it places
		// the crate 0.05 above the hit point.
		if(Physics.Raycast (myTransform.position+new Vector3(0,1,0),new Vector3 (0,-1,0),out hit,10)&& hit.collider.gameObject.layer==8){
			myTransform.position=hit.point+new Vector3(0,0.05f,0);
			grounded=true;
		}

		lastGoodGroundedTransform1= GameObject.Find("Level_Parts_Group").GetComponent<Shuffle_Script>().ReturnTransfromContainingPoint(myTransform.position);
		lastGoodGroundedTransform2=lastGoodGroundedTransform1;
		lastKnownGroundedPosition1=myTransform.position- lastGoodGroundedTransform1.position;
		lastKnownGroundedPosition2=myTransform.position- lastGoodGroundedTransform2.position;

	}

	void FixedUpdate(){
		// Returning here also freezes a death sequence partway through until play resumes.
		if(InGame_Script.levelSuccess || InGame_Script.gamePaused){
			return;
		}

		if(deadState==0){
			
			if(GetComponent<Rigidbody>().velocity.sqrMagnitude>1000){ //crate is stuck somewhere and is unable to free itself, in this case
				GetComponent<Rigidbody>().AddForce(0,200,0);
			}
			
			// A vertical speed under 1 in either direction counts as grounded.
			velocityY=GetComponent<Rigidbody>().GetPointVelocity(transform.InverseTransformPoint(new Vector3(0,0,0))).y;
			if(Mathf.Abs(velocityY)<1f){
				grounded=true;	
			}	else{
				// While airborne, the horizontal velocity loses 10% every physics step and the z
				// velocity is forced to 0.
				float vX=GetComponent<Rigidbody>().velocity.x*0.9f;
				GetComponent<Rigidbody>().velocity=new Vector3(vX,GetComponent<Rigidbody>().velocity.y,0);
				grounded=false;
				crateWasInAir=true;
			}
			
			if(grounded && deadState==0){ //check for stuck condition only if the crate is grounded
				// A landing always records a position, whatever distance the crate has covered.
				if(crateWasInAir){
					ChangeLastKnownGroundedPosition();
					crateWasInAir=false;
				}
				
				if(CheckForGroundedPosition()){
					ChangeLastKnownGroundedPosition();
				}
			}
		}	else{
			DeathMode();
		}
		
	}

	/// <summary>
	/// Compares the current offset with the slot written most recently, which is the one opposite
	/// groundedPositionIndex. It returns true past a squared distance of 8 (about 2.83 units); for
	/// example, a 3-unit move along x gives 9 &gt; 8.
	/// </summary>
	bool CheckForGroundedPosition(){
		if(groundedPositionIndex==1){
			if((lastKnownGroundedPosition2-(myTransform.position- lastGoodGroundedTransform2.position)).sqrMagnitude>8){
				return true;
			}
		}else if(groundedPositionIndex==2){
			if((lastKnownGroundedPosition1-(myTransform.position- lastGoodGroundedTransform1.position)).sqrMagnitude>8){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// If the ray misses layer 8, both slots and the index stay unchanged.
	/// </summary>
	void ChangeLastKnownGroundedPosition(){
		RaycastHit hit;
		if(Physics.Raycast (myTransform.position+new Vector3(0,1,0),new Vector3 (0,-1,0),out hit,10)&& hit.collider.gameObject.layer==8){
			if(groundedPositionIndex==1){
				lastGoodGroundedTransform1=hit.transform;
				lastKnownGroundedPosition1=myTransform.position- lastGoodGroundedTransform1.position;
				groundedPositionIndex=2;
			}else if(groundedPositionIndex==2){
				lastGoodGroundedTransform2=hit.transform;
				lastKnownGroundedPosition2=myTransform.position- lastGoodGroundedTransform2.position;
				groundedPositionIndex=1;
			}
		}
	}

	void OnCollisionEnter(Collision collision) {
		// crate dies
		if(collision.gameObject.layer==12 && deadState==0){
			MakeItDead();
		}	
	}


	/// <summary>
	/// Repeats the check on every contact frame, so a hazard that was already touching the crate
	/// when it came back to life still kills it. The deadState guard starts only one sequence.
	/// </summary>
	void OnCollisionStay (Collision collision) {
		// crate dies
		if(collision.gameObject.layer==12 && deadState==0){
			MakeItDead();
		}	
	}

	void  MakeItDead (){
		if(InGame_Script.loadedFromMenu && Ach_Script.achUnlocked[17]==false){
			Ach_Script.instance.UnlockAchievement(17);
		}
		
		deadY=myTransform.position.y;
		deadTime=0;
		deadState = 10;		
		GetComponent<Rigidbody>().isKinematic=true;
		Input_Script.someoneIsDead=true;

	}

	/// <summary>
	/// Stage 10 sinks at 2 units/s while shrinking, so the 0.5-unit drop takes about 0.25 s. Stage
	/// 20 waits 0.4 s at tiny scale, then teleports. Stage 30 regrows for 0.5 s, then restores
	/// physics and clears someoneIsDead.
	/// </summary>
	void  DeathMode (){
		if(deadState==10){
			Vector3 sinkVelocity=new Vector3(0,-2f,0);
			myTransform.position+=sinkVelocity*Time.fixedDeltaTime;
			myTransform.localScale=Vector3.Lerp(myTransform.localScale,new Vector3(0.01f,0.01f,0.01f),Time.fixedDeltaTime*8);
			if(deadY-myTransform.position.y>0.5f){
				myTransform.localScale=new Vector3(0.01f,0.01f,0.01f);
				deadState=20;
				deadTime=0;
			}
		}else if(deadState == 20){
			deadTime+=Time.fixedDeltaTime;
			if(deadTime>0.4f){
				myTransform.position=GetLastGoodGroundedPosition();
				deadTime=0;
				deadState = 30;		
			}
		}else if(deadState == 30){
			myTransform.localScale=Vector3.Lerp(myTransform.localScale,new Vector3(1f,1f,1f),Time.fixedDeltaTime*5);
			deadTime+=Time.fixedDeltaTime;
			if(deadTime>0.5f){
				myTransform.localScale=new Vector3(1,1,1);
				GetComponent<Rigidbody>().isKinematic=false;
				GetComponent<Rigidbody>().WakeUp();
				Input_Script.someoneIsDead=false;
				deadState = 0;		
			}
		}
	}
	
	/// <summary>
	/// Returns the slot named by groundedPositionIndex, which is the older of the two recordings,
	/// one step behind the newest. Until a second recording exists, both slots hold the spawn
	/// offset.
	/// </summary>
	Vector3 GetLastGoodGroundedPosition(){
		if(groundedPositionIndex==1){
			return lastGoodGroundedTransform1.position+lastKnownGroundedPosition1;
		}		
		return lastGoodGroundedTransform2.position+lastKnownGroundedPosition2;
	}

	/// <summary>
	/// Clamps the target inside the parent part, with a 2-unit margin on each side, 1 at the bottom
	/// and 3 at the top. With the parent at x=0 and partWidth 20, x is kept within -8..8.
	/// </summary>
	public void SetInitialVariablesForCameraZoomOut () {
		crateInitialPos=myTransform.position;
		crateX=myTransform.position.x;
		crateX=Mathf.Clamp(crateX,transform.parent.position.x-Shuffle_Script.partWidth/2f+2.0f,transform.parent.position.x+Shuffle_Script.partWidth/2f-2.0f);
		crateY=myTransform.position.y;
		crateY=Mathf.Clamp(crateY,transform.parent.position.y-Shuffle_Script.partHeight/2f+1.0f,transform.parent.position.y+Shuffle_Script.partHeight/2f-3.0f);
		
	}
	
	/// <summary>
	/// A lerpValue of 0 gives the stored start and 1 gives the clamped target. The current z is
	/// kept.
	/// </summary>
	public void MoveCrateWhenCameraZoomingOut (float lerpValue) {
		myTransform.position=Vector3.Lerp(crateInitialPos,new Vector3(crateX,crateY,myTransform.position.z),lerpValue);		
	}
}
