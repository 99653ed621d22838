// Builds what Unity would load from the project's scene and prefab files: the "Loading" and "Game"
// scenes and the Resources prefabs (Stats, Particles, Items, Sections). Plainest form: only the
// objects, components and field values the scripts look up; art is left out (a blank object where a
// sprite would be).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Each name becomes a child with an AudioSource under NoSoundManager in BuildGame, so these
	/// strings are the child names a lookup by name would find.
	/// </summary>
	private static readonly string[] kSounds = { "Music", "HitWater", "HitFuel", "BounceForward", "BounceUp",
		"OutOfFuel", "PowerUpA", "PowerUpB", "PowerUpC", "Multiplier" };
	/// <summary>
	/// Paired by index with kAchievementScores. BuildGame loops over this array's length and reads
	/// the score at the same index, so a shorter score array throws IndexOutOfRangeException. For
	/// example, index 3 gives the child "zombiev.1k" with mScore 1000.
	/// </summary>
	private static readonly string[] kAchievementIds = { "100", "250", "500", "1k", "2.5k", "5k", "10k", "15k",
		"20k", "25k", "30k", "40k", "50k", "75k", "100k" };
	private static readonly int[] kAchievementScores = { 100, 250, 500, 1000, 2500, 5000, 10000, 15000,
		20000, 25000, 30000, 40000, 50000, 75000, 100000 };
	/// <summary>
	/// Each key is registered as "Stats/KEY" and built as an int stat starting at 0. The two bool
	/// lists below differ only in their initial value, false or true.
	/// </summary>
	private static readonly string[] kIntStats = { "Deaths", "HighScore", "HighDistance", "HighSpeed", "LastScore",
		"PowerUpCountFire", "PowerUpCountWater", "PowerUpCountWind" };
	private static readonly string[] kFalseStats = { "IsAutoPlay", "IsTutorialShown" };
	private static readonly string[] kTrueStats = { "IsSound", "IsMusic" };
	/// <summary>
	/// Explosions get emission rate 10 and trails 20 through NewParticles, all under "Particles/".
	/// </summary>
	private static readonly string[] kExplosions = { "LavaExplosion", "RockExplosion", "WaterExplosion" };
	private static readonly string[] kTrails = { "FireTrail", "RainbowTrail" };

	/// <summary>
	/// Builders are handed over as delegates and none of them runs here. Each invocation of a
	/// lambda or builder method makes a new GameObject tree.
	/// </summary>
	public static void Register () {
		foreach (string key in kIntStats) {
			// The lambda uses the captured key both as the object name and as mKey.
			Host.AddAsset ("Stats/" + key, () => NewIntStat (key));
		}
		foreach (string key in kFalseStats) {
			Host.AddAsset ("Stats/" + key, () => NewBoolStat (key, false));
		}
		foreach (string key in kTrueStats) {
			Host.AddAsset ("Stats/" + key, () => NewBoolStat (key, true));
		}
		foreach (string name in kExplosions) {
			Host.AddAsset ("Particles/" + name, () => NewParticles (name, 10));
		}
		foreach (string name in kTrails) {
			Host.AddAsset ("Particles/" + name, () => NewParticles (name, 20));
		}
		RegisterItems ();

		// Method groups are passed, not called, so the sections are built later by whoever invokes
		// the delegates.
		Host.AddAsset ("Sections/Start", BuildStart);
		Host.AddAsset ("Sections/Hills", BuildHills);
		Host.AddAsset ("Sections/Lakes", BuildLakes);
		Host.AddAsset ("Sections/Islands", BuildIslands);
		Host.AddAsset ("Sections/Volcano", BuildVolcano);
		Host.AddAsset ("Sections/FarShore", BuildFarShore);

		Host.AddScene ("Loading", BuildLoading);
		Host.AddScene ("Game", BuildGame);
	}

	// ==================================================
	// SCENES
	// ==================================================
	private static void BuildLoading () {
		// The Loading scene is one object, and mIsLoadingScene is set on the new MenusLoading in
		// the same expression that adds it.
		new GameObject ("Loading").AddComponent<MenusLoading> ().mIsLoadingScene = true;
	}

	private static void BuildGame () {
		// Services first: GameMetrics looks at NoMetrics in its Awake.
		Add<NoMetrics> (new GameObject ("NoMetrics"));
		Add<NoGameCenter> (new GameObject ("NoGameCenter"));
		Add<NoChartboost> (new GameObject ("NoChartboost"));
		// The NoSoundManager root is kept so that one child per name in kSounds can be hung under
		// it.
		GameObject soundManager = Add<NoSoundManager> (new GameObject ("NoSoundManager"));
		foreach (string sound in kSounds) {
			Child (soundManager, sound).AddComponent<AudioSource> ();
		}

		// All eight game components share the one "Game" object. The achievements nest under it as
		// "Achievements/zombiev.ID", each with NoAchievement and a GameAchievement whose mScore
		// comes from the paired array.
		GameObject game = new GameObject ("Game");
		game.AddComponent<Game> ();
		game.AddComponent<GameAchievements> ();
		game.AddComponent<GameDistance> ();
		game.AddComponent<GameMetrics> ();
		game.AddComponent<GameOver> ();
		game.AddComponent<GamePhysics> ();
		game.AddComponent<GamePoints> ();
		game.AddComponent<GameDeaths> ();
		GameObject achievements = Child (game, "Achievements");
		for (int i = 0; i < kAchievementIds.Length; i++) {
			GameObject achievement = Add<NoAchievement> (Child (achievements, "zombiev." + kAchievementIds[i]));
			achievement.AddComponent<GameAchievement> ().mScore = kAchievementScores[i];
		}

		GameObject hud = new GameObject ("Hud");
		hud.AddComponent<Hud> ();
		hud.AddComponent<HudRequest> ();
		// Each HUD part is a child of "Hud" with its component on the part itself. Pause gets a
		// "Button" child with NoButton, and Message gets a "Text" child with tk2dTextMesh.
		NewButton (Add<HudPause> (Child (hud, "Pause")), "Button");
		Child (Add<HudGreeting> (Child (hud, "Greeting")), "Sprite");
		NewText (Add<HudMessage> (Child (hud, "Message")), "Text");
		GameObject multiplier = Add<HudMultiplier> (Child (hud, "Multiplier"));
		// Eight children, "x2" to "x9", each with only a MeshRenderer.
		for (int i = 2; i <= 9; i++) {
			Child (multiplier, "x" + i).AddComponent<MeshRenderer> ();
		}
		Child (Add<HudMultiplierMessage> (Child (hud, "MultiplierMessage")), "Sprite");

		GameObject input = new GameObject ("PlayerInput");
		// The two input buttons sit on their own "PlayerInput" root, not on the Player, and carry
		// only NoButton.
		NewButton (input, "ButtonDown");
		NewButton (input, "ButtonUp");

		// The player waits here; it is moved to the Launch locator when the world has loaded.
		GameObject player = new GameObject ("Player");
		player.transform.position = new Vector3 (0, 12, 0);
		player.AddComponent<Player> ();
		player.AddComponent<PlayerRequest> ();
		player.AddComponent<PlayerCollision> ();
		player.AddComponent<PlayerCool> ();
		player.AddComponent<PlayerFuel> ();
		player.AddComponent<PlayerFuelBurn> ();
		player.AddComponent<PlayerInput> ();
		player.AddComponent<PlayerItemImpact> ();
		player.AddComponent<PlayerLaunch> ();
		player.AddComponent<PlayerMusic> ();
		player.AddComponent<PlayerPhysics> ();
		player.AddComponent<PlayerPosition> ();
		player.AddComponent<PlayerPowerUpFire> ();
		player.AddComponent<PlayerPowerUpWater> ();
		player.AddComponent<PlayerPowerUpWind> ();
		// The Rigidbody and a sphere collider of radius 0.5, one unit across, go on the same
		// object as the player scripts.
		player.AddComponent<Rigidbody> ();
		player.AddComponent<SphereCollider> ().radius = 0.5f;

		GameObject playerVis = new GameObject ("PlayerVis");
		// Copied once at creation. PlayerVis is a separate root, not a child of Player, so the
		// ball's later motion does not carry it through the hierarchy.
		playerVis.transform.position = player.transform.position;
		playerVis.AddComponent<PlayerVis> ();
		playerVis.AddComponent<PlayerVisBodySprites> ();
		playerVis.AddComponent<PlayerVisImpactParticles> ();
		playerVis.AddComponent<PlayerVisPosition> ();
		playerVis.AddComponent<PlayerVisPowerUpSprites> ();
		playerVis.AddComponent<PlayerVisTrail> ();
		playerVis.AddComponent<PlayerVisWaterParticles> ();
		GameObject sprites = Child (playerVis, "Sprites");
		Child (sprites, "FuelOn");
		// The fuel-off body starts hidden; the ball starts fuelled.
		Child (sprites, "FuelOff").SetActive (false);
		// The three power-up sprites get distinct colours, red, blue and green, which Program's
		// show command prints as the sprite colour.
		Child (sprites, "Fire").AddComponent<tk2dSprite> ().color = Color.red;
		Child (sprites, "Water").AddComponent<tk2dSprite> ().color = Color.blue;
		Child (sprites, "Wind").AddComponent<tk2dSprite> ().color = Color.green;

		GameObject gameCamera = new GameObject ("GameCamera");
		gameCamera.AddComponent<GameCamera> ();
		gameCamera.AddComponent<GameCameraBounds> ();
		gameCamera.AddComponent<GameCameraPosition> ();
		gameCamera.AddComponent<GameCameraRequest> ();
		// mTravel is private, so it is set through SetPrivate by reflection. The travel is 0.5 on
		// both axes, the same value given to GuiCameraShake below.
		SetPrivate (gameCamera.AddComponent<GameCameraShake> (), "mTravel", new Vector2 (0.5f, 0.5f));
		gameCamera.AddComponent<GameCameraZoom> ();
		// The Camera is on a child, not on the GameCamera root. With orthographic size 5 and
		// aspect 1.5, the view is 10 units tall and 15 wide.
		Camera camera = Child (gameCamera, "Camera").AddComponent<Camera> ();
		camera.orthographicSize = 5;
		camera.aspect = 1.5f;

		SetPrivate (new GameObject ("GuiCamera").AddComponent<GuiCameraShake> (), "mTravel", new Vector2 (0.5f, 0.5f));

		// World, Launcher and Stats each gather their components on one root with no children.
		GameObject world = new GameObject ("World");
		world.AddComponent<World> ();
		world.AddComponent<WorldBuilder> ();
		world.AddComponent<WorldDepth> ();
		world.AddComponent<WorldItems> ();
		world.AddComponent<WorldLoader> ();
		world.AddComponent<WorldRequest> ();

		GameObject launcher = new GameObject ("Launcher");
		launcher.AddComponent<Launcher> ();
		launcher.AddComponent<LauncherPower> ();
		launcher.AddComponent<LauncherRequest> ();

		GameObject stats = new GameObject ("Stats");
		stats.AddComponent<Stats> ();
		stats.AddComponent<StatsList> ();
		stats.AddComponent<StatsRequest> ();

		BuildMenus ();

		GameObject ocean = new GameObject ("Ocean");
		ocean.AddComponent<Ocean> ();
		ocean.AddComponent<OceanSprite> ();
		Child (ocean, "OceanTile");

		GameObject sky = new GameObject ("Sky");
		sky.AddComponent<Sky> ();
		sky.AddComponent<SkyGradient> ();
		sky.AddComponent<SkyIslands> ();
		Child (sky, "SkyGradient");
		// Three "SkyIsland" children at local x 0, 20 and 40, all at y 0.
		for (int i = 0; i < 3; i++) {
			Child (sky, "SkyIsland", 20 * i, 0);
		}

		Add<StatLineDistance> (new GameObject ("StatLineDistance"));
		// StatLineScore gets a "Quad" child, while StatLineDistance gets none.
		Child (Add<StatLineScore> (new GameObject ("StatLineScore")), "Quad");
	}

	/// <summary>
	/// Every panel is active when the scene loads; each one hides itself once it has hooked up.
	/// </summary>
	private static void BuildMenus () {
		GameObject menus = new GameObject ("Menus");
		menus.AddComponent<Menus> ();
		menus.AddComponent<MenusDisplay> ();

		// Each panel is a child of "Menus" named for its part. Its component sits on the panel
		// itself, and its buttons are NoButton children.
		Add<MenusLoading> (Child (menus, "Loading"));
		NewButton (Add<MenusMain> (Child (menus, "Main")), "PlayButton");

		GameObject tutorial = Add<MenusTutorial> (Child (menus, "Tutorial"));
		NewText (tutorial, "Label");
		// Six children, "Slide0" to "Slide5", created after the "Label" text and before
		// "NextButton".
		for (int i = 0; i < 6; i++) {
			Child (tutorial, "Slide" + i);
		}
		NewButton (tutorial, "NextButton");

		Add<MenusOfferings> (Child (menus, "Offerings"));

		GameObject results = Add<MenusResults> (Child (menus, "Results"));
		GameObject bests = Child (results, "Stats");
		// Each best gets its own child under Results' "Stats" with a "Text" below it, as in
		// "Stats/Score/Text". The "Score" child directly under Results instead holds four text
		// children.
		foreach (string best in new string[] { "Score", "Distance", "Deaths", "Speed" }) {
			NewText (Child (bests, best), "Text");
		}
		GameObject score = Child (results, "Score");
		foreach (string text in new string[] { "HighScoreLabel", "DistanceText", "PointsText", "ScoreText" }) {
			NewText (score, text);
		}
		NewButton (results, "PlayButton");
		NewButton (results, "Reset");
		// This ParticleSystem is added with no emission rate set, unlike those made by
		// NewParticles.
		Child (results, "LavaExplosion").AddComponent<ParticleSystem> ();

		GameObject sounds = Add<MenusSounds> (Child (menus, "Sounds"));
		NewButton (sounds, "Sound");
		NewButton (sounds, "Music");
	}

	// ==================================================
	// STATS AND PARTICLES
	// ==================================================
	private static GameObject NewIntStat (string inKey) {
		// The object name and mKey are the same key, and the int starts at 0.
		GameObject go = new GameObject (inKey);
		NoStatInt stat = go.AddComponent<NoStatInt> ();
		stat.mKey = inKey;
		stat.mInitialInt = 0;
		return go;
	}

	private static GameObject NewBoolStat (string inKey, bool inInitial) {
		GameObject go = new GameObject (inKey);
		NoStatBool stat = go.AddComponent<NoStatBool> ();
		stat.mKey = inKey;
		stat.mInitialBool = inInitial;
		return go;
	}

	/// <summary>
	/// The emission rate is the only particle setting made. Callers pass 10 or 20.
	/// </summary>
	private static GameObject NewParticles (string inName, float inRate) {
		GameObject go = new GameObject (inName);
		go.AddComponent<ParticleSystem> ().emissionRate = inRate;
		return go;
	}

	// ==================================================
	// ITEMS
	// ==================================================
	private static void RegisterItems () {
		// Item paths are "Items/POOL/NAME"; the number given to AddFuel or AddPoints is the fuel
		// or point index. Air fuel is the only item built with a land indicator.
		Host.AddAsset ("Items/Air/Fuel", () => AddFuel (NewItem ("Fuel", 4, 2, true, true), 3));
		Host.AddAsset ("Items/Air/Points", () => AddPoints (NewItem ("Points", 4), 1));
		Host.AddAsset ("Items/Ground/Blocks", BuildBlocks);
		Host.AddAsset ("Items/Ground/BouncePad", () => Add<ItemBounce> (NewItem ("BouncePad", 3)));
		Host.AddAsset ("Items/Water/Fuel", () => AddFuel (NewItem ("Fuel", 4), 2));
		Host.AddAsset ("Items/Water/BouncePad", () => Add<ItemBounce> (NewItem ("BouncePad", 4)));
		Host.AddAsset ("Items/Space/BigFuel", () => {
			// BigFuel adds an ItemUse with mCount 2 on top of fuel index 7.
			GameObject go = AddFuel (NewItem ("BigFuel", 2), 7);
			go.AddComponent<ItemUse> ().mCount = 2;
			return go;
		});
		Host.AddAsset ("Items/Space/Points", () => AddPoints (NewItem ("Points", 3), 9));

		// World items are taken by exact name.
		Host.AddAsset ("Items/World/Launch", () => Add<ItemLaunchLine> (NewItem ("Launch", 1, 3, false, false)));
		// Both volumes are 2-unit square triggers that do not deactivate on enter. The lava one
		// also carries fuel index 5.
		Host.AddAsset ("Items/World/WaterVolume", () => Add<ItemVolume> (NewItem ("WaterVolume", 3, 2, false, false)));
		Host.AddAsset ("Items/World/LavaVolume", () => AddFuel (Add<ItemVolume> (NewItem ("LavaVolume", 1, 2, false, false)), 5));
		Host.AddAsset ("Items/World/PowerUp", () => {
			GameObject go = Add<ItemPowerUp> (NewItem ("PowerUp", 2));
			// NewItem always makes the "Vis" child, so Find returns it; Fire, Water and Wind are
			// added beneath it.
			GameObject vis = go.transform.Find ("Vis").gameObject;
			Child (vis, "Fire");
			Child (vis, "Water");
			Child (vis, "Wind");
			return go;
		});
	}

	/// <summary>
	/// A stack of three blocks above a small trigger of its own, with gaps between them all, so that
	/// no block touches another collider until the ball does.
	/// </summary>
	private static GameObject BuildBlocks () {
		// The root trigger is only 0.5 wide, does not deactivate on enter and has no indicator.
		GameObject go = NewItem ("Blocks", 3, 0.5f, false, false);
		go.AddComponent<ItemBlocks> ().mGravity = new Vector3 (0, -9.8f, 0);
		go.AddComponent<ItemPoints> ().mPointIndex = 4;
		for (int i = 0; i < 3; i++) {
			// Blocks sit at local y 1.5, 3.25 and 5.0. With 1-unit boxes they span 1.0–2.0,
			// 2.75–3.75 and 4.5–5.5, and the 0.5 root trigger spans -0.25–0.25, so each gap is
			// 0.75.
			GameObject block = Child (go, "Block" + i, 0, 1.5f + 1.75f * i);
			// Each block's box is a trigger as well.
			Box (block, 1, 1, true);
			block.AddComponent<ItemBlock> ();
		}
		return go;
	}

	private static GameObject NewItem (string inName, int inCount) {
		// Defaults are a 2-unit trigger that deactivates on enter and has no indicator, as most
		// pool items use.
		return NewItem (inName, inCount, 2, true, false);
	}

	/// <summary>
	/// An item root: Item, a square trigger, ItemCollision, ItemDeactivate, ItemVis and its "Vis"
	/// child (after the land indicator's sprite, which must be child 0).
	/// </summary>
	private static GameObject NewItem (string inName, int inCount, float inSize, bool inIsDeactivateOnEnter, bool inHasIndicator) {
		GameObject go = new GameObject (inName);
		go.AddComponent<Item> ().mInstanceCount = inCount;
		// A square trigger of inSize on x and y, 1 deep on z.
		Box (go, inSize, inSize, true);
		go.AddComponent<ItemCollision> ();
		go.AddComponent<ItemDeactivate> ().mIsDeactivateOnEnter = inIsDeactivateOnEnter;
		go.AddComponent<ItemVis> ();
		if (inHasIndicator) {
			Child (go, "Indicator").AddComponent<MeshRenderer> ();
			go.AddComponent<ItemLandIndicator> ();
		}
		Child (go, "Vis");
		return go;
	}

	private static GameObject AddFuel (GameObject inItem, int inFuelIndex) {
		inItem.AddComponent<ItemFuel> ().mFuelIndex = inFuelIndex;
		return inItem;
	}

	/// <summary>
	/// Every points item also gets an ItemPointsMultiplier.
	/// </summary>
	private static GameObject AddPoints (GameObject inItem, int inPointIndex) {
		inItem.AddComponent<ItemPoints> ().mPointIndex = inPointIndex;
		inItem.AddComponent<ItemPointsMultiplier> ();
		return inItem;
	}

	// ==================================================
	// SECTIONS
	// ==================================================
	// Ground is given as triples (left x, right x, top y): land tops are above the ocean (y 6),
	// water stretches lie below it. Pool locators: Air y 12-25, Ground just above land, Water just
	// above the ocean, Space y 30-45; the last argument is the probability index (-1: none).
	// A water volume fills its whole stretch, top at the ocean surface, and reaches well below the
	// ground: the snapped ball sinks a little further each step (nothing stops its fall), and if
	// it dropped out of the volume the water exit would stop the water drag while still in the
	// ocean.
	private static GameObject BuildStart () {
		// The triples give 0–40 top 8, 40–90 top 2.5, 90–115 top 10 and 115–150 top 2. The slope
		// at x 105 falls in the 90–115 strip, and the length 150 equals the last strip's right
		// edge.
		GameObject go = NewSection ("Start", SectionConfig.Type.kStart, 150, 105,
			0, 40, 8, 40, 90, 2.5f, 90, 115, 10, 115, 150, 2);
		go.AddComponent<SectionLine> ();
		// Six points rise from (0, 10) to (18, 18) and drop back to (30, 14). The Launch locator
		// below sits on the path's first point.
		NewLine (Child (go, "LaunchPath"), 0, 10, 6, 13, 12, 16, 18, 18, 24, 16, 30, 14);
		NewLocator (go, "Launch", 0, 10).AddComponent<ItemLocatorLaunchLine> ();
		NewLocator (go, "PowerUp", 45, 23).AddComponent<ItemLocatorPowerUpActivation> ();
		NewVolume (go, "WaterVolume", 65, -2, 50, 16);
		NewPool (go, "Air", 135, 24, 2);
		return go;
	}

	private static GameObject BuildHills () {
		// Water 0–30, land 30–80 top 10 holding the slope at 55, water 80–110, and land 110–140
		// top 9.
		GameObject go = NewSection ("Hills", SectionConfig.Type.kNormal, 140, 55,
			0, 30, 2.5f, 30, 80, 10, 80, 110, 3, 110, 140, 9);
		NewPool (go, "Water", 15, 7, -1);
		NewPool (go, "Air", 20, 18, 0);
		NewPool (go, "Ground", 40, 11, -1);
		NewPool (go, "Space", 60, 38, -1);
		NewPool (go, "Air", 70, 22, 2);
		NewPool (go, "Water", 95, 7, 1);
		NewPool (go, "Air", 120, 16, -1);
		NewPool (go, "Ground", 125, 10, 2);
		return go;
	}

	private static GameObject BuildLakes () {
		GameObject go = NewSection ("Lakes", SectionConfig.Type.kNormal, 120, 85,
			0, 20, 9, 20, 70, 2, 70, 100, 11, 100, 120, 2.5f);
		// GetComponent finds SectionConfig because NewSection always adds it. Here its instance
		// count is raised to 2.
		go.GetComponent<SectionConfig> ().mInstanceCount = 2;
		NewPool (go, "Ground", 10, 10, -1);
		NewPool (go, "Water", 32, 7, -1);
		NewVolume (go, "WaterVolume", 45, -2, 50, 16);
		NewPool (go, "Air", 45, 16, 0);
		NewPool (go, "Water", 58, 7, 2);
		NewPool (go, "Space", 60, 36, -1);
		NewPool (go, "Ground", 76, 12, 2);
		NewPool (go, "Air", 95, 24, 2);
		NewPool (go, "Water", 110, 7, -1);
		return go;
	}

	private static GameObject BuildIslands () {
		GameObject go = NewSection ("Islands", SectionConfig.Type.kNormal, 160, 100,
			0, 25, 3, 25, 55, 10, 55, 85, 2, 85, 115, 12, 115, 160, 2.5f);
		NewPool (go, "Water", 12, 7, -1);
		NewPool (go, "Ground", 40, 11, -1);
		NewPool (go, "Air", 40, 20, 0);
		NewPool (go, "Water", 70, 7, -1);
		NewPool (go, "Air", 70, 16, 2);
		// A power-up activation locator at (78, 28), placed among the pools like the one in Start.
		NewLocator (go, "PowerUp", 78, 28).AddComponent<ItemLocatorPowerUpActivation> ();
		NewPool (go, "Space", 100, 42, -1);
		NewPool (go, "Ground", 110, 13, -1);
		NewPool (go, "Water", 135, 7, 2);
		NewPool (go, "Air", 145, 24, -1);
		NewPool (go, "Space", 152, 36, 0);
		return go;
	}

	private static GameObject BuildVolcano () {
		GameObject go = NewSection ("Volcano", SectionConfig.Type.kVolcano, 130, 45,
			0, 30, 2.5f, 30, 55, 10, 55, 75, 16, 75, 100, 10, 100, 130, 2);
		NewPool (go, "Water", 15, 7, -1);
		NewPool (go, "Air", 30, 20, 2);
		// The lava volume sits at (65, 19), 10 wide and 6 tall, above the 55–75 land strip whose
		// top is 16.
		NewVolume (go, "LavaVolume", 65, 19, 10, 6);
		NewPool (go, "Space", 80, 36, -1);
		NewPool (go, "Ground", 88, 11, 2);
		NewPool (go, "Water", 115, 7, -1);
		return go;
	}

	/// <summary>
	/// Held back until the camera has passed x 400.
	/// </summary>
	private static GameObject BuildFarShore () {
		GameObject go = NewSection ("FarShore", SectionConfig.Type.kNormal, 140, 110,
			0, 40, 10, 40, 90, 2, 90, 140, 9);
		// SectionDistance is already on the root from NewSection, so only its mDistance is
		// changed.
		go.GetComponent<SectionDistance> ().mDistance = 400;
		NewPool (go, "Ground", 20, 11, -1);
		NewPool (go, "Air", 30, 18, 0);
		NewPool (go, "Water", 55, 7, -1);
		NewPool (go, "Space", 65, 40, -1);
		NewPool (go, "Water", 75, 7, 2);
		NewPool (go, "Air", 100, 22, -1);
		NewPool (go, "Ground", 130, 10, 2);
		return go;
	}

	/// <summary>
	/// A section root with its parts, "NoTileMap/Ground" boxes from the triples, a 10 x 4 box
	/// turned 40 degrees (top facing left) as a slope at inSlopeX on the box that holds it,
	/// "NoTileMap/Locators", "Path/Line" along the ground's top and the end locator at (inLength, 0).
	/// </summary>
	private static GameObject NewSection (string inName, SectionConfig.Type inType, float inLength, float inSlopeX, params float[] inGround) {
		GameObject go = new GameObject (inName);
		go.AddComponent<Section> ();
		go.AddComponent<SectionActivate> ();
		go.AddComponent<SectionCollision> ();
		go.AddComponent<SectionConfig> ().mType = inType;
		go.AddComponent<SectionConnector> ();
		go.AddComponent<SectionDistance> ();
		go.AddComponent<SectionItems> ();
		go.AddComponent<SectionLandMesh> ();

		GameObject tileMap = Child (go, "NoTileMap");
		GameObject ground = Child (tileMap, "Ground");
		Child (tileMap, "Locators");
		List<float> path = new List<float> ();
		// Reads the params three at a time. A length that is not a multiple of 3 throws
		// IndexOutOfRangeException at inGround[i + 1] or inGround[i + 2].
		for (int i = 0; i < inGround.Length; i += 3) {
			float left = inGround[i];
			float right = inGround[i + 1];
			float top = inGround[i + 2];
			// Each box is centred at ((left + right) / 2, top / 2) with height top, so it spans y
			// 0 to top. For 0, 40, 8 that gives centre (20, 4), 40 wide and 8 tall. Names run
			// Ground0, Ground1 and so on from i / 3.
			Box (Child (ground, "Ground" + i / 3, (left + right) * 0.5f, top * 0.5f), right - left, top, false);
			path.Add (left);
			path.Add (top);
			// The test is strict, so a slope x exactly on a strip edge, or outside every strip,
			// adds no slope at all.
			if (inSlopeX > left && inSlopeX < right) {
				// The turned box rises out of the land from x - 1.9 to its corner at x + 2.5, then
				// drops back to the land top at x + 5.1.
				GameObject slope = Child (ground, "Slope", inSlopeX, top - 1);
				// Turned 40 degrees about z, with its centre one unit below the strip top.
				slope.transform.localRotation = Quaternion.Euler (0, 0, 40);
				Box (slope, 10, 4, false);
				// For slope x 105 on top 10 this adds (103.1, 10), (107.5, 13.7), (110.1, 10.7)
				// and (110.1, 10). These fall between the strip's left and right corners, so the
				// path keeps increasing x.
				path.AddRange (new float[] { inSlopeX - 1.9f, top, inSlopeX + 2.5f, top + 3.7f,
					inSlopeX + 5.1f, top + 0.7f, inSlopeX + 5.1f, top });
			}
			// The right corner closes each strip. Where neighbours differ in height, the next left
			// corner at the same x makes a vertical step, such as (40, 8) then (40, 2.5) in Start.
			path.Add (right);
			path.Add (top);
		}
		NewLine (Child (go, "Path"), path.ToArray ());
		// The end locator is at (inLength, 0), local to the section root.
		Child (go, "End", inLength, 0).AddComponent<SectionEndLocator> ();
		return go;
	}

	private static GameObject NewLocator (GameObject inSection, string inName, float inX, float inY) {
		// Relies on NewSection having made "NoTileMap/Locators"; without it, Find returns null and
		// .gameObject throws. Every locator gets ItemLocator and ItemLocatorActivate.
		GameObject go = Child (inSection.transform.Find ("NoTileMap/Locators").gameObject, inName, inX, inY);
		go.AddComponent<ItemLocator> ();
		go.AddComponent<ItemLocatorActivate> ();
		return go;
	}

	/// <summary>
	/// A pool locator; inProbabilityIndex 0 and 1 give a 50% chance, 2 always, -1 adds no chance.
	/// </summary>
	private static void NewPool (GameObject inSection, string inPool, float inX, float inY, int inProbabilityIndex) {
		GameObject go = NewLocator (inSection, inPool, inX, inY);
		if (inProbabilityIndex >= 0) {
			go.AddComponent<ItemLocatorProbabilityActivation> ().mProbabilityIndex = inProbabilityIndex;
		}
	}

	private static void NewVolume (GameObject inSection, string inName, float inX, float inY, float inWidth, float inHeight) {
		// The volume is stored as (width, height, 1).
		NewLocator (inSection, inName, inX, inY).AddComponent<ItemLocatorVolume> ().mVolume = new Vector3 (inWidth, inHeight, 1);
	}

	/// <summary>
	/// A "Line" (NoLine) under inParent with one point child per (x, y) pair, in order.
	/// </summary>
	private static GameObject NewLine (GameObject inParent, params float[] inPoints) {
		GameObject go = Child (inParent, "Line");
		go.AddComponent<NoLine> ();
		for (int i = 0; i < inPoints.Length; i += 2) {
			// Points are created in pair order, and NoLine reads children in child order, so the
			// order of the pairs is the order of the line. An odd count throws at inPoints[i + 1].
			Child (go, "Point" + i / 2, inPoints[i], inPoints[i + 1]);
		}
		return go;
	}

	// ==================================================
	// HELPERS
	// ==================================================
	private static GameObject Child (GameObject inParent, string inName) {
		return Child (inParent, inName, 0, 0);
	}

	private static GameObject Child (GameObject inParent, string inName, float inX, float inY) {
		GameObject go = new GameObject (inName);
		// The parent is set before localPosition, so (inX, inY) is relative to the parent. z is
		// always 0.
		go.transform.parent = inParent.transform;
		go.transform.localPosition = new Vector3 (inX, inY, 0);
		return go;
	}

	/// <summary>
	/// Returns the GameObject, not the new component, so calls nest, as in
	/// Add&lt;HudPause&gt;(Child(hud, "Pause")).
	/// </summary>
	private static GameObject Add<T> (GameObject inGo) where T : Component {
		inGo.AddComponent<T> ();
		return inGo;
	}

	private static BoxCollider Box (GameObject inGo, float inWidth, float inHeight, bool inIsTrigger) {
		BoxCollider box = inGo.AddComponent<BoxCollider> ();
		box.size = new Vector3 (inWidth, inHeight, 1);
		box.isTrigger = inIsTrigger;
		return box;
	}

	private static void NewButton (GameObject inParent, string inName) {
		Child (inParent, inName).AddComponent<NoButton> ();
	}

	private static void NewText (GameObject inParent, string inName) {
		Child (inParent, inName).AddComponent<tk2dTextMesh> ();
	}

	/// <summary>
	/// Sets a private [SerializeField] field, as the scene file would.
	/// </summary>
	private static void SetPrivate (object inTarget, string inField, object inValue) {
		// GetField looks on the runtime type for a private instance field. If none matches, it
		// returns null and SetValue throws NullReferenceException. A value of the wrong type makes
		// SetValue throw ArgumentException.
		inTarget.GetType ().GetField (inField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (inTarget, inValue);
	}
}
