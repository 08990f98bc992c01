// The host example: starts the game at the main menu (or --scene NAME) and runs one command a line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// The defaults are the first menu scene, no score feed, and commands read from standard
		// input.
		string scene = GlobalSettings.SCENE_MENU_A, scoresUrl = null, commandsFile = null;
		bool screenshots = false;
		// Each value-taking flag consumes the next argument through ++i, so it must not be the
		// last argument. Any other argument is taken as the commands file, and the last such one
		// wins.
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
				case "--scene": scene = args[++i]; break;
				case "--lite": GlobalSettings.liteMode = true; break;
				case "--prefs": EngineHost.PrefsFile = args[++i]; break;
				case "--scores-url": scoresUrl = args[++i]; break;
				case "--screenshots": screenshots = true; break;
				default: commandsFile = args[i]; break;
			}
		}
		// Runs after all arguments are read, so --lite and --prefs work in either order. For
		// example, a prefs path of data/prefs.xml becomes data/prefs-lite.xml.
		if (GlobalSettings.liteMode) // the lite edition is an app of its own, with PlayerPrefs of its own
			EngineHost.PrefsFile = Path.Combine(Path.GetDirectoryName(EngineHost.PrefsFile), Path.GetFileNameWithoutExtension(EngineHost.PrefsFile) + "-lite" + Path.GetExtension(EngineHost.PrefsFile));
		// The optional components are added only after the first scene has loaded and run one
		// frame.
		Start(scene);
		if (scoresUrl != null)
			Scenes.Add<HighScoresStream>("HighScoresStream").fileUrl = scoresUrl;
		if (screenshots)
			Scenes.Add<ScreenCapture>("ScreenCapture");
		TextReader input = commandsFile != null ? new StreamReader(commandsFile) : Console.In;
		string line;
		// Reading stops on a quit request, at end of input, or at a line that is just quit once
		// trimmed. Blank lines are skipped, and runs of spaces collapse because empty entries are
		// removed.
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null && line.Trim() != "quit") {
			if (line.Trim().Length > 0)
				Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		EngineHost.Shutdown();
		return 0;
	}

	// Registers the scenes, loads the first one and runs its first frame, as the engine starts a game.
	public static void Start(string scene)
	{
		Scenes.RegisterAll();
		EngineHost.LoadScene(scene);
		EngineHost.Frame();
	}

	/// <summary>
	/// Dispatches one command by its first word. Argument parse errors and a failed Find throw out
	/// of Run, since nothing here catches them.
	/// </summary>
	public static void Run(string[] c)
	{
		switch (c[0]) {
			case "frames": Frames(int.Parse(c[1])); break;
			// tap aims at the object's world position projected through the main camera, so a main
			// camera must exist.
			case "tap": Touch(Camera.main.WorldToScreenPoint(Find(c).transform.position), 1); break;
			case "touch": Touch(new Vector2(ParseFloat(c[1]), ParseFloat(c[2])), 1); break;
			case "hold": Touch(new Vector2(ParseFloat(c[1]), ParseFloat(c[2])), int.Parse(c[3])); break;
			case "swipe": Swipe(new Vector2(ParseFloat(c[1]), ParseFloat(c[2])), new Vector2(ParseFloat(c[3]), ParseFloat(c[4]))); break;
			// The key name must match a KeyCode member exactly, because this Enum.Parse overload
			// is case-sensitive.
			case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), c[1])); Frames(1); break;
			case "show": Show(); break;
			case "where": EngineHost.Print(c[1] + " " + Find(c).transform.position); break;
			default: EngineHost.Print("unknown command: " + string.Join(" ", c)); break;
		}
	}

	public static void Frames(int n)
	{
		// Stops early once the host asks to quit, so the remaining steps of a touch or swipe run
		// no frames.
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
			EngineHost.Frame();
	}

	/// <summary>
	/// A touch spans frames + 1 frames: hold 100 200 3 gives one Began frame, two Stationary frames
	/// and one Ended frame. With frames = 1 the Stationary phase is set, but no frame runs with it.
	/// </summary>
	static void Touch(Vector2 at, int frames)
	{
		EngineHost.SetTouch(at, TouchPhase.Began);
		Frames(1);
		EngineHost.SetTouch(at, TouchPhase.Stationary);
		Frames(frames - 1);
		EngineHost.SetTouch(at, TouchPhase.Ended);
		Frames(1);
		EngineHost.ClearTouch();
	}

	static void Swipe(Vector2 from, Vector2 to)
	{
		EngineHost.SetTouch(from, TouchPhase.Began);
		Frames(1);
		// Four Moved frames at quarter steps: from (0,0) to (100,40) they sit at (25,10), (50,20),
		// (75,30) and (100,40), so the last Moved point already equals the end.
		for (int i = 1; i <= 4; i++) {
			EngineHost.SetTouch(from + (to - from) * (i / 4f), TouchPhase.Moved);
			Frames(1);
		}
		EngineHost.SetTouch(to, TouchPhase.Ended);
		Frames(1);
		EngineHost.ClearTouch();
	}

	/// <summary>
	/// Prints a line naming the scene, and the main camera if there is one, then the text of every
	/// TextMesh and GUIText on active objects.
	/// </summary>
	static void Show()
	{
		EngineHost.Print("scene " + EngineHost.CurrentScene + (Camera.main != null ? ", camera " + Camera.main.name : ""));
		foreach (GameObject o in EngineHost.ActiveObjects()) {
			foreach (TextMesh mesh in o.GetComponents<TextMesh>())
				EngineHost.Print(o.name + ": " + mesh.text);
			foreach (GUIText gui in o.GetComponents<GUIText>())
				EngineHost.Print(o.name + ": " + gui.text);
		}
	}

	// NAME [K]: the K-th (from 1) active object of that name, as clones share their master's name.
	static GameObject Find(string[] c)
	{
		// Skip(K - 1) followed by FirstOrDefault yields null when K exceeds the matches, which
		// raises the exception below. For example, where Ball 2 returns the second active Ball.
		GameObject found = EngineHost.ActiveObjects().Where(o => o.name == c[1]).Skip(c.Length > 2 ? int.Parse(c[2]) - 1 : 0).FirstOrDefault();
		if (found == null)
			throw new ArgumentException("no active object named " + string.Join(" ", c, 1, c.Length - 1));
		return found;
	}

	static float ParseFloat(string s)
	{
		// The invariant culture keeps the decimal point as the separator whatever the machine's
		// locale.
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}
}
