/*
 * Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour and
 * MonoBehaviour. Destroyed objects compare equal to null, Destroy takes effect at the end of the
 * frame, Instantiate clones a whole tree, and Unity's messages are found by reflection. The frame
 * loop that drives them is the host side (Host.cs).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class Object
	{
		internal bool alive = true;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || !a.alive, bn = b is null || !b.alive;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !alive; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Unity gives each object an instance ID that stays unique while the object lives; this
		/// stub returns the runtime hash code, which two objects can share.
		/// </summary>
		public int GetInstanceID() { return GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj is null || !obj.alive) return;
			Host.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.scene = "DontDestroyOnLoad";
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.All)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = src.CloneTree(null, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			copy.WakeTree();
			return original is GameObject ? copy : map[original];
		}

		// Unity copies public and [SerializeField] fields; references into the cloned tree are
		// pointed at the clones, arrays and lists are copied element by element.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unlike Unity's serializer, this also copies readonly fields and fields of
					// types Unity does not serialize, and it copies object references as they are.
					// A public Dictionary, or an instance of a plain class, therefore ends up
					// shared by the original and the clone. Unity would leave a readonly field or
					// a Dictionary at the clone's own initializer value, and would give the clone
					// its own copy of a Serializable class.
					if (f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			// Only generic lists are rebuilt. A non-generic IList such as ArrayList is passed
			// through and shared by the original and the clone, though Unity would not serialize
			// it at all.
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in list) copy.Add(Remap(e, map));
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal string scene;
		internal bool asset;
		bool activeSelfFlag = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		/// <summary>Every live object of the loaded scenes, active or not (prefab assets left out).</summary>
		internal static IEnumerable<GameObject> All { get { return all.Where(g => g.alive && !g.IsAsset).ToList(); } }

		public GameObject(string name)
		{
			this.name = name;
			scene = SceneManagement.SceneManager.activeScene;
			asset = Host.makingPrefab;
			transform = new Transform();
			Attach(transform);
			all.Add(this);
		}

		internal bool IsAsset { get { return transform.root.gameObject.asset; } }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return alive && activeSelfFlag && !IsAsset && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			if (!value) Deactivate();
			activeSelfFlag = value;
			if (value && !was && activeInHierarchy) WakeTree();
		}

		// OnDisable for every behaviour below that stops being active, and their coroutines end.
		void Deactivate()
		{
			if (!activeInHierarchy) return;
			foreach (Transform t in transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToList())
						if (c is Behaviour b)
						{
							if (b.enabled && b.awoken) b.Call("OnDisable");
							(b as MonoBehaviour)?.coroutines.Clear();
						}
		}

		/// <summary>Awake (once) and OnEnable on every component of the active part of the tree.</summary>
		internal void WakeTree()
		{
			if (Host.building > 0 || !activeInHierarchy) return;
			foreach (Transform t in transform.SelfAndDescendants().ToList())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToList())
						c.Wake();
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(transform is RectTransform)) return transform.BecomeRect();
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (activeInHierarchy && Host.building == 0) c.Wake();
			return c;
		}

		internal void ReplaceTransform(Transform t) { components[components.IndexOf(transform)] = t; transform = t; t.gameObject = this; }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && c.alive) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && c.alive) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => c.alive).OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.SelfAndDescendants()
				.Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour m && m.alive) received |= m.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in All)
				if (go.activeInHierarchy && go.name == path[0] && (path.Length == 1 || go.transform.parent is null))
				{
					if (path.Length == 1) return go;
					Transform t = go.transform.Find(string.Join("/", path.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return All.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { tag = tag, activeSelfFlag = activeSelfFlag };
			if (transform is RectTransform r) ((RectTransform)copy.transform.BecomeRect()).anchoredPosition = r.anchoredPosition;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in components)
				if (!(c is Transform) && c.alive)
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType());
					if (c is Behaviour b) ((Behaviour)cc).enabledFlag = b.enabledFlag;
					copy.Attach(cc);
					map[c] = cc;
				}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}

		/// <summary>Removes the object and its children now: OnDisable, then OnDestroy.</summary>
		internal void DestroyNow()
		{
			if (!alive) return;
			Deactivate();
			foreach (Transform t in transform.SelfAndDescendants().ToList())
			{
				foreach (Component c in t.gameObject.components.ToList())
				{
					if (c is MonoBehaviour m && m.awoken) m.Call("OnDestroy");
					c.alive = false;
				}
				t.gameObject.alive = false;
				all.Remove(t.gameObject);
			}
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }

		internal virtual void Wake() { }

		internal void DestroyNow()
		{
			if (!alive) return;
			if (this is Behaviour b && b.enabled && b.awoken && gameObject.activeInHierarchy) b.Call("OnDisable");
			if (this is MonoBehaviour m && m.awoken) m.Call("OnDestroy");
			alive = false;
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag) return;
				enabledFlag = value;
				if (awoken && gameObject.activeInHierarchy && alive) Call(value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return alive && enabledFlag && gameObject.activeInHierarchy; } }

		internal override void Wake()
		{
			if (!alive) return;
			if (!awoken) { awoken = true; Call("Awake"); }
			if (enabledFlag && alive && gameObject.activeInHierarchy) Call("OnEnable");
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a Unity message by name, private or public, as the engine does.</summary>
		internal bool Call(string message, object arg = null)
		{
			MethodInfo m;
			var key = (GetType(), message);
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == message && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			if (m == null) return false;
			try
			{
				object result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator e && this is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex)
			{
				Host.ReportException(ex.InnerException);
			}
			return true;
		}
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs the routine at once up to its first yield, then once a frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Unity refuses to start a coroutine on an inactive GameObject and logs an error; this
			// stub starts it whatever the object's state.
			var co = new Coroutine();
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}


		internal void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
				if (alive && coroutines.Contains(co) && Ready(co)) Advance(co);
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waitFor)
			{
				case float until: return Time.time >= until;
				case WWW www: return www.isDone;
				case Coroutine inner: return inner.done;
				// Yielded values other than WaitForSeconds, WWW and a Coroutine are not told apart
				// here: all of them resume on the next step. Unity's end-of-frame and fixed-update
				// waits resume at their own points in the frame.
				default: return true;
			}
		}

		void Advance(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Host.ReportException(ex); more = false; co.stack.Clear(); break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitFor = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
