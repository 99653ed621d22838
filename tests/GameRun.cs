using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A fresh run of the start program's scenes with a prefs file and seed of its own and the console
/// captured; taps, keys and waits as a user gives them.
/// </summary>
public class GameRun : IDisposable {

	public const string kPlay = "/Menus/Main/PlayButton";
	public const string kNext = "/Menus/Tutorial/NextButton";
	public const string kDown = "/PlayerInput/ButtonDown";
	public const string kPause = "/Hud/Pause/Button";
	public const string kResultsPlay = "/Menus/Results/PlayButton";
	public const string kReset = "/Menus/Results/Reset";

	public readonly string mPrefs;
	private readonly int mSeed;
	private readonly StringWriter mOut = new StringWriter();
	private readonly TextWriter mOldOut;

	public GameRun (int inSeed = 1) {
		mPrefs = Path.Combine(Path.GetTempPath(), "gamerun-" + Guid.NewGuid().ToString("N") + ".prefs");
		File.Delete(mPrefs);
		mSeed = inSeed;
		mOldOut = Console.Out;
		Console.SetOut(mOut);
		Load();
	}

	/// <summary>
	/// Starts the program (again) on this run's save, as a new run of it would.
	/// </summary>
	public void Load () {
		Host.Reset();
		PlayerPrefs.path = mPrefs;
		UnityEngine.Random.seed = mSeed;
		Scenes.Register();
		Application.LoadLevel("Loading");
		Host.Step();
	}

	/// <summary>
	/// Starts the program again on a save that holds these "key=value" lines.
	/// </summary>
	public void Save (params string[] inLines) {
		File.WriteAllLines(mPrefs, inLines);
		Load();
	}

	public void Dispose () {
		Console.SetOut(mOldOut);
		Host.Reset();
		File.Delete(mPrefs);
	}

	// What was printed, all of it or since a mark.
	public string Log { get { return mOut.ToString(); } }
	public int Mark () { return mOut.GetStringBuilder().Length; }
	public string Since (int inMark) { return mOut.ToString().Substring(inMark); }

	public static bool Shown (string inPath) { return GameObject.Find(inPath) != null; }

	public void Tap (string inPath) {
		GameObject go = GameObject.Find(inPath);
		if (go == null) {
			throw new InvalidOperationException("nothing to tap at " + inPath);
		}
		go.SendMessage("OnMouseDown");
	}

	public void Key (KeyCode inKey) {
		Host.PressKey(inKey);
		Host.Step();
	}

	public void Wait (float inSeconds) { Host.Run(inSeconds); }

	/// <summary>
	/// Runs frames until the condition holds; false if it still doesn't after inMax seconds.
	/// </summary>
	public bool WaitFor (Func<bool> inCondition, float inMax) {
		for (int i = 0; i < inMax / Host.kStep; i++) {
			if (inCondition()) {
				return true;
			}
			Host.Step();
		}
		return inCondition();
	}

	/// <summary>
	/// From the menus to game start: Play, then Next while the tutorial shows.
	/// </summary>
	public void ToGameStart () {
		WaitFor(() => !Shown("/Menus/Loading") && Shown(kPlay), 3);
		Tap(kPlay);
		while (Shown(kNext)) {
			Tap(kNext);
		}
	}

	/// <summary>
	/// Presses after inDelay seconds of the power sweep (0.98 s after game start is full power),
	/// then rides the ramp to its end.
	/// </summary>
	public void Launch (float inDelay) {
		Wait(inDelay);
		Tap(kDown);
		WaitFor(() => Ball.GetComponent<PlayerPhysics>().enabled, 5);
	}

	/// <summary>
	/// Plays on until the results show.
	/// </summary>
	public bool ToResults (float inMax = 120) {
		return WaitFor(() => Shown(kResultsPlay), inMax);
	}

	// The game's state, read through its hubs.
	public static Player Ball { get { Player p = null; Game.sInstance.RequestPlayer(ref p); return p; } }
	public static float Fuel { get { float f = 0; Ball.RequestFuel(ref f); return f; } }
	public static int Points { get { int p = 0; Game.sInstance.RequestPoints(ref p); return p; } }
	public static int Distance { get { int d = 0; Game.sInstance.RequestDistance(ref d); return d; } }
	public static Stats GameStats { get { Stats s = null; Game.sInstance.RequestStats(ref s); return s; } }
	public static GameCamera GameCam { get { GameCamera c = null; Game.sInstance.RequestGameCamera(ref c); return c; } }
	public static World GameWorld { get { World w = null; Game.sInstance.RequestWorld(ref w); return w; } }

	public static NoStatInt IntStat (string inKey) {
		NoStatInt stat = null;
		GameStats.RequestIntStat(inKey, ref stat);
		return stat;
	}

	public static NoStatBool BoolStat (string inKey) {
		NoStatBool stat = null;
		GameStats.RequestBoolStat(inKey, ref stat);
		return stat;
	}
}
