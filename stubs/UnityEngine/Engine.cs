// Stand-in for the rest of the Unity engine that the scripts touch: time, input, saved settings, text assets,
// the log, the application, and plain components (renderers, cameras, colliders, animation, audio).
// No renderer and no physics engine: the values are kept for the scripts to set and read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	// State that the host or a test sets; "Down" and "Up" last one frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed && held.Remove(key)) up.Add(key);
		}

		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !mouseHeld[button]) mouseDown[button] = true;
			if (!pressed && mouseHeld[button]) mouseUp[button] = true;
			mouseHeld[button] = pressed;
		}

		public static void SetAxis(string axis, float value) { axes[axis] = value; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string key) { return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), key, true)); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws an ArgumentException for an
		/// axis name that is not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axis) { return axes.TryGetValue(axis, out float v) ? v : 0f; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			Array.Clear(mouseDown, 0, 3);
			Array.Clear(mouseUp, 0, 3);
		}

		internal static void Clear()
		{
			EndFrame();
			held.Clear();
			Array.Clear(mouseHeld, 0, 3);
			axes.Clear();
			touches.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public enum KeyCode
	{
		None, Return, Escape, Space, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, C, D, H, P, S, W, Z, RightShift, LeftShift
	}

	// Real saved settings, kept in a file that survives the process (GAME_PREFS, or PlayerPrefs.path).
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;

		public static string path
		{
			get { return file ?? (file = Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game", "prefs")); }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
				}
			return values;
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static string GetString(string key, string fallback = "") { return Values().TryGetValue(key, out string v) ? v : fallback; }
		/// <summary>
		/// Text that parses as a number is returned as an int here, while Unity keeps each key's
		/// type, so GetInt on a key set with SetString gives the fallback there.
		/// </summary>
		public static int GetInt(string key, int fallback = 0) { return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : fallback; }
		public static void SetString(string key, string value) { Values()[key] = value ?? ""; }
		public static void SetInt(string key, int value) { Values()[key] = value.ToString(); }
		public static void DeleteKey(string key) { Values().Remove(key); }

		/// <summary>
		/// Nothing reaches the file until Save is called; Unity also writes the values when the
		/// application quits, which Quit here does not do.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values()) lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(path, lines);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	// Text assets from Resources/<path>.txt beside the program.
	public static class Resources
	{
		/// <summary>
		/// The type argument is ignored: only a .txt file is found, and always as a TextAsset,
		/// where Unity loads any asset of the given type.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
		}

		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
	}

	public static class Debug
	{
		public static bool isDebugBuild;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate = -1;
		public static int loadedLevel;
		public static string loadedLevelName = "";
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		public static void LoadLevel(int index) { Host.pendingLevel = index; Host.pendingLevelName = null; }
		public static void LoadLevel(string name) { Host.pendingLevelName = name; Host.pendingLevel = -1; }
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { quitRequested = true; Debug.Log("Quit"); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
		public static float dpi = 320f;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize = 2048, graphicsMemorySize = 512, supportedRenderTargetCount = 4;
		public static NPOTSupport npotSupport = NPOTSupport.Full;
	}

	public enum NPOTSupport { None, Restricted, Full }

	public static class QualitySettings
	{
		public static int antiAliasing;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1f, 1f), mainTextureOffset;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color c) { colors[property] = c; }
		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
		public void SetFloat(string property, float f) { floats[property] = f; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		internal byte[] data = new byte[0];
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public byte[] EncodeToPNG() { return data; }
		/// <summary>
		/// The bytes are kept undecoded and width and height stay as they were, as EncodeToPNG
		/// hands them back unencoded; Unity decodes the image, resizes the texture to it and
		/// encodes real PNG data.
		/// </summary>
		public bool LoadImage(byte[] bytes) { data = bytes; return true; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, normalizedTime, length = 1f, weight;
		public bool enabled;
	}

	// Plays by name: the clip that plays is kept; no animation is computed.
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string clip]
		{
			get
			{
				if (!states.TryGetValue(clip, out AnimationState s)) states[clip] = s = new AnimationState { name = clip };
				return s;
			}
		}

		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string clip) { return playing == clip; }
		public bool Play() { return playing != null; }
		/// <summary>
		/// Any name plays and returns true, with a state made for it; Unity returns false for a
		/// clip the component does not hold.
		/// </summary>
		public bool Play(string clip) { this[clip].enabled = true; playing = clip; return true; }
		public void CrossFade(string clip) { Play(clip); }
		public void CrossFade(string clip, float fade) { Play(clip); }
		public AnimationState PlayQueued(string clip) { Play(clip); return this[clip]; }
		public void Stop() { playing = null; }
		public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}

	public class LensFlare : Behaviour
	{
		public float brightness;
		public Color color;
	}

	public class TextMesh : Component
	{
		public string text;
	}
}
