/*
 * Plays the game by commands read from standard input, one per line. Main loads scene 0 and passes
 * each line to Run until input ends or the game quits, then saves the preferences. Run dispatches
 * on the command word and its argument count. Tap and slide drive the mouse through Press and
 * Release, which each step one frame, and show prints what is on screen.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game at the logo and plays it by the commands read from standard input, one a line.
/// The argument "web" runs the web build.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		KongregateManager.Enable = args.Contains("web");
		Scenes.Register();
		Host.LoadScene(0);
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null) {
			Run(line);
		}
		PlayerPrefs.Save();
	}

	public static void Run(string line)
	{
		// Null separators split on any whitespace and empty entries are dropped, so a blank line
		// does nothing.
		string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		// The key joins the word and its argument count, so "tap 100 200" gives tap/2; a wrong
		// count prints the usage line.
		switch (word[0] + "/" + (word.Length - 1)) {
			case "wait/1":
				Host.Wait(Number(word[1]));
				break;
			case "send/2":
				var target = GameObject.Find(word[1]);
				if (target == null) Host.Print("no active object " + word[1]);
				else target.SendMessage(word[2]);
				Host.Step();
				break;
			case "tap/2":
				Press(Number(word[1]), Number(word[2]));
				Release();
				break;
			case "slide/3":
				float from = Number(word[1]), to = Number(word[2]);
				Press(from, Number(word[3]));
				for (int i = 1; i <= 10; i++) {
					// Ten steps move x evenly: from 0 to 100 gives 10, 20 and so on to 100, one
					// frame each, with y held.
					Input.mousePosition = new Vector3(from + (to - from) * i / 10, Input.mousePosition.y, 0);
					Host.Step();
				}
				Release();
				break;
			case "tilt/1":
				// No frame is stepped here, so the tilt first counts at the next command that
				// steps.
				if (KongregateManager.Enable) Input.SetAxis("Horizontal", Number(word[1]));
				else Input.acceleration = new Vector3(Number(word[1]), 0, 0);
				break;
			case "key/1":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
				Host.Step();
				break;
			case "show/0":
				Show();
				break;
			default:
				Host.Print("commands: wait S | send OBJECT METHOD | tap X Y | slide X1 X2 Y | tilt X | key NAME | show");
				break;
		}
	}

	static float Number(string text)
	{
		// Invariant culture keeps the dot as decimal point; text that is not a number throws out
		// of Run.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Press(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(true);
		Host.Step();
	}

	static void Release()
	{
		Input.SetMouseButton(false);
		Host.Step();
	}

	/// <summary>
	/// Prints the visible labels and sprites, then each object with a collider in front of the
	/// main camera with its screen point.
	/// </summary>
	static void Show()
	{
		var objects = Host.SceneObjects.Where(o => o.activeInHierarchy).ToList();
		foreach (var o in objects) {
			var widget = o.GetComponent<UIWidget>();
			if (widget == null || widget.color.a == 0) continue;
			var label = widget as UILabel;
			if (label == null) Host.Print("sprite " + o.name);
			else if (label.text != string.Empty) Host.Print("label " + o.name + ": " + label.text.Replace("\n", " / "));
		}
		var camera = Camera.main;
		foreach (var o in objects) {
			if (o.collider == null || !o.collider.enabled || camera == null) continue;
			var p = camera.WorldToScreenPoint(o.transform.position);
			// Skips points behind the camera and points off the screen rectangle.
			if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) {
				Host.Print(string.Format(CultureInfo.InvariantCulture, "{0} at {1:0} {2:0}, {3:0.0} away", o.name, p.x, p.y, p.z));
			}
		}
	}
}
