/*
 * Pushes balloons with a fan's trigger volume. The push direction points from the fan toward the
 * sibling "AirDirection", and its strength fades with horizontal distance. A balloon is recognised
 * by its "collider_spikes" child collider. Its Balloon_Script receives the push vector on every
 * stay frame, and the vector is set back to zero when it leaves. The camera zoom-out helpers must
 * be called in order: SetInitialVariablesForCameraZoomOut first, then MovefanWhenCameraZoomingOut.
 */
using UnityEngine;

public class Fan_Script : MonoBehaviour {

	public float forceOfAir;
	CapsuleCollider fanCapsuleColliderHandler;
	Balloon_Script balloonScriptHandler;
	Transform transformAirDirection;
	Vector3 airDirection;
	Vector3 fanInitialPos;
	float fanX, fanY;
	
	/// <summary>
	/// Reach of the air stream. It sets the capsule length and the distance at which the push drops
	/// to zero.
	/// </summary>
	private float distanceofAir=8f;

	// Use this for initialization
	void Start () {
		transformAirDirection=gameObject.transform.parent.Find("AirDirection").transform;
		// Plays the sibling's "FanRotation" clip at double speed.
		transform.parent.Find("FanTelterel").GetComponent<Animation>()["FanRotation"].speed=2; 
	 
		airDirection = transformAirDirection.position;
		// Read once in Start, so moving the fan or its AirDirection later does not change the push
		// direction.
		airDirection= (airDirection-gameObject.transform.position).normalized;
		
		fanCapsuleColliderHandler=gameObject.GetComponent<CapsuleCollider>();
		fanCapsuleColliderHandler.height=distanceofAir;
		// Shifts the capsule centre by half the reach along local x, so that the volume starts at
		// the fan rather than being centred on it.
		fanCapsuleColliderHandler.center=new Vector3(distanceofAir/2,fanCapsuleColliderHandler.center.y,fanCapsuleColliderHandler.center.z);
	}
	
	void OnTriggerStay(Collider other){
		float balloonDistanceX=0;
		float airDistance=0;
		if(other.gameObject.name.Equals("collider_spikes")){
			balloonScriptHandler= other.gameObject.transform.parent.gameObject.GetComponent<Balloon_Script>();
			// The two branches give the absolute x gap. y is ignored, even when the air blows
			// vertically.
			if(other.gameObject.transform.position.x > gameObject.transform.position.x){
				balloonDistanceX = other.gameObject.transform.position.x - gameObject.transform.position.x;
			}else{
				balloonDistanceX = gameObject.transform.position.x - other.gameObject.transform.position.x;
			}
			// Strength falls off linearly. With a reach of 8, a balloon 3 units away gets 5 ×
			// direction × forceOfAir, and one at 8 units gets zero.
			airDistance = distanceofAir - balloonDistanceX;
			balloonScriptHandler.setFanVector(airDistance*airDirection*forceOfAir);
		}		    
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.name.Equals("collider_spikes")){
			balloonScriptHandler= other.gameObject.transform.parent.gameObject.GetComponent<Balloon_Script>();
			balloonScriptHandler.setFanVector( new Vector3(0,0,0));
		}
	}

	public void SetInitialVariablesForCameraZoomOut () {
		fanInitialPos=transform.position;
		fanX=transform.position.x;
		// Uses the same margins as the crate: 2 on each side, 1 at the bottom and 3 at the top of
		// the parent part.
		fanX=Mathf.Clamp(fanX,transform.parent.position.x-Shuffle_Script.partWidth/2f+2.0f,transform.parent.position.x+Shuffle_Script.partWidth/2f-2.0f);
		fanY=transform.position.y;
		fanY=Mathf.Clamp(fanY,transform.parent.position.y-Shuffle_Script.partHeight/2f+1.0f,transform.parent.position.y+Shuffle_Script.partHeight/2f-3.0f);
		
	}
	
	/// <summary>
	/// A lerpValue of 0 keeps the stored start and 1 reaches the clamped target. z is kept.
	/// </summary>
	public void MovefanWhenCameraZoomingOut (float lerpValue) {
		transform.position=Vector3.Lerp(fanInitialPos,new Vector3(fanX,fanY,transform.position.z),lerpValue);		
	}
}
