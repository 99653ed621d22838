using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static GameRun;

/// <summary>
/// The rules, branches and error paths the jobs rest on; hub events are fired directly only where
/// the game's own parts join that way.
/// </summary>
public class RuleTests {

	[Fact]
	public void GamePoints_MultiplierCapsAtNineAndLossesSkipIt () {
		using (GameRun run = new GameRun()) {
			run.Wait(1.1f);
			List<int> changes = new List<int>();
			Game.sInstance.HandleMultiplierChanged += changes.Add;
			for (int i = 0; i < 10; i++) {
				Game.sInstance.FireMultiplierHit();
			}
			Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8, 9 }, changes);
			Assert.True(GameObject.Find("/Hud/Multiplier/x9").GetComponent<MeshRenderer>().enabled);
			Game.sInstance.FireAddPoints(10);
			Assert.Equal(90, Points);
			Assert.EndsWith("text /Hud/Message/Text: +90\n", run.Log);
			Game.sInstance.FireAddPoints(-5);
			Assert.Equal(85, Points);
			Assert.EndsWith("text /Hud/Message/Text: -5\n", run.Log);
			int mark = run.Mark();
			Game.sInstance.FireAddPoints(0);
			Assert.Equal(85, Points);
			Assert.Equal("", run.Since(mark));
		}
	}

	[Fact]
	public void PlayerFuel_FreeBurnsOverlapAndBonusGoesFirst () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			run.Launch(0.98f);
			PlayerFuel fuel = Ball.GetComponent<PlayerFuel>();
			// Two overlapping free burns: no burn until both have stopped.
			Ball.FireFuelFreeBurnStart();
			Ball.FireFuelFreeBurnStart();
			float bonus = fuel.mBonusFuel;
			run.Wait(0.5f);
			Ball.FireFuelFreeBurnStop();
			run.Wait(0.5f);
			Assert.Equal(bonus, fuel.mBonusFuel);
			Ball.FireFuelFreeBurnStop();
			run.Wait(0.5f);
			// The bonus burns first, and the full fuel waits.
			Assert.InRange(fuel.mBonusFuel, bonus - 2.6f, bonus - 2.4f);
			Assert.Equal(100, Fuel);
			Assert.True(run.WaitFor(() => Fuel < 100, 12));
			Assert.Equal(0, fuel.mBonusFuel);
		}
	}

	[Fact]
	public void PlayerPhysics_SpeedTableStepsSlopesAndWaterDrag () {
		float[] table = { 30, 30.5f, 31, 31.5f, 32, 32.5f, 33, 33.5f, 34, 34.5f, 35, 36, 37, 38 };
		using (GameRun run = new GameRun(6)) {
			run.ToGameStart();
			run.Launch(0.98f);
			run.Wait(0.02f);
			Rigidbody body = Ball.rigidbody;
			int[] kinds = new int[4];
			while (Ball.GetComponent<PlayerPhysics>().enabled) {
				bool isWet = false;
				Ball.RequestIsInWater(ref isWet);
				float speed = body.velocity.x, fuel = Fuel;
				run.Wait(0.02f);
				Vector3 up = Vector3.zero;
				Ball.RequestGroundUp(ref up);
				if (fuel > 0 && Fuel > 0 && body.velocity.x != speed) {
					// Flat land a step up, water a step down, a slope facing the ball a step up and up.
					bool isSlope = up.x < -0.5f;
					int step = isSlope || !isWet ? 1 : -1;
					Assert.Equal(table[Array.IndexOf(table, speed) + step], body.velocity.x);
					if (isSlope) {
						Assert.Equal(body.velocity.x - 9.8f * 0.02f, body.velocity.y, 3);
					}
					kinds[isSlope ? 2 : isWet ? 1 : 0]++;
				}
				else if (fuel == 0 && isWet && body.velocity.x > 0.5f) {
					// Unfuelled in water: slowed by 2.5% a step.
					Assert.Equal(speed * 0.975f, body.velocity.x, 4);
					kinds[3]++;
				}
			}
			Assert.DoesNotContain(0, kinds);
		}
	}

	[Fact]
	public void WorldItems_PoolsHandOutFreeItemsAndDropSpentOnes () {
		using (GameRun run = new GameRun()) {
			run.Wait(1.1f);
			// The Space pool: two BigFuel with two uses each and three Points; all five are free.
			List<Item> taken = new List<Item>();
			for (Item item = Request("Space"); item != null; item = Request("Space")) {
				Assert.DoesNotContain(item, taken);
				taken.Add(item);
			}
			Assert.Equal(5, taken.Count);
			Assert.Equal(2, taken.FindAll(item => item.name == "BigFuel").Count);
			// Freed BigFuel come back until their last use is spent, then leave the pool.
			int reuses = 0;
			foreach (Item item in taken.FindAll(item => item.name == "BigFuel")) {
				item.gameObject.SetActive(false);
			}
			for (Item item = Request("Space"); item != null && reuses < 5; item = Request("Space")) {
				Assert.Equal("BigFuel", item.name);
				item.gameObject.SetActive(false);
				reuses++;
			}
			Assert.Equal(2, reuses);
			// World items go by exact name, the first free one.
			Item powerUp = Request("PowerUp");
			Assert.Equal("PowerUp", powerUp.name);
			Assert.NotEqual(powerUp, Request("PowerUp"));
			Assert.Null(Request("PowerUp"));
			Assert.Null(Request("NoSuchItem"));
		}
	}

	// Takes a free item the way a locator does: placed, shown, activated.
	private static Item Request (string inName) {
		Item item = null;
		GameWorld.RequestItem(inName, 0, ref item);
		if (item != null) {
			item.transform.position = new Vector3(0, 30, 0);
			item.gameObject.SetActive(true);
			item.FireActivate();
		}
		return item;
	}

	[Fact]
	public void MenusOfferings_StrictlyAboveEachScoreCappedAtThreeAndCleared () {
		using (GameRun run = new GameRun()) {
			Assert.Equal(0, Offered(run, "LastScore=250"));
			Assert.Equal(2, Offered(run, "LastScore=1001"));
			Assert.Contains("LastScore=0", File.ReadAllLines(run.mPrefs));
			Assert.Equal(2, Offered(run, "LastScore=60001", "PowerUpCountFire=3", "PowerUpCountWater=3", "PowerUpCountWind=1"));
		}
	}

	// Power-ups the offerings add on a run that starts on this save, after a round.
	private static int Offered (GameRun inRun, params string[] inSave) {
		List<string> save = new List<string>(inSave);
		save.Add("IsAutoPlay=1");
		inRun.Save(save.ToArray());
		Assert.True(inRun.WaitFor(() => Game.sInstance != null, 2));
		int offered = 0;
		foreach (string key in new[] { "PowerUpCountFire", "PowerUpCountWater", "PowerUpCountWind" }) {
			NoStatInt stat = IntStat(key);
			int last = stat.value;
			stat.HandleStatChanged += value => {
				Assert.InRange(value, 0, 3);
				offered += value > last ? 1 : 0;
				last = value;
			};
		}
		Assert.True(inRun.WaitFor(() => Shown(kPause), 2));
		Assert.Equal(0, IntStat("LastScore").value);
		return offered;
	}

	[Fact]
	public void ItemLocatorPowerUpActivation_OpensFromItsThreshold () {
		using (GameRun run = new GameRun()) {
			run.Wait(1.1f);
			Assert.False(Shown("/PowerUp"));
			ItemLocatorPowerUpActivation locator = GameObject.Find("/Start").transform.Find("NoTileMap/Locators/PowerUp").GetComponent<ItemLocatorPowerUpActivation>();
			int threshold = (int)typeof(ItemLocatorPowerUpActivation).GetField("mScore", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(locator);
			Assert.InRange(threshold, 250, 25000);
			run.Save("LastScore=" + (threshold - 1));
			run.Wait(1.1f);
			Assert.False(Shown("/PowerUp"));
			run.Save("LastScore=" + threshold);
			run.Wait(1.1f);
			Assert.True(Shown("/PowerUp"));
		}
	}

	[Fact]
	public void GameAchievements_OneReportPerRoundStrictlyAbove () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			Assert.Equal(new[] { "achievement: zombiev.100 <- 100%" }, Round(run, 0));
			Assert.Empty(Round(run, 250));
			Assert.Equal(new[] { "achievement: zombiev.250 <- 100%" }, Round(run, 251));
		}
	}

	// A low round, its score brought down to inScore after the brake (0: as played); the
	// achievement lines it gave.
	private static string[] Round (GameRun inRun, int inScore) {
		if (Shown(kResultsPlay)) {
			inRun.Tap(kResultsPlay);
			Assert.True(inRun.WaitFor(() => Shown(kPause), 2));
		}
		int mark = inRun.Mark();
		inRun.Launch(0);
		Assert.True(inRun.WaitFor(() => !Ball.GetComponent<PlayerPhysics>().enabled, 30));
		Assert.True(Distance + Points > Math.Max(inScore, 251));
		if (inScore > 0) {
			Game.sInstance.FireAddPoints(inScore - Distance - Points);
		}
		Assert.True(inRun.ToResults());
		return Array.FindAll(inRun.Since(mark).Split('\n'), line => line.StartsWith("achievement"));
	}

	[Fact]
	public void PlayerLaunch_PerfectFromThePowerThreshold () {
		using (GameRun run = new GameRun()) {
			// Nearly no power: the lowest fuel, 1, and the slowest speed.
			Assert.Equal(30, LaunchAt(run, 0, false));
			// Just below 0.975: fuel from the power, no bonus, no message.
			run.Load();
			Assert.Equal(32, LaunchAt(run, 0.96f, false));
			// A power right at the threshold is perfect.
			run.Load();
			Assert.Equal(32, LaunchAt(run, 0.98f, true));
		}
	}

	// Launches inDelay into the sweep, with the perfect threshold moved to that very power if
	// inIsAtThreshold; checks the fuel given and returns the speed the ramp hands on.
	private static float LaunchAt (GameRun inRun, float inDelay, bool inIsAtThreshold) {
		inRun.ToGameStart();
		inRun.Wait(inDelay);
		Launcher launcher = null;
		Game.sInstance.RequestLauncher(ref launcher);
		float power = 0;
		launcher.RequestPower(ref power);
		Assert.True(inIsAtThreshold || power < 0.975f);
		if (inIsAtThreshold) {
			Ball.GetComponent<PlayerLaunch>().mBonusLaunchPower = power;
		}
		inRun.Tap(kDown);
		Assert.Equal(inIsAtThreshold ? 100 : Math.Max(1, power * 100), Fuel, 3);
		Assert.Equal(inIsAtThreshold ? 50 : 0, Ball.GetComponent<PlayerFuel>().mBonusFuel);
		Assert.Equal(inIsAtThreshold, inRun.Log.Contains("Perfect!!!"));
		Assert.True(inRun.WaitFor(() => Ball.GetComponent<PlayerPhysics>().enabled, 4));
		inRun.Wait(0.02f);
		return Ball.rigidbody.velocity.x;
	}

	[Fact]
	public void MenusResults_NoNewBestKeepsTheBests () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			run.Launch(0.98f);
			Assert.True(run.ToResults());
			int best = Distance + Points, far = Distance, fast = IntStat("HighSpeed").value;
			// A slower, shorter round.
			run.Tap(kResultsPlay);
			Assert.True(run.WaitFor(() => Shown(kPause), 2));
			int mark = run.Mark();
			run.Launch(0);
			Assert.True(run.ToResults());
			int score = Distance + Points;
			Assert.True(score < best);
			run.Wait(1.6f);
			string log = run.Since(mark);
			Assert.Contains("leaderboard: zombiev.highscore <- " + best + "\n", log);
			Assert.Contains("leaderboard: zombiev.highdistance <- " + far + "\n", log);
			Assert.EndsWith("text /Menus/Results/Score/ScoreText: " + score + "\nsound BounceUp\nsound HitFuel\n", log);
			Assert.DoesNotContain("new high score!!!", log);
			Assert.Equal(best, IntStat("HighScore").value);
			Assert.Equal(far, IntStat("HighDistance").value);
			Assert.Equal(fast, IntStat("HighSpeed").value);
			Assert.Equal(score, IntStat("LastScore").value);
			Assert.Equal(2, IntStat("Deaths").value);
		}
	}

	[Fact]
	public void StatsList_ResetPutsEveryStatBackAndStatsCanBeMade () {
		using (GameRun run = new GameRun()) {
			run.Wait(1.1f);
			run.Tap("/Menus/Sounds/Music");
			run.ToGameStart();
			run.Launch(0);
			Assert.True(run.ToResults());
			GameStats.FireCreateStat("Coins", true, 5);
			IntStat("Coins").SetStat(8, true);
			run.Tap(kReset);
			foreach (string key in new[] { "Deaths", "HighScore", "HighDistance", "HighSpeed", "LastScore", "Coins" }) {
				Assert.Equal(key == "Coins" ? 5 : 0, IntStat(key).value);
			}
			Assert.True(BoolStat("IsMusic").value && BoolStat("IsSound").value);
			Assert.False(BoolStat("IsTutorialShown").value || BoolStat("IsAutoPlay").value);
			Assert.Contains("text /Menus/Results/Stats/Deaths/Text: 0\n", run.Log);
			// Saved: the next run starts from the reset values; a stat made again keeps its value.
			run.Load();
			run.Wait(1.1f);
			Assert.Equal(0, IntStat("Deaths").value);
			Assert.Null(IntStat("Coins"));
			GameStats.FireCreateStat("Coins", false, 7);
			NoStatInt coins = IntStat("Coins");
			Assert.Equal(5, coins.value);
			int count = GameStats.transform.childCount;
			GameStats.FireCreateStat("Coins", false, 9);
			GameStats.FireCreateStat("Deaths", false, 9);
			Assert.Equal(count, GameStats.transform.childCount);
			Assert.Same(coins, IntStat("Coins"));
			Assert.Equal(5, coins.value);
			Assert.Equal(0, IntStat("Deaths").value);
			GameStats.FireCreateStat("IsNew", false, true);
			Assert.True(BoolStat("IsNew").value);
		}
	}

	[Fact]
	public void MenusDisplay_TutorialShowsOnce () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			run.Load();
			run.Wait(1.1f);
			run.Tap(kPlay);
			Assert.False(Shown(kNext));
			Assert.True(Shown(kPause));
		}
	}

	[Fact]
	public void GameOver_PauseHoldsItBack () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			run.Launch(0);
			Assert.True(run.WaitFor(() => !Ball.GetComponent<PlayerPhysics>().enabled, 30));
			run.Wait(1);
			run.Tap(kPause);
			run.Wait(5);
			Assert.False(Shown(kResultsPlay));
			run.Tap(kPause);
			run.Wait(1.9f);
			Assert.False(Shown(kResultsPlay));
			run.Wait(0.2f);
			Assert.True(Shown(kResultsPlay));
		}
	}

	[Fact]
	public void PlayerPowerUps_WaterBouncesThriceWindPushesFalls () {
		using (GameRun run = new GameRun(1)) {
			TakePowerUp(run, ItemPowerUp.Type.kWater, Color.blue);
			int bounces = 0;
			Ball.HandleBounce += () => bounces++;
			Assert.True(run.WaitFor(() => !Shown("/PlayerVis/Sprites/Fire"), 30));
			Assert.Equal(3, bounces);
		}
		using (GameRun run = new GameRun(6)) {
			TakePowerUp(run, ItemPowerUp.Type.kWind, Color.green);
			// Falling in the air gains 20 - 9.8 a second for 15 s, then loses 9.8.
			int[] falls = new int[2];
			for (float end = Time.time + 16; Time.time < end; ) {
				float fall = Ball.rigidbody.velocity.y;
				bool isWindy = Shown("/PlayerVis/Sprites/Fire");
				run.Wait(0.02f);
				float change = Ball.rigidbody.velocity.y - fall;
				if (fall < 0 && Math.Abs(change) < 0.3f) {
					Assert.Equal(isWindy ? 0.204f : -0.196f, change, 3);
					falls[isWindy ? 1 : 0]++;
				}
			}
			Assert.DoesNotContain(0, falls);
			Assert.False(Shown("/PlayerVis/Sprites/Fire"));
		}
	}

	// On a save with every power-up stored and a high last score, a perfect launch takes the
	// power-up over the ramp, of inType, shown in inColor by the first power-up sprite.
	private static void TakePowerUp (GameRun inRun, ItemPowerUp.Type inType, Color inColor) {
		inRun.Save("IsTutorialShown=1", "IsAutoPlay=1", "LastScore=60001", "PowerUpCountFire=3", "PowerUpCountWater=3", "PowerUpCountWind=3");
		Assert.True(inRun.WaitFor(() => Shown(kPause), 2));
		ItemPowerUp.Type type = ItemPowerUp.Type.kNone;
		GameObject.Find("/PowerUp").GetComponent<Item>().RequestPowerUpType(ref type);
		Assert.Equal(inType, type);
		inRun.Launch(0.98f);
		Assert.True(inRun.WaitFor(() => Shown("/PlayerVis/Sprites/Fire"), 1));
		Assert.Equal(inColor, GameObject.Find("/PlayerVis/Sprites/Fire").GetComponent<tk2dSprite>().color);
	}
}
