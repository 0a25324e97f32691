// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with Unity's lifecycle, destroyed-equals-null, Instantiate and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name, unlike Unity, which appends the type in parentheses, such as "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Host.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, (Vector3?)position, rotation);
		}
		static Object Instantiate(Object original, Vector3? position, Quaternion rotation = default(Quaternion))
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = GameObject.Clone(src, position, rotation);
			if (original is GameObject) return copy;
			return copy.components[src.components.IndexOf((Component)original)];
		}

		internal virtual void DestroyNow() { destroyed = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			isAsset = Host.MakingAsset;
			AddComponent<Transform>();
			if (!isAsset) Host.Objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project's tag list.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset) return false;
				for (Transform t = transform; t != null; t = t.parentT)
					if (!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}

		// The scripts of every object below that starts or stops being active wake up or stop.
		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			List<GameObject> was = new List<GameObject>();
			foreach (Transform t in transform.Tree()) if (t.gameObject.activeInHierarchy) was.Add(t.gameObject);
			activeSelfFlag = value;
			foreach (Transform t in transform.Tree())
			{
				GameObject go = t.gameObject;
				if (value && go.activeInHierarchy && !was.Contains(go) && !Host.Building)
					foreach (MonoBehaviour b in Host.Behaviours(go, true)) Host.Enable(b);
				if (!value && was.Contains(go))
					foreach (MonoBehaviour b in Host.Behaviours(go, true)) { b.StopAllCoroutines(); if (b.enabled && b.awoken) Host.Call(b, "OnDisable"); }
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy && !Host.Building) Host.Enable((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		internal T Get<T>() where T : Component
		{
			T c = GetComponent<T>();
			if (c == null) throw new MissingComponentException("There is no '" + typeof(T).Name + "' attached to the \"" + name + "\" game object");
			return c;
		}

		public Renderer renderer { get { return Get<Renderer>(); } }
		public Animation animation { get { return Get<Animation>(); } }
		public Camera camera { get { return Get<Camera>(); } }
		public Rigidbody rigidbody { get { return Get<Rigidbody>(); } }
		public Collider collider { get { return Get<Collider>(); } }
		public AudioSource audio { get { return Get<AudioSource>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, true); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }
		internal void SendMessage(string methodName, object value, bool hasValue)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (MonoBehaviour b in Host.Behaviours(this, false))
			{
				MethodInfo m = Host.FindMethod(b.GetType(), methodName);
				if (m == null) continue;
				found = true;
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { Host.Convert(value, m.GetParameters()[0].ParameterType) });
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Compares the whole string with each object's own name, so a path such as "A/B" finds
		/// nothing here, whereas Unity walks the hierarchy like a path when the name contains a
		/// slash.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.Objects.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal static GameObject Clone(GameObject src, Vector3? position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool making = Host.MakingAsset;
			Host.MakingAsset = false;
			GameObject copy = CopyTree(src, null, map);
			Host.MakingAsset = making;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Value is Component && !(p.Value is Transform)) Host.Remap((Component)p.Value, map);
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
			copy.name = src.name + "(Clone)";
			if (!Host.Building)
				foreach (Transform t in copy.transform.Tree())
					if (t.gameObject.activeInHierarchy)
						foreach (MonoBehaviour b in Host.Behaviours(t.gameObject, true)) Host.Enable(b);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tagName = src.tagName;
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[st] = t;
			if (parent != null) t.SetParentRaw(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.Copy();
				cc.owner = go;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.children.ToArray()) CopyTree(child.gameObject, t, map);
			return go;
		}

		internal override void DestroyNow()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (MonoBehaviour b in Host.Behaviours(this, true))
			{
				b.StopAllCoroutines();
				if (b.awoken) Host.Call(b, "OnDestroy");
			}
			foreach (Component c in components) c.destroyed = true;
			if (transform.parentT != null) transform.parentT.children.Remove(transform);
			base.DestroyNow();
			Host.Objects.Remove(this);
		}
	}

	public class MissingComponentException : Exception
	{
		public MissingComponentException(string message) : base(message) { }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public Camera camera { get { return owner.camera; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }

		/// <summary>
		/// MemberwiseClone copies every field, private and non-serialized ones included, whereas
		/// Unity's Instantiate carries only serialized fields into the copy.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.awoken && owner.activeInHierarchy) Host.Call(b, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal string methodName;
		internal object waitingFor;
		internal float resumeAt;
		internal int yieldedAt = -1;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal override Component Copy()
		{
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.awoken = b.started = false;
			b.coroutines = new List<Coroutine>();
			return b;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { Host.Convert(value, m.GetParameters()[0].ParameterType) });
			return StartCoroutine((IEnumerator)r, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = this, methodName = methodName };
			if (!owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Host.Advance(co);
			return co;
		}

		// Unity stops only the coroutine that this very enumerator runs: a new one stops nothing.
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.stack.Contains(routine)) { co.done = true; coroutines.Remove(co); }
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.methodName == methodName) { co.done = true; coroutines.Remove(co); }
		}

		internal void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines) co.done = true;
			coroutines.Clear();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = new Vector3(1, 1, 1);

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform t in c.Tree()) yield return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform parent
		{
			get { return parentT; }
			set
			{
				// Keeps world position and rotation but not world scale, since localScale stays as
				// it was, whereas Unity's parent setter also adjusts the local scale so the world
				// scale is kept.
				Vector3 p = position; Quaternion r = rotation;
				SetParentRaw(value);
				position = p; rotation = r;
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = value;
			if (value != null) value.children.Add(this);
		}

		internal Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }

		internal Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		
		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(LossyScale(), p); }
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = LossyScale();
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		internal Vector3 LossyScale() { return parentT == null ? scale : Vector3.Scale(parentT.LossyScale(), scale); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }

		/// <summary>
		/// Looks only at direct children by exact name, whereas Unity's Transform.Find and
		/// FindChild follow a path through the hierarchy when the name contains a slash.
		/// </summary>
		public Transform FindChild(string name)
		{
			foreach (Transform c in children) if (c.name == name) return c;
			return null;
		}
	}
}
