// Stand-in for the Unity engine (UnityEngine): the object tree, components and the frame loop.
// No rendering, physics or sound output; the host (example/, tests) builds scenes and calls
// Engine.Frame() once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The scene list of the build: the index of a name is its loadedLevel.</summary>
		public static List<string> scenes = new List<string>();
		/// <summary>Builds a scene's objects when it becomes active (the scene file's part).</summary>
		public static Action<string> sceneBuilder;
		public static string activeScene = string.Empty;
		public static float time;
		public static int frameCount;
		public const float step = 0.02f;

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static List<Action> nextFrame = new List<Action>();
		internal static AsyncOperation pending;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Ends every object, timer and pending load, as a new process would start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in roots.ToList()) g.Kill();
			roots.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); nextFrame.Clear();
			pending = null; time = 0; frameCount = 0; activeScene = string.Empty;
		}

		/// <summary>Makes a scene active and lets the host build it, as opening its scene file does.</summary>
		public static void LoadScene(string name)
		{
			activeScene = name;
			if (sceneBuilder != null) sceneBuilder(name);
		}

		/// <summary>The objects without a parent, oldest first.</summary>
		public static List<GameObject> Roots() { return roots.ToList(); }

		/// <summary>Runs an action at the start of the next frame (messages from native plug-ins).</summary>
		public static void NextFrame(Action a) { nextFrame.Add(a); }

		public static void Frame()
		{
			frameCount++;
			time += step;
			if (pending != null && pending.ready)
			{
				AsyncOperation op = pending;
				pending = null;
				foreach (GameObject g in roots.ToList())
					if (!g.keep) g.Kill();
				LoadScene(op.scene);
			}
			List<Action> calls = nextFrame.ToList();
			nextFrame.Clear();
			foreach (Action a in calls) a();
			foreach (Component c in Live())
			{
				if (c.started || !c.Alive()) continue;
				c.started = true;
				if (Call(c, "Start") is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
			}
			// FixedUpdate runs exactly once per frame with the same step as Update, unlike Unity,
			// which runs it zero or more times per frame to keep its own fixed rate.
			foreach (Component c in Live()) if (c.started && c.Alive()) Call(c, "FixedUpdate");
			foreach (Component c in Live()) if (c.started && c.Alive()) Call(c, "Update");
			foreach (Component c in Live()) if (c is Animation a && c.Alive()) a.Advance(step);
			RunCoroutines(false);
			foreach (var inv in invokes.ToList())
			{
				if (inv.Value.Value > time + 0.0001f) continue;
				invokes.Remove(inv);
				if (inv.Key != null) Call(inv.Key, inv.Value.Key);
			}
			RunCoroutines(true);
			foreach (var d in destroys.ToList())
			{
				if (d.Value > time + 0.0001f) continue;
				destroys.Remove(d);
				if (d.Key is GameObject g) g.Kill();
				else if (d.Key is Component c) c.Kill();
				else d.Key.destroyed = true;
			}
			if (pending != null && pending.allowSceneActivation) pending.ready = true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(co);
					co.done = true;
					continue;
				}
				if (co.Ready(endOfFrame)) co.Step();
			}
		}

		/// <summary>Enabled components of active objects, in tree order.</summary>
		static List<Component> Live()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject g in roots.ToList()) Collect(g, list);
			return list;
		}

		static void Collect(GameObject g, List<Component> list)
		{
			if (!g.activeSelf) return;
			foreach (Component c in g.components)
				if (!(c is Behaviour b) || b.enabled) list.Add(c);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, list);
		}

		internal static MethodInfo Find(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type x = t; x != null && m == null; x = x.BaseType)
					m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}

		internal static object Call(object target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return null;
			object[] a = m.GetParameters().Length == 0 ? new object[0] : new object[] { args.Length > 0 ? args[0] : null };
			// An exception from a script message ends the whole frame here, unlike Unity, which
			// logs it and goes on with the other scripts.
			try { return m.Invoke(target, a); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static void Invoke(MonoBehaviour mb, string method, float t)
		{
			invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(mb, new KeyValuePair<string, float>(method, time + t)));
		}

		internal static void Destroy(Object obj, float t)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, time + t));
		}

		/// <summary>Awake (once) and OnEnable for the subtree that has just become active.</summary>
		internal static void Activated(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToList()) Wake(c);
			foreach (Transform t in g.transform.children.ToList()) Activated(t.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (!c.Alive()) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c.Alive() && (!(c is Behaviour b) || b.enabled)) Call(c, "OnEnable");
		}

		internal static void Deactivated(GameObject g)
		{
			foreach (Component c in g.components.ToList())
				if (c.awoken && (!(c is Behaviour b) || b.enabled)) Call(c, "OnDisable");
			foreach (Transform t in g.transform.children.ToList())
				if (t.gameObject.activeSelf) Deactivated(t.gameObject);
		}

		/// <summary>What Unity's serializer does to a new object: null public strings become "",
		/// null arrays and lists empty, null [Serializable] class fields new objects.</summary>
		internal static void Fill(object o)
		{
			for (Type t = o.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsInitOnly || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, string.Empty);
					else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsSerializable && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object v = Activator.CreateInstance(ft);
						Fill(v);
						f.SetValue(o, v);
					}
				}
			}
		}

		/// <summary>Deep copy of a tree; references inside the tree point at the copies.</summary>
		internal static GameObject Clone(GameObject src, Dictionary<object, object> map)
		{
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject dst = Copy(src, null, map, pairs);
			dst.name = src.name + "(Clone)";
			foreach (var p in pairs)
			{
				// Every field is copied, private and non-serialized ones too, unlike Unity, whose
				// copy carries only serialized fields.
				for (Type t = p.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.Name != "children" && f.Name != "_parent") f.SetValue(p.Value, Remap(f.GetValue(p.Key), map));
			}
			Activated(dst);
			return dst;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name, parent);
			dst.tag = src.tag;
			dst.SetActiveQuiet(src.activeSelf);
			map[src] = dst;
			map[src.transform] = dst.transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, dst.transform));
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = dst;
				dst.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform t in src.transform.children) Copy(t.gameObject, dst.transform, map, pairs);
			return dst;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object && map.TryGetValue(v, out object n)) return n;
			// Event fields come out empty in the copy, unlike Unity, which copies an event's
			// persistent listeners.
			if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType());
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) copy.Add(Remap(x, map));
				return copy;
			}
			return v;
		}
	}

	public class Object
	{
		string _name = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed;
			bool bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T Instantiate<T>(T original) where T : Object
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			if (original is GameObject g) return (T)(Object)Engine.Clone(g, map);
			if (original is Component c)
			{
				Engine.Clone(c.gameObject, map);
				return (T)map[c];
			}
			// A shallow copy that shares its arrays and lists with the original, unlike Unity,
			// which gives the copy its own serialized data.
			T copy = (T)original.MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj != null) Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root of the object's tree even for a child, unlike Unity, which keeps only
			// root objects and warns for a child.
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return All().FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return All().OfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return All().OfType<T>().ToArray();
		}

		/// <summary>Live components of active objects, or of every object.</summary>
		internal static IEnumerable<Component> All(bool includeInactive = false)
		{
			foreach (GameObject g in Engine.roots.ToList())
				foreach (GameObject x in g.Tree())
					if (includeInactive || x.activeInHierarchy)
						foreach (Component c in x.components) if (!c.destroyed) yield return c;
		}

		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns only the name, unlike Unity, which adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		bool _active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) : this(name, null) { }

		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			transform.awoken = true;
			components.Add(transform);
			if (parent == null) Engine.roots.Add(this);
			else
			{
				transform._parent = parent;
				parent.children.Add(transform);
			}
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && _active && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
		}

		internal void SetActiveQuiet(bool value) { _active = value; }

		public void SetActive(bool value)
		{
			if (destroyed || _active == value) return;
			bool was = activeInHierarchy;
			if (was) Engine.Deactivated(this);
			_active = value;
			if (!was && activeInHierarchy) Engine.Activated(this);
		}

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Engine.Fill(c);
			components.Add(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		/// <summary>Finds an active object by name, or by a path whose first part is such a name.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject r in Engine.roots.ToList())
				foreach (GameObject g in r.Tree())
				{
					if (!g.activeInHierarchy || g.name != parts[0]) continue;
					if (parts.Length == 1) return g;
					Transform t = g.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the named method on every component of this object that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (Component c in components.ToList())
			{
				if (c.destroyed || Engine.Find(c.GetType(), methodName) == null) continue;
				found = true;
				Engine.Call(c, methodName, value);
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform t in transform.children.ToList())
				foreach (GameObject g in t.gameObject.Tree()) yield return g;
		}

		internal void Kill()
		{
			if (destroyed) return;
			if (activeInHierarchy) Engine.Deactivated(this);
			foreach (GameObject g in Tree().ToList())
			{
				// No OnDestroy message is sent to the destroyed components, unlike Unity.
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			if (transform._parent != null) transform._parent.children.Remove(transform);
			else Engine.roots.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		internal bool Alive() { return !destroyed && gameObject.activeInHierarchy; }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject.Tree().Where(g => includeInactive || g.activeInHierarchy)
				.SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		internal void Kill()
		{
			if (destroyed) return;
			if (gameObject.activeInHierarchy && awoken && (!(this is Behaviour b) || b.enabled)) Engine.Call(this, "OnDisable");
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it calls neither OnEnable nor OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal bool done;
		IEnumerator routine;
		object wait;
		float until;
		int afterFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done) return false;
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (wait is Coroutine c) return c.done;
			if (wait is WaitForSeconds) return Engine.time + 0.0001f >= until;
			return Engine.frameCount > afterFrame;
		}

		internal void Step()
		{
			if (!routine.MoveNext())
			{
				done = true;
				Engine.coroutines.Remove(this);
				return;
			}
			wait = routine.Current;
			afterFrame = Engine.frameCount;
			if (wait is WaitForSeconds w) until = Engine.time + w.seconds;
		}
	}
}
