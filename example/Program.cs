using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The start: runs a level of the game on the stand-in engine and takes typed commands as the
/// player's keyboard and mouse. Prints the engine's trace with the game time.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Start(args.Length > 0 ? args[0] : "title");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try { Console.Write(Command(line)); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}

	/// Carries out one command line and returns what it prints besides the trace.
	public static string Command(string line)
	{
		string[] a = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		if (a.Length == 0) return "";
		switch (a[0])
		{
			case "wait": Engine.Run(Number(a[1])); break;
			case "hold": Engine.Hold(a[1]); break;
			case "release": Engine.Release(a[1]); break;
			case "tap": Engine.Hold(a[1]); Engine.Frame(); Engine.Release(a[1]); Engine.Frame(); break;
			case "mouse": Engine.Mouse(Number(a[1]), Number(a[2])); break;
			case "point": Engine.Point(Number(a[1]), Number(a[2])); break;
			case "click": Engine.Click(Number(a[1]), Number(a[2])); Engine.Frame(); break;
			case "send": Find(a[1]).SendMessage(a[2], a.Length > 3 ? a[3] : null); break;
			case "set": Set(a[1], a[2]); break;
			case "active": Find(a[1]).SetActive(a[2] == "on"); break;
			case "show": return Show(Find(a[1]));
			case "gui": return string.Concat(GUI.draws.Select(d => d + "\n"));
			default: return "unknown command: " + a[0] + "\n";
		}
		return "";
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		return Engine.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);
	}

	/// Sets a static field, or that field on each component of the class, as the inspector would.
	static void Set(string path, string value)
	{
		string[] p = path.Split('.');
		Type type = Engine.TypeNamed(p[0]);
		FieldInfo f = type.GetField(p[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
		object v = f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture);
		if (f.IsStatic) f.SetValue(null, v);
		else foreach (GameObject g in Engine.objects) foreach (Component c in g.GetComponents<Component>().Where(type.IsInstanceOfType)) f.SetValue(c, v);
	}

	static string Show(GameObject g)
	{
		string s = g.name + " tag " + g.tag + " active " + g.activeInHierarchy + " position " + g.transform.position + " rotation " + g.transform.eulerAngles + "\n";
		foreach (Component c in g.GetComponents<Component>())
		{
			var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Select(f => f.Name + "=" + (f.GetValue(c) is System.Collections.ICollection v ? "[" + string.Join(" ", v.Cast<object>()) + "]" : f.GetValue(c)));
			s += "  " + c.GetType().Name + ": " + string.Join(", ", fields) + "\n";
		}
		return s;
	}
}
