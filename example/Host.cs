// Plays the Unity host's part on a console: runs frames of the engine stand-in on typed commands, sets
// each frame's input and prints the log and what was drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Host {
	/// <summary>
	/// Words each command takes after its name, counting a key's name. Run rejects any other count,
	/// so "hold Space 10" must have exactly three words.
	/// </summary>
	static readonly Dictionary<string, int> commands = new Dictionary<string, int> {
		["wait"] = 1, ["key"] = 1, ["hold"] = 2, ["click"] = 2, ["move"] = 2,
		["touch"] = 2, ["stay"] = 3, ["look"] = 2, ["show"] = 0, ["quit"] = 0,
	};

	readonly TextWriter output;
	/// <summary>
	/// The log line held back by Log, and how many times in a row it came. Flush prints and clears
	/// it.
	/// </summary>
	string lastLine;
	int repeats;

	public Host(TextWriter output) {
		this.output = output;
	}

	public void Start() {
		// Makes Vector3, Rect and number formatting in the printed output use '.' on any machine.
		// The parsing in Run names the invariant culture itself.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.log = Log;
		// Must come before Engine.Start, because Load calls levels[level] and would fail on a
		// level that is not registered.
		Scenes.Register();
		Engine.Start("MainMenu");
	}

	// Runs one command; false once the run is over.
	public bool Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		bool named = words[0] == "key" || words[0] == "hold";
		KeyCode key = default;
		// Numeric arguments, skipping the key name for key and hold. A word that does not parse
		// becomes NaN, which the check below rejects. For example, "stay 100 200 30" gives n =
		// [100, 200, 30].
		float[] n = words.Skip(named ? 2 : 1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		if (!commands.TryGetValue(words[0], out int count) || words.Length != count + 1 || n.Any(float.IsNaN)
			|| named && !Enum.TryParse(words[1], out key)) {
			output.WriteLine("not a command: " + line);
			return true;
		}
		switch (words[0]) {
			// The cast truncates, so "wait 2.9" runs 2 frames; zero or less runs none.
			case "wait": Frames((int)n[0], _ => { }); break;
			case "key": Frames(1, _ => Press(key, 0)); break;
			case "hold": Frames((int)n[0], i => Press(key, i)); break;
			// The mouse position stays for later frames. The click lasts one frame, because Frame
			// clears it at its end.
			case "click": Engine.mouse = new Vector2(n[0], n[1]); Frames(1, _ => Engine.click = true); break;
			// Runs no frame; it only places the mouse for later clicks.
			case "move": Engine.mouse = new Vector2(n[0], n[1]); break;
			case "touch": Frames(1, _ => Touch(n[0], n[1], 0)); break;
			// The third number counts frames; the touch begins in the first and is stationary
			// after it.
			case "stay": Frames((int)n[2], i => Touch(n[0], n[1], i)); break;
			case "look": Frames(1, _ => Engine.look = new Vector2(n[0], n[1])); break;
			case "show": Show(); break;
			case "quit": Engine.quit = true; break;
		}
		// Prints the last pending log line. Repeats are therefore folded only within one command.
		Flush();
		// Also ends the run when a script calls Application.Quit during a frame.
		return !Engine.quit;
	}

	/// <summary>
	/// A key is held in every frame of a hold but goes down only in its first.
	/// </summary>
	static void Press(KeyCode key, int frame) {
		Engine.keys.Add(key);
		if (frame == 0) Engine.keysDown.Add(key);
	}

	static void Touch(float x, float y, int frame) =>
		Engine.touches.Add(new Touch { position = new Vector2(x, y), phase = frame == 0 ? TouchPhase.Began : TouchPhase.Stationary });

	/// <summary>
	/// Input is set before each frame, because Frame clears it at the end; the loop stops early
	/// once quit is set.
	/// </summary>
	static void Frames(int count, Action<int> input) {
		for (int i = 0; i < count && !Engine.quit; i++) {
			input(i);
			Engine.Frame();
		}
	}

	void Show() {
		foreach (string drawn in Engine.drawn) output.WriteLine(drawn);
		foreach (GameObject o in Engine.Scene) {
			string clip = o.animation?.playing, sound = o.audio != null && o.audio.isPlaying ? " sound playing" : "";
			output.WriteLine($"object {o.name} {o.transform.position}{(clip != null ? " playing " + clip : "")}{sound}");
		}
		output.WriteLine($"level {Application.loadedLevelName}, timeScale {Time.timeScale}, volume {AudioListener.volume}"
			+ (Camera.main != null ? $", fieldOfView {Camera.main.fieldOfView:F1}" : ""));
	}

	// A line that repeats is printed once, with its count.
	void Log(string line) {
		if (line == lastLine) {
			repeats++;
			return;
		}
		Flush();
		(lastLine, repeats) = (line, 1);
	}

	void Flush() {
		if (lastLine != null) output.WriteLine(repeats > 1 ? $"{lastLine} (x{repeats})" : lastLine);
		lastLine = null;
	}
}
