// Stand-in for Unity's immediate-mode GUI (draws are recorded during Repaint, not rendered), Screen,
// QualitySettings and PlayerPrefs (kept in a text file that the host may point elsewhere).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyle { }

	/// One recorded draw: what, where, at which depth and in which colour.
	public class GUIDraw
	{
		public string text;
		public Rect area;
		public int depth;
		public Color color;
		public override string ToString() { return "depth " + depth + " " + text + " " + area + " " + color; }
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		/// What the last Repaint drew.
		public static List<GUIDraw> draws = new List<GUIDraw>();

		static void Draw(string text, Rect area)
		{
			if (Event.current.type == EventType.Repaint) draws.Add(new GUIDraw { text = text, area = area, depth = depth, color = color });
		}

		public static void DrawTexture(Rect area, Texture texture) { Draw(texture.name, area); }
		public static void Label(Rect area, string text, GUIStyle style = null) { Draw(text, area); }
		public static void Box(Rect area, string text) { Draw(text, area); }

		/// True on a left mouse press inside the button.
		public static bool Button(Rect area, string text)
		{
			Draw("[" + text + "]", area);
			return Event.current.type == EventType.MouseDown && area.Contains(Event.current.mousePosition);
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen, lockCursor;
		public static Resolution[] resolutions =
		{
			new Resolution { width = 800, height = 600 }, new Resolution { width = 1024, height = 768 },
			new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 }
		};

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
			Engine.Trace("resolution " + w + "x" + h + (full ? " fullscreen" : " windowed"));
		}
	}

	public static class QualitySettings
	{
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;

		public static int GetQualityLevel() { return level; }
		public static void IncreaseLevel() { Set(level + 1); }
		public static void DecreaseLevel() { Set(level - 1); }
		static void Set(int newLevel) { level = System.Math.Clamp(newLevel, 0, names.Length - 1); Engine.Trace("quality " + names[level]); }
	}

	public static class PlayerPrefs
	{
		static string file = "prefs.txt";
		static Dictionary<string, int> values;

		/// The file the prefs live in; changing it reads them from the new file.
		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, int> Values
		{
			get
			{
				return values ??= File.Exists(file)
					? File.ReadAllLines(file).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
			Engine.Trace("prefs saved " + string.Join(" ", Values.Select(p => p.Key + "=" + p.Value)));
		}
	}
}
