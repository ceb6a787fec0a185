using System;
using UnityEngine;

public class Teddy_Collider_Script : MonoBehaviour 
{
	Animation boyAnimation, girlAnimation;
	bool boyEntered, girlEntered;

	void Start () 
	{
		// Destroys the trigger when the scene was not loaded from the menu or achievement 30 is
		// already unlocked, so Update never checks it.
		if(!InGame_Script.loadedFromMenu || Ach_Script.achUnlocked[30])
		{
			enabled = false;
			Destroy(gameObject);
			return;
		}

		boyAnimation = GameObject.Find ("Boy/boy_anim").GetComponent <Animation>();
		girlAnimation = GameObject.Find ("Girl/girl_anim").GetComponent <Animation> ();
	}
	
	void Update ()
	{
		// The achievement is granted once a character is inside the trigger and its idle2
		// animation has passed 65% of its length.
		if(boyEntered && boyAnimation["idle2"].normalizedTime > 0.65f)
		{
			Ach_Script.instance.UnlockAchievement(30);
			enabled = false;
			Destroy (gameObject);
		}
		
		if(girlEntered && girlAnimation["idle2"].normalizedTime > 0.65f)
		{
			Ach_Script.instance.UnlockAchievement(30);
			enabled = false;
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		if(!boyEntered && other.name.Contains ("Boy"))
			boyEntered = true;
		
		if(!girlEntered && other.name.Contains ("Girl"))
			girlEntered = true;
	}

	void OnTriggerStay (Collider other) 
	{
		// Sets the flags again while a matching collider stays inside, restoring any flag that an
		// exit cleared.
		if(!boyEntered && other.name.Contains ("Boy"))
			boyEntered = true;
		
		if(!girlEntered && other.name.Contains ("Girl"))
			girlEntered = true;
	}

	void OnTriggerExit (Collider other) 
	{
		// A name containing both "Boy" and "Girl" clears only the boy flag.
		if(other.name.Contains ("Boy"))
			boyEntered = false;
		else if(other.name.Contains ("Girl"))
			girlEntered = false;
	}
}
