// The start: plays the engine's part for the scripts. It loads main_menu (which boots the game),
// then reads commands from standard input, one a line, and saves PlayerPrefs at the end of input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Replays commands on the game scripts, one per line of standard input.
/// </summary>
public static class Program
{
	/// <summary>
	/// Prefs go to the file named by PLAYERPREFS_FILE, else to playerprefs.txt; scenes are
	/// registered before main_menu is loaded by that name.
	/// </summary>
	public static void Main()
	{
		EngineHost.UsePrefsFile(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
		Scenes.Register();
		EngineHost.Load("main_menu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped and not echoed.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			// A failing command is printed and the loop goes on, so a bad line, such as send with
			// no message word, does not end the run.
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		// Prefs are saved once, when standard input ends.
		PlayerPrefs.Save();
	}

	private static void Run(string line)
	{
		// At most three parts, so the third keeps its spaces: "set A.b two words" gives set, A.b
		// and "two words".
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		// Everything after the command word, trimmed: "load gameplay" gives gameplay, and a lone
		// word gives an empty argument.
		string argument = words.Length > 1 ? line.Substring(words[0].Length).Trim() : "";
		switch (words[0])
		{
			case "load": EngineHost.Load(argument); break;
			case "show": Scenes.Show(argument); break;
			case "send": Find(words[1]).SendMessage(words[2]); break;
			case "set": Static(words[1], words[2]); break;
			case "get": Console.WriteLine(words[1] + " = " + Format(Static(words[1], null))); break;
			// The argument must be spelled as a KeyCode member name; anything else throws.
			case "key": EngineHost.ReleaseKey(Enum.Parse<KeyCode>(argument)); break;
			case "click": EngineHost.Click(argument); break;
			// Only the exact word on pauses; any other argument resumes.
			case "pause": EngineHost.Pause(argument == "on"); break;
			// Parsed with the invariant culture, so "0.5" means half a second in every locale.
			case "wait": EngineHost.Run(float.Parse(argument, CultureInfo.InvariantCulture)); break;
			case "print": Print(); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	/// <summary>The scene object of that name, or of that name with "(Clone)", inactive ones too.</summary>
	private static GameObject Find(string name)
	{
		// Every object under every root. An exact name wins over a clone name, and within each the
		// first match is taken.
		List<GameObject> all = EngineHost.Roots.SelectMany(r => EngineHost.Tree(r, false)).ToList();
		return all.FirstOrDefault(g => g.name == name) ?? all.FirstOrDefault(g => g.name == name + "(Clone)")
			?? throw new ArgumentException("no object " + name);
	}

	/// <summary>Reads, and with a value sets, a static field (or reads a static property) of a class.</summary>
	private static object Static(string path, string value)
	{
		// The class is the part before the last dot and the member the part after; a path with no
		// dot throws.
		int dot = path.LastIndexOf('.');
		// Types are matched by simple name across the game's assembly and the engine's, and the
		// first match is used.
		Type type = new[] { typeof(GameParams).Assembly, typeof(Screen).Assembly }.SelectMany(a => a.GetTypes())
			.FirstOrDefault(t => t.Name == path.Substring(0, dot)) ?? throw new ArgumentException("no class " + path.Substring(0, dot));
		string member = path.Substring(dot + 1);
		FieldInfo field = type.GetField(member, BindingFlags.Public | BindingFlags.Static);
		// With no public static field, a public static property is read and any value is ignored;
		// with neither, the missing property throws.
		if (field == null) return type.GetProperty(member, BindingFlags.Public | BindingFlags.Static).GetValue(null);
		if (value != null)
		{
			// Enums are parsed by member name, and anything else is converted with the invariant
			// culture, so "3" put into an int field becomes 3.
			field.SetValue(null, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value)
				: Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
		}
		return field.GetValue(null);
	}

	/// <summary>
	/// Collections are joined with commas, each item formatted the same way, while strings stay
	/// whole. Floats show up to three decimals: 0.5f prints 0.5 and 1f prints 1. Null prints as
	/// empty.
	/// </summary>
	private static string Format(object value) =>
		value is IEnumerable list && !(value is string)
			? string.Join(", ", list.Cast<object>().Select(Format))
			: value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);

	/// <summary>The active objects as an indented tree, with what a player would see of each.</summary>
	private static void Print()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject root in EngineHost.Roots) Print(root, "  ");
		foreach (string gui in EngineHost.GuiLines) Console.WriteLine("  GUI " + gui);
	}

	/// <summary>
	/// Each depth adds two spaces, and only active children are walked.
	/// </summary>
	private static void Print(GameObject g, string indent)
	{
		Transform t = g.transform;
		string line = indent + g.name + " " + t.localPosition;
		// Rotation and scale are listed only when they differ from zero and from one.
		if (!t.localEulerAngles.Equals(Vector3.zero)) line += " turned " + t.localEulerAngles;
		if (!t.localScale.Equals(Vector3.one)) line += " scaled " + t.localScale;
		tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
		// The text is shown as committed, and marked red only for exactly Color.red.
		if (text != null) line += " \"" + text.CommittedText + "\"" + (text.color.Equals(Color.red) ? " red" : "");
		tk2dClippedSprite clipped = g.GetComponent<tk2dClippedSprite>();
		if (clipped != null) line += " clipped to " + Format(clipped.ClipRect.width);
		Console.WriteLine(line);
		foreach (Transform child in t)
		{
			if (child.gameObject.activeSelf) Print(child.gameObject, indent + "  ");
		}
	}
}
