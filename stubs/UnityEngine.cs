// Stand-in for the Unity engine (namespace UnityEngine), not Unity itself: only the members that the
// game's scripts call, with the behaviour they rely on. Engine is the host's way to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object FindObjectOfType(Type type)
		{
			return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			// Marks the root even when target is a child; Unity only keeps root objects and
			// ignores the call for others.
			gameObject.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static void DestroyImmediate(Object obj)
		{
			// Only GameObjects can be passed; a component throws InvalidCastException here,
			// whereas Unity destroys the component alone.
			GameObject gameObject = (GameObject)obj;
			if (gameObject.activeInHierarchy)
				Engine.Activation(gameObject, false);
			foreach (MonoBehaviour behaviour in Engine.Subtree(gameObject).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
				behaviour.Message("OnDestroy");
			gameObject.transform.parent = null;
			Engine.roots.Remove(gameObject);
			foreach (GameObject g in Engine.Subtree(gameObject).ToList())
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here; in Unity a new GameObject has a plain
			// Transform.
			components.Add(new RectTransform { gameObject = this });
			Engine.roots.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour behaviour)
				behaviour.Wake();
			return component;
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (wasActive != activeInHierarchy)
				Engine.Activation(this, value);
		}

		// Calls the named method, private ones too, on every script of this object, as the
		// Android side reaches the scripts.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				if (method == null)
					continue;
				received = true;
				Engine.Call(method, behaviour, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		// Finds an active object by name, or by a path whose first object is active.
		public static GameObject Find(string name)
		{
			string[] path = name.Split(new[] { '/' }, 2);
			foreach (GameObject gameObject in Engine.AllObjects())
			{
				if (gameObject.name != path[0] || !gameObject.activeInHierarchy)
					continue;
				if (path.Length == 1)
					return gameObject;
				// Returns a child on the path even when that child is inactive, as long as the
				// first object is active; Unity's Find returns only active objects.
				Transform found = gameObject.transform.Find(path[1]);
				if (found != null)
					return found.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				else
					Engine.roots.Remove(gameObject);
				// Keeps localPosition, so the world position changes; in Unity, setting parent
				// keeps the world position.
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				else if (!gameObject.destroyed)
					Engine.roots.Add(gameObject);
			}
		}

		public Vector3 position
		{
			// Rotation and scale are ignored here; Unity includes both.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		// Finds a child by name or path, active or not.
		public Transform Find(string name)
		{
			Transform found = this;
			foreach (string part in name.Split('/'))
			{
				found = found.children.FirstOrDefault(c => c.gameObject.name == part);
				if (found == null)
					return null;
			}
			return found;
		}

		public Transform FindChild(string name) { return Find(name); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string methodName;
		internal double resumeAt;
		internal int steppedInFrame = -1;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		bool awoken, started;
		readonly List<Coroutine> coroutines = new List<Coroutine>();
		readonly List<(string method, double due, float repeatRate)> invokes = new List<(string, double, float)>();

		// Calls a life-cycle method by name, as Unity does, if the script has one.
		internal void Message(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				Engine.Call(method, this, null);
		}

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Message("Awake");
			}
			if (enabled && !destroyed && gameObject.activeInHierarchy)
				Message("OnEnable");
		}

		internal void Frame(string phase)
		{
			if (phase == "Start")
			{
				if (!started)
				{
					started = true;
					Message("Start");
				}
			}
			else if (phase == "Coroutines")
			{
				foreach (Coroutine coroutine in coroutines.ToList())
					if (coroutines.Contains(coroutine) && coroutine.steppedInFrame != Time.frameCount && Engine.time + 1e-6 >= coroutine.resumeAt && !Step(coroutine))
						coroutines.Remove(coroutine);
			}
			else if (phase == "Invokes")
			{
				foreach (var invoke in invokes.Where(i => Engine.time + 1e-6 >= i.due).ToList())
				{
					invokes.Remove(invoke);
					if (invoke.repeatRate > 0)
						invokes.Add((invoke.method, invoke.due + invoke.repeatRate, invoke.repeatRate));
					Message(invoke.method);
				}
			}
			else
				Message(phase);
		}

		bool Step(Coroutine coroutine)
		{
			coroutine.steppedInFrame = Time.frameCount;
			if (!coroutine.routine.MoveNext())
				return false;
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.resumeAt = Engine.time + (wait == null ? 0 : wait.seconds);
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)method.Invoke(this, null), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine { routine = routine, methodName = methodName };
			coroutines.Add(coroutine);
			if (!Step(coroutine))
				coroutines.Remove(coroutine);
			return coroutine;
		}

		public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.methodName == methodName); }

		internal void StopAllCoroutines() { coroutines.Clear(); }

		public void Invoke(string methodName, float time) { invokes.Add((methodName, Engine.time + time, 0)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((methodName, Engine.time + time, repeatRate)); }

		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

		public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }
	}

	// The host's side of the engine: the objects of the loaded scenes, the game clock and the frames.
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static double time;
		internal static int frameCount;
		internal static string sceneToLoad;
		public static float frameTime = 1f / 60;

		internal static IEnumerable<GameObject> Subtree(GameObject gameObject)
		{
			yield return gameObject;
			for (int i = 0; i < gameObject.transform.childCount; i++)
				foreach (GameObject child in Subtree(gameObject.transform.GetChild(i).gameObject))
					yield return child;
		}

		internal static List<GameObject> AllObjects() { return roots.ToList().SelectMany(Subtree).ToList(); }

		internal static void Call(MethodInfo method, object target, object[] arguments)
		{
			try
			{
				method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		// Awake and OnEnable, or OnDisable, for the scripts whose object became active or inactive.
		internal static void Activation(GameObject gameObject, bool active)
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (active)
					behaviour.Wake();
				else
				{
					behaviour.StopAllCoroutines();
					if (behaviour.enabled)
						behaviour.Message("OnDisable");
				}
			}
			for (int i = 0; i < gameObject.transform.childCount; i++)
				if (gameObject.transform.GetChild(i).gameObject.activeSelf)
					Activation(gameObject.transform.GetChild(i).gameObject, active);
		}

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				frameCount++;
				time += frameTime * Time.timeScale;
				// LateUpdate and FixedUpdate are never called here, unlike in Unity.
				foreach (string phase in new[] { "Start", "Update", "Invokes", "Coroutines", "OnGUI" })
					foreach (MonoBehaviour behaviour in AllObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
						if (behaviour.isActiveAndEnabled || (phase == "Invokes" && !behaviour.destroyed))
							behaviour.Frame(phase);
				if (sceneToLoad != null)
					LoadScene();
			}
		}

		public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / frameTime)); }

		// Objects kept with DontDestroyOnLoad survive; the rest go, and the host builds the new scene.
		static void LoadScene()
		{
			string name = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject root in roots.Where(r => !r.dontDestroyOnLoad).ToList())
				Object.DestroyImmediate(root);
			SceneManager.activeScene = new Scene(name, Array.IndexOf(SceneManager.scenesInBuild, name));
			SceneManager.sceneBuilder(name);
			SceneManager.OnSceneLoaded();
		}

		// Destroys every object, even those kept across scenes, and sets the clock back.
		public static void Reset()
		{
			foreach (GameObject root in roots.ToList())
				Object.DestroyImmediate(root);
			time = 0;
			sceneToLoad = null;
			Time.timeScale = 1;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 1/60 times timeScale; in Unity, deltaTime follows the real frame time.
		/// </summary>
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The maximum is excluded.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	// Loads a text asset from the Resources folder beside the build.
	public static class Resources
	{
		public static Object Load(string path)
		{
			// Reads any file with that name next to the build and returns it as a TextAsset; Unity
			// loads from the build's assets.
			string fullPath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string file = Directory.GetFiles(Path.GetDirectoryName(fullPath), Path.GetFileName(fullPath) + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	// Kept in memory; Save writes them to the file that the next start reads.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(path))
						foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
							prefs[line[1]] = line[0] == "i" ? int.Parse(line[2]) : line[2];
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { return Prefs.TryGetValue(key, out object value) && value is int number ? number : 0; }
		public static string GetString(string key) { return Prefs.TryGetValue(key, out object value) && value is string text ? text : ""; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static void Save()
		{
			// The file is written only here; Unity also writes prefs when the application quits.
			File.WriteAllLines(path, Prefs.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value));
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			File.Delete(path);
		}
	}

	// An orthographic camera looking down the z axis.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Any active camera counts here; Unity's Camera.main needs the MainCamera tag.
		/// </summary>
		public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			float height = 2 * orthographicSize, width = height * Screen.width / Screen.height;
			Vector3 offset = position - transform.position;
			return new Vector3(offset.x / width + 0.5f, offset.y / height + 0.5f, offset.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float height = 2 * orthographicSize, width = height * Screen.width / Screen.height;
			return transform.position + new Vector3((position.x / Screen.width - 0.5f) * width, (position.y / Screen.height - 0.5f) * height, position.z);
		}
	}

	// Remembers the state it plays.
	public class Animator : Behaviour
	{
		public string stateName;
		public float normalizedTime;

		public void Play(string stateName, int layer, float normalizedTime)
		{
			// Only records the state; no animation plays and no state events fire.
			this.stateName = stateName;
			this.normalizedTime = normalizedTime;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// No sound plays; isPlaying stays true until Stop, whereas Unity clears it when the clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class CanvasRenderer : Component
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public enum SleepTimeout { NeverSleep = -1 }

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static SleepTimeout sleepTimeout;
	}

	public static class Application
	{
		public static string identifier = "com.Company.ProductName";
		public static string openedURL;

		public static bool isEditor { get { return false; } }
		public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }

		/// <summary>
		/// Records the URL; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { openedURL = url; }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
	}

	public class Logger
	{
		public bool logEnabled = true;
	}

	public static class Debug
	{
		public static Logger logger = new Logger();

		public static void Log(object message)
		{
			if (logger.logEnabled)
				Console.WriteLine("  log: " + message);
		}
	}

	public enum KeyCode { Z = 122 }

	// There is no keyboard: no key is ever down.
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
