// Stand-in for the Unity engine's player loop, input, time and application: the host (example/,
// tests/) builds levels through Engine.levels, runs frames and feeds the keyboard and mouse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 0.02f;
		/// Builds the named level's objects; set by the host.
		public static Action<string> levels;
		/// Where the trace goes: sounds, level loads, quit, resolution and quality changes, saved prefs.
		public static Action<string> trace = Console.WriteLine;
		public static bool quit;
		public static List<GameObject> objects = new List<GameObject>();

		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static int frame;
		class Timer { public MonoBehaviour owner; public float due; public int frame; public Action run; public bool coroutine; }
		static List<Timer> timers = new List<Timer>();
		static List<Event> events = new List<Event>();
		static Vector2 pointer;
		static bool building;
		internal static string pending;

		/// Starts the program at a level: time, input and quit start afresh.
		public static void Start(string level)
		{
			frame = 0;
			Time.time = 0f;
			Time.deltaTime = frameTime;
			quit = false;
			Input.held.Clear();
			Input.mouseX = Input.mouseY = 0f;
			pointer = new Vector2(0f, 0f);
			Load(level);
		}

		static void Load(string level)
		{
			objects.Clear();
			behaviours.Clear();
			timers.Clear();
			building = true;
			levels(level);
			// The Awake calls that follow reach every behaviour, even one on an inactive object,
			// whereas Unity calls Awake only once its object is active.
			building = false;
			// Awake once the whole level stands.
			foreach (MonoBehaviour m in behaviours.ToArray()) m.Call("Awake");
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / frameTime); i > 0 && !quit; i--) Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.time = frame * frameTime;
			foreach (MonoBehaviour m in Live())
				if (!m.started && Live(m)) { m.started = true; m.Call("Start"); }
			foreach (MonoBehaviour m in Live())
				if (m.started && Live(m)) m.Call("Update");
			foreach (Timer t in timers.ToArray())
				if (t.frame < frame && t.due <= Time.time + 0.001f)
				{
					timers.Remove(t);
					if (!t.owner.destroyed) t.run();
				}
			foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToArray())
				foreach (Animation a in g.GetComponents<Animation>()) a.Advance(frameTime);
			MonoBehaviour[] gui = Live().Where(m => m.started).ToArray();
			events.Add(new Event { type = EventType.Repaint });
			foreach (Event e in events)
			{
				e.mousePosition = pointer;
				Event.current = e;
				if (e.type == EventType.Repaint) GUI.draws.Clear();
				foreach (MonoBehaviour m in gui)
					if (Live(m)) { GUI.depth = 0; GUI.color = Color.white; m.Call("OnGUI"); }
			}
			events.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Input.mouseDown = false;
			if (pending != null) { string level = pending; pending = null; Load(level); }
		}

		static MonoBehaviour[] Live() { return behaviours.Where(Live).ToArray(); }
		static bool Live(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		internal static void Added(MonoBehaviour m)
		{
			behaviours.Add(m);
			if (!building) m.Call("Awake");
		}

		internal static void Later(MonoBehaviour owner, float delay, Action run, bool coroutine = false)
		{
			timers.Add(new Timer { owner = owner, due = Time.time + delay, frame = frame, run = run, coroutine = coroutine });
		}

		internal static void StopCoroutines(MonoBehaviour owner) { timers.RemoveAll(t => t.owner == owner && t.coroutine); }

		public static Type TypeNamed(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).First(t => t != null);
		}

		// Input from the host.
		public static void Hold(string key) { Input.held.Add(key); Input.down.Add(key); }
		public static void Release(string key) { Input.held.Remove(key); Input.up.Add(key); }
		public static void Mouse(float x, float y) { Input.mouseX = x; Input.mouseY = y; }
		public static void Point(float x, float y) { pointer = new Vector2(x, y); }

		public static void Click(float x, float y)
		{
			Point(x, y);
			Input.mouseDown = true;
			events.Add(new Event { type = EventType.MouseDown });
			events.Add(new Event { type = EventType.MouseUp });
		}

		internal static void Trace(string s) { trace(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + s); }
		internal static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
	}

	public static class Application
	{
		/// <summary>
		/// Always false here; Unity gives true when running inside the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }

		/// Replaces all objects with the level's at the end of the frame; static fields keep their values.
		public static void LoadLevel(string name) { Engine.pending = name; Engine.Trace("load " + name); }
		public static void Quit() { Engine.quit = true; Engine.Trace("quit"); }
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime stays fixed at 0.02 here, whereas Unity measures it each frame.
		/// </summary>
		public static float deltaTime = Engine.frameTime;
		public static float time;
	}

	public static class Debug
	{
		/// <summary>
		/// Draws nothing in this stub; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public enum KeyCode { W, A, S, D, Space, LeftShift }

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static float mouseX, mouseY;
		internal static bool mouseDown;

		static string Name(KeyCode k) { return Regex.Replace(k.ToString(), "(?<=.)([A-Z])", " $1").ToLowerInvariant(); }

		public static bool GetKey(string key) { return held.Contains(key); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(Name(key)); }
		public static bool GetKeyUp(string key) { return up.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		/// <summary>
		/// Axes other than Mouse X and Mouse Y give 0 here, whereas Unity reads the axes set up in
		/// its Input Manager.
		/// </summary>
		public static float GetAxis(string axis) { return axis == "Mouse X" ? mouseX : axis == "Mouse Y" ? mouseY : 0f; }
		/// <summary>
		/// Only button 0 is tracked here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public enum EventType { MouseDown, MouseUp, Repaint }

	public class Event
	{
		public static Event current;
		public EventType type;
		public int button;
		public Vector2 mousePosition;
	}
}
