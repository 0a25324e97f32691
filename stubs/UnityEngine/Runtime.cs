// Stand-in for Unity's runtime services (UnityEngine): Time, Input, Screen, GUI, Application,
// PlayerPrefs (a plain text file), Resources, Debug. Simulated time; input typed by the player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Gives the raw deltaTime of this frame, whereas Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		internal static void Advance(float dt) { deltaTime = dt; time += dt; }
		internal static void Reset() { time = 0; deltaTime = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		// The keys held in this frame and in the frame before: a key goes down in the first frame
		// it is held.
		static HashSet<string> keys = new HashSet<string>(), heldBefore = new HashSet<string>();
		static Vector3 mouse;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return keys.Contains(name) && !heldBefore.Contains(name); }

		/// <summary>Host: a touch of this frame (finger 0 also moves the mouse position, as on a phone).</summary>
		public static void AddTouch(int finger, Vector2 position, Vector2 delta, TouchPhase phase)
		{
			touches.Add(new Touch { fingerId = finger, position = position, deltaPosition = delta, phase = phase });
			if (finger == 0) mouse = position;
		}
		/// <summary>Host: a key held down in this frame.</summary>
		public static void PressKey(string name) { keys.Add(name); }
		internal static void EndFrame() { touches.Clear(); heldBefore = keys; keys = new HashSet<string>(); }
		internal static IEnumerable<Touch> Touches { get { return touches; } }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed resolution in this stub, whereas Unity reports the real size of the screen or
		/// window.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		// The stand-in phone reports no density, as some devices do.
		public static float dpi { get { return 0f; } }
	}

	public class GUIStyleState { public Color textColor; }
	public enum TextAnchor { UpperCenter = 1, MiddleCenter = 4 }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public Font font;
		public int fontSize;
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public static class GUI
	{
		/// <summary>What OnGUI drew in the last frame, for the player's `screen` command.</summary>
		public static readonly List<string> Drawn = new List<string>();
		internal static void BeginFrame() { Drawn.Clear(); }
		public static Color color = Color.white;

		public static void Label(Rect position, string text, GUIStyle style) { Drawn.Add("label " + position + " \"" + text + "\""); }
		public static void DrawTexture(Rect position, Texture image) { Drawn.Add("texture " + position + " " + (image == null ? "none" : image.name) + (color.a < 1f || color.r < 1f ? " " + color : "")); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, image == null ? "none" : image.name); }
		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Drawn.Add("button " + position + " " + text);
			foreach (Touch t in Input.Touches)
				if (t.phase == TouchPhase.Ended && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) return true;
			return false;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Host.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Host.Loading(op, name);
			return op;
		}
		public static void Quit() { Host.Event("[quit]"); Host.Quit = true; }
		/// <summary>
		/// Only records an event in this stub, whereas Unity hands the URL to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Host.Event("[url] " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				string path = Path.GetFullPath(FilePath);
				if (values != null && loadedFrom == path) return values;
				values = new Dictionary<string, string>();
				loadedFrom = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int i = line.IndexOf('=');
						if (i > 0) values[line.Substring(0, i)] = Unescape(line.Substring(i + 1));
					}
				return values;
			}
		}

		// A saved line holds "\\" for a backslash and "\n" for a line break.
		static string Unescape(string v)
		{
			StringBuilder s = new StringBuilder();
			for (int i = 0; i < v.Length; i++)
			{
				if (v[i] == '\\' && i + 1 < v.Length) { i++; s.Append(v[i] == 'n' ? '\n' : v[i]); }
				else s.Append(v[i]);
			}
			return s.ToString();
		}

		/// <summary>
		/// Rewrites the whole file on every set, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value ?? "";
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in values) lines.Add(p.Key + "=" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n"));
			File.WriteAllLines(loadedFrom, lines);
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			return Host.Assets.TryGetValue(path, out o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Event("[log] " + message); }
		internal static void LogError(object message) { Host.Event("[error] " + message); }
	}
}
