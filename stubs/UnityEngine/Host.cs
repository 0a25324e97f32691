// Stand-in for the Unity player loop (UnityEngine): the objects of the scene, the frame order of
// DESIGN.md, coroutines, delayed destruction, scene loading and the events that the player prints.
// The player (the host) builds scenes, steps frames and feeds input through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		public static Action<string> Print = Console.WriteLine;
		public static string Scene = "";
		public static bool Quit;
		public static bool Offline;
		public static bool SkipAds;
		internal static bool Building, MakingAsset;
		internal static string pendingScene;
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		public const float FrameTime = 1f / 30f;
		// A coroutine that yielded in this frame resumes in a later one, as in Unity.
		static int frame;

		/// <summary>Builds an asset (a prefab) outside the scene: objects made in it stay out of the scene.</summary>
		public static GameObject Asset(string name, Action<GameObject> build)
		{
			MakingAsset = true;
			try
			{
				GameObject go = new GameObject(name);
				build(go);
				Assets[name] = go;
				return go;
			}
			finally { MakingAsset = false; }
		}

		public static void Event(string text) { Print(text); }

		public static void LoadScene(string name) { pendingScene = name; }

		static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
		/// <summary>Runs an answer of a service (the phone, sign-in, ads) that many seconds later, at the start of a frame.</summary>
		public static void Later(float seconds, Action action) { later.Add(new KeyValuePair<float, Action>(Time.time + seconds, action)); }
		static void RunLater()
		{
			foreach (KeyValuePair<float, Action> p in later.ToArray())
				if (Time.time >= p.Key - 1e-4f)
				{
					later.Remove(p);
					try { p.Value(); }
					catch (Exception e) { LogException(e is TargetInvocationException ? e.InnerException : e); }
				}
		}

		static readonly List<KeyValuePair<AsyncOperation, string>> loads = new List<KeyValuePair<AsyncOperation, string>>();
		internal static void Loading(AsyncOperation op, string name) { loads.Add(new KeyValuePair<AsyncOperation, string>(op, name)); }
		static void TickLoads()
		{
			// An asynchronous load always takes four frames in this stub before the scene swaps as
			// LoadScene does; in Unity it takes as long as the load needs.
			foreach (KeyValuePair<AsyncOperation, string> p in loads.ToArray())
				if (++p.Key.frames == 4) { loads.Remove(p); LoadScene(p.Value); }
		}

		/// <summary>Runs one frame in Unity's order.</summary>
		public static void Step()
		{
			frame++;
			if (pendingScene != null) DoLoad();
			Time.Advance(FrameTime);
			TickLoads();
			RunLater();
			foreach (MonoBehaviour b in Live())
				if (!b.started && b.enabled && b.owner.activeInHierarchy)
				{
					b.started = true;
					object r = Call(b, "Start");
					if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
				}
			Broadcast("Update");
			foreach (MonoBehaviour b in Live())
				foreach (Coroutine co in b.coroutines.ToArray())
					if (!co.done && co.yieldedAt != frame && Ready(co)) Advance(co);
			// Physics moves once per frame, after Update and coroutines, and FixedUpdate is never
			// sent, unlike Unity's fixed-step physics loop.
			Physics.Step();
			Animation.Tick();
			Broadcast("LateUpdate");
			DestroyDue();
			GUI.BeginFrame();
			// OnGUI runs once per frame in this stub, whereas Unity calls it for layout, repaint
			// and each input event, so several times a frame.
			Broadcast("OnGUI");
			Input.EndFrame();
		}

		static void DoLoad()
		{
			string name = pendingScene;
			pendingScene = null;
			Action build;
			if (!Scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			foreach (string key in Scenes.Keys) if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase)) name = key; // the scene's own name
			foreach (GameObject go in Objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.keepOnLoad) go.DestroyNow();
			Scene = name;
			Event("[scene] " + name);
			List<GameObject> kept = new List<GameObject>(Objects);
			Building = true;
			try { build(); }
			finally { Building = false; }
			foreach (GameObject go in Objects.ToArray())
				if (go.activeInHierarchy && !kept.Contains(go))
					foreach (MonoBehaviour b in Behaviours(go, true)) Enable(b);
		}

		static void Broadcast(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled && b.owner.activeInHierarchy && !b.destroyed) Call(b, method);
		}

		/// <summary>The phone sends the game to the background (true) or brings it back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Live())
			{
				MethodInfo m = FindMethod(b.GetType(), "OnApplicationPause");
				if (m == null) continue;
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { paused });
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
		}

		internal static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToArray())
				if (go.activeInHierarchy) list.AddRange(Behaviours(go, true));
			return list;
		}

		internal static List<MonoBehaviour> Behaviours(GameObject go, bool all)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Enable(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && b.owner.activeInHierarchy) Call(b, "OnEnable");
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		internal static object Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return null;
			try { return m.Invoke(b, null); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e)
		{
			Event("[error] " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
		}

		static string FirstFrame(Exception e)
		{
			string s = e.StackTrace ?? "";
			int i = s.IndexOf('\n');
			return (i > 0 ? s.Substring(0, i) : s).Trim();
		}

		internal static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, type);
		}

		static bool Ready(Coroutine co)
		{
			object w = co.waitingFor;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt - 1e-4f;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		internal static void Advance(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { LogException(ex is TargetInvocationException ? ex.InnerException : ex); more = false; co.stack.Clear(); break; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = e.Current;
				co.waitingFor = y;
				co.yieldedAt = frame;
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); co.waitingFor = null; continue; }
				if (y is Coroutine && ((Coroutine)y).done) continue;
				return;
			}
			co.done = true;
			co.owner.coroutines.Remove(co);
			// As in Unity, a coroutine that waits on this one goes on at once.
			foreach (MonoBehaviour b in Live())
				foreach (Coroutine w in b.coroutines.ToArray())
					if (!w.done && w.waitingFor == co) Advance(w);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> p in doomed.ToArray())
			{
				if (Time.time < p.Value - 1e-4f) continue;
				doomed.Remove(p);
				if (p.Key.destroyed) continue;
				Component c = p.Key as Component;
				if (c != null && !(c is Transform))
				{
					if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
					c.owner.components.Remove(c);
					c.destroyed = true;
				}
				else p.Key.DestroyNow();
			}
		}

		/// <summary>Points the copied component's fields that referred inside the original at the copies.</summary>
		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t.Assembly == typeof(Host).Assembly && !f.IsPublic) continue;
					object v = f.GetValue(c);
					Object o = v as Object;
					if ((object)o != null && map.ContainsKey(o)) f.SetValue(c, map[o]);
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							Object e = a.GetValue(i) as Object;
							if ((object)e != null && map.ContainsKey(e)) a.SetValue(map[e], i);
						}
						f.SetValue(c, a);
					}
				}
		}

		/// <summary>Clears the world: a fresh player.</summary>
		public static void Reset()
		{
			Objects.Clear(); Assets.Clear(); Scenes.Clear(); doomed.Clear(); loads.Clear(); later.Clear();
			pendingScene = null; Scene = ""; Quit = Offline = SkipAds = false;
			Time.Reset(); Input.EndFrame(); GUI.BeginFrame();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal int frames;
		public bool isDone { get { return frames >= 4 && Host.pendingScene == null; } }
		/// <summary>
		/// Stops at 0.9 (three frames times 0.3) and never reports 1, whereas Unity's progress
		/// reads 1 once the load is done.
		/// </summary>
		public float progress { get { return Math.Min(frames, 3) * 0.3f; } }
	}

	public sealed class HideInInspector : Attribute { }
}
