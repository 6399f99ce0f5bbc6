// Stand-in for the Unity engine (not the engine itself): the frame loop that the engine's player
// would run, and the engine's static services (Time, Input, Application, PlayerPrefs, Resources,
// Debug, Screen). Engine holds the host calls: running frames, a key press, adding an asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invoke { public MonoBehaviour owner; public string method; public double at; public float every; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; public int frame; }

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();
		const double Epsilon = 1e-5;
		internal static double now;
		static double fixedTime;

		/// <summary>Every line that Debug.Log and the stand-ins wrote since the last Reset.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>Empties the scene and the engine's state, as a fresh start of the player would.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene)
			{
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			scene.Clear(); assets.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear(); keys.Clear(); Log.Clear();
			Physics.ignored.Clear();
			PlayerPrefs.DeleteAll();
			now = fixedTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Application.loadedLevel = 0;
			AudioListener.pause = false;
		}

		/// <summary>Adds an asset under a Resources path; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void AddAsset(string path, Object asset)
		{
			Detach(asset as GameObject);
			assets[path] = asset;
		}

		/// <summary>A key pressed and released, seen by Input.GetKeyDown and GetKeyUp during the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }

		/// <summary>Runs that many seconds of frames at 60 frames a second.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
			{
				b.awoken = true;
				Send(b, "Awake", null, false);
				Send(b, "OnEnable", null, false);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Send(b, "Start", null, false);
			}
			Time.frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			now += Time.deltaTime;
			while (fixedTime + Time.fixedDeltaTime <= now + Epsilon)
			{
				fixedTime += Time.fixedDeltaTime;
				Each("FixedUpdate");
				foreach (Rigidbody body in Live().SelectMany(go => go.components.OfType<Rigidbody>()))
					body.Step(Time.fixedDeltaTime);
			}
			Each("Update");
			foreach (Invoke i in invokes.ToArray())
				if (i.owner.destroyed) invokes.Remove(i);
				else if (i.at <= now + Epsilon)
				{
					i.at += i.every;
					Send(i.owner, i.method, null, false);
				}
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame > 0 ? Time.frameCount >= r.frame : r.at <= now + Epsilon)
				{
					routines.Remove(r);
					Advance(r);
				}
			Each("OnGUI");
			foreach (var d in destroys.Where(d => d.Value <= now + Epsilon).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			keys.Clear();
		}

		internal static IEnumerable<GameObject> Live() { return scene.ToArray().Where(go => !go.destroyed && go.activeInHierarchy); }

		static MonoBehaviour[] Behaviours() { return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray(); }

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message, null, false);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Advance(new Routine { owner = owner, body = body });
			return new Coroutine();
		}

		// Runs the routine to its next yield: null waits a frame, WaitForSeconds waits scaled time.
		// A routine stops when its object is destroyed or deactivated, as the engine's do.
		static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.at = wait != null ? now + wait.seconds : now;
			r.frame = wait != null ? 0 : Time.frameCount + 1;
			routines.Add(r);
		}

		// A message reaches a method of that name, public or not, with or without its parameter.
		internal static bool Send(MonoBehaviour b, string name, object value, bool withValue)
		{
			var key = Tuple.Create(b.GetType(), name);
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				var list = new List<MethodInfo>();
				for (Type t = key.Item1; t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[key] = found = list.ToArray();
			}
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? found.FirstOrDefault();
			if (method == null || b.destroyed) return false;
			try
			{
				object result = method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void Detach(GameObject go)
		{
			if ((object)go == null) return;
			scene.Remove(go);
			foreach (Transform child in go.transform.children) Detach(child.gameObject);
		}

		static void DestroyNow(Object obj)
		{
			var go = obj as GameObject;
			if ((object)go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.components.ForEach(c => c.destroyed = true);
				scene.Remove(go);
			}
			else if (obj is Component)
				((Component)obj).gameObject.components.Remove((Component)obj);
			obj.destroyed = true;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return 1 / 60f; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Engine.keys.Contains(key); }
	}

	// No scene files here: a level change is logged and clears the objects of the scene.
	public static class Application
	{
		public static int loadedLevel { get; set; }

		public static void LoadLevel(int index)
		{
			Debug.Log("LoadLevel " + index);
			loadedLevel = index;
			foreach (GameObject go in Engine.scene) Object.Destroy(go);
		}
		public static void LoadLevelAdditive(int index) { Debug.Log("LoadLevelAdditive " + index); }
		public static void Quit() { Debug.Log("Quit"); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { ints.Clear(); }
	}

	// What the host added under a path, else a blank placeholder for the missing art.
	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			Object asset;
			if (Engine.assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset)) return asset;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type != typeof(GameObject))
			{
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
				return asset;
			}
			var blank = new GameObject(name);
			Engine.Detach(blank);
			return blank;
		}

		public static Object[] LoadAll(string path, Type type)
		{
			return Engine.assets.Where(p => p.Key.StartsWith(path + "/") && type.IsInstanceOfType(p.Value)).Select(p => p.Value).ToArray();
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = Convert.ToString(message, System.Globalization.CultureInfo.InvariantCulture);
			Console.WriteLine(line);
			Engine.Log.Add(line);
		}
		public static void LogError(object message) { Log("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}
}
