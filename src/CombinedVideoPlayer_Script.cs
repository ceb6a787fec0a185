/*
 * Hands video playback to a Java-side object reached through AndroidManager_Script.jo, and reacts
 * to the string callbacks that side sends back by method name. PlayVideo and PlayHintVideo share
 * the same view sizing and record in videoSource which screen started playback, so videoCompleted
 * can notify the matching controller. videoOver and skipVideo close the native view and clear the
 * flag that keeps CheckForVideoClosed polling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CombinedVideoPlayer_Script : MonoBehaviour {
	public static CombinedVideoPlayer_Script instance =  null;
	bool checkForVideoClosed;

	/// <summary>
	/// Must be set before playback ends, because videoCompleted routes on it and any other value
	/// notifies no one.
	/// </summary>
	int videoSource = 1; //1- main menu video, 2- in game hint video

	// Use this for initialization
	void Start () {
		instance = this;
		
	}
	
	/// <summary>
	/// Asks the native side every 0.3 s whether a video still plays, until skipVideo clears the
	/// flag.
	/// </summary>
	IEnumerator CheckForVideoClosed () {
		while (checkForVideoClosed) {
			AndroidManager_Script.jo.Call ("isVideoPlaying");
			yield return new WaitForSeconds (0.3f);
		}
	}

	public void InitVideo () {
	}

	public void PlayVideo (string name) {
		Debug.Log ("Video Name: " + name );
		// Height is 75% of the screen and width 1.5 times that, e.g. a 1080 px screen gives an 810
		// x 1215 view.
		float h = Screen.height * 0.75f;
		float w = h * 1.5f;

		// A local video is passed by name with controls off and no URL.
		AndroidManager_Script.jo.Call ("playVideo", (int) w, (int) h, name, false, null);
		Debug.Log ("Video Play Called");

		checkForVideoClosed = true;
		videoSource = 1;
	}

	public void PlayHintVideo (bool controlsEnabled, string url) {
		Debug.Log ("Video Name: " + url );
		float h = Screen.height * 0.75f;
		float w = h * 1.5f;

		// A hint video is passed by URL instead of name, with controls as the caller asks.
		AndroidManager_Script.jo.Call ("playVideo", (int) w, (int) h, null, controlsEnabled, url);
		Debug.Log ("Hint Video Play Called");

		checkForVideoClosed = true;
		videoSource = 2;
	}

	public void videoCompleted (string empty) {
		Debug.Log ("videoCompleted");
		if (videoSource == 1) {
			if (GameObject.Find ("MenuGroup/ZoneSelectScreen")) {
				GameObject.Find ("MenuGroup/ZoneSelectScreen").GetComponent<ZoneSelectScreen_Script> ().VideoPlayBackCompletedNormally ();
			}
		} else if (videoSource == 2) {
			if (GameObject.Find ("Level_Stage_Group/Main_Controller")) {
				GameObject.Find ("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script> ().VideoPlayBackCompletedNormally ();
			}
		}
	}

	public void videoOver (string boolFlag) {
		Debug.Log ("videoOver = " + boolFlag);
		//on end of video playback or when skip is clicked
		if (boolFlag == "true" || boolFlag == "VideoFinishedPlaying") {
			skipVideo ();
		}
	}

	public void skipVideo () {
		checkForVideoClosed = false;
		Debug.Log ("skipVideo");
		// The native call is skipped in the Unity editor.
		if (!Application.isEditor) {
			AndroidManager_Script.jo.Call ("closeVideoView");
		}
	}
}
