// Stand-in for Unity's engine API (the player's frame loop, scenes, UnityEngine.Time and Application); not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// The stand-in's driver: the start program (or a test) registers scene builders and runs frames.
	public static class PlayerLoop
	{
		internal const int FixedPhase = 0, UpdatePhase = 1, EndPhase = 2;
		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> s_Doomed = new List<Object>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour, string, double)> s_Invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(string name, bool additive, AsyncOperation op)> s_Loads = new List<(string, bool, AsyncOperation)>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<string> s_SceneOrder = new List<string>();
		static readonly Dictionary<string, Action<GameObject>> s_Prefabs = new Dictionary<string, Action<GameObject>>();
		static readonly List<Action> s_Posted = new List<Action>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		internal static int s_Frame, s_Tick;
		internal static double s_Time, s_FixedTime;
		internal static bool s_QuitAsked, s_Building;

		// The folder that acts as Assets/Resources.
		public static string ResourcesPath { get; set; } = "Resources";
		// What Application.persistentDataPath names (created when asked for).
		public static string PersistentDataPath { get; set; } = "./persistent";
		// Scene content: how many elements an empty serialized array or list of a placeholder holds, by
		// "Class.field" (see GameObject.Wire).
		public static readonly Dictionary<string, int> ListLengths = new Dictionary<string, int>();
		// Fields ("Class.field") whose object starts active (true) or hidden until the code shows it (false), where
		// GameObject.Wire's rule by name (message boxes and popups start hidden) does not tell.
		public static readonly Dictionary<string, bool> ActiveFields = new Dictionary<string, bool>();
		// The children (paths) that each element of a serialized list ("Class.field") holds, where the code switches
		// between them by name.
		public static readonly Dictionary<string, string[]> ListChildren = new Dictionary<string, string[]>();
		// Scene content that goes with a script wherever a scene holds it, by the script's class: built when the script
		// is added to a placeholder, after its fields are wired (see GameObject.Wire).
		public static readonly Dictionary<Type, Action<Component>> Content = new Dictionary<Type, Action<Component>>();
		// The class a placeholder gets for a field of an abstract component type (a scene holds some subclass).
		public static readonly Dictionary<Type, Type> Concrete = new Dictionary<Type, Type>();
		// The scripts whose subclasses a placeholder never gets when the code looks for one: what the code adds and
		// removes at run time (the states of a state machine), not scene content.
		public static readonly HashSet<Type> RunTimeOnly = new HashSet<Type>();
		// The scene roots (objects without a parent, not prefabs), in creation order.
		public static IReadOnlyList<GameObject> Roots { get { return s_Roots; } }
		// Set once OnApplicationQuit has been sent (Application.Quit or Quit()).
		public static bool HasQuit { get; private set; }

		// build creates the scene's root objects; Application.LoadLevel*(name) runs it.
		public static void RegisterScene(string name, Action build)
		{
			s_Scenes[name] = build;
			if (!s_SceneOrder.Contains(name)) s_SceneOrder.Add(name);
		}

		public static GameObject CreatePlaceholder(string name) { return new GameObject(name, true, false, null); }

		// build gives the prefab at a Resources path (a blank placeholder) the scripts, children and values it holds.
		public static void RegisterPrefab(string path, Action<GameObject> build) { s_Prefabs[path] = build; }
		internal static void BuildPrefab(string path, GameObject prefab) { if (s_Prefabs.TryGetValue(path, out Action<GameObject> build)) build(prefab); }

		// Runs a at the start of the next frame (safe to call from any thread).
		public static void Post(Action a) { lock (s_Posted) s_Posted.Add(a); }

		public static void Frame()
		{
			s_Frame++;
			s_Time = s_Frame / 30.0;
			Action[] posted;
			lock (s_Posted) { posted = s_Posted.ToArray(); s_Posted.Clear(); }
			foreach (Action a in posted) Run(a);
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Started && b.m_Awoken && b.IsOn) { b.m_Started = true; b.Call("Start"); }
			Time.deltaTime = Time.fixedDeltaTime;
			while (s_FixedTime + Time.fixedDeltaTime <= s_Time + 1e-6)
			{
				s_FixedTime += Time.fixedDeltaTime;
				Send("FixedUpdate");
				Resume(FixedPhase);
			}
			Time.deltaTime = 1f / 30f;
			Send("Update");
			foreach (var i in s_Invokes.ToArray())
				if (i.Item3 <= s_Time + 1e-6 && s_Invokes.Remove(i)) i.Item1.Call(i.Item2);
			Resume(UpdatePhase);
			Send("LateUpdate");
			GUI.BeginPass();
			Send("OnGUI");
			Resume(EndPhase);
			foreach (Object o in s_Doomed.ToArray()) o.DestroyNow();
			s_Doomed.Clear();
			RunLoads();
			if (s_QuitAsked) Quit();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (b.m_Started && b.IsOn) b.Call(message);
		}

		static void Resume(int phase)
		{
			s_Tick++;
			foreach (Coroutine c in s_Coroutines.ToArray()) if (!c.m_Done && c.Ready(phase)) c.Step();
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		static void Run(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (b.IsOn) b.Call("OnApplicationPause", paused);
		}

		public static void Quit()
		{
			if (HasQuit) return;
			HasQuit = true;
			foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (b.IsOn) b.Call("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
			s_Coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in s_Coroutines)
				if (ReferenceEquals(c.m_Owner, owner) && (name == null || c.m_Name == name)) c.m_Done = true;
		}

		// A component class by name, from any loaded assembly (AddComponent(string), GetComponent(string)).
		internal static Type FindType(string name)
		{
			if (!s_Types.TryGetValue(name, out Type t))
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) if ((t = a.GetType(name)) != null) break;
				s_Types[name] = t;
			}
			return t;
		}

		internal static AsyncOperation Load(string name, bool additive, bool async)
		{
			AsyncOperation op = async ? new AsyncOperation() : null;
			s_Loads.Add((name, additive, op));
			return op;
		}

		// Loads happen at the end of a frame; an async one climbs to 0.9 over three frames and waits there
		// until allowSceneActivation.
		static void RunLoads()
		{
			foreach (var l in s_Loads.ToArray())
			{
				if (l.op != null && (l.op.progress < 0.9f || !l.op.allowSceneActivation))
				{
					l.op.progress = Math.Min(0.9f, l.op.progress + 0.3f);
					continue;
				}
				s_Loads.Remove(l);
				BuildScene(l.name, l.additive);
				if (l.op != null) { l.op.progress = 1f; l.op.isDone = true; }
			}
		}

		static void BuildScene(string name, bool additive)
		{
			if (!s_Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded: no scene of that name is registered");
				return;
			}
			int index = s_SceneOrder.IndexOf(name);
			if (!additive)
			{
				foreach (GameObject root in s_Roots.ToArray()) if (!root.m_KeepOnLoad) root.DestroyNow();
				Application.loadedLevelName = name;
			}
			s_Building = true;
			try { Run(build); } finally { s_Building = false; }
			// The new scene's Awakes all run before its OnEnables, so an OnEnable can use what any Awake set.
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Awoken && !b.m_Destroyed && b.gameObject.activeInHierarchy) { b.m_Awoken = true; b.Call("Awake"); }
			foreach (GameObject root in s_Roots.ToArray()) root.Refresh();
			if (!additive)
				foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (b.IsOn) b.Call("OnLevelWasLoaded", index);
		}
	}

	// Game time: each frame is 1/30 s; fixed steps of fixedDeltaTime run at the start of the frames they fall in.
	public static class Time
	{
		public static float time { get { return (float)PlayerLoop.s_Time; } }
		public static float deltaTime { get; internal set; } = 1f / 30f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get { return PlayerLoop.s_Frame; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Korean; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(PlayerLoop.PersistentDataPath);
				return Path.GetFullPath(PlayerLoop.PersistentDataPath).TrimEnd('/');
			}
		}

		internal static LogCallback s_LogCallback;
		// Errors only: the tests watch them.
		public static void RegisterLogCallback(LogCallback handler) { s_LogCallback = handler; }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		// OnApplicationQuit is sent at the end of the frame.
		public static void Quit() { PlayerLoop.s_QuitAsked = true; }

		public static void LoadLevel(string name) { PlayerLoop.Load(name, false, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return PlayerLoop.Load(name, false, true); }
		public static void LoadLevelAdditive(string name) { PlayerLoop.Load(name, true, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return PlayerLoop.Load(name, true, true); }
	}
}
