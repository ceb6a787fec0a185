/*
 * Spins the shine sprites under the "Shine_Group" child, flashes one at random on a timer, and
 * pops balloons that touch the spikes. The shine cycle has two states. SHINEWAIT counts up to a
 * random wait of 1.5 to 2.5 seconds and then shows one shine. SHINING holds it for 1.5 seconds,
 * hides all shines and picks a new wait. Everything freezes while the game is paused or the camera
 * is not zoomed in.
 */
using UnityEngine;

public class Spikes_Script : MonoBehaviour {

	const int SHINEWAIT = 10;
	const int SHINING = 20;
	const int CAMERAZOOMEDIN = 10;

	Transform[] shineTransforms ;

	float shineTime;
	int shineState=SHINEWAIT;
	float shineWaitTime = 2f;
	
	void Start () {

		int i=0;
		
		int maxChildren = 3;
		
		// The starting value of 3 is replaced, so the array size comes from the real child count.
		maxChildren = transform.Find("Shine_Group").childCount;
		
		shineTransforms = new Transform[maxChildren];
		
		
		foreach (Transform group in transform.Find("Shine_Group")){
			shineTransforms[i]=group;
			shineTransforms[i].GetComponent<Renderer>().enabled = false;
			i++;
		}
		
		
		shineWaitTime = Random.Range(1.5f,2.5f);
		
	}
	
	void Update () {
		
		if(InGame_Script.gamePaused || Camera_Script.cameraState != CAMERAZOOMEDIN){
			return;	
		}

		int maxChilds = 3;
		
		for(int i=0;i<maxChilds;i++){
			shineTransforms[i].Rotate(0f,0f,50f * Time.deltaTime);
		}
		
		if(shineState == SHINEWAIT) {
			
			shineTime += Time.deltaTime;
			
			if(shineTime > shineWaitTime){

				shineTime = 0f;
			
				// The integer Random.Range excludes its upper bound, so the index is 0, 1 or 2.
				shineTransforms[Random.Range(0, 3)].GetComponent<Renderer>().enabled = true;
			
				shineState = SHINING;
			}
			
		}
		else if (shineState == SHINING) {
			
			shineTime += Time.deltaTime;
			
			if(shineTime>1.5f){
			
				shineTime = 0f;
				
				for(int i=0;i<maxChilds;i++){
					shineTransforms[i].GetComponent<Renderer>().enabled = false;
				}
				
				shineWaitTime = Random.Range(1.5f,2.5f);
				
				shineState = SHINEWAIT;
			}
		}
		
	}
	
	void OnTriggerEnter(Collider other) {
		
		// Matching is done on a substring of the collider's name. The Balloon_Script sits on that
		// collider's parent.
		if(other.name.Contains("collider_spikes")){
			if(other.transform.parent.GetComponent<Balloon_Script>()){ 

				other.transform.parent.GetComponent<Balloon_Script>().DestroyBalloon();

			}
		}
	}
}
