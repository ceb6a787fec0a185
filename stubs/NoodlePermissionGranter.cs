// Stands in for the Android runtime permission plugin. No prompt is shown: the first request is
// granted, and every later one answers that the permission is already granted.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NoodlePermissionGranter
{
	public enum NoodleAndroidPermission
	{
		WRITE_EXTERNAL_STORAGE,
	}

	public static event Action<string> PermissionRequestCallback;

	// The permissions granted so far; a test may clear it.
	public static HashSet<NoodleAndroidPermission> granted = new HashSet<NoodleAndroidPermission>();

	public static void GrantPermission(NoodleAndroidPermission permission)
	{
		string result = granted.Add(permission) ? "PERMISSION_GRANTED" : "PERMISSION_ALREADY_GRANTED";
		Debug.Log("Permission " + permission + ": " + result);
		if (PermissionRequestCallback != null)
			PermissionRequestCallback(result);
	}

	public static void OpenSettings()
	{
		Debug.Log("App settings opened");
	}
}
