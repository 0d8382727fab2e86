// Stand-in for the engine (UnityEngine): time, input, saved settings, the application, the camera,
// the screen, logging, animators, renderers and the immediate-mode GUI settings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// Reads the state that the host sets for a frame.
	public static class Input
	{
		internal static Touch[] frameTouches = new Touch[0];
		internal static bool frameMouseUp;

		public static Touch[] touches { get { return frameTouches; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Buttons other than 0 always give false in this stub, unlike Unity, which reports each
		/// mouse button.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && frameMouseUp; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class AsyncOperation { }

	public static class Application
	{
		// The host loads the scene at the end of the frame.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			EngineHost.SceneToLoad = name;
			return new AsyncOperation();
		}

		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, while Unity reports the real window or display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class Camera : Behaviour
	{
		// The enabled camera on the active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.objects)
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.activeInHierarchy && go.tag == "MainCamera") return camera;
				}
				return null;
			}
		}

		// A perspective view with a 60 degree vertical field of view over the whole screen.
		public Ray ScreenPointToRay(Vector3 position)
		{
			// The 60 degree view is fixed and the camera's own field of view is never read. The
			// ray also starts at the camera position with an unnormalized direction, whereas Unity
			// starts it on the near clip plane and normalizes it.
			float tan = (float)Math.Tan(Math.PI / 6);
			float up = (position.y / Screen.height * 2 - 1) * tan;
			float side = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
			return new Ray(transform.position, transform.rotation * new Vector3(side, up, 1));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class Animator : Behaviour
	{
		readonly SortedDictionary<string, bool> flags = new SortedDictionary<string, bool>();

		public void SetBool(string name, bool value) { flags[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return flags.TryGetValue(name, out value) && value;
		}

		public override string ToString() { return string.Join(" ", flags.Select(f => f.Key + "=" + f.Value)); }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Font { }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin
	{
		public Font font;
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color contentColor;
	}
}
