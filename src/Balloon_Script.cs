/*
 * Runs a floating balloon that the Boy and Girl characters can grab and steer. On each physics
 * step it adds a constant lift, a downward load that depends on who is riding, horizontal input
 * (only when the controlled character is riding) and an externally set fan force, and applies the
 * sum to the Rigidbody. It also swings the visual and string in a decaying sine sway. Riding
 * starts from trigger contact through RideBoy/RideGirl and ends through GetOffBoy/GetOffGirl,
 * whose timers block a re-grab for half a second. An unridden balloon pops after 4 seconds, and
 * the camera zoom-out must call SetInitialVariablesForCameraZoomOut before
 * MoveBalloonWhenCameraZoomingOut and WakeUpRigidBody, because both read the values it saves.
 */
using UnityEngine;

public class Balloon_Script : MonoBehaviour {
	
	private CapsuleCollider myCollider;
	/// <summary>
	/// Both off-timers start at 1000, so the 0.5 s re-grab cooldown has already passed when the
	/// balloon spawns.
	/// </summary>
	private float boyOffTime = 1000f;
	private float girlOffTime=1000f;
	private float upForce = 4f;
	private float charForce = -1f;
	private float sideForce = 6.0f;
	private Vector3 finalForceApplied;
	private bool girlRiding = false;
	private bool boyRiding = false;
	private Transform boyTransform;
	private Transform girlTransform;
	private Transform visualTransform;
	private Transform stringTransform;
	private float swayLength=10f;
	private float swaySpeed=3f;
	private float swayTime=0f;
	/// <summary>
	/// Kept until setFanVector changes it, and added to the force on every physics step.
	/// </summary>
	private Vector3 fanVector = new Vector3(0f,0f,0f);
	public GameObject particles;
	/// <summary>
	/// Seconds without a rider; SetColliders zeroes it on every step in which someone rides, so a
	/// ridden balloon never pops from this timer.
	/// </summary>
	private float balloonDestroyTime = 0f;
	private Vector3 balloonInitialPos;
	private float balloonX;
	private float balloonY;
	
	private Transform myTransform;
	[HideInInspector]
	public int textureNumber;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		myCollider = GetComponent<CapsuleCollider>();
		visualTransform = transform.Find("visual_group");
		stringTransform = visualTransform.Find("String");
		boyTransform = GameObject.Find("Boy").transform;
		girlTransform = GameObject.Find("Girl").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// FixedUpdate also calls VisualAnimation, so the sway advances from both loops while the
		// camera is in this state.
		if(InGame_Script.gamePaused || Camera_Script.cameraState != cameraStates.levelStartTutScaleWait)
			return;
		VisualAnimation();	
	}
	
	public void setFanVector(Vector3 fanForce) {
		fanVector = fanForce;
	}
	
	private Vector3 savedVelocity;
	
	void FixedUpdate () {
		if(InGame_Script.gamePaused || Camera_Script.cameraState != cameraStates.levelStartTutScaleWait)
			return;
		
		// Inside FixedUpdate, Time.deltaTime equals the fixed step; at the default 0.02 s an empty
		// balloon pops after about 200 steps.
		balloonDestroyTime += Time.deltaTime;
		if(balloonDestroyTime > 4f)
		{
			DestroyBalloon();
			return;
		}
		
		girlOffTime += Time.fixedDeltaTime;
		boyOffTime += Time.fixedDeltaTime;
		
		SetColliders();
		
		
		float hInput = 0;
		
		// The keyboard axis takes precedence; the on-screen buttons count only when the axis is
		// exactly zero, and left wins over right.
		if(CheckForControl()) {
			hInput = Input.GetAxis("Horizontal");
			if(hInput == 0) {
				if(Input_Script.leftButtonDown)
				{
					hInput = -1f;					
				}
				else if(Input_Script.rightButtonDown)
				{
					hInput = 1f;
				}
			}
		}
		
		// With upForce 4 the net lift is 4 when empty, 3 with one rider and -2 with both, so two
		// riders make the balloon sink.
		if(boyRiding) {
			if(girlRiding) {
				charForce = -6f;
			}
			else {
				charForce = -1f;
			}
		}
		else if(girlRiding) {
			charForce = -1f;
		}
		else {
			charForce = 0f;
		}		
		
		Vector3 upVector = new Vector3(0,upForce,0);
		Vector3 charVector = new Vector3(0,charForce,0);
		Vector3 sideVector = new Vector3(hInput * sideForce, 0,0);
		
		// Example: the boy alone pressing right with no fan gives (6, 3, 0).
		finalForceApplied = upVector + charVector + sideVector + fanVector;
		
		
		GetComponent<Rigidbody>().AddForce(finalForceApplied);
		
		VisualAnimation();
	}
	
	void VisualAnimation() {
		// The string is a child of the visual, so rotating it by -tiltAngle cancels the parent's
		// tilt and keeps it upright.
		float tiltAngle = swayLength * Mathf.Sin(swayTime);
		
		visualTransform.localEulerAngles = new Vector3(0,0,tiltAngle);
		stringTransform.localEulerAngles = new Vector3(0,0,-tiltAngle);
		
		swayTime += Time.deltaTime * swaySpeed;
		
		
		// A grab sets speed 4 and length 15; the speed eases back toward 1.5 and the length
		// shrinks by 1 per second until it drops to 5.
		swaySpeed = Mathf.Lerp(swaySpeed,1.5f,Time.deltaTime * 0.9f);
		
		
		
		if(swayLength > 5)
			swayLength -=  Time.deltaTime*1f;
	}
	
	/// <summary>
	/// Does nothing while the boy is already riding or has been off for no more than 0.5 s;
	/// otherwise it hands the string's anchor point to the character.
	/// </summary>
	public void RideBoy() {
		if(boyOffTime > 0.5f)
		{
			if(boyRiding == false) {
				boyRiding = true;
				boyTransform.GetComponent<CharacterMovement_Script>().StartRiding(transform.Find("visual_group/String/anchor_point"));
				swaySpeed = 4f;
				swayLength = 15f;
			}
		}
	}
	
	public void RideGirl() {
		if(girlOffTime > 0.5f){
			if(girlRiding == false) {
				girlRiding = true;
				girlTransform.GetComponent<CharacterMovement_Script>().StartRiding(transform.Find("visual_group/String/anchor_point"));
				swaySpeed = 4f;
				swayLength = 15f;
			}
		}
	}
	
	/// <summary>
	/// The engine sends this every physics step while a kid touches the balloon; RideBoy and
	/// RideGirl ignore it while riding or just off.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if(other.transform == boyTransform)
			RideBoy();
		else if(other.transform == girlTransform)
			RideGirl();
	}
	
	/// <summary>
	/// Zeroing the timer stops OnTriggerStay, which keeps firing while the boy still touches the
	/// balloon, from re-grabbing at once.
	/// </summary>
	public void GetOffBoy() {
		boyOffTime = 0;
		boyRiding = false;
	}
	
	public void GetOffGirl() {
		girlOffTime = 0;
		girlRiding = false;
	}
	
	/// <summary>
	/// Drops any riders, spawns pop particles that live for 2 s, tinted by textureNumber 0–2 (other
	/// values keep the prefab colour), then parks the balloon far away and destroys it 2 s later.
	/// </summary>
	public void DestroyBalloon() {
		if(boyRiding) boyTransform.GetComponent<CharacterMovement_Script>().StopRidingBalloon();
		if(girlRiding) girlTransform.GetComponent<CharacterMovement_Script>().StopRidingBalloon();
		GameObject popParticles = (GameObject) Instantiate(particles,transform.position,Quaternion.identity);
		Destroy(popParticles,2);
		if(textureNumber == 0)
			popParticles.transform.Find("balloonParticles").GetComponent<Renderer>().material.SetColor("_Color",new Color(1,0.25f,0.25f,1));
		else if(textureNumber == 1)
			popParticles.transform.Find("balloonParticles").GetComponent<Renderer>().material.SetColor("_Color",new Color(0.69f,0.87f,0.2f,1));
		else if(textureNumber == 2)
			popParticles.transform.Find("balloonParticles").GetComponent<Renderer>().material.SetColor("_Color",new Color(0.94f,0.58f,0f,1));
				
		// Stops Update and FixedUpdate so the timer cannot call this again.
		enabled = false;
		transform.position = new Vector3(1000,1000,1000);
		Destroy(gameObject,2);
	}
	
	/// <summary>
	/// Ridden, the capsule spans from -2.65 to 2.35 in local y, reaching down the string; unridden,
	/// it spans from 0 to 2.3.
	/// </summary>
	void SetColliders() {
		if(boyRiding || girlRiding) {
			myCollider.center = new Vector3(0,-0.15f,0);
			myCollider.height = 5.0f;
			balloonDestroyTime = 0f;
		}
		else {
			myCollider.center = new Vector3(0,1.15f,0);
			myCollider.height = 2.3f;
		}
	}
	
	/// <summary>
	/// Only a riding character that is also the one currently controlled gets steering input.
	/// </summary>
	bool CheckForControl() {
		if(boyRiding && InGame_Script.currentCharacter == boyTransform) {
			return true;
		}
		
		if(girlRiding && InGame_Script.currentCharacter == girlTransform) {
			return true;
		}
		
		return false;
	}
	
	public void SetInitialVariablesForCameraZoomOut () {
		balloonInitialPos = myTransform.position;
		balloonX = myTransform.position.x;
		// Clamps the target inside the parent part, with 1.5 of margin on each side horizontally,
		// 3 at the bottom and 3.5 at the top.
		balloonX = Mathf.Clamp(balloonX, myTransform.parent.position.x - Shuffle_Script.partWidth/2f + 1.5f, myTransform.parent.position.x + Shuffle_Script.partWidth/2f - 1.5f);
		balloonY = myTransform.position.y;
		balloonY = Mathf.Clamp(balloonY, myTransform.parent.position.y - Shuffle_Script.partHeight/2f + 3f, myTransform.parent.position.y + Shuffle_Script.partHeight/2f - 3.5f);
		savedVelocity = GetComponent<Rigidbody>().velocity;
		
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Kinematic so MoveBalloonWhenCameraZoomingOut can set the position without physics
		// fighting it.
		GetComponent<Rigidbody>().isKinematic = true;
	}
	
	public void MoveBalloonWhenCameraZoomingOut (float lerpValue) {
		// lerpValue 0 gives the saved start and 1 gives the clamped target; Vector3.Lerp clamps
		// values outside that range.
		myTransform.position = Vector3.Lerp(balloonInitialPos, new Vector3(balloonX, balloonY, myTransform.position.z), lerpValue);
	}
	
	/// <summary>
	/// Restores the velocity saved before the zoom so the balloon resumes its motion.
	/// </summary>
	public void WakeUpRigidBody () {
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().velocity = savedVelocity;
		GetComponent<Rigidbody>().WakeUp();
	}
}
