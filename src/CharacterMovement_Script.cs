/*
 * Moves one of two playable characters through a CharacterController; the character is chosen by
 * whether the GameObject is named "Girl". Update reads input and picks animation clips, but only
 * while this character is the active one and nothing blocks play. FixedUpdate applies speed,
 * turning, gravity and jumps, works out grounded state from the change in height between steps,
 * and runs the three-stage death and respawn sequence. Balloon riding, begun by StartRiding and
 * ended by StopRidingBalloon, replaces all normal movement with following the balloon.
 * SetColliderGlowShadow keeps the collider proxy, glow and ground shadow under the character after
 * every move.
 */
using UnityEngine;

using System.Xml.Serialization;

public class CharacterMovement_Script : MonoBehaviour {

	CharacterController characterController;
	Animation characterAnimation;
	
	/// <summary>
	/// Rebuilt every physics step from input and jump velocity, so this starting value is only a
	/// placeholder.
	/// </summary>
	Vector3 moveDirection = new Vector3(1,0,0);
	
	float maxMovementSpeed = 12.0f;
	float jumpSpeed = 20.0f;
	float gravity = 40.0f;
	
	/// <summary>
	/// Eased toward maxMovementSpeed while input is held and toward 0 otherwise; SetAnimation
	/// treats anything under 7 as standing still.
	/// </summary>
	public float currentMovementSpeed;
	/// <summary>
	/// Vertical speed fed to Move: jumpSpeed on take-off, -5 to keep a small downward push while
	/// grounded, and always clamped to the range -40 to 10000.
	/// </summary>
	float currentJumpVelocity;
	
	/// <summary>
	/// After GetInput this holds only -1, 0 or 1, because it is the x of a normalised vector with
	/// no other component.
	/// </summary>
	float horizontalInput;
	
	Quaternion intendedRotation;
	float rotationSpeed = 360.0f;
    bool grounded;
	
	/// <summary>
	/// Parallel to animationSpeeds: index i holds a clip and the speed it had in Start, so
	/// ResetAnimationSpeeds can freeze all clips and later restore them.
	/// </summary>
	AnimationState[] animationStates;
	float[] animationSpeeds;
	
	/// <summary>
	/// Starts high so grounding is not held back at level start; each jump resets it, and 0.2 s
	/// must pass before a level height counts as ground.
	/// </summary>
	float waitForJumpTime = 10.0f;
	
	/// <summary>
	/// Height change over one physics step, not a per-second rate.
	/// </summary>
	float charVelocityY;
	float oldTransformY;
	bool goingUp = false;
	
	/// <summary>
	/// Adds up time while the height barely changes; past 0.2 s the character is forced to
	/// grounded. Only a jump resets it.
	/// </summary>
	float charVelocityYNotChangedTime;
	
	Transform myColliderTransform;
	Transform myCharGlowGroup;
	Transform myShadow;
	
	public bool charSwitchComplete = true;
	
	Transform myTransform;
	
	Transform lastGoodGroundedTransform;
	
	/// <summary>
	/// Offset such that the platform position minus this gives the respawn point, so the point
	/// follows a moving platform. Example: platform (10,0,0), character (12,1,0) gives offset
	/// (-2,-1,0); if the platform later sits at (15,0,0), respawn is (17,1,0).
	/// </summary>
	Vector3 lastGoodGroundedPosition;
	
	/// <summary>
	/// 0 alive, 10 sinking and shrinking, 20 hidden wait, 30 regrowing at the respawn point.
	/// </summary>
	public int deadState = 0;
	float deadTime;
	float deadY;
	
	public bool pushingBox = false;
	/// <summary>
	/// Each box contact resets this; Update drops both push flags once it passes 0.2 s.
	/// </summary>
	float pushingBoxTime;
	
	public bool crateMoving = false;
	
	Transform actualFBXTransform;
	float actualFBXTransformPosZ;
	
	/// <summary>
	/// 10 take-off clip, 20 mid-air, 30 landing clip, 0 after landing; being airborne with 0
	/// (walking off a ledge) is treated like 20.
	/// </summary>
	int jumpState;
	public bool running = false;
	bool jumpLandOnce = false;
	
	/// <summary>
	/// Fixed depth lane reapplied after every Move: 0.5 for Girl, -0.5 for any other name.
	/// </summary>
	float ZValue = 0;
	
	Transform boxDownTransform;
	
	float idle2Time = 0;
	
	public GameObject respawnParticles;
	
	public bool stopItsControls = false;
	
	float fallDistance;
	
	bool standingOnBox = false;

	public bool balloonRiding;
	Transform balloonTransform;
	
	float balloonRidingTime;
	/// <summary>
	/// Grows by 40 per second while riding, so the catch-up lerp tightens; StopRidingBalloon resets
	/// it to 1, so this 10 only applies to the first ride.
	/// </summary>
	float balloonlerpSpeed = 10.0f;
	
	public bool stopPhysics = false;
	
	/// <summary>
	/// Distance the character hangs below the balloon; Start sets it per character.
	/// </summary>
	float balloonYOffset = 2.25f;
	
	void Start() {
	
		// These lookups must come first, because SetColliderGlowShadow and the death sequence use
		// the shadow, collider proxy and model child.
		myTransform = transform;
        characterController = GetComponent<CharacterController>();
		
		balloonRiding = false;
		
        moveDirection = new Vector3(1,0,0);
        intendedRotation = Quaternion.Euler(new Vector3(0,-80,0));
		
		Physics.gravity = new Vector3(0,-80,0);
		
		if(gameObject.name == "Girl") {
			ZValue = 0.5f;
			
			actualFBXTransform = myTransform.Find("girl_anim");
			myColliderTransform = GameObject.Find("Level_Stage_Group/Girl_Collider").transform;
			myShadow = GameObject.Find("Level_Stage_Group/ShadowPlaneGirl").transform;
			
			balloonYOffset = 2.1f;
			
		}else{
			ZValue = -0.5f;
			
			actualFBXTransform = myTransform.Find("boy_anim");
			myColliderTransform = GameObject.Find("Level_Stage_Group/Boy_Collider").transform;
			myShadow = GameObject.Find("Level_Stage_Group/ShadowPlaneBoy").transform;
			
			balloonYOffset = 2.45f;
		}
		
		boxDownTransform = myTransform.Find ("boxDown");
		
		myCharGlowGroup = myColliderTransform.Find ("char_glow_group");
		
		characterAnimation = actualFBXTransform.GetComponent<Animation>();
		
		// Speeds are overridden before the capture below, so ResetAnimationSpeeds(true) restores
		// these values rather than the clip defaults.
		characterAnimation["idle2"].speed = 0.6f;
		characterAnimation["jump_start"].speed = 1.0f;
		characterAnimation["jump_mid"].speed = 1.0f;
		characterAnimation["jump_end"].speed = 0.25f;
		characterAnimation["balloon_idle"].speed = 0.1f;
		
		animationStates = new AnimationState[8];
		animationSpeeds = new float[8];
		
		animationStates[0] = characterAnimation["idle1"];
		animationSpeeds[0] = characterAnimation["idle1"].speed;
		animationStates[1] = characterAnimation["run"];
		animationSpeeds[1] = characterAnimation["run"].speed;
		animationStates[2] = characterAnimation["idle2"];
		animationSpeeds[2] = characterAnimation["idle2"].speed;
		animationStates[3] = characterAnimation["jump_mid"];
		animationSpeeds[3] = characterAnimation["jump_mid"].speed;
		animationStates[4] = characterAnimation["push"];
		animationSpeeds[4] = characterAnimation["push"].speed;
		animationStates[5] = characterAnimation["jump_start"];
		animationSpeeds[5] = characterAnimation["jump_start"].speed;
		animationStates[6] = characterAnimation["jump_end"];
		animationSpeeds[6] = characterAnimation["jump_end"].speed;
		animationStates[7] = characterAnimation["balloon_idle"];
		animationSpeeds[7] = characterAnimation["balloon_idle"].speed;
		
		// 280 degrees equals -80, matching intendedRotation, so nothing turns on the first step.
		myTransform.localEulerAngles = new Vector3(0, 280, 0);
		
		//START ON THE GROUND: Also sets grounded variable
		RaycastHit hit;
        // Casts 10 units down from 1 unit above, against every layer except 18. Only a hit on
        // layer 8 or 15 snaps the character 0.1 above it; otherwise grounded stays false and the
        // character falls.
        if (Physics.Raycast (myTransform.position + new Vector3(0, 1, 0), new Vector3 (0, -1, 0), out hit, 10, ~(1 << 18)))	{
			if(hit.collider.gameObject.layer == 8 || hit.collider.gameObject.layer == 15) {
				myTransform.position = hit.point + new Vector3(0, 0.1f, 0);
				
				grounded = true;
			
				characterAnimation.Play("idle1");
			}
        }


        SetColliderGlowShadow();


        // Runs before the lookups below read girlCurrentPart or boyCurrentPart.
        GameObject.Find("Level_Parts_Group").GetComponent<Shuffle_Script>().SetCurrentParts();


        if (gameObject.name == "Girl") {
            lastGoodGroundedTransform = GameObject.Find("Main_Controller").GetComponent<InGame_Script>().girlCurrentPart.myTransform;
        } else {
            lastGoodGroundedTransform = GameObject.Find("Main_Controller").GetComponent<InGame_Script>().boyCurrentPart.myTransform;
        }
        // The first respawn offset comes from the current part, before any grounded step has
        // updated it.
        lastGoodGroundedPosition = lastGoodGroundedTransform.position - myTransform.position;

        stopItsControls = false;
	}
	
	void Update() {

        // Input and animation run only in this camera state, for the current character, unpaused,
        // with no tutorial wait and physics not stopped.
        if(Camera_Script.cameraState != cameraStates.levelStartTutScaleWait || myTransform != InGame_Script.currentCharacter || InGame_Script.gamePaused || Tut1_Script.waitForEvent || stopPhysics) {
			return;
		}
		
		if(Camera_Script.actualTransformValue > 20.0f && !charSwitchComplete) {
			return;
		}
		
		// First allowed frame after a switch: the captured clip speeds are restored once.
		if(!charSwitchComplete) {//Play animations
			ResetAnimationSpeeds(true);
			
			charSwitchComplete = true;
		}
		
		pushingBoxTime += Time.deltaTime;
		if(pushingBoxTime > 0.2f) {
			pushingBox = false;	
			crateMoving = false;
		}

        // Input is read before the clip is chosen, so SetAnimation sees this frame's jumpState and
        // horizontalInput.
        GetInput();
		
		SetAnimation();
	}
	
	void FixedUpdate() {
		
		//Get achievement for staying on the box
		if(standingOnBox && myTransform != InGame_Script.currentCharacter && InGame_Script.loadedFromMenu && !Ach_Script.achUnlocked[19]) {
			RaycastHit hit;
        	if (Physics.Raycast(myTransform.position + new Vector3(0, 1, 0), new Vector3(0, -1, 0), out hit, 3)) {
				if(hit.transform.gameObject.layer != 15) {//When you stop standing on the box
					Ach_Script.instance.UnlockAchievement(19);
					standingOnBox = false;
				}
			}
		}
		//
		
		//BALLOON: Skip all normal movement code
		if(balloonRiding) {
			
			if(Camera_Script.cameraState != 30) {
				balloonRidingTime += Time.fixedDeltaTime;
				balloonlerpSpeed += Time.fixedDeltaTime * 40;
				
				// For 0.8 s the character eases toward the hanging point, then snaps to it. With a
				// 0.02 s step and speed 10, the first step covers 20% of the gap.
				if(balloonRidingTime < 0.8f) {
					myTransform.position = Vector3.Lerp(myTransform.position,new Vector3(balloonTransform.position.x, balloonTransform.position.y - balloonYOffset, myTransform.position.z), Time.fixedDeltaTime * balloonlerpSpeed);
				}else{
					myTransform.position = new Vector3(balloonTransform.position.x, balloonTransform.position.y - balloonYOffset, myTransform.position.z);
				}
				
				//Rotation
				if(horizontalInput != 0) {
					SetRotation();
				}
				myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, intendedRotation, Time.fixedDeltaTime * rotationSpeed);
				
				//Get object positions within this x location
				SetColliderGlowShadow();
			}
			
			return;
		}
		//
		
		if(Camera_Script.cameraState != cameraStates.levelStartTutScaleWait || myTransform != InGame_Script.currentCharacter || InGame_Script.gamePaused || Tut1_Script.waitForEvent || stopPhysics) {
			return;
		}
		
		// Speed is zeroed so movement resumes from rest when control returns.
		if(stopItsControls) {//Cutscene controls moves char
			currentMovementSpeed = 0;
			return;
		}
		
		if(Camera_Script.actualTransformValue > 20.0f && !charSwitchComplete) {
			return;
		}
		
		if(deadState != 0) {
			DeathMode();
			return;
		}
		
		// Height before Move, used below to measure this step's vertical change.
		oldTransformY = myTransform.position.y;
		
		if(horizontalInput != 0) {
			// Each step closes a fraction of the gap; at 0.02 s that is 14%, so from rest the
			// first step gives 1.68.
			currentMovementSpeed = Mathf.Lerp(currentMovementSpeed, maxMovementSpeed, Time.deltaTime * 7);
			
			SetRotation();
		}else{
			currentMovementSpeed = Mathf.Lerp(currentMovementSpeed, 0, Time.deltaTime * 15);
		}
		
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, intendedRotation, Time.fixedDeltaTime * rotationSpeed);
		
		// Uses the velocity from before this step's gravity, so gravity takes effect on the next
		// step.
		moveDirection = new Vector3(horizontalInput * currentMovementSpeed, currentJumpVelocity, 0);
		
		currentJumpVelocity -= gravity * Time.deltaTime;
		currentJumpVelocity = Mathf.Clamp(currentJumpVelocity, -40, 10000);

		characterController.Move(moveDirection * Time.fixedDeltaTime);
	
		// Move can shift the character along z on contact, so the lane depth is forced back.
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, ZValue);

		SetColliderGlowShadow();
		
		// Scale swings between 0.75 and 1.25, repeating every half pi seconds.
		float glowMult = (0.75f + Mathf.Abs(Mathf.Sin(Time.time * 2) ) / 2);
		myCharGlowGroup.localScale = new Vector3(glowMult, glowMult, glowMult);
		
		waitForJumpTime += Time.fixedDeltaTime;
		
		// Still reads the previous step's change, because charVelocityY is updated only after this
		// block.
		if(charVelocityY > 0.2f) {
			goingUp = true;
		}
		if(goingUp) {
			// A stall while rising, at the apex or against a ceiling, forces a -5 velocity so the
			// descent starts at once.
			if(charVelocityY > -0.01f && charVelocityY <= 0.01f) {
				currentJumpVelocity = -5;
			}
			
			if(charVelocityY < -0.1f) {
				goingUp = false;
			}
		}
		
		charVelocityY = myTransform.position.y - oldTransformY;

		// A change within plus or minus 0.01 per step counts as level. It only makes the character
		// grounded 0.2 s after a jump and when not rising. jumpLandOnce makes the landing sound
		// play once per landing.
		if(charVelocityY > -0.01f && charVelocityY <= 0.01f) {
			charVelocityYNotChangedTime += Time.fixedDeltaTime;
			
			
			if(waitForJumpTime > 0.2f && !goingUp) {
				grounded = true;
				
				if(jumpLandOnce) {
					Sound_Manager_Script.instance.PlaySound(soundsList.jumpLand);
					jumpLandOnce = false;
				}
			}else{
				grounded = false;
				jumpLandOnce = true;
			}
			
			// Long level stretches (over 0.2 s) force grounded even while goingUp is still set.
			if(charVelocityYNotChangedTime > 0.2f) {
				goingUp = false;
				grounded = true;
				
				if(jumpLandOnce) {
					Sound_Manager_Script.instance.PlaySound(soundsList.jumpLand);
					jumpLandOnce = false;
				}
			}
			
		}else{
			grounded = false;	
			jumpLandOnce = true;
		}


        if (grounded) {
			fallDistance = 0;
			// The steady -5 keeps the controller pressed into the ground, so its collision and
			// level readings stay stable.
			currentJumpVelocity = -5;//Just to be sure for edge cases
			
			RaycastHit hit;
        	if (Physics.Raycast(myTransform.position + new Vector3(0, 1, 0), new Vector3(0, -1, 0), out hit, 3)) {
				// Only layer 8 ground becomes the respawn reference; landing on a box does not
				// move it.
				if(hit.transform.gameObject.layer == 8) {
					lastGoodGroundedTransform = hit.transform;
					lastGoodGroundedPosition = lastGoodGroundedTransform.position - myTransform.position;
				}
				
				if(!standingOnBox) {//Get achievement for staying on the box
					if(hit.transform.gameObject.layer == 15) {
						standingOnBox = true;
					}
				}
			}
			
		}else{
			standingOnBox = false;
			
			if(InGame_Script.loadedFromMenu) {
				if(!Ach_Script.achUnlocked[33]) {
					
					//Get distance fallen
					if(charVelocityY < 0) {
						// Adds downward displacement per step; 40 and 80 units unlock achievements
						// 32 and 33, and the block stops once 33 is unlocked.
						fallDistance -= charVelocityY;
					}
					
					if(!Ach_Script.achUnlocked[32]) {
						if(fallDistance > 40) {
							Ach_Script.instance.UnlockAchievement(32);
						}
					}
					
					if(fallDistance > 80) {
						Ach_Script.instance.UnlockAchievement(33);
					}
				}
			}
		}
	}
	
	void GetInput() {
		
		// On-screen buttons are used only when the axis reads exactly zero.
		horizontalInput = Input.GetAxis("Horizontal");
                        
        if(horizontalInput == 0) {
            if(Input_Script.leftButtonDown) {
                horizontalInput = -1;
            }else if(Input_Script.rightButtonDown) {
                horizontalInput = 1;
            }
        }

        if(InGame_Script.levelSuccess) {
			horizontalInput = 0;
		}
		
		Vector3 f = new Vector3(horizontalInput,0,0);
		f.Normalize();
		
		horizontalInput = f.x;
		
		// Jumping is allowed from the ground or from a balloon; jumping from a balloon dismounts
		// first.
		if(grounded || balloonRiding) {
			if(!InGame_Script.levelSuccess) {
				if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input_Script.jumpButtonDown) {
					//Jump
					
					if(balloonRiding) {
						StopRidingBalloon();
					}
					
					jumpState = 10;
					currentJumpVelocity = jumpSpeed;
					
					// Without this reset the level height at take-off would mark the character
					// grounded again right away.
					waitForJumpTime = 0;
					
					charVelocityYNotChangedTime = 0;
					
					Sound_Manager_Script.instance.PlaySound(soundsList.jump);
				}
			}
		}

	}
	
	/// <summary>
	/// Only called with non-zero input, so the else branch means left.
	/// </summary>
	void SetRotation() {
		if(horizontalInput > 0) {
			intendedRotation = Quaternion.Euler(new Vector3(0,-80,0));
		}else{
			intendedRotation = Quaternion.Euler(new Vector3(0,80,0));
		}
	}
	
	void SetAnimation() {
		
		// During cutscenes only idle1 plays; the grounded logic and the model offset are left
		// untouched.
		if(stopItsControls) {
			if(!characterAnimation.IsPlaying("idle1")) {
				characterAnimation.CrossFade("idle1");
			}
			return;
		}
		
		//BALLOON
		if(balloonRiding) {
			if(!characterAnimation.IsPlaying("balloon_idle")) {
				characterAnimation.CrossFade("balloon_idle", 0.2f);
			}
			
			running = false;
			return;
		}
		//
		
		running = false;
		idle2Time += Time.deltaTime;


        if (grounded) {
			// The speed threshold lets the run clip continue while the character slows after input
			// stops.
			if(horizontalInput == 0 && currentMovementSpeed < 7) {
				if(characterAnimation.IsPlaying("push")) {
					Input_Script.mouseReleased = false;
				}
				
				// After 5 s idle, idle2 plays once; the check below crossfades back to idle1 when
				// idle2 nearly ends.
				if(idle2Time > 5) {
					idle2Time = 0;
					
					
					
					if(!characterAnimation.IsPlaying("idle2")) {
						characterAnimation.CrossFade("idle2");
					}
				}
				
				if(characterAnimation["idle2"].normalizedTime > 0.99f) {
					idle2Time = 0;
					characterAnimation.CrossFade("idle1");
				}
				
				if(!characterAnimation.IsPlaying("idle1") && !characterAnimation.IsPlaying("idle2")) {
					idle2Time = 0;
					characterAnimation.CrossFade("idle1");
				}
				
				if(InGame_Script.loadedFromMenu) {
					if(!Ach_Script.achUnlocked[31]) {
						// Girl unlocks achievement 31 late in idle2 if Boy stands within 0.4 units
						// along x.
						if(gameObject.name == "Girl") {
							if(characterAnimation["idle2"].normalizedTime > 0.8f) {
							
								if(Mathf.Abs(myTransform.position.x - GameObject.Find("Boy").transform.position.x) < 0.4f) {
									Ach_Script.instance.UnlockAchievement(31);
								}
								
							}
						}
					}
				}

                actualFBXTransformPosZ = Mathf.Lerp(actualFBXTransformPosZ, 0, Time.deltaTime * 10);
			}else{
				
				idle2Time = 0;
				
				if(!pushingBox) {
					running = true;
					
					if(!characterAnimation.IsPlaying("run")) {
						characterAnimation.CrossFade("run");
					}

                    actualFBXTransformPosZ = Mathf.Lerp(actualFBXTransformPosZ, 0, Time.deltaTime * 10);
				}else{
					if(!characterAnimation.IsPlaying("push")) {
						characterAnimation.CrossFade("push");
					}

                    // While pushing, the model slides 0.4 along local z; elsewhere it eases back
                    // to 0. The value is applied after the branches.
                    actualFBXTransformPosZ = Mathf.Lerp(actualFBXTransformPosZ, 0.4f, Time.deltaTime * 5);
				}
			}
		}else{
			
			idle2Time = 0;
			
			
			
			
			// Take-off runs until jump_start finishes; mid-air runs until a ray, cast 3 units down
			// from 0.1 above, finds layer 8 or 15; landing runs until jump_end finishes, then the
			// state is 0.
			if(jumpState == 10) {
				if(!characterAnimation.IsPlaying("jump_start")) {
					characterAnimation.CrossFade("jump_start", 0.05f);
				}
				
				if(characterAnimation["jump_start"].normalizedTime > 0.99f) {
					jumpState = 20;
				}
			}
			else if(jumpState == 20 || jumpState == 0) {
				if(!characterAnimation.IsPlaying("jump_mid")) {
						characterAnimation.CrossFade("jump_mid");
				}
				
				RaycastHit hit;
        		if (Physics.Raycast (myTransform.position + new Vector3(0, 0.1f, 0), new Vector3 (0, -1, 0), out hit, 3))
				{
					if(hit.collider.gameObject.layer == 8 || hit.collider.gameObject.layer == 15) {
						jumpState = 30;
					}
				}
			}else if(jumpState == 30) {
				if(!characterAnimation.IsPlaying("jump_end")) {
						characterAnimation.CrossFade("jump_end");
				}
				
				if(characterAnimation["jump_end"].normalizedTime > 0.99f) {
					jumpState = 0;
				}
			}


            actualFBXTransformPosZ = Mathf.Lerp(actualFBXTransformPosZ, 0, Time.deltaTime * 10);
		}
		
		actualFBXTransform.localPosition = new Vector3(actualFBXTransform.localPosition.x, actualFBXTransform.localPosition.y, actualFBXTransformPosZ);
	}

    void OnControllerColliderHit(ControllerColliderHit hit) {
		
		if(hit.collider.gameObject.layer == 12) {//DEATH
			// Death starts only from the alive state. deadY records the start height, so DeathMode
			// can measure the sink.
			if(deadState == 0) {
				deadY = myTransform.position.y;
				deadTime = 0.0f;
				deadState = 10;
				
				Input_Script.someoneIsDead = true;
			}
		}
		else if(hit.collider.gameObject.layer == 15) {///BOXES
			Rigidbody body = hit.collider.attachedRigidbody;
			
            // Only dynamic rigidbodies are pushed; contacts from above (y below -0.3) are skipped,
            // so standing on a box does not shove it.
            if (body == null || body.isKinematic) {
                return;
            }

            if (hit.moveDirection.y < -0.3F) {
                return;
            }
			
			// Only the horizontal part counts; normalising leaves x at -1, 0 or 1, so the test
			// below passes for any sideways contact.
			Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, 0);
			pushDir.Normalize();
			
			//BOX PUSHING EFFECTS: ANIMATION AND PARTICLES
			if(Mathf.Abs(pushDir.x) > 0.5f) {
				pushingBox = true;
				pushingBoxTime = 0;
				
				if(Mathf.Abs(body.velocity.x) > 0.3f) {
					crateMoving = true;
				}else{
					crateMoving = false;	
				}
			}

			// If nothing on layer 8 is within 1 unit below the boxDown child, no force is applied.
			if(!Physics.Linecast(boxDownTransform.position, boxDownTransform.position + new Vector3(0, -1, 0), 1 << 8)) {
				Input_Script.mouseReleased = false;
				return;
			}


			RaycastHit lineHit;
			Vector3 boxPosition = body.transform.position + new Vector3(0, 0.8f, 0);

			//Block hit
			if(Physics.Linecast(boxPosition, boxPosition + pushDir * 1.75f, out lineHit, 1 << 8)) {

				// Snaps the box so its centre stops 1.5 short of the wall. Example: pushing right
				// with a hit at x=10 puts the box at x=8.5.
				body.transform.position = new Vector3(lineHit.point.x - pushDir.x * 1.5f, body.transform.position.y, body.transform.position.z);
				body.velocity = new Vector3(0,0,0);
				return;
			}
			
			//Other Box hit
			if(Physics.Linecast(boxPosition, boxPosition + pushDir * 1.65f, out lineHit, 1 << 15)) {
				
				body.velocity = new Vector3(0,0,0);
				return;	
			}

            // The line moves 0.5 along z, +0.5 when the current character is Boy and -0.5
            // otherwise, before checking layer 13 ahead.
            if (InGame_Script.currentCharacter.name == "Boy") {
                boxPosition += new Vector3(0, 0, 0.5f);    
            }else{
                boxPosition += new Vector3(0, 0, -0.5f);
            }
			
			//Character hit
			if(Physics.Linecast(boxPosition, boxPosition + pushDir * 1.65f, out lineHit, 1 << 13)) {

				body.velocity = new Vector3(0,0,0);
				return;	
			}

			// A 100 force is added on each contact, and contacts repeat with every Move while
			// pushing.
			float power = 100.0f;
			body.AddForce(pushDir * power);
		}
	}
	
	/// <summary>
	/// true restores the speeds captured in Start; false sets all eight clips to 0. Needs Start to
	/// have filled the arrays.
	/// </summary>
	public void ResetAnimationSpeeds(bool defaultValue) {
		for(int i = 0; i<animationStates.Length ; i++) {
			if(defaultValue) {
				animationStates[i].speed = animationSpeeds[i];
			}else{
				animationStates[i].speed = 0;
			}
		}
	}
	
	void DeathMode() {
		
		// The character sinks at 2 units per second while shrinking; after 0.5 units, about 0.25
		// s, it is hidden and particles spawn at the respawn point.
		if(deadState == 10) {
			
			moveDirection = new Vector3(0,-2,0);
			myTransform.position = myTransform.position + moveDirection * Time.fixedDeltaTime;
			
			myTransform.localScale = Vector3.Lerp(myTransform.localScale,new Vector3(0,0,0), Time.fixedDeltaTime * 8);
			myCharGlowGroup.localScale = myTransform.localScale;
			
			if(deadY - myTransform.position.y > 0.5f) {
				myTransform.localScale = new Vector3(0,0,0);
				myCharGlowGroup.localScale = myTransform.localScale;
				
				deadState = 20;
				deadTime = 0;
				
				Instantiate(respawnParticles, lastGoodGroundedTransform.position - lastGoodGroundedPosition, Quaternion.identity);
			}			
			
		}else if(deadState == 20) {
			
			deadTime += Time.fixedDeltaTime;
			
			// After 0.4 s hidden, the character moves to the respawn point computed from the
			// stored offset, with a small downward velocity.
			if(deadTime > 0.4f) {
				
				myTransform.position = lastGoodGroundedTransform.position - lastGoodGroundedPosition;
				
				SetColliderGlowShadow();
				
				currentJumpVelocity = -5;
				
				deadTime = 0;
				deadState = 30;
			}
			
			
		}else if(deadState == 30) {
			
			myTransform.localScale = Vector3.Lerp(myTransform.localScale,new Vector3(1.2f,1.2f,1.2f), Time.fixedDeltaTime * 5);
			myCharGlowGroup.localScale = myTransform.localScale;
			
			deadTime += Time.fixedDeltaTime;
			
			// The character regrows toward 1.2 for 0.5 s, then snaps to 1.2, restores the glow
			// pulse and clears the shared death flag.
			if(deadTime > 0.5f) {
			
				myTransform.localScale = new Vector3(1.2f,1.2f,1.2f);
				float glowMult = (0.75f + Mathf.Abs(Mathf.Sin(Time.time * 2) ) / 2);
				myCharGlowGroup.localScale = new Vector3(glowMult, glowMult, glowMult);
				
				Input_Script.someoneIsDead = false;
				deadState = 0;
			}
		}
	}

    public bool GetGrounded() {
		return grounded;
	}
	
	/// <summary>
	/// balloonRidingTime is reset, so the 0.8 s catch-up phase in FixedUpdate starts over.
	/// </summary>
	public void StartRiding(Transform balloon) {
		balloonTransform = balloon;
		balloonRiding = true;
		
		balloonRidingTime = 0.0f;
		
		if(!characterAnimation.IsPlaying("jump_mid")) {
			characterAnimation.CrossFade("jump_mid");
		}
	}
	
	public void StopRidingBalloon() {
		currentJumpVelocity = -5.0f;
		
		balloonRiding = false;
		
		if(gameObject.name == "Boy") {
			// The Balloon_Script sits three parents above the transform passed to StartRiding.
			balloonTransform.parent.parent.parent.GetComponent<Balloon_Script>().GetOffBoy();
		}else{
			balloonTransform.parent.parent.parent.GetComponent<Balloon_Script>().GetOffGirl();
		}
		
		balloonRidingTime = 0.0f;
		balloonlerpSpeed = 1.0f;
	}
	
	public Transform GetCurrentBalloon() {
		if(balloonRiding) {
			// Four levels up from the riding transform; null when not riding.
			return balloonTransform.parent.parent.parent.parent;
		}
		
		return null;
	}
	
	public void SetColliderGlowShadow() {
		// The glow group is a child of this proxy, so it follows too.
		myColliderTransform.position = myTransform.position;

		//Raytrace to find infront of borders in case characters arent in balloons
		RaycastHit hit;
		// Casts 10 units down from 1 unit above, against layers 8, 12 and 15 only.
		if (Physics.Raycast (myTransform.position + new Vector3(0, 1, 0), new Vector3 (0, -1, 0), out hit, 10 , (1 << 8) | (1 << 12) | (1 << 15)))
		{
			myShadow.position = hit.point + new Vector3(0, 0.1f, 0);
			
			// Fades with height: 2 units up gives 0.6; 10 units gives 0.
			float shadowAlpha = 0.75f - 0.075f*Mathf.Abs(myTransform.position.y - hit.point.y);
			myShadow.GetComponent<Renderer>().material.SetColor("_Color", new Color (1,1,1, shadowAlpha));
			
			        
			
			float shadowScale = (0.2f + Mathf.Abs(myTransform.position.y - hit.point.y)*0.02f);

            // The shadow base scale grows 0.02 per unit of height. bool.GetHashCode is 1 for true
            // and 0 for false, so a moving crate widens it by 0.2.
            myShadow.localScale = new Vector3(shadowScale + crateMoving.GetHashCode() * 0.2f, shadowScale, 1);
		}else{
			// With no ground below, the shadow is moved far away instead of being disabled.
			myShadow.position = new Vector3(1000,1000,1000);
		}
	}
}
