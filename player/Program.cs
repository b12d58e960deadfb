// The player: the host for the Unity engine stand-in. It loads a scene from the scene table (Scenes.cs) and runs
// commands from a script file or standard input, printing the log, opened URLs and scene changes as they happen.
//     dotnet run --project player -- [--scene 7|9|12|13] [--prefs FILE] [SCRIPT]
// Commands, one a line (# starts a comment): frames N | wait SECONDS | tap X Y | tap NAME | swipe X1 Y1 X2 Y2 |
// key KEYCODE | type TEXT ("\b" deletes a character) | shake | screen | quit
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int scene = 0;
		string prefs = "player.prefs", script = null;
		for (int i = 0; i < args.Length; i++)
		{
			// The last argument that is not a flag's value is the script. With none, commands come
			// from standard input.
			if (args[i] == "--scene" && i + 1 < args.Length) scene = int.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else script = args[i];
		}
		string root = FindRepoRoot();
		EngineHost.ResourceRoots = new string[] { Path.Combine(root, "001_Assets", "src"), Path.Combine(root, "002_AmazonIAP", "src") };
		EngineHost.PrefsPath = Path.GetFullPath(prefs);
		EngineHost.Log = delegate(LogType type, string text) { Console.WriteLine("[" + (type == LogType.Log ? "log" : type.ToString().ToLowerInvariant()) + "] " + text); };
		EngineHost.UrlOpened = delegate(string url) { Console.WriteLine("[url] " + url); };
		EngineHost.Quit = delegate { Console.WriteLine("[quit]"); };
		EngineHost.SceneLoaded = delegate(int n) { Console.WriteLine("[scene] " + n); };
		// Reset loads the prefs from PrefsPath and keeps the scene table. So the settings above
		// must be set before it, and the scenes are registered after it.
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.LoadScene(0);
		if (scene != 0 && Array.IndexOf(new int[] { 7, 9, 12, 13 }, scene) < 0)
			Console.WriteLine("[player] the game reaches scene " + scene + " itself; starting at boot");
		else if (scene != 0)
		{
			// Only the scenes that the game's own menus never load start this way, after boot (config parsed, the
			// Priralin UI kept); any other is reached through the game, behind its checks.
			for (int i = 0; i < 300 && EngineHost.LoadedScene != 10; i++) EngineHost.Frame();
			// Loaded even if boot has not reached scene 10 within 300 frames (10 seconds at the
			// default 1/30 s frame).
			EngineHost.LoadScene(scene);
		}
		TextReader input = script != null ? new StreamReader(script) : Console.In;
		string line;
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (line == "quit") break;
			// Exceptions of these types only report the line and the next line runs, whether they
			// come from the command or from game code it runs. Any other exception ends the
			// player.
			try
			{
				Run(line);
			}
			catch (FormatException)
			{
				Console.WriteLine("[player] cannot read: " + line);
			}
			catch (IndexOutOfRangeException)
			{
				Console.WriteLine("[player] cannot read: " + line);
			}
			catch (ArgumentException)
			{
				Console.WriteLine("[player] cannot read: " + line);
			}
			catch (OverflowException)
			{
				Console.WriteLine("[player] cannot read: " + line);
			}
		}
		return 0;
	}

	private static void Run(string line)
	{
		string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Everything after the command word, with inner spaces kept, so "tap Play Game" names the
		// control "Play Game".
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "frames": EngineHost.Frames(Int(w[1])); break;
			case "wait": EngineHost.Wait(Float(w[1])); break;
			case "swipe": EngineHost.Swipe(Float(w[1]), Float(w[2]), Float(w[3]), Float(w[4])); break;
			// Key names match case-insensitively, so "key escape" works.
			case "key": EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			// The two characters \b in a script become one backspace.
			case "type": EngineHost.Type(rest.Replace("\\b", "\b")); break;
			case "shake": EngineHost.Shake(); break;
			case "screen":
				Console.WriteLine("[screen] " + Screen.width + "x" + Screen.height + ", scene " + EngineHost.LoadedScene);
				foreach (string s in ScreenView.Describe()) Console.WriteLine("  " + s);
				break;
			case "tap":
				float x, y;
				// Two numbers tap that point. Anything else taps the centre of the visible control
				// with that name: a rect at x 100 and 200 wide is tapped at x 200.
				if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				{
					EngineHost.Tap(x, y);
					break;
				}
				Rect? r = ScreenView.Find(rest);
				if (r == null) Console.WriteLine("[player] no visible control '" + rest + "'");
				else EngineHost.Tap(r.Value.x + r.Value.width / 2, r.Value.y + r.Value.height / 2);
				break;
			default: Console.WriteLine("[player] unknown command: " + line); break;
		}
	}

	private static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
	private static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The repository root: the first folder up from the binary that holds Game.sln.
	private static string FindRepoRoot()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return d.FullName;
		// Without a Game.sln above the binary, resources are looked for under the current
		// directory.
		return Directory.GetCurrentDirectory();
	}
}
