/*
 * Every two seconds polls Google Play Games sign-in state, saves stats when the signed-in flag
 * changes, and shows either the sign-in or the sign-out visual. It removes itself on builds not
 * meant for the Google Play Store.
 */
using UnityEngine;

public class GPGSChecker_Script : MonoBehaviour {
	GooglePlayServicesBinding handlerGPGS;
	GameControler_Script gameControllerScriptRef;
	public Renderer signInVisual;
	public Renderer signOutVisual;
	float timeForChecking;
	// Use this for initialization
	void Start () {
		handlerGPGS = GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>();
		gameControllerScriptRef = GameObject.Find ("GameController").GetComponent<GameControler_Script> ();

		if (GameControler_Script.currentAndroidBuildType != androidBuildType.GooglePlayStore) {
			Destroy (gameObject);
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Timer accumulates frame time so the binding is queried at most once every two seconds.
		timeForChecking += Time.deltaTime;
		if (timeForChecking > 2) {
			if (handlerGPGS.isSignedIn ()) {
				if (!GameControler_Script.signedInGPGS) {
					GameControler_Script.signedInGPGS = true;
					gameControllerScriptRef.SaveStats ();
				}
				SetVisuals (false, true);
			} else if (handlerGPGS.isConnecting ()) {
				// While connecting, both visuals are hidden.
				SetVisuals (false, false);
			} else {
				if (GameControler_Script.signedInGPGS) {
					GameControler_Script.signedInGPGS = false;
					gameControllerScriptRef.SaveStats ();
				}
				SetVisuals (true, false);
			}
			timeForChecking = 0;
		}
	}

	void SetVisuals (bool signInBool, bool signOutBool) {
		// Visuals are only toggled while the main menu screen exists in the scene.
		if (GameObject.Find ("MenuGroup/MainScreen") == null) {
			return;
		}
		signInVisual.enabled = signInBool;
		signOutVisual.enabled = signOutBool;
	}
}
