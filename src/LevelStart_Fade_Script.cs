/*
 * Keeps an opaque white overlay until Help_Script.helpImagesDone is set, holds it for about 0.2
 * seconds, then fades its alpha toward zero each frame and destroys the object.
 */
using UnityEngine;

public class LevelStart_Fade_Script : MonoBehaviour {

	float alphaValue = 1f;
	private int state = 10;

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1));
		alphaValue = 0;
	}

	void Update () 
	{
		if (!Help_Script.helpImagesDone)
			return;

		if (state == 10)
		{
			alphaValue += Time.deltaTime;

			if (alphaValue > 0.2f)
			{
				alphaValue = 1f;
				state = 20;
			}
		}
		else if (state == 20)
		{
			GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, alphaValue));

			alphaValue = Mathf.Lerp(alphaValue, 0, Time.deltaTime * 3);

			// Lerp only approaches zero and never reaches it, so this threshold is what ends the
			// fade.
			if (alphaValue < 0.01f){
				GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0f));
				Destroy(gameObject);
			}
		}
	}
}
