// The player's frame loop and typed commands (README, "The player's typed commands").
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// The writer that Run receives. Command, PhoneOnly and the other helpers print to it, so Run
	/// must set it before they are called.
	/// </summary>
	static TextWriter output;

	public static int Run(TextReader input, TextWriter output, string firstScene)
	{
		Player.output = output;
		// Host.Reset runs first, so the seed, the print hook and the scene table below are set on
		// a reset host.
		Host.Reset();
		// A test may fix the phone's random numbers (RANDOMSEED) to reach a chosen branch.
		string seed = Environment.GetEnvironmentVariable("RANDOMSEED");
		// A seed that is not an integer makes int.Parse throw here, before the loop, so the
		// exception leaves Run uncaught.
		if (seed != null) UnityEngine.Random.seed = int.Parse(seed);
		// Set before any scene loads or steps, so lines the first scene prints reach the same
		// output as the command echoes.
		Host.Print = line => output.WriteLine(line);
		Scenes.Register();
		Host.LoadScene(firstScene);
		// One step of the first scene runs before the first command is read.
		Host.Step();
		string line;
		// Reading stops at the end of input or once Host.Quit is set, whether by `quit` or by the
		// game. Run returns 0 in both cases.
		while (!Host.Quit && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without being echoed.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			output.WriteLine("> " + line);
			// The trimmed line is non-empty, so a[0] exists. Any exception, such as a missing
			// argument, a bad number or an unknown object, is printed, and the next line is read.
			try { Command(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { output.WriteLine("[player] " + e.Message); }
		}
		output.Flush();
		return 0;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Stops early once Host.Quit is set; an n of zero or less steps nothing.
	/// </summary>
	static void Frames(int n) { for (int i = 0; i < n && !Host.Quit; i++) Host.Step(); }

	static void Command(string[] a)
	{
		switch (a[0])
		{
			case "tap": Touch(ScreenPoint(a[1])); break;
			case "touch": Touch(new Vector2(F(a[1]), F(a[2]))); break;
			case "hold": Hold(ScreenPoint(a[1]), F(a[2])); break;
			// `drag DX DY [OBJECT]`: the delta comes first. The start point is the object's screen
			// point, or the screen centre when no object is given.
			case "drag": Drag(new Vector2(F(a[1]), F(a[2])), a.Length > 3 ? ScreenPoint(a[3]) : new Vector2(Screen.width / 2f, Screen.height / 2f)); break;
			case "pinch": Pinch(F(a[1])); break;
			case "press":
				GameObject pressed = Scenes.Named(a[1]);
				// A popup's buttons are in its part `normal`; the base's unit icons that open the info popup (OnNormalPopup) are not.
				Transform normal = pressed.transform.FindChild("normal");
				// `&&` binds tighter than `||`. The press is refused when the object is inactive,
				// or when its child `normal` exists and is itself inactive, except for
				// OnNormalPopup.
				if (!pressed.activeInHierarchy || normal != null && !normal.gameObject.activeSelf && a[2] != "OnNormalPopup") { output.WriteLine("[player] " + a[1] + " is not shown"); break; }
				if (PhoneOnly(a[2])) break;
				// Every word after the method is joined into one string argument. With no extra
				// words, the argument is null, whereas `answer` passes "".
				pressed.SendMessage(a[2], a.Length > 3 ? string.Join(" ", a, 3, a.Length - 3) : null);
				Frames(1);
				break;
			case "activate": Scenes.Named(a[1]).SetActive(true); Frames(1); break;
			case "answer":
				if (PhoneOnly(a[1])) break;
				AndroidJavaObject.UnitySendMessage("AndroidManager", a[1], a.Length > 2 ? string.Join(" ", a, 2, a.Length - 2) : "");
				Frames(1);
				break;
			case "key": Key(a[1], a.Length > 2 ? F(a[2]) : 0); break;
			case "offline": Host.Offline = a[1] == "on"; break;
			case "ads": Host.SkipAds = a[1] == "skip"; break;
			case "pause":
				Host.Pause(true);
				Frames(1);
				Host.Pause(false);
				Frames(1);
				break;
			// The seconds are rounded to whole frames. With a frame time of 0.02, `wait 0.5` runs
			// 25 steps, and anything under half a frame runs none.
			case "wait": Frames((int)Math.Round(F(a[1]) / Host.FrameTime)); break;
			case "load": Host.LoadScene(a[1]); Frames(1); break;
			case "state": output.WriteLine(Scenes.State()); break;
			case "show": output.WriteLine(Scenes.Show(Scenes.Named(string.Join(" ", a, 1, a.Length - 1)))); break;
			case "screen": output.WriteLine("screen:\n  " + string.Join("\n  ", GUI.Drawn)); break;
			case "quit": Host.Quit = true; break;
			default: output.WriteLine("[player] unknown command " + a[0]); break;
		}
	}

	// Only billing and the network answer these; a user cannot.
	static bool PhoneOnly(string method)
	{
		// Only these four names are refused. On true the caller breaks without sending or
		// stepping.
		if (Array.IndexOf(new[] { "PurchaseOk", "PurchaseCancel", "PurchaseResult", "checkNetworkResult" }, method) < 0) return false;
		output.WriteLine("[player] only the phone answers " + method);
		return true;
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so tapping a hidden object throws, and Run reports
	/// the error.
	/// </summary>
	static Vector2 ScreenPoint(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new Exception("no active object " + name);
		// The world position is projected through Camera.main, which relies on a camera tagged
		// MainCamera. The depth is dropped.
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		return new Vector2(p.x, p.y);
	}

	static void Touch(Vector2 p)
	{
		// A tap takes two frames: finger 0 begins, then ends one frame later at the same point.
		Input.AddTouch(0, p, new Vector2(0, 0), TouchPhase.Began);
		Frames(1);
		Input.AddTouch(0, p, new Vector2(0, 0), TouchPhase.Ended);
		Frames(1);
	}

	static void Hold(Vector2 p, float seconds)
	{
		Input.AddTouch(0, p, new Vector2(0, 0), TouchPhase.Began);
		Frames(1);
		// `hold X 1` with a frame time of 0.02 gives 50 Stationary frames between Began and Ended,
		// so 52 frames in all.
		for (int i = (int)Math.Round(seconds / Host.FrameTime); i > 0 && !Host.Quit; i--)
		{
			Input.AddTouch(0, p, new Vector2(0, 0), TouchPhase.Stationary);
			Frames(1);
		}
		Input.AddTouch(0, p, new Vector2(0, 0), TouchPhase.Ended);
		Frames(1);
	}

	// A key pressed for one frame, or held down for SECONDS.
	static void Key(string name, float seconds)
	{
		// At least one frame, so `key NAME` with no seconds (0) presses once. The key is pressed
		// again on every frame it is held.
		int frames = Math.Max(1, (int)Math.Round(seconds / Host.FrameTime));
		for (int i = 0; i < frames && !Host.Quit; i++)
		{
			Input.PressKey(name);
			Frames(1);
		}
	}

	// A one-finger drag over ten frames.
	static void Drag(Vector2 delta, Vector2 start)
	{
		const int steps = 10;
		// `drag 100 0` moves 10 pixels a frame and ends exactly at start + delta. Each Moved touch
		// carries that step as its delta.
		Vector2 step = delta * (1f / steps), p = start;
		Input.AddTouch(0, p, new Vector2(0, 0), TouchPhase.Began);
		Frames(1);
		for (int i = 0; i < steps; i++)
		{
			p = p + step;
			Input.AddTouch(0, p, step, TouchPhase.Moved);
			Frames(1);
		}
		Input.AddTouch(0, p, new Vector2(0, 0), TouchPhase.Ended);
		Frames(1);
	}

	// Two fingers moving apart (D > 0) or together (D < 0) by D pixels in all, over ten frames.
	static void Pinch(float d)
	{
		const int steps = 10;
		Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f), step = new Vector2(d / 2f / steps, 0);
		// The fingers start 100 pixels either side of the centre, plus d/2 when pinching in. For d
		// = -100 they start 150 out and each moves 50 inward, ending 100 out. For d = 100 they go
		// from 100 out to 150 out.
		float apart = 100 + Math.Max(0, -d / 2);
		Vector2 a = c - new Vector2(apart, 0), b = c + new Vector2(apart, 0);
		for (int i = 0; i < steps; i++)
		{
			a = a - step; b = b + step;
			// Finger 0 moves left while finger 1 moves right by the same step, so the gap changes
			// by d/10 each frame.
			Input.AddTouch(0, a, new Vector2(-step.x, 0), TouchPhase.Moved);
			Input.AddTouch(1, b, step, TouchPhase.Moved);
			Frames(1);
		}
	}
}
