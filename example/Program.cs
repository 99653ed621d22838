using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start program: does Unity's part. It registers the scenes and prefab assets, loads "Loading",
/// then reads commands from standard input, one a line, until the input ends:
///   tap PATH       a touch on the button at that scene path (only an active one can be tapped)
///   key NAME       presses a key such as DownArrow for one frame and lets it go the next
///   wait SECONDS   runs that much game time, then prints the ball's state
///   show PATH      prints what the object at that scene path would show
/// The argument, if given, is the PlayerPrefs file (default game.prefs in the current folder).
/// </summary>
public static class Program {

	public static void Main (string[] inArgs) {
		if (inArgs.Length > 0) {
			PlayerPrefs.path = inArgs[0];
		}
		UnityEngine.Random.seed = 1;
		Scenes.Register();
		Application.LoadLevel("Loading");
		Host.Step();

		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Command(line.Trim());
		}
	}

	public static void Command (string inLine) {
		string[] words = inLine.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return;
		}
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0]) {
		case "tap":
			GameObject button = GameObject.Find(arg);
			if (button == null) {
				Console.WriteLine("nothing to tap at " + arg);
			}
			else {
				button.SendMessage("OnMouseDown");
			}
			break;
		case "key":
			KeyCode key;
			if (Enum.TryParse(arg, out key)) {
				Host.PressKey(key);
				Host.Step();
			}
			else {
				Console.WriteLine("no key " + arg);
			}
			break;
		case "wait":
			float seconds;
			if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				Host.Run(seconds);
				Console.WriteLine(State());
			}
			else {
				Console.WriteLine("wait takes seconds, such as wait 2.5");
			}
			break;
		case "show":
			Console.WriteLine(Show(arg));
			break;
		default:
			Console.WriteLine("commands: tap PATH, key NAME, wait SECONDS, show PATH");
			break;
		}
	}

	/// <summary>
	/// Whether the object is shown, where it is, and what its parts would draw; a shown object of
	/// that path comes first, else a hidden one.
	/// </summary>
	public static string Show (string inPath) {
		GameObject found = GameObject.Find(inPath);
		Transform t = found != null ? found.transform : (Game.sInstance != null ? Game.sInstance.transform.Find(inPath) : null);
		if (t == null) {
			return "nothing at " + inPath;
		}
		string show = string.Format(CultureInfo.InvariantCulture, "{0}: {1} at ({2:0.0}, {3:0.0}, {4:0.0})", inPath,
			t.gameObject.activeInHierarchy ? "shown" : "hidden", t.position.x, t.position.y, t.position.z);
		if (t.up != Vector3.up) {
			show += string.Format(CultureInfo.InvariantCulture, " up ({0:0.00}, {1:0.00})", t.up.x, t.up.y);
		}
		Renderer renderer = t.GetComponent<Renderer>();
		if (renderer != null) {
			show += renderer.enabled ? " drawn" : " not drawn";
		}
		ParticleSystem particles = t.GetComponent<ParticleSystem>();
		if (particles != null) {
			show += string.Format(CultureInfo.InvariantCulture, " emission {0:0} {1}", particles.emissionRate, particles.isStopped ? "stopped" : "playing");
		}
		tk2dSprite sprite = t.GetComponent<tk2dSprite>();
		if (sprite != null) {
			show += " colour " + sprite.color;
		}
		Camera camera = t.GetComponent<Camera>();
		if (camera != null) {
			show += string.Format(CultureInfo.InvariantCulture, " size {0:0.00}", camera.orthographicSize);
		}
		AudioSource source = t.GetComponent<AudioSource>();
		if (source != null) {
			show += (source.isPlaying ? " playing" : " not playing") + (source.mute ? " muted" : string.Empty);
		}
		return show;
	}

	/// <summary>
	/// Game time, and the ball's position, velocity and fuel, the points and the distance, read
	/// through the game's own hubs.
	/// </summary>
	public static string State () {
		string state = string.Format(CultureInfo.InvariantCulture, "t={0:0.00}", Time.time);
		if (Game.sInstance == null) {
			return state;
		}
		Player player = null;
		Game.sInstance.RequestPlayer(ref player);
		float fuel = 0f;
		int points = 0;
		int distance = 0;
		player.RequestFuel(ref fuel);
		Game.sInstance.RequestPoints(ref points);
		Game.sInstance.RequestDistance(ref distance);
		Vector3 pos = player.transform.position;
		Vector3 vel = player.rigidbody.velocity;
		return state + string.Format(CultureInfo.InvariantCulture, " ball ({0:0.0}, {1:0.0}) vel ({2:0.0}, {3:0.0}) fuel {4:0.0} points {5} distance {6}",
			pos.x, pos.y, vel.x, vel.y, fuel, points, distance);
	}
}
