/*
 * Sends analytics events through a Java object held by AndroidManager_Script. In the editor events
 * are only logged to the console. Elsewhere a Java method is called, with dictionary parameters
 * flattened into parallel key and value arrays. One instance is kept alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsManager : MonoBehaviour {

	public static AnalyticsManager instance;

	private void Start() {
		
		DontDestroyOnLoad(gameObject);
		 
		instance = this;

	}

	private static void _logEvent(string eventName, Dictionary<string,string> myDict)
	{

		// Parallel arrays, where keys[i] pairs with values[i], because the Java call takes two
		// arrays rather than a map; both are filled in the dictionary's enumeration order.
		string[] keys = new string[myDict.Count];
		string[] values = new string[myDict.Count];

		int i = 0;
		foreach(string key in myDict.Keys) {

			keys[i] = key;
			values[i] = myDict[key];
			i++;
		}

		i = 0;

		for (i = 0; i < keys.Length; i++)
		{

			Debug.Log(keys[i]);
			Debug.Log(values[i]);

		}

		AndroidManager_Script.jo.Call("logEventWithDictionary", eventName, keys, values);
	}

	private static void _logEvent(string eventName)
	{
		
		AndroidManager_Script.jo.Call("logEvent", eventName);
	}

	private static void _startTimedLog(string eventName)
	{
	}

	private static void _endTimedEvent(string eventName)
	{
	}

	public static void logEvent(string eventName)
	{

		Debug.Log ("FLURRY_EVENT : " + eventName);

		if (!Application.isEditor) {
			_logEvent(eventName);

		}


	}

	public static void logEvent(string eventName, Dictionary<string,string> myDict)
	{

		Debug.Log ("FLURRY_EVENT : " + eventName + " : " + myDict);
		if (!Application.isEditor) {
			_logEvent(eventName, myDict);

		}

	}



}
