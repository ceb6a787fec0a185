/*
 * Makes a collectible star that bobs and tilts until the boy or girl gets close. At that point it
 * notifies InGame_Script, plays the collection sound and spawns particles. The star then flies
 * into the collecting character and shrinks. When it arrives, it spawns particles attached to that
 * character and destroys itself. starCollected blocks a second pickup, and starState set to
 * COLLECTED drives the fly-in.
 */
using UnityEngine;

public class Star_Script : MonoBehaviour {

	const int COLLECTED = 10;
	const int FINISHED = 100;

	Transform myTransform;

	public GameObject starsCollectionParticlesGameObject;
	public GameObject starsInsideParticlesGameObject;
	
	bool starCollected;
	
	Transform visualStar;
	
	int starState;
	Transform collector;
	
	float localTime;
	
	void Start () {

		myTransform = transform;
		
		visualStar = myTransform.Find("Star");
		
		localTime = 0f;
	}
	
	void FixedUpdate () {
		
		if(InGame_Script.levelSuccess || InGame_Script.gamePaused){
			return;
		}
		
		PerlinNoise();
		
		if(starState == COLLECTED){	
			
			// The lerp factor is fixedDeltaTime times 37. With a 0.02-second step that is 0.74, so
			// each step covers 74% of the remaining distance.
			myTransform.position = Vector3.Lerp(myTransform.position,collector.position,Time.fixedDeltaTime * 37);
		
			myTransform.localScale = Vector3.Lerp(myTransform.localScale,new Vector3(0.3f,0.3f,0.3f),Time.fixedDeltaTime * 37);
			

			// A squared distance under 0.3 means the star is within about 0.55 units.
			if((myTransform.position - collector.position).sqrMagnitude<0.3f){
			
				Transform obj;
			
				obj = (Instantiate(starsCollectionParticlesGameObject)as GameObject).transform;
				// The particles are parented to the collector's parent at its local origin so that
				// they follow the character. They are removed after 4 seconds.
				obj.parent = collector.parent;
				obj.localPosition = new Vector3(0f,0f,0f);
				Destroy(obj.gameObject,4f);
				
				starState = FINISHED;
			
				// Destroy takes effect later, so disabling the component stops further FixedUpdate
				// steps in the meantime.
				enabled = false;
				Destroy(gameObject);

			}
		}
		
		if(starCollected){
			return;	
		}
		
		
		// A squared distance under 3 means the star is within about 1.73 units.
		if((myTransform.position - InGame_Script.girlCenter.position).sqrMagnitude<3||(myTransform.position - InGame_Script.boyCenter.position).sqrMagnitude<3){
			
			// When both characters are in range, the boy is chosen.
			if((myTransform.position - InGame_Script.boyCenter.position).sqrMagnitude<3){
				collector = InGame_Script.boyCenter;
			}
			else{
				collector = InGame_Script.girlCenter;
			}
			
			starState = COLLECTED;
			
			InGame_Script.instance.StarCollected();
			
			Destroy(Instantiate (starsInsideParticlesGameObject , myTransform.position , Quaternion.identity),4f);

			starCollected = true;
            
            Sound_Manager_Script.instance.PlaySound(soundsList.starCollection);
		}
    

	}
	
	void PerlinNoise(){
	
		localTime += Time.deltaTime;
	
		// PerlinNoise returns about 0 to 1, so the vertical offset stays within about ±0.25. The
		// tilt swings ±30 degrees.
		float noise  = (Mathf.PerlinNoise(localTime , 0f) - 0.5f) * 0.5f;
		visualStar.localPosition = new Vector3(0f,noise,0f);
		visualStar.localEulerAngles = new Vector3(0f,0f,Mathf.Sin(localTime) * 30);
	}
}
