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

	// The object at this path under root (a scene object or a prefab), made with the missing objects on the way,
	// each at its parent's place; components are added to the last.
	public static GameObject Under(GameObject root, string path, params Type[] components)
	{
		Transform at = root.transform;
		foreach (string name in path.Split('/'))
		{
			Transform next = at.Find(name);
			if (next == null)
			{
				next = new GameObject(name).transform;
				next.parent = at;
				next.localPosition = Vector3.zero;
			}
			at = next;
		}
		foreach (Type t in components)
			at.gameObject.AddComponent(t);
		return at.gameObject;
	}

	// A button: its collider at path, its group placed at x, y and the Visual_Group beside the collider.
	public static Transform Button(GameObject root, string path, float x, float y)
	{
		Transform button = Under(root, path, typeof(BoxCollider)).transform;
		button.parent.localPosition = new Vector3(x, y, button.parent.localPosition.z);
		Under(button.parent.gameObject, "Visual_Group");
		return button;
	}

	// A level's controller, with the prefabs and materials that the level gives it.
	public static InGame_Script LevelController()
	{
		InGame_Script game = Make("Level_Stage_Group/Main_Controller", typeof(InGame_Script), typeof(Input_Script)).GetComponent<InGame_Script>();
		game.highlighter = Host.Prefab("Highlighter");
		game.starOffMaterial = new Material();
		game.starOnMaterial = new Material();
		game.wormHoleParticles = Host.Prefab("WormHoleParticles");
		game.successFlare = Host.Prefab("SuccessFlare");
		game.successFlare.AddComponent<LensFlare>();
		return game;
	}

	// A level's sound manager and the HUD objects that its controller, input and language set-up look up.
	public static void LevelHud()
	{
		GameObject sounds = Make("Level_Stage_Group/Sound_Manager");
		AudioSource[] sources = new AudioSource[Enum.GetValues(typeof(soundsList)).Length];
		for (int i = 0; i < sources.Length; i++)
			sources[i] = sounds.AddComponent<AudioSource>();
		sounds.AddComponent<Sound_Manager_Script>().soundAudioSources = sources;
		foreach (string path in new[] { "RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Visual_Group/Boy_Char", "RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Visual_Group/Girl_Char",
			"LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_1", "LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_2", "LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_3", "Hint_Group/Hint_Visual_Group/replay" })
			Make("HUD_Main_Group/HUD_Group/" + path, typeof(Renderer));
		foreach (string path in new[] { "LeftSide_HUD_Group/HUD_Image_Group", "LeftSide_HUD_Group/LeftRight_Group/Left_Group/Left_Visual_Group", "LeftSide_HUD_Group/LeftRight_Group/Left_Group/Left_Button",
			"LeftSide_HUD_Group/LeftRight_Group/Right_Group/Right_Visual_Group", "LeftSide_HUD_Group/LeftRight_Group/Right_Group/Right_Button", "LeftSide_HUD_Group/Zoom_Group/Zoom_Visual_Group",
			"LeftSide_HUD_Group/Zoom_Group/Zoom_Button", "RightSide_HUD_Group/Jump_Group/Jump_Visual_Group", "RightSide_HUD_Group/Jump_Group/Jump_Button", "RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Button",
			"RightSide_HUD_Group/Refresh_Group/Refresh_Visual_Group", "RightSide_HUD_Group/Refresh_Group/Refresh_Button", "Pause_Group/Pause_Button", "Hint_Group/Hint_Button", "Hint_Group/HintArrow_Group/HintArrow" })
			Make("HUD_Main_Group/HUD_Group/" + path);
		foreach (string path in new[] { "HUD_Group/Hint_Group/Hint_Visual_Group/number", "PauseScreen/Title", "PauseScreen/LevelNumber/Visual", "PauseScreen/SkipLevel/Visual/text", "PauseScreen/Resume/Visual/text",
			"PauseScreen/Retry/Visual/text", "SuccessScreen/Retry/Visual/text", "SuccessScreen/Next/Visual/text", "SuccessScreen/LevelNumber/Visual", "Success_Title_Group/Title",
			"SuccessScreen/GoingToNextZoneGroup/Text_Group/Visual", "SuccessScreen/NotEnoughStarsGroup/Text_Group/Visual", "SuccessScreen/NotEnoughStarsGroup/LevelSelect/Visual_Group/Text",
			"SuccessScreen/NotEnoughStarsGroup/Shop/Visual_Group/Text", "SuccessScreen/ZoneUnlockedGroup/Text_Group/Visual", "SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text",
			"LoadingScreen/text", "ImageCollection_Group/scaleGroup/text", "WatchHintConfirmation/Text", "BuyHints/HintAd/Visual_Group/text" })
			Make("HUD_Main_Group/" + path, typeof(UILabel));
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
