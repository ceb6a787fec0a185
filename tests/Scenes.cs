using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' one helper: starts the game as the player does, builds only the objects a script looks up
/// (scenes and prefabs are not written), and drives input as a player does.
/// </summary>
public static class Scenes
{
	static string prefs;
	static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();

	// The static fields of the game and its plugins as a new process has them, to give each start a new process.
	static Scenes()
	{
		foreach (Assembly a in new[] { typeof(GameControler_Script).Assembly, typeof(UILabel).Assembly })
			foreach (Type t in a.GetTypes())
				if (t.Namespace != "UnityEngine" && t != typeof(AndroidDevice) && !t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly)
							statics[f] = Copy(f.GetValue(null));
	}

	static object Copy(object value)
	{
		if (value is Array array)
			return array.Clone();
		if (value != null && value.GetType().Namespace == "System.Collections.Generic")
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	// A new install: no save, a new device, then the boot scene up to the menu's request.
	public static GameObject NewInstall()
	{
		prefs = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "prefs");
		AndroidDevice.instance = new AndroidDevice();
		return Restart();
	}

	// The same install started again: the engine is new, the save and the device are kept.
	// It runs the given number of frames at most, stopping when the menu is requested.
	public static GameObject Restart(int frames = 500)
	{
		Host.Reset();
		foreach (KeyValuePair<FieldInfo, object> f in statics)
			f.Key.SetValue(null, Copy(f.Value));
		PlayerPrefs.path = prefs;
		Boot.Scene();
		for (int i = 0; i < frames && Host.requestedLevel != 1; i++)
			Host.Frame();
		Host.requestedLevel = -1;
		return GameObject.Find("GameController");
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	// Runs frames until the condition holds, at most the given count; returns whether it held.
	public static bool Until(Func<bool> condition, int count = 500)
	{
		for (int i = 0; i < count && !condition(); i++)
			Host.Frame();
		return condition();
	}

	// The object at this path, made with the missing objects on the way; components are added to the last.
	public static GameObject Make(string path, params Type[] components)
	{
		Transform at = null;
		foreach (string name in path.Split('/'))
		{
			Transform next = at != null ? at.Find(name) : FindRoot(name);
			if (next == null)
			{
				next = new GameObject(name).transform;
				next.parent = at;
			}
			at = next;
		}
		foreach (Type t in components)
			at.gameObject.AddComponent(t);
		return at.gameObject;
	}

	static Transform FindRoot(string name)
	{
		GameObject go = GameObject.Find("/" + name);
		return go != null ? go.transform : null;
	}

	// A key pressed for one frame and let go on the next.
	public static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
		Host.Frame();
	}

	// A tap on the object's collider, seen through the camera: down on one frame, up on the next.
	public static void Tap(GameObject target, string camera = "Main Camera")
	{
		if (target.GetComponent<Collider>() == null)
			target.AddComponent<BoxCollider>();
		Vector3 p = GameObject.Find(camera).GetComponent<Camera>().WorldToViewportPoint(target.GetComponent<Collider>().bounds.center);
		Input.mousePosition = new Vector3(p.x * Screen.width, p.y * Screen.height, 0f);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}
}
