// Stand-in for the Unity engine's player loop, time, input, levels and saved settings (namespace
// UnityEngine): only what the game's scripts call, plus Engine, the side that the start drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		// Scene builders by level name, registered by the start.
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static Action<string> log = Console.WriteLine;
		public static string prefsFile = "PlayerPrefs.txt";
		public static bool quit;

		// What the last frame drew, and the input for the next one.
		public static readonly List<string> drawn = new List<string>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static Vector2 mouse, look;
		public static bool click;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		internal static string pendingLevel;
		internal static AsyncOperation loading;

		public static List<GameObject> Scene => objects.Where(o => o.activeInHierarchy).ToList();
		internal static List<T> Live<T>() => Scene.SelectMany(o => o.components.OfType<T>()).ToList();

		public static void Start(string level) {
			quit = false;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			PlayerPrefs.values = null;
			Load(level);
		}

		// Takes an object out of the scene, to be copied by Instantiate.
		public static GameObject Prefab(GameObject prefab) {
			objects.Remove(prefab);
			return prefab;
		}

		public static void Frame() {
			// Each frame is a fixed 1/60 second scaled by timeScale, so timeScale 0 freezes time.
			// Unity measures real frame time instead.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			drawn.Clear();
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (script.enabled && !script.started) {
					script.started = true;
					script.Send("Start");
				}
			SendAll("Update");
			foreach (var call in invokes.Where(i => i.due <= Time.time).ToList())
				if (invokes.Remove(call) && !call.target.destroyed) call.target.Send(call.method);
			Physics.Step();
			SendAll("OnGUI");
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList()) {
				destroys.Remove(d);
				if (d.obj is GameObject gameObject) gameObject.Kill();
				else if (d.obj is Component component) component.gameObject.components.Remove(component);
				d.obj.destroyed = true;
			}
			if (loading != null && (loading.progress += 0.25f) >= 1) pendingLevel = loading.level;
			if (pendingLevel != null) Load(pendingLevel);
			keys.Clear();
			keysDown.Clear();
			touches.Clear();
			look = default;
			click = false;
		}

		// To every started script that is still enabled and active when its turn comes.
		static void SendAll(string message) {
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (script.enabled && script.started && script.gameObject.activeInHierarchy) script.Send(message);
		}

		static void Load(string level) {
			foreach (GameObject o in objects.ToList()) o.Kill();
			invokes.Clear();
			destroys.Clear();
			Physics.ignored.Clear();
			loading = null;
			pendingLevel = null;
			Application.loadedLevelName = level;
			levels[level]();
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum RuntimePlatform { WindowsEditor }

	public class AsyncOperation {
		public float progress { get; internal set; }
		internal string level;
	}

	public static class Application {
		/// <summary>
		/// Always WindowsEditor here, unlike Unity, which reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		/// <summary>
		/// Progress rises 0.25 each frame, so the level loads on the fourth frame. Unity's progress
		/// follows real loading.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string levelName) => Engine.loading = new AsyncOperation { level = levelName };
		public static void Quit() => Engine.quit = true;
		/// <summary>
		/// Only logs the address; Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	// Kept in Engine.prefsFile, one key=value a line, read back at the next start.
	public static class PlayerPrefs {
		internal static Dictionary<string, string> values;
		static Dictionary<string, string> Values => values ??= !File.Exists(Engine.prefsFile) ? new Dictionary<string, string>()
			: File.ReadAllLines(Engine.prefsFile).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

		/// <summary>
		/// Values are kept as strings, so a number saved with SetString reads back through GetInt
		/// here. Unity stores each type apart and gives 0 in that case.
		/// </summary>
		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";
		public static void SetString(string key, string value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(Engine.prefsFile, Values.Select(p => p.Key + "=" + p.Value));
	}

	public enum KeyCode { Escape, Space, LeftControl, F }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
		/// <summary>
		/// Only "Mouse X" and "Mouse Y" answer, from that frame's look command; other names give 0.
		/// Unity reads configured axes and throws on an unknown name.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Mouse X" ? Engine.look.x : axisName == "Mouse Y" ? Engine.look.y : 0;
		public static int touchCount => Engine.touches.Count;
		public static Touch GetTouch(int index) => Engine.touches[index];
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1280×720, unlike Unity's real screen size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	// Draws nothing: only Log writes, to Engine.log.
	public static class Debug {
		public static void Log(object message) => Engine.log(message?.ToString() ?? "Null");
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	// No device here: does nothing.
	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}
}
