// The console host: it does Unity's part. It builds the scenes the scripts expect, runs frames and
// turns typed lines into what a player does (keys, touches, button clicks); the lines' effects are
// printed with what the scripts log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public partial class Host
{
	/// <summary>
	/// Each Host starts a fresh run: engine, network and sign-in state are static, so they are
	/// reset before anything is built. Scenes are registered in this order, and Engine.SceneName
	/// maps a level index to it, so startingScene is index 0 and sceneBAGCity_MAP_3 is index 4.
	/// </summary>
	public Host()
	{
		// Invariant culture makes float.Parse and Convert.ChangeType read "1.5" the same on any
		// machine, and numbers print with a dot.
		CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		PhotonNetwork.Reset();
		PlayGameServices.Reset();
		// Must come after PhotonNetwork.Reset, which clears the prefab table this fills;
		// MakePrefab takes the prefabs out of the scene list, so later Loads do not destroy them.
		BuildResources();
		Engine.RegisterScene("startingScene", BuildMenu);
		Engine.RegisterScene("sceneLoading", () => new GameObject("Loading").AddComponent<loading>());
		Engine.RegisterScene("sceneWithAI", () => BuildMap(1));
		Engine.RegisterScene("sceneWithAICUBE_2", () => BuildMap(2));
		Engine.RegisterScene("sceneBAGCity_MAP_3", () => BuildMap(3));
	}

	/// <summary>
	/// Carries out each line until the input ends or the game quits; a bad line prints an error.
	/// </summary>
	public void Run(TextReader input, TextWriter output)
	{
		// During the run, everything written to Console goes to output, echoes and errors
		// included; the finally restores the old writer even if reading throws.
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			string line;
			while (!Engine.quit && (line = input.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				// Any exception from a command becomes one error line and the next line still
				// runs; reflection calls such as the inspector's SetValue wrap what they throw in
				// TargetInvocationException, so the inner message is printed.
				try { Do(line.Trim()); }
				catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message); }
			}
		}
		finally { Console.SetOut(console); }
	}

	void Do(string line)
	{
		string rest;
		List<string> words = Words(line, 1, out rest);
		if (words.Count == 0) return;
		switch (words[0])
		{
			case "load":
				Engine.Load(rest);
				break;
			case "frames":
				for (int i = int.Parse(rest); i > 0 && !Engine.quit; i--) Engine.Frame();
				break;
			case "key":
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				break;
			case "mouse":
				// Two numbers separated by one space become x,y,0: mouse 100 200 gives
				// Vector3(100, 200, 0).
				Input.mousePosition = (Vector3)Make(typeof(Vector3), rest.Replace(' ', ',') + ",0");
				break;
			case "platform":
				Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), rest);
				break;
			case "type":
				// For type BBInput_RoomName "my room", words[0] is BBInput_RoomName and rest is my
				// room without its quotes; the UIInput setter also copies the text to the input's
				// label.
				words = Words(rest, 1, out rest);
				Find(words[0]).GetComponent<UIInput>().text = rest;
				break;
			case "send":
				words = Words(rest, 2, out rest);
				GameObject target = Find(words[0]);
				// With an argument, the text is converted to the parameter type of the first
				// behaviour method of that name taking one argument, or kept as a string when none
				// does; a method taking an int receives 3 for the text 3.
				if (rest == "") target.SendMessage(words[1]);
				else target.SendMessage(words[1], Make(Engine.ArgumentType(target, words[1]) ?? typeof(string), rest));
				break;
			case "set":
				words = Words(rest, 2, out rest);
				Member(Find(words[0]), words[1], rest);
				break;
			case "get":
				words = Words(rest, 2, out rest);
				Console.WriteLine(words[0] + "." + words[1] + " = " + Format(Member(Find(words[0]), words[1], null)));
				break;
			case "pause":
				Engine.SendToAll("OnApplicationPause", bool.Parse(rest));
				break;
			case "net":
				if (rest != "on" && rest != "off") throw new ArgumentException("net on or net off");
				PhotonNetwork.SetNetwork(rest == "on");
				break;
			case "room":
				words = Words(rest, 3, out rest);
				PhotonNetwork.AddRoom(words[0], int.Parse(words[1]), int.Parse(words[2]));
				break;
			case "player":
				PhotonNetwork.AddPlayer(rest);
				break;
			case "look":
				Look();
				break;
			case "prefs":
				foreach (KeyValuePair<string, object> pref in PlayerPrefs.all) Console.WriteLine(pref.Key + " = " + Format(pref.Value));
				break;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	// The first count words (a word with spaces in double quotes), and the rest of the line.
	static List<string> Words(string line, int count, out string rest)
	{
		List<string> words = new List<string>();
		int i = 0;
		while (words.Count < count)
		{
			while (i < line.Length && line[i] == ' ') i++;
			if (i >= line.Length) break;
			// A word runs to the next space or, when it starts with a double quote, to the closing
			// quote, which is skipped; an unclosed quote takes the rest of the line and leaves
			// rest empty.
			bool quoted = line[i] == '"';
			int end = quoted ? line.IndexOf('"', i + 1) : line.IndexOf(' ', i);
			if (end < 0) end = line.Length;
			words.Add(quoted ? line.Substring(i + 1, end - i - 1) : line.Substring(i, end - i));
			i = quoted ? end + 1 : end;
		}
		if (words.Count < count) throw new ArgumentException("missing words in " + line);
		rest = i < line.Length ? line.Substring(i).Trim() : "";
		// Only a pair enclosing the whole rest is removed: "a b" becomes a b, while a lone quote
		// character stays.
		if (rest.Length >= 2 && rest[0] == '"' && rest[rest.Length - 1] == '"') rest = rest.Substring(1, rest.Length - 2);
		return words;
	}

	// A scene object by name, an active one first.
	static GameObject Find(string name)
	{
		// Prefabs are not in sceneObjects, so they are never found; among objects of the same name
		// an active one wins, otherwise the first inactive one in scene order.
		GameObject found = null;
		foreach (GameObject go in Engine.sceneObjects)
		{
			if (go.name != name) continue;
			if (go.activeInHierarchy) return go;
			if (found == null) found = go;
		}
		if (found == null) throw new ArgumentException("no object " + name);
		return found;
	}

	/// <summary>
	/// Turns command text into the wanted type: an object name for GameObject, that object's
	/// component for a Component type, x,y,z for Vector3, a member name for an enum, and
	/// Convert.ChangeType otherwise, so "3" gives an int.
	/// </summary>
	static object Make(Type type, string text)
	{
		if (type == typeof(GameObject)) return Find(text);
		if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type);
		if (type == typeof(Vector3))
		{
			string[] xyz = text.Split(',');
			return new Vector3(float.Parse(xyz[0]), float.Parse(xyz[1]), float.Parse(xyz[2]));
		}
		if (type.IsEnum) return Enum.Parse(type, text);
		return Convert.ChangeType(text, type);
	}

	static string Format(object value)
	{
		// The cast makes the test use UnityEngine.Object's own equality, so an object that
		// compares equal to null there prints as null like a real null.
		if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null)) return "null";
		return value.ToString();
	}

	/// <summary>
	/// The inspector: a public field or property of the first component of the object that has it
	/// (or of the object itself); set when value is given, and read. It may follow a path of
	/// members, as in material.color.
	/// </summary>
	static object Member(GameObject go, string path, string value)
	{
		// Components are searched in their order on the object, then the GameObject, for the first
		// name only; for material.color the holder becomes the material's value and color is
		// looked up on that.
		string[] names = path.Split('.');
		List<object> holders = new List<object>(go.GetComponents<Component>());
		holders.Add(go);
		object holder = holders.Find(h => Field(h, names[0]) != null);
		if (holder == null) throw new ArgumentException("no member " + names[0] + " on " + go.name);
		for (int i = 0; i < names.Length - 1; i++) holder = Value(holder, Field(holder, names[i]));
		MemberInfo member = Field(holder, names[names.Length - 1]);
		if (value != null)
		{
			if (member is FieldInfo) ((FieldInfo)member).SetValue(holder, Make(((FieldInfo)member).FieldType, value));
			else ((PropertyInfo)member).SetValue(holder, Make(((PropertyInfo)member).PropertyType, value));
		}
		return Value(holder, member);
	}

	static MemberInfo Field(object holder, string name)
	{
		return (MemberInfo)holder.GetType().GetField(name) ?? holder.GetType().GetProperty(name);
	}

	static object Value(object holder, MemberInfo member)
	{
		if (member == null) throw new ArgumentException("no such member on " + holder);
		return member is FieldInfo ? ((FieldInfo)member).GetValue(holder) : ((PropertyInfo)member).GetValue(holder);
	}

	static void Look()
	{
		Console.WriteLine("level " + Application.loadedLevelName);
		Console.WriteLine("quality " + QualitySettings.GetQualityLevel() + ", fog " + RenderSettings.fog + ", fullScreen " + Screen.fullScreen
			+ ", lockCursor " + Screen.lockCursor + ", volume " + AudioListener.volume);
		foreach (GameObject go in Engine.sceneObjects)
		{
			if (!go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			UIInput input = go.GetComponent<UIInput>();
			GUIText guiText = go.GetComponent<GUIText>();
			string text = label != null ? label.text : input != null ? input.text : guiText != null ? guiText.text : null;
			Console.WriteLine("  " + go.name + " [" + go.tag + "]" + (text != null ? ": " + text : ""));
		}
		foreach (string drawn in Engine.drawn) Console.WriteLine("  gui " + drawn);
	}
}
