// Stand-in for the engine's player loop: what the host (the example) calls to run a frame, set the
// input of a frame, clear the scene, and learn of a scene load or a quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double resumeAt;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static double clock;

		public static string SceneToLoad { get; set; }
		public static bool QuitRequested { get; set; }
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		public static IReadOnlyDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }

		public static IReadOnlyList<Component> ComponentsOf(GameObject go) { return go.components; }

		public static void ClearScene()
		{
			objects.Clear();
			scripts.Clear();
			routines.Clear();
		}

		// A new run: an empty scene, no saved settings, the clock at zero.
		public static void Reset()
		{
			ClearScene();
			PlayerPrefs.DeleteAll();
			clock = 0;
			Time.time = 0;
			Time.timeScale = 1;
			SceneToLoad = null;
			QuitRequested = false;
			SetInput(new Touch[0], Vector3.zero, false);
		}

		// The input that the next frame reads.
		public static void SetInput(Touch[] touches, Vector3 mousePosition, bool leftButtonUp)
		{
			Input.frameTouches = touches;
			Input.mousePosition = mousePosition;
			Input.frameMouseUp = leftButtonUp;
		}

		public static void Frame(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (!script.started && Live(script))
				{
					script.started = true;
					Call(script, "Start", null);
				}
			}
			Each("FixedUpdate");
			Each("Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
				else if (Time.frameCount > routine.frame && clock >= routine.resumeAt - 1e-6 && !Step(routine)) routines.Remove(routine);
			}
			Each("LateUpdate");
			Each("OnGUI");
			Input.frameTouches = new Touch[0];
			Input.frameMouseUp = false;
		}

		static bool Live(MonoBehaviour script) { return script.enabled && script.gameObject.activeInHierarchy; }

		static void Each(string message)
		{
			foreach (MonoBehaviour script in scripts.ToArray())
				if (script.started && Live(script)) Call(script, message, null);
		}

		// Runs the routine at once to its first yield.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Step(routine)) routines.Add(routine);
		}

		static bool Step(Routine routine)
		{
			if (!routine.body.MoveNext()) return false;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = Time.frameCount;
			routine.resumeAt = clock + (wait == null ? 0 : wait.seconds);
			return true;
		}

		// Calls a message method, private ones too; an exception is reported and the run goes on.
		internal static void Call(MonoBehaviour script, string message, object value)
		{
			string key = script.GetType().FullName + "." + message + (value == null ? "" : "/1");
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				foreach (MethodInfo m in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == message && m.GetParameters().Length == (value == null ? 0 : 1)) method = m;
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(script, value == null ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.Out.WriteLine("error in " + script.GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}
	}
}
