/*
 * Runs the game headless from the console. It registers the scenes, loads the scene named by the
 * first argument (Loader by default), then reads one command per line. Each command is turned into
 * Driver calls that fake touches, swipes, OnGUI clicks or back presses, followed by a fixed number
 * of frames. After each accepted command it prints the screen's texts, touchables, buttons, OnGUI
 * buttons and, during a run, the road items ahead of Bruce.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// Plays Unity's part: builds the scenes, runs the frames and passes the player's commands in, one a line.
public static class Program
{
	const string HELP = "commands: tap NAME | hold NAME | drag DX DY | release | swipe left|right|up|down | gui TEXT | back | pause | resume | wait SECONDS | screen | quit";

	public static void Main(string[] args)
	{
		// An existing UNITY_PLAYERPREFS setting is kept; otherwise prefs go to playerprefs.txt in
		// the working directory.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")))
			Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetFullPath("playerprefs.txt"));
		Scenes.Register();
		Driver.LoadScene(args.Length > 0 ? args[0] : "Loader");
		// One frame is run so the first print shows the scene after it has started.
		Driver.Step();
		Print();
		string line;
		while (!Driver.Quit && (line = Console.ReadLine()) != null)
		{
			// The line is split into at most two parts: the command and the rest of the line as
			// its argument.
			string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			// quit leaves the loop without being echoed; PlayerPrefs are still saved after the
			// loop.
			if (w[0] == "quit") break;
			Console.WriteLine("> " + line.Trim());
			// If the command changed the scene, one extra frame is run so that the new scene has
			// started before it is printed.
			string level = Application.loadedLevelName;
			if (!Do(w[0], w.Length > 1 ? w[1].Trim() : "")) continue;
			if (Application.loadedLevelName != level) Driver.Step();
			Print();
		}
		PlayerPrefs.Save();
	}

	static bool Do(string cmd, string arg)
	{
		switch (cmd)
		{
			case "tap":
			case "hold":
				GameObject go = Driver.Find(arg);
				if (go == null) return Say("nothing named '" + arg + "' is on screen");
				// Objects with a collider are touched through the screen, and a touch that is
				// still held is released first. Other objects get a button click when tapped, and
				// fall back to a screen tap if that click fails.
				bool touch = go.GetComponent<Collider>() != null;
				if (touch && Input.GetMouseButton(0)) Driver.TouchUp();
				if (!touch && cmd == "tap" && Driver.ClickButton(arg)) Driver.Step(2);
				else if (!(cmd == "tap" ? Driver.TapObject(go) : Driver.HoldObject(go))) return Say("'" + arg + "' is out of view");
				else Driver.Step(cmd == "tap" ? 4 : 2);
				return true;
			case "drag":
				string[] d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (d.Length != 2 || !float.TryParse(d[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
					|| !float.TryParse(d[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy)) return Say("drag DX DY");
				Vector2 from = Input.mousePosition;
				// The drag is done in ten equal steps. For example, drag 100 0 from x 500 moves to
				// 510, 520, … 600.
				for (int i = 1; i <= 10; i++) Driver.TouchMove(from + new Vector2(dx, dy) * (i / 10f));
				Driver.Step(12);
				return true;
			case "release":
				Driver.TouchUp();
				Driver.Step(3);
				return true;
			case "swipe":
				var dirs = new Dictionary<string, Vector2> { { "left", new Vector2(-1, 0) }, { "right", new Vector2(1, 0) }, { "up", new Vector2(0, 1) }, { "down", new Vector2(0, -1) } };
				if (!dirs.TryGetValue(arg, out Vector2 dir)) return Say("swipe left|right|up|down");
				var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
				if (Input.GetMouseButton(0)) Driver.TouchUp();
				// The swipe starts at the screen's centre and travels 300 pixels in the chosen
				// direction.
				Driver.Swipe(centre, centre + dir * 300);
				Driver.Step(9);
				return true;
			case "gui":
				if (!Driver.ClickGui(arg)) return Say("no OnGUI button '" + arg + "'");
				Driver.Step(2);
				return true;
			case "back":
				Driver.Back();
				Driver.Step(3);
				return true;
			case "pause":
				// pause runs no frame; resume runs one.
				Driver.Pause(true);
				return true;
			case "resume":
				Driver.Pause(false);
				Driver.Step();
				return true;
			case "wait":
				// Negative or unparsable times are rejected.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s < 0) return Say("wait SECONDS");
				Driver.Run(s);
				return true;
			case "screen":
				// screen accepts the command and does nothing else, so the loop just prints the
				// screen again.
				return true;
			default:
				return Say(HELP);
		}
	}

	static bool Say(string message)
	{
		Console.WriteLine(message);
		return false;
	}

	static void Print()
	{
		List<Driver.Item> items = Driver.Screen();
		Console.WriteLine("== " + Application.loadedLevelName + "  t=" + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + "s");
		Wrap("texts:", items.Where(i => i.Kind == "text" && !string.IsNullOrEmpty(i.Text)).Select(i => i.Name + ": " + i.Text.Replace("\n", " / ")), " | ");
		Wrap("touch:", items.Where(i => i.Kind == "touchable").Select(i => i.Name), " ");
		Wrap("buttons:", items.Where(i => i.Kind == "button").Select(i => i.Name), " ");
		Wrap("gui:", items.Where(i => i.Kind == "gui").Select(i => "[" + i.Text + "]"), " ");
		if (GameController.instance != null && GameController.instance.IsPlaying()) Wrap("road:", Road(GameController.instance), " | ");
	}

	// The renderer's part: what the run's camera shows ahead of Bruce, nearest first, with how far it is ahead and
	// across the road (the joystick's axis), in world units.
	static IEnumerable<string> Road(GameController gc)
	{
		Vector3 bruce = gc.cap.anchor.position;
		var seen = new List<(float ahead, string text)>();
		foreach (Component c in gc.town.spawnablesAnchor.GetComponentsInChildren<Component>())
		{
			string kind = c is Fireplace f && !f.isDead ? "Fireplace" : c is ZombieAI z && !z.isDead ? "Zombie"
				: c is DWLoot l ? "Loot " + l.reward[0].rewardType : null;
			Vector3 d = c.transform.position - bruce;
			int ahead = Mathf.RoundToInt(d.z), across = Mathf.RoundToInt(d.x);
			// Items are skipped if their rounded distance ahead is negative or if they are off
			// screen; dead fireplaces and dead zombies get no kind and are skipped too.
			if (kind == null || ahead < 0 || Driver.ScreenPoint(c.gameObject) == null) continue;
			// For example, an offset of x -3.6, z 20.4 prints "Zombie 20 ahead 4 left".
			seen.Add((d.z, kind + " " + ahead + " ahead " + (across == 0 ? "0" : Math.Abs(across) + (across < 0 ? " left" : " right"))));
		}
		// The list is sorted by the unrounded distance ahead.
		return seen.OrderBy(i => i.ahead).Select(i => i.text);
	}

	static void Wrap(string head, IEnumerable<string> parts, string sep)
	{
		string line = head;
		bool any = false;
		foreach (string p in parts)
		{
			// Lines break before 120 characters, and continuation lines are indented three spaces.
			// The first part is always added, even if it is longer than 120.
			if (any && line.Length + sep.Length + p.Length > 120)
			{
				Console.WriteLine(line);
				line = "   ";
			}
			else if (any) line += sep;
			else line += " ";
			line += p;
			any = true;
		}
		if (any) Console.WriteLine(line);
	}
}
