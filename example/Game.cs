/*
 * Turns text commands into engine actions for a scripted run and prints what the player would see
 * change. Run splits a line into words and passes them to Execute, which dispatches on the first
 * word. Any ArgumentException becomes a printed message, and AfterFrame follows in every case.
 * Frame advances EngineHost by one 0.02 s step and then calls AfterFrame. AfterFrame performs a
 * scene load the frame asked for, reports objects whose visible state differs from the snapshot in
 * seen, and ends the run on a quit. Load replaces seen, so a freshly built scene is not reported
 * as changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for one run: loads scenes, runs frames of 0.02 s, feeds input, and
/// prints what the player would see change.
/// </summary>
public class Game
{
	public const float FrameTime = 0.02f;
	readonly TextWriter output;
	/// <summary>
	/// Visible state per object as of the last report or load; Report compares against it and then
	/// overwrites it.
	/// </summary>
	Dictionary<GameObject, string> seen = new Dictionary<GameObject, string>();

	public bool Running { get; private set; } = true;
	public string Scene { get; private set; }

	public Game(TextWriter output)
	{
		this.output = output;
		EngineHost.Reset();
	}

	public GameObject Find(string name)
	{
		return EngineHost.Objects.FirstOrDefault(o => o.name == name);
	}

	public void Run(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Once a quit has stopped the run, later lines do nothing at all, not even AfterFrame.
		if (!Running || words.Length == 0 || words[0].StartsWith("#")) return;
		try
		{
			Execute(words);
		}
		catch (ArgumentException e)
		{
			output.WriteLine(e.Message);
		}
		// Runs even when the command ran no frame, so changes that enable, place or press make
		// directly are reported at once, stamped with the unchanged time.
		AfterFrame();
	}

	void Execute(string[] w)
	{
		switch (w[0])
		{
			case "load":
				Load(Word(w, 1, "load SCENE"));
				break;
			case "wait":
				// The quotient is rounded to even. For example, wait 0.01 gives 0.5, which rounds
				// to 0 frames, while wait 1 runs 50.
				int frames = (int)Math.Round(Number(w, 1, "wait SECONDS") / FrameTime);
				// Stops early once a frame has set off a quit.
				for (int i = 0; i < frames && Running; i++) Frame();
				break;
			case "swipe":
				string swipe = "swipe X1 Y1 X2 Y2";
				Vector2 from = new Vector2(Number(w, 1, swipe), Number(w, 2, swipe)), to = new Vector2(Number(w, 3, swipe), Number(w, 4, swipe));
				// Began in one frame and Ended in the next, with the mouse at the same spot.
				// EngineHost.Frame empties the touches after each frame, so neither phase repeats.
				EngineHost.SetInput(new[] { new Touch { phase = TouchPhase.Began, position = from } }, new Vector3(from.x, from.y, 0), false);
				Frame();
				EngineHost.SetInput(new[] { new Touch { phase = TouchPhase.Ended, position = to } }, new Vector3(to.x, to.y, 0), false);
				Frame();
				break;
			case "click":
				// No touches. The mouse moves to the point and a left-button release is reported
				// for this one frame only.
				EngineHost.SetInput(new Touch[0], new Vector3(Number(w, 1, "click X Y"), Number(w, 2, "click X Y"), 0), true);
				Frame();
				break;
			case "press":
				Press(Object(w, 1, "press OBJECT METHOD"), Word(w, 2, "press OBJECT METHOD"));
				break;
			case "enable":
				Enable(Object(w, 1, "enable OBJECT COMPONENT on|off"), Word(w, 2, "enable OBJECT COMPONENT on|off"), Word(w, 3, "enable OBJECT COMPONENT on|off"));
				break;
			case "place":
				string place = "place OBJECT X Y Z YAW";
				GameObject placed = Object(w, 1, place);
				placed.transform.position = new Vector3(Number(w, 2, place), Number(w, 3, place), Number(w, 4, place));
				placed.transform.rotation = Quaternion.Euler(0, Number(w, 5, place), 0);
				break;
			case "drive":
				Drive(Object(w, 1, "drive OBJECT SPEED"), Number(w, 2, "drive OBJECT SPEED"));
				break;
			case "trigger":
				Trigger(Word(w, 1, "trigger enter|stay|exit OBJECT OTHER"), Object(w, 2, "trigger enter|stay|exit OBJECT OTHER"), Object(w, 3, "trigger enter|stay|exit OBJECT OTHER"));
				break;
			case "pref":
				// The value is the rest of the words joined by single spaces, so runs of blanks
				// collapse. It is stored as an int only if it parses as an integer; "1.5" or an
				// empty value is stored as a string.
				string key = Word(w, 1, "pref KEY VALUE"), value = string.Join(" ", w.Skip(2));
				int number;
				if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) PlayerPrefs.SetInt(key, number);
				else PlayerPrefs.SetString(key, value);
				break;
			case "prefs":
				foreach (KeyValuePair<string, object> pref in EngineHost.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
					output.WriteLine(pref.Key + " = " + Format(pref.Value));
				break;
			case "show":
				if (w.Length > 1) Show(Object(w, 1, "show OBJECT"));
				else foreach (GameObject go in EngineHost.Objects.Where(o => o.transform.parent == null)) List(go, "");
				break;
			default:
				throw new ArgumentException("unknown command: " + w[0] + " (load, wait, swipe, click, press, enable, place, drive, trigger, pref, prefs, show)");
		}
	}

	static string Word(string[] w, int index, string usage)
	{
		if (index >= w.Length) throw new ArgumentException("usage: " + usage);
		return w[index];
	}

	static float Number(string[] w, int index, string usage)
	{
		float value;
		// Word has already thrown for a missing index, so w[index] exists here.
		if (!float.TryParse(Word(w, index, usage), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) throw new ArgumentException("not a number: " + w[index] + " (usage: " + usage + ")");
		return value;
	}

	GameObject Object(string[] w, int index, string usage)
	{
		// Find takes the first object with that name, so among duplicates only the earliest in
		// EngineHost.Objects can be reached.
		GameObject go = Find(Word(w, index, usage));
		if (go == null) throw new ArgumentException("no object named " + w[index] + " in this scene (show lists them)");
		return go;
	}

	void Load(string scene)
	{
		// Build clears nothing for an unknown name, so the current scene stays as it was.
		if (!Scenes.Build(scene)) throw new ArgumentException("unknown scene: " + scene + " (menu, Level1 .. Level9)");
		output.WriteLine("loaded " + scene);
		Scene = scene;
		// The snapshot is taken after building, so the new objects become the baseline and nothing
		// is printed for them.
		seen = Snapshot();
	}

	void Frame()
	{
		EngineHost.Frame(FrameTime);
		AfterFrame();
	}

	// A scene load asked for in the frame happens at its end; a quit ends the run.
	void AfterFrame()
	{
		if (EngineHost.SceneToLoad != null)
		{
			string scene = EngineHost.SceneToLoad;
			// Cleared before Load so that the request is acted on once.
			EngineHost.SceneToLoad = null;
			Load(scene);
		}
		// Runs after any load, so a load compares the new scene with its own fresh snapshot.
		Report();
		// The Running check makes the quit message print once.
		if (EngineHost.QuitRequested && Running)
		{
			output.WriteLine("application quit");
			Running = false;
		}
	}

	void Press(GameObject go, string method)
	{
		foreach (Component c in EngineHost.ComponentsOf(go))
		{
			// Only public, parameterless instance methods count. Components are tried in
			// ComponentsOf order, the first that has the method runs, and an exception it throws
			// is printed rather than passed on.
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
			if (m == null) continue;
			try
			{
				m.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				output.WriteLine("error in " + c.GetType().Name + "." + method + ": " + e.InnerException.Message);
			}
			return;
		}
		throw new ArgumentException("no component of " + go.name + " has a public method " + method);
	}

	// The inspector's tick box: of a component, or of the object itself with GameObject.
	void Enable(GameObject go, string component, string state)
	{
		if (state != "on" && state != "off") throw new ArgumentException("usage: enable OBJECT COMPONENT on|off");
		if (component == "GameObject")
		{
			go.SetActive(state == "on");
			return;
		}
		// Matched by simple type name, first component only. A component that is not a Behaviour,
		// such as a Collider, gives the error below.
		Behaviour behaviour = EngineHost.ComponentsOf(go).FirstOrDefault(c => c.GetType().Name == component) as Behaviour;
		if (behaviour == null) throw new ArgumentException(go.name + " has no component " + component + " with a tick box");
		behaviour.enabled = state == "on";
	}

	static void Drive(GameObject go, float speed)
	{
		Rigidbody body = go.GetComponent<Rigidbody>();
		if (body == null) throw new ArgumentException(go.name + " has no Rigidbody");
		body.velocity = go.transform.forward * speed;
		// The rpm is the speed divided by the wheel's circumference, times 60. Speed 10 on a
		// radius of 0.35 gives 10 / 2.199 × 60 ≈ 272.8.
		foreach (WheelCollider wheel in go.GetComponentsInChildren<WheelCollider>())
			wheel.rpm = (float)(speed / (2 * Math.PI * wheel.radius) * 60);
	}

	static void Trigger(string phase, GameObject go, GameObject other)
	{
		// The other object's collider is the argument, and the message goes to every script on go.
		Collider collider = other.GetComponent<Collider>();
		if (collider == null) throw new ArgumentException(other.name + " has no collider");
		switch (phase)
		{
			case "enter": go.SendMessage("OnTriggerEnter", collider); break;
			case "stay": go.SendMessage("OnTriggerStay", collider); break;
			case "exit": go.SendMessage("OnTriggerExit", collider); break;
			default: throw new ArgumentException("usage: trigger enter|stay|exit OBJECT OTHER");
		}
	}

	// What the player sees of each object: hidden, shown, a Text's words, an animator's flags.
	static Dictionary<GameObject, string> Snapshot()
	{
		Dictionary<GameObject, string> view = new Dictionary<GameObject, string>();
		foreach (GameObject go in EngineHost.Objects)
		{
			Text text = go.GetComponent<Text>();
			Image image = go.GetComponent<Image>();
			Animator animator = go.GetComponent<Animator>();
			// Hidden if the object is inactive in its hierarchy or its Text or Image is disabled.
			// Otherwise it shows the quoted text, or "shown". An animator's ToString is appended.
			string state = !go.activeInHierarchy || (text != null && !text.enabled) || (image != null && !image.enabled) ? "hidden" : text != null ? "\"" + text.text + "\"" : "shown";
			view[go] = animator == null ? state : state + " [" + animator + "]";
		}
		return view;
	}

	void Report()
	{
		Dictionary<GameObject, string> now = Snapshot();
		foreach (KeyValuePair<GameObject, string> item in now)
		{
			string before;
			// Only objects present in both snapshots are compared, so created or removed objects
			// print nothing.
			if (seen.TryGetValue(item.Key, out before) && before != item.Value)
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,6:0.00}] {1}: {2}", Time.time, item.Key.name, item.Value));
		}
		seen = now;
	}

	void List(GameObject go, string indent)
	{
		// Leaves out the first component of each object. TrimEnd drops the two trailing spaces
		// when no component follows.
		output.WriteLine((indent + go.name + (go.activeSelf ? "" : " (inactive)") + "  " + string.Join(", ", EngineHost.ComponentsOf(go).Skip(1).Select(c => c.GetType().Name))).TrimEnd());
		// Children are found by scanning every object for each node, in EngineHost.Objects order.
		foreach (GameObject child in EngineHost.Objects.Where(o => o.transform.parent == go.transform)) List(child, indent + "  ");
	}

	void Show(GameObject go)
	{
		Transform t = go.transform;
		output.WriteLine(go.name + (go.activeSelf ? " (active" : " (inactive") + ", tag " + go.tag + ") at " + t.position + ", rotation " + t.eulerAngles + (t.parent == null ? "" : ", child of " + t.parent.name));
		foreach (Component c in EngineHost.ComponentsOf(go).Skip(1))
		{
			Behaviour behaviour = c as Behaviour;
			output.WriteLine("  " + c.GetType().Name + (behaviour == null ? "" : behaviour.enabled ? " (enabled)" : " (disabled)"));
			if (c is Animator) output.WriteLine("    flags: " + c);
			// Climbs from the script's type through its bases, stopping at Behaviour or Component.
			// DeclaredOnly keeps each member to the class that declares it, so nothing prints
			// twice.
			for (Type type = c.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					output.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
				foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					output.WriteLine("    " + p.Name + " = " + Format(p.GetValue(c)));
			}
		}
	}

	static string Format(object value)
	{
		if (value == null) return "null";
		// Strings are checked before IEnumerable, so they print quoted rather than as a list of
		// characters.
		if (value is string) return "\"" + value + "\"";
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		// Up to three decimals: 2f prints "2" and 1.23456f prints "1.235".
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is Material) return "color " + ((Material)value).color;
		if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		return value.ToString();
	}
}
