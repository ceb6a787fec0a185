// Stands in for the AdColony rewarded-video plugin: no ad is shown and nothing goes to the network.
// Every zone has a video unless a test's own call says none is left; a shown one is recorded in
// shownZones and, the next frame, reports itself finished with true through OnVideoFinished.
using System.Collections.Generic;
using UnityEngine;

public class AdColony : MonoBehaviour
{
	public delegate void VideoFinishedDelegate(bool ad_was_shown);
	public static VideoFinishedDelegate OnVideoFinished;
	public static List<string> shownZones = new List<string>();
	public static bool videoAvailable = true;

	public static bool IsVideoAvailable(string zoneId)
	{
		return videoAvailable;
	}

	public static void ShowVideoAd(string zoneId)
	{
		shownZones.Add(zoneId);
		new GameObject("AdColony").AddComponent<AdColony>();
	}

	// The video has played to its end.
	void Update()
	{
		Destroy(gameObject);
		if (OnVideoFinished != null)
			OnVideoFinished(true);
	}
}
