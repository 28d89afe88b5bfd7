using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts a level through the example's scene code, with a prefs file of its own, and plays it
/// with the example's commands.
public abstract class GameTest
{
	protected readonly List<string> trace = new List<string>();

	/// A new run of the program; prefs null keeps the last test's prefs file.
	protected void Start(string level, string prefs = "", bool loadedGame = false)
	{
		foreach (FieldInfo f in typeof(Init).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Init.hasLoadedGame = loadedGame;
		Screen.width = 1024;
		Screen.height = 768;
		if (prefs != null)
		{
			PlayerPrefs.path = Path.GetTempFileName();
			File.WriteAllText(PlayerPrefs.path, prefs);
		}
		else PlayerPrefs.path = PlayerPrefs.path;    // read anew, as a new run would
		Engine.trace = trace.Add;
		Scenes.Start(level);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Program.Command(c);
	}

	/// Turns the player right by a number of degrees with the mouse (5 a frame).
	protected static void Turn(float degrees) { Do("mouse 1 0", FormattableString.Invariant($"wait {degrees / 250f}"), "mouse 0 0", "wait 0.04"); }

	protected static GameObject Obj(string name) { return Engine.objects.First(g => g.name == name); }
	protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	protected static List<GUIDraw> Drawn(string text) { return GUI.draws.Where(d => d.text == text).ToList(); }
	protected int Heard(string sound) { return trace.Count(t => t.Contains(sound)); }
}
