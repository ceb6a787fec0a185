/*
 * Spawns a balloon above the stand when a kid who is not riding enters its trigger, but only in
 * the levelStartTutScaleWait camera state and before the level is won. If someone is dead or an
 * existing balloon overlaps the stand, a coroutine checks every frame and spawns once the way is
 * clear, unless the kid has left the trigger in the meantime. Textures cycle through
 * balloonTextures by a static counter, and each balloon gets the index so its pop particles can
 * match the colour.
 */
using UnityEngine;
using System.Collections;

public class Balloon_Stand_Script : MonoBehaviour {
	
	public GameObject balloonPrefab;
	private bool waitingForBalloonGenerationBoy = false;
	private bool waitingForBalloonGenerationGirl = false;
	public Texture[] balloonTextures;
	/// <summary>
	/// Static, so every stand in the scene shares one cycle; each stand's Start resets it to 0.
	/// </summary>
	public static int balloonNumber = 0;
	
	// Use this for initialization
	void Start () {
		
		balloonNumber = 0;
		
	}
	
	void OnTriggerEnter (Collider other) {
		if(Camera_Script.cameraState != cameraStates.levelStartTutScaleWait || InGame_Script.levelSuccess)
			return;
		
		if(other.name == "Girl") {
			if(GameObject.Find("Girl").GetComponent<CharacterMovement_Script>().balloonRiding == false) {
				if(Input_Script.someoneIsDead || CheckForNearbyBalloon()) {
					// Each blocked entry starts its own coroutine; the per-kid flag is what later
					// decides whether it still spawns.
					waitingForBalloonGenerationGirl = true;
					StartCoroutine(WaitBeforeGeneratingBalloon());
				}
				else {
					GenerateBalloon();
				}
			}	
		}
		if(other.name == "Boy") {
			if(GameObject.Find("Boy").GetComponent<CharacterMovement_Script>().balloonRiding == false) {
				if(Input_Script.someoneIsDead || CheckForNearbyBalloon()) {
					waitingForBalloonGenerationBoy = true;
					StartCoroutine(WaitBeforeGeneratingBalloon());
				}
				else {
					GenerateBalloon();
				}
			}	
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.name == "Girl")
			waitingForBalloonGenerationGirl = false;
		if(other.name == "Boy")
			waitingForBalloonGenerationBoy = false;
	}
	
	void GenerateBalloon () {
		GameObject tmpBalloon = (GameObject)Instantiate(balloonPrefab, transform.position + new Vector3(0,2.7f,0), Quaternion.identity);
		tmpBalloon.transform.parent = GameObject.Find("Objects_Group").transform;
		
		tmpBalloon.transform.Find("visual_group/visual").GetComponent<Renderer>().material.mainTexture = balloonTextures[balloonNumber];
		tmpBalloon.GetComponent<Balloon_Script>().textureNumber = balloonNumber;
		balloonNumber++;
		// Example: with 3 textures the indices run 0, 1, 2, 0, and so on.
		if(balloonNumber >= balloonTextures.Length)
			balloonNumber = 0;
	}
	
	//Checks balloon intersection with any other nearby balloons
	bool CheckForNearbyBalloon () {
		GameObject[] allBalloons = GameObject.FindGameObjectsWithTag("balloons");
		
		if(allBalloons.Length == 0)
			return false;
		
		int i = 0;
		CapsuleCollider tmpCol;
		Bounds[] balloonBounds = new Bounds[allBalloons.Length];
		
		for(i = 0; i < allBalloons.Length; i++) {
			tmpCol = allBalloons[i].GetComponent<CapsuleCollider>();
			// Built from the collider centre plus the position, without rotation or scale; the
			// height is padded by 5.5, so an unridden 2.3-high capsule becomes a 7.8-high box.
			balloonBounds[i] = new Bounds(tmpCol.center+allBalloons[i].transform.position,new Vector3(tmpCol.radius*2,tmpCol.height+5.5f,tmpCol.radius*2));
		}
		
		bool intersects = false;
		for(i = 0; i < allBalloons.Length; i++) {
			if(GetComponent<Collider>().bounds.Intersects(balloonBounds[i])) {
				intersects = true;
				break;
			}
		}
		
		return intersects;
	}
	
	IEnumerator WaitBeforeGeneratingBalloon () {
		// Ends when the way is clear or when OnTriggerExit has cleared both flags; it spawns at
		// most one balloon.
		while(Input_Script.someoneIsDead || CheckForNearbyBalloon()) {
			if(waitingForBalloonGenerationBoy || waitingForBalloonGenerationGirl) {
				yield return null; // wait for next frame
			}
			else {
				break;
			}
		}
		
		if(waitingForBalloonGenerationBoy || waitingForBalloonGenerationGirl) {
			GenerateBalloon();
		}
	}
}
