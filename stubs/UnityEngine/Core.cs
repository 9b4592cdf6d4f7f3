// Stand-in for the Unity engine (UnityEngine): Transform, the value types, Application, Time,
// Animation, Animator, audio, assets, PlayerPrefs, Debug and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				if (_parent != null) _parent.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				_parent = value;
				if (value != null) value.children.Add(this);
				else Engine.roots.Add(gameObject);
				if (was && !gameObject.activeInHierarchy) Engine.Deactivated(gameObject);
				else if (!was && gameObject.activeInHierarchy) Engine.Activated(gameObject);
			}
		}

		public Vector3 position
		{
			// Parent offsets are simply added; unlike Unity, the parent's rotation and scale do
			// not affect the world position.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Finds a descendant by a '/' path of child names; inactive children count.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public sealed class RectTransform : Transform { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>Folders the host sets.</summary>
		public static string persistentDataPath = Path.GetTempPath();
		public static string dataPath = Path.GetTempPath();

		public static string identifier { get { return AndroidDevice.packageName; } }

		public static int loadedLevel { get { return Engine.scenes.IndexOf(Engine.activeScene); } }

		public static string loadedLevelName { get { return Engine.activeScene; } }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			Engine.pending = op;
			return op;
		}

		/// <summary>
		/// Only prints the URL, where Unity hands it to the device to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal bool ready;
		public bool allowSceneActivation = true;
	}

	public static class Time
	{
		public static float time { get { return Engine.time; } }
		/// <summary>
		/// Both deltas are the engine's fixed 0.02 step, unlike Unity, whose deltaTime follows the
		/// real length of each frame.
		/// </summary>
		public static float deltaTime { get { return Engine.step; } }
		public static float fixedDeltaTime { get { return Engine.step; } }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory for this process only, unlike Unity, which keeps them on disk
		/// across runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public class TouchScreenKeyboard
	{
		public static bool visible { get; private set; }
		public string text;

		public static TouchScreenKeyboard Open(string text)
		{
			// Nothing is shown, and visible never turns false again in this stub, unlike Unity,
			// where it follows the real keyboard.
			visible = true;
			Console.WriteLine("[keyboard] open");
			return new TouchScreenKeyboard { text = text };
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			T o = new T();
			Engine.Fill(o);
			return o;
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float time;
		public bool enabled;
		public float normalizedTime { get { return length > 0 ? time / length : 1f; } set { time = value * length; } }
	}

	/// <summary>Legacy animation: states by clip name; a playing state's time rises until the clip ends.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }

		public void AddClip(AnimationClip c, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = c.length };
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string name)
		{
			if (!states.ContainsKey(name)) return false;
			foreach (AnimationState s in states.Values) s.enabled = false;
			states[name].time = 0;
			states[name].enabled = true;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }

		void OnEnable() { if (playAutomatically) Play(); }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled) continue;
				s.time += dt;
				// Each state plays once and stops at its length; Unity's wrap modes such as Loop
				// are not followed.
				if (s.time >= s.length) s.enabled = false;
			}
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void Rebind() { bools.Clear(); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false when a non-looping
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Camera : Behaviour
	{
		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public static class Resources
	{
		/// <summary>Art is missing: a blank placeholder named by its path.</summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			// Never null: any path gives a new blank object, unlike Unity, which returns null for
			// a path with no asset.
			return new T { name = path };
		}

		/// <summary>Every loaded object of the type, inactive ones too.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Object.All(true).OfType<T>().ToArray();
		}
	}

	/// <summary>A download; only file paths are read here (no network).</summary>
	public class WWW : YieldInstruction
	{
		public string url;
		public byte[] bytes;

		public WWW(string url)
		{
			this.url = url;
			// The URL is read at once as a local file path, and a missing file gives empty bytes,
			// where Unity would fetch it over the network and report failures in its error text.
			bytes = File.Exists(url) ? File.ReadAllBytes(url) : new byte[0];
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName, menuName;
		public int order;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeScene, buildIndex = Application.loadedLevel };
		}
	}
}
