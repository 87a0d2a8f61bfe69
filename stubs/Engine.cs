// Stand-in for the Unity engine (not Unity's code): the scene, the levels and the frame loop, driven by
// the host, and the static services (time, input, screen, application, log, physics) the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Scene = new List<GameObject>();
		public static readonly List<System.Action> Levels = new List<System.Action>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly Dictionary<GameObject, double> doomed = new Dictionary<GameObject, double>();
		static readonly List<GameObject> clicked = new List<GameObject>();
		internal static bool building;
		internal static double now, fixedNow, clock;
		internal static int frame, pendingLevel = -1;
		const double FixedStep = 0.02, Epsilon = 1e-6;

		// Keeps a GameObject out of the scene, as a prefab asset: it never runs, it can be instantiated.
		public static GameObject Prefab(GameObject obj)
		{
			obj.inScene = false;
			Scene.Remove(obj);
			return obj;
		}

		// Clears the scene, builds the level with its registered builder, then wakes what it holds.
		public static void Load(int level)
		{
			foreach (GameObject g in Scene.ToArray())
				Remove(g);
			routines.Clear();
			doomed.Clear();
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			building = true;
			Levels[level]();
			building = false;
			foreach (GameObject g in Scene.ToArray())
				foreach (Component c in g.components.ToArray())
					Wake(c);
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || !b.gameObject.inScene || !b.gameObject.activeInHierarchy)
				return;
			b.awoken = true;
			b.Send("Awake");
			if (b.enabled)
				b.Send("OnEnable");
		}

		static void Remove(GameObject g)
		{
			if (!g.inScene)
				return;
			foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) {
				if (b.awoken && b.enabled && g.activeInHierarchy)
					b.Send("OnDisable");
				b.StopAllCoroutines();
			}
			g.inScene = false;
			Scene.Remove(g);
		}

		// Sends a message to every enabled behaviour of the active objects that passes the filter.
		static void Each(Func<MonoBehaviour, bool> filter, Action<MonoBehaviour> act)
		{
			foreach (GameObject g in Scene.ToArray())
				foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
					if (g.inScene && g.activeInHierarchy && b.awoken && b.enabled && filter(b))
						act(b);
		}

		// A tap or mouse click on the object: OnMouseDown in the next frame, after Start and FixedUpdate, as in Unity.
		public static void Click(GameObject obj) => clicked.Add(obj);

		// One frame of 1/60 s of scaled time: Start, FixedUpdate steps, clicks, Update, coroutines, destroys, a level load.
		public static void Step()
		{
			frame++;
			float delta = Time.timeScale / 60f;
			now += delta;
			Time.timeSinceLevelLoad += delta;
			Time.time = (float)(clock = now);
			Time.deltaTime = delta;
			Each(b => !b.started, b => { b.started = true; b.Send("Start"); });
			Time.deltaTime = (float)FixedStep;
			while (fixedNow + FixedStep <= now + Epsilon) {
				fixedNow += FixedStep;
				Time.time = (float)(clock = fixedNow);
				Each(b => b.started, b => b.Send("FixedUpdate"));
			}
			Time.time = (float)(clock = now);
			Time.deltaTime = delta;
			foreach (GameObject g in clicked.Where(g => g.inScene && g.activeInHierarchy).ToList())
				g.SendMessage("OnMouseDown");
			clicked.Clear();
			Each(b => b.started, b => b.Send("Update"));
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.frame < frame && now + Epsilon >= c.wake)
					c.Next();
			routines.RemoveAll(c => c.done);
			foreach (GameObject g in doomed.Where(d => d.Value <= now + Epsilon).Select(d => d.Key).ToList()) {
				doomed.Remove(g);
				Remove(g);
			}
			Input.keysDown.Clear();
			Input.touches = new Touch[0];
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	public enum KeyCode
	{
		None, A, LeftArrow, RightArrow
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// Fed by the host: keys and touches last one frame, axes and acceleration until changed.
	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.Levels.Count)
				throw new ArgumentOutOfRangeException(nameof(index), "no level " + index);
			Engine.pendingLevel = index;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
		public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message + " (" + exception.TargetSite?.DeclaringType?.Name + "." + exception.TargetSite?.Name + ")");
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}
}
