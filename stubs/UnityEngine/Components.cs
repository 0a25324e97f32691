// Stand-in for Unity's built-in components and assets (UnityEngine): Camera, colliders and Physics,
// Rigidbody, Renderer and Material, Animation, AudioSource, ParticleSystem, TextMesh; art, sound and
// fonts are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		/// <summary>
		/// Each read builds a new texture in this stub, whereas Unity returns one shared built-in
		/// white texture.
		/// </summary>
		public static Texture2D whiteTexture { get { return new Texture2D { name = "white" }; } }
	}
	public class Font : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat = new Material();
		Material[] mats;
		public Material material { get { return mat; } set { mat = value; } }
		public Material[] materials { get { return mats ?? new Material[] { mat }; } set { mats = value; if (value.Length > 0) mat = value[0]; } }
		internal override Component Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r.mat = new Material { name = mat.name, color = mat.color };
			return r;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Plays nothing in this stub, whereas Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component
	{
		internal bool isPlaying;
		/// <summary>
		/// Only sets the flag and prints; no particles are simulated, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = true; Host.Event("[effect] " + name + " plays"); }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float length = 1f;
		internal float played;
		internal bool playing;
		internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
	}

	public class Animation : Behaviour
	{
		static readonly List<Animation> active = new List<Animation>();
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// An unknown name creates an empty state of length 1 in this stub, where Unity's indexer
		/// gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>Host: a clip of this length, with an event calling a method at a time of the clip.</summary>
		public void AddClip(string name, float length, string eventMethod = null, float eventTime = 0f)
		{
			AnimationState s = this[name];
			s.length = length;
			if (eventMethod != null) s.events.Add(new KeyValuePair<float, string>(eventTime, eventMethod));
		}

		/// <summary>
		/// Always returns true, even for a name with no clip, which then plays a default one-second
		/// state; Unity's Play returns false when there is no clip to play.
		/// </summary>
		public bool Play(string name)
		{
			foreach (AnimationState o in states.Values) o.playing = false;
			AnimationState s = this[name];
			s.playing = true;
			s.played = 0f;
			if (!active.Contains(this)) active.Add(this);
			return true;
		}

		public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }

		public bool IsPlaying(string name)
		{
			AnimationState s;
			return states.TryGetValue(name, out s) && s.playing;
		}

		internal override Component Copy()
		{
			Animation a = (Animation)base.Copy();
			a.states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> p in states)
			{
				AnimationState s = a[p.Key];
				s.length = p.Value.length;
				s.speed = p.Value.speed;
				s.events.AddRange(p.Value.events);
			}
			return a;
		}

		internal static void Tick()
		{
			foreach (Animation a in active.ToArray())
			{
				if (a.destroyed) { active.Remove(a); continue; }
				if (!a.owner.activeInHierarchy) continue;
				bool any = false;
				foreach (AnimationState s in a.states.Values)
				{
					if (!s.playing) continue;
					float before = s.played;
					s.played += Time.deltaTime * s.speed;
					foreach (KeyValuePair<float, string> e in s.events)
						if (e.Key >= before && e.Key < s.played) a.owner.SendMessage(e.Value, null, false);
					if (s.played >= s.length) s.playing = false;
					any |= s.playing;
				}
				if (!any) active.Remove(a);
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool isOrthoGraphic;
		public float orthographicSize = 5f;

		/// <summary>
		/// A disabled Camera component still counts in this stub, while Unity's Camera.main takes
		/// only an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Objects.ToArray())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		float Focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

		/// <summary>
		/// Always casts a perspective ray from the camera's position; isOrthoGraphic and
		/// orthographicSize are ignored, unlike in Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, Focal);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>Screen x, y in pixels from bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(l.z) < 1e-5f) l.z = 1e-5f;
			float f = Focal / l.z;
			return new Vector3(Screen.width / 2f + l.x * f, Screen.height / 2f + l.y * f, l.z);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }
		internal virtual Vector3 Closest(Vector3 p) { return transform.position; }
		internal bool Live { get { return enabled && owner.activeInHierarchy && !destroyed; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.LossyScale(); return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 c = transform.position, d = p - c;
			return d.magnitude <= WorldRadius ? p : c + d.normalized * WorldRadius;
		}
		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - transform.position;
			float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - WorldRadius * WorldRadius;
			float disc = b * b - c;
			distance = 0;
			// As in Unity, a ray that starts inside a collider does not hit it.
			if (disc < 0 || c < 0) return false;
			distance = -b - (float)Math.Sqrt(disc);
			return distance >= 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		Vector3 Half { get { return Vector3.Scale(size, transform.LossyScale()) * 0.5f; } }
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position), h = Half;
			l = new Vector3(Mathf.Clamp(l.x, -Math.Abs(h.x), Math.Abs(h.x)), Mathf.Clamp(l.y, -Math.Abs(h.y), Math.Abs(h.y)), Mathf.Clamp(l.z, -Math.Abs(h.z), Math.Abs(h.z)));
			return transform.position + transform.rotation * l;
		}
		internal override bool Raycast(Ray ray, out float distance)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (ray.origin - transform.position), d = inv * ray.direction, h = Half;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z) };
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-7f) { if (Math.Abs(oo[i]) > hh[i]) return false; continue; }
				float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0) return false;
			distance = near;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		// A force acts for one fixed physics step (Unity's default 0.02 s) on the body's mass.
		public void AddForce(Vector3 force) { velocity += force * (0.02f / mass); }
	}

	public static class Physics
	{
		static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();

		static List<Collider> All()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).Live) list.Add((Collider)c);
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in All())
			{
				float d;
				if (c.Raycast(ray, out d) && d <= best)
				{
					best = d;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in All())
				if (Vector3.Distance(c.Closest(position), position) <= radius) list.Add(c);
			return list.ToArray();
		}

		static bool Overlap(Collider a, Collider b)
		{
			SphereCollider sb = b as SphereCollider;
			if (sb != null) return Vector3.Distance(a.Closest(sb.transform.position), sb.transform.position) <= sb.WorldRadius;
			SphereCollider sa = a as SphereCollider;
			if (sa != null) return Overlap(b, a);
			Vector3 p = a.Closest(b.transform.position);
			return Vector3.Distance(b.Closest(p), p) < 1e-3f;
		}

		/// <summary>Moves rigidbodies under gravity, then sends the trigger messages.</summary>
		internal static void Step()
		{
			foreach (GameObject go in Host.Objects.ToArray())
			{
				Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (rb == null || rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
				Vector3 was = go.transform.position;
				go.transform.position += rb.velocity * Time.deltaTime;
				// A blocked body goes back to its position before the move and stops dead, instead
				// of Unity's contact resolution, so it can come to rest a little above the
				// surface.
				if (Blocked(go)) { go.transform.position = was; rb.velocity = Vector3.zero; }
			}
			List<Collider> all = All();
			List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.owner.GetComponent<Rigidbody>() == null && b.owner.GetComponent<Rigidbody>() == null) continue;
					if (a.owner == b.owner || !Overlap(a, b)) continue;
					now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			// Pairs that stop overlapping get no OnTriggerExit in this stub, unlike Unity, which
			// sends it.
			List<KeyValuePair<Collider, Collider>> before = touching;
			touching = now;
			foreach (KeyValuePair<Collider, Collider> p in now)
			{
				string message = before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(p.Key, p.Value, message);
				Send(p.Value, p.Key, message);
			}
		}

		// A rigidbody's solid (non-trigger) collider stops at a solid collider without a rigidbody: a
		// body falls until it lies on the ground.
		static bool Blocked(GameObject go)
		{
			foreach (Component c in go.components)
			{
				Collider a = c as Collider;
				if (a == null || a.isTrigger || !a.Live) continue;
				foreach (Collider b in All())
					if (!b.isTrigger && b.owner.GetComponent<Rigidbody>() == null && Overlap(a, b)) return true;
			}
			return false;
		}

		static void Send(Collider to, Collider other, string message)
		{
			if (!to.Live || !other.Live) return;
			foreach (MonoBehaviour b in Host.Behaviours(to.owner, false))
			{
				System.Reflection.MethodInfo m = Host.FindMethod(b.GetType(), message);
				if (m == null) continue;
				try { m.Invoke(b, new object[] { other }); }
				catch (System.Reflection.TargetInvocationException e) { Host.LogException(e.InnerException); }
			}
		}
	}
}
