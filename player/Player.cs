// The start: does Unity's part for one game. It builds the game's scene (Scenes.cs), runs its frames and delivers
// the user's commands, one a line: UI events and the web page's messages, clicks, pointer, keys, typed text, the
// physics engine's trigger contacts, waits, and a listing of what shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
	readonly TextWriter output;

	/// <summary>Loads the game; an id and a name sign that user in first, as the main app does.</summary>
	public Player(string game, TextWriter output, params string[] user)
	{
		this.output = output;
		if (user.Length == 2)
		{
			ManagerButton.isLoggedIn = true;
			ManagerButton.mUserId = user[0];
			ManagerButton.mUserName = user[1];
		}
		Engine.Out = output;
		Engine.Scenes.Clear();
		Input.Reset();
		string first = Scenes.Register(game);
		Engine.LoadScene(first);
		Engine.Frame();
	}

	public static void Main(string[] args)
	{
		if ((args.Length != 1 && args.Length != 3) || !Scenes.Games.Contains(args[0]))
		{
			Console.WriteLine("usage: dotnet run --project player -- <Game> [<id> <name>], Game one of " + string.Join(", ", Scenes.Games));
			return;
		}
		var player = new Player(args[0], Console.Out, args.Skip(1).ToArray());
		Console.WriteLine(args[0] + " loaded. Commands: <object> <method> [arg], click, type, mouse, press, release, key, hit, wait, show.");
		string line;
		while ((line = Console.ReadLine()) != null) player.Run(line);
	}

	/// <summary>Carries out one command; all but show and wait then run one frame.</summary>
	public void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		string after = line.Trim().Substring(w[0].Length).Trim();
		string tail = w.Length > 1 ? after.Substring(w[1].Length).Trim() : "";
		switch (w[0])
		{
			case "show":
				GameObject top = w.Length > 1 ? Object(w[1]) : null;
				if (top != null || w.Length == 1) Show(top);
				return;
			case "wait": Engine.Frames(float.Parse(w[1], CultureInfo.InvariantCulture)); return;
			case "mouse": Input.SetMouse(Number(w[1]), Number(w[2])); break;
			case "press": Input.SetButton(true); break;
			case "release": Input.SetButton(false); break;
			case "key": Input.PressKey(w[1]); break;
			case "click": Object(w[1])?.GetComponent<Button>()?.Click(); break;
			case "type":
				InputField field = Object(w[1])?.GetComponent<InputField>();
				if (field != null) field.text = tail;
				break;
			case "hit":
				GameObject target = Object(w[1]);
				if (target != null && target.activeInHierarchy) target.SendMessage("OnTriggerEnter", w.Length > 2 ? Object(w[2])?.GetComponent<Collider>() : null);
				break;
			default:
				GameObject receiver = Object(w[0]);
				if (receiver == null || w.Length < 2) break;
				receiver.SendMessage(w[1], Argument(tail));
				break;
		}
		Engine.Frame();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Argument(string arg)
	{
		if (arg == "") return null;
		if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return arg;
	}

	GameObject Object(string name)
	{
		GameObject go = Engine.Find(name);
		if (go == null) output.WriteLine("no object named " + name);
		return go;
	}

	/// <summary>The active objects under the given one (all roots when none), with texts, images and lines.</summary>
	public void Show(GameObject top)
	{
		foreach (GameObject root in top != null ? new[] { top } : Engine.Roots.ToArray()) Show(root.transform, 0);
	}

	void Show(Transform t, int depth)
	{
		if (!t.gameObject.activeInHierarchy) return;
		string line = new string(' ', depth * 2) + t.gameObject.name;
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled) line += "  text=\"" + text.text.Replace("\n", "\\n") + "\"";
		Image image = t.GetComponent<Image>();
		if (image != null && image.enabled) line += "  sprite=" + (image.sprite ? image.sprite.name : "none") + " color=" + image.color + (image.fillAmount < 1 ? " fill=" + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) : "");
		InputField field = t.GetComponent<InputField>();
		if (field != null) line += "  input=\"" + field.text + "\"";
		Button button = t.GetComponent<Button>();
		if (button != null && !button.enabled) line += "  (button disabled)";
		LineRenderer lr = t.GetComponent<LineRenderer>();
		if (lr != null && lr.points.Length > 0) line += "  line of " + lr.points.Length + " points color=" + lr.startColor;
		output.WriteLine(line);
		foreach (Transform child in t) Show(child, depth + 1);
	}
}
