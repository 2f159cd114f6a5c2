using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: registers the scene builders, loads "menu", runs frames of 1/60 s, reads one
/// command a line on standard input and prints the screen. Arguments: [--prefs FILE] [--seed N].
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs")
				PlayerPrefs.FilePath = args[i + 1];
			else if (args[i] == "--seed")
				UnityEngine.Random.InitState(int.Parse(args[i + 1]));
		}
		Scenes.Register();
		Application.LoadLevel("menu");
		// The frame that loads the scene, then the one that starts it, as Unity does before it first draws.
		Frames(2);
		string line;
		while (!Runtime.HasQuit && (line = Console.ReadLine()) != null)
			Run(line.Trim());
		if (!Runtime.HasQuit)
		{
			Application.Quit();
			Runtime.Frame();
		}
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Runtime.HasQuit; i++)
			Runtime.Frame();
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string arg = words.Length > 1 ? words[1] : null;
		GameObject go;
		switch (words[0])
		{
			case "wait":
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
					Frames((int)Math.Round(seconds * 60));
				else
					Error("wait needs seconds");
				return;
			case "tap":
				if ((go = Find(arg, true)) == null)
					return;
				Input.AddTouch(new Touch { position = Camera.main.WorldToScreenPoint(go.transform.position), phase = TouchPhase.Began });
				Frames(1);
				return;
			case "swipe":
				Input.AddTouch(new Touch { position = new Vector2(360, 400), deltaPosition = new Vector2(0, 100), phase = TouchPhase.Moved });
				Frames(1);
				return;
			case "key":
				if (!Enum.TryParse(arg, out KeyCode key))
				{
					Error("unknown key " + arg);
					return;
				}
				Input.PressKey(key);
				Frames(1);
				return;
			case "click":
				if ((go = Find(arg, false)) != null && words.Length > 2)
					Click(go, words[2].Split(' ', 2));
				else if (go != null)
					Error("click needs a method");
				return;
			case "type":
				if ((go = Find(arg, false)) == null)
					return;
				InputField field = go.GetComponent<InputField>();
				if (field == null)
					Error(arg + " has no InputField");
				else
					field.text = words.Length > 2 ? words[2] : "";
				return;
			case "show":
				Show();
				return;
			default:
				Error("unknown command " + words[0]);
				return;
		}
	}

	static void Error(string message)
	{
		Console.Error.WriteLine("error: " + message);
	}

	/// <summary>An active GameObject of that name, else (for click and type, as a button may reach one) an inactive one.</summary>
	static GameObject Find(string name, bool activeOnly)
	{
		var all = Runtime.AllObjects().Where(g => g.name == name).ToList();
		GameObject go = all.FirstOrDefault(g => g.activeInHierarchy) ?? (activeOnly ? null : all.FirstOrDefault());
		if (go == null)
			Error("no GameObject " + name);
		return go;
	}

	/// <summary>What a UI button's OnClick does: calls the public method, with an int or string argument if given.</summary>
	static void Click(GameObject go, string[] call)
	{
		string arg = call.Length > 1 ? call[1] : null;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = mb.GetType().GetMethods().FirstOrDefault(mi => mi.Name == call[0]
				&& mi.GetParameters().Length >= (arg == null ? 0 : 1)
				&& mi.GetParameters().Skip(arg == null ? 0 : 1).All(p => p.HasDefaultValue));
			if (m == null)
				continue;
			ParameterInfo[] ps = m.GetParameters();
			object[] values = ps.Select(p => p.DefaultValue).ToArray();
			if (arg != null && ps[0].ParameterType == typeof(int))
			{
				if (!int.TryParse(arg, out int number))
				{
					Error(call[0] + " needs a number");
					return;
				}
				values[0] = number;
			}
			else if (arg != null)
				values[0] = arg;
			try
			{
				m.Invoke(mb, values);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("Exception: " + e.InnerException);
			}
			Frames(1);
			return;
		}
		Error(go.name + " has no method " + call[0]);
	}

	/// <summary>Each active GameObject, indented by depth, with its text, sprite, fill, animator state and volume.</summary>
	static void Show()
	{
		Console.WriteLine("== " + Application.loadedLevelName);
		foreach (GameObject go in Runtime.AllObjects())
		{
			if (!go.activeInHierarchy)
				continue;
			int depth = 0;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				depth++;
			string line = new string(' ', 2 * depth) + go.name;
			Text text = go.GetComponent<Text>();
			if (text != null)
				line += ": " + text.text;
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			Image img = go.GetComponent<Image>();
			Sprite sprite = sr != null ? sr.sprite : img != null ? img.sprite : null;
			if (sprite != null)
				line += " [sprite " + sprite.name + "]";
			if (img != null)
				line += " [fill " + img.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + "]";
			Animator anim = go.GetComponent<Animator>();
			if (anim != null && anim.state != null)
				line += " [anim " + anim.state + (anim.stateEnded ? " ended]" : "]");
			AudioSource audio = go.GetComponent<AudioSource>();
			if (audio != null)
				line += " [volume " + audio.volume.ToString("0.##", CultureInfo.InvariantCulture) + "]";
			Console.WriteLine(line);
		}
	}
}
