/*
 * Drives the game end to end, with one xUnit fact per job a player does. Each test builds a
 * GameRun in a using block, so the run is disposed when the test ends. It moves game time with
 * Wait and WaitFor, feeds input through Tap, Key and Launch, and then checks scene objects, stats,
 * rigidbodies and the text log the run records. The static import of GameRun supplies Shown, Ball,
 * Fuel, Points, IntStat, BoolStat and the k button paths. The assembly attribute turns off
 * parallel runs, so tests take turns with static state such as Game.sInstance and Time.time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;
using static GameRun;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test per job the game offers, driven as a user drives the start program.
/// </summary>
public class JobTests {

	/// <summary>
	/// Walks the first-launch path: the menu, six tutorial slides, the game, then a replay from the
	/// results screen.
	/// </summary>
	[Fact]
	public void BootMenusTutorialAndReplay () {
		using (GameRun run = new GameRun()) {
			// The test waits 1.1 s of game time before looking at the menu, the same pause other
			// tests take before tapping menu buttons.
			run.Wait(1.1f);
			Assert.True(Shown(kPlay));
			Assert.False(Shown(kNext));
			run.Tap(kPlay);
			Assert.False(Shown(kPlay));
			Assert.True(Shown("/Menus/Tutorial/Slide0"));
			// After the tap for page i, the label must read "Tutorial i/6" as the last log line
			// and slide i-1 must show, so i running from 2 to 6 covers slides 1 to 5.
			for (int i = 2; i <= 6; i++) {
				run.Tap(kNext);
				Assert.EndsWith("text /Menus/Tutorial/Label: Tutorial " + i + "/6\n", run.Log);
				Assert.True(Shown("/Menus/Tutorial/Slide" + (i - 1)));
			}
			Assert.False(Shown(kPause));
			// This seventh Next closes the tutorial. Only then does the pause button appear, and
			// the IsTutorialShown stat turns true.
			run.Tap(kNext);
			Assert.False(Shown(kNext));
			Assert.True(Shown(kPause));
			Assert.True(BoolStat("IsTutorialShown").value);

			// After the results, Play goes through Loading straight to a new game.
			run.Launch(0);
			Assert.True(run.ToResults());
			run.Tap(kResultsPlay);
			// One 0.02 s step, matching the 9.8 * 0.02 gravity per step used in the physics
			// checks, is short enough to catch Loading before the new game replaces it.
			run.Wait(0.02f);
			Assert.True(Shown("/Loading"));
			// WaitFor returns whether the condition came true, and its second argument bounds the
			// wait in seconds. The assert fails if the game has not started within 2 s.
			Assert.True(run.WaitFor(() => Shown(kPause), 2));
			Assert.False(Shown(kPlay));
			// The replayed ball is back at the ramp start, (0, 10, 0).
			Assert.Equal(new Vector3(0, 10, 0), Ball.transform.position);
		}
	}

	/// <summary>
	/// Checks that the launcher's power rises over time and that the tap turns the current power
	/// into fuel, bonus and ramp speed.
	/// </summary>
	[Fact]
	public void LaunchFromTheSweptPower () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			Launcher launcher = null;
			// The Request methods fill a ref argument. The -1 starting values leave the comparison
			// below false if nothing is written.
			Game.sInstance.RequestLauncher(ref launcher);
			float power = -1;
			launcher.RequestPower(ref power);
			run.Wait(0.5f);
			float later = -1;
			launcher.RequestPower(ref later);
			Assert.True(later > power + 0.1f);
			// While the ball waits, fuel already tracks power times 100 held to 1..100, to three
			// places. A power of 0.5 would show 50, and a power near 0 shows 1.
			Assert.Equal(Mathf.Clamp(later * 100, 1, 100), Fuel, 3);
			// The ball waits at the ramp's start.
			Assert.Equal(new Vector3(0, 10, 0), Ball.transform.position);
			// Kinematic means physics does not move the ball while it waits at the ramp.
			Assert.True(Ball.rigidbody.isKinematic);

			// 0.98 s into the sweep is full power: a perfect launch.
			run.Wait(0.48f);
			// 0.5 + 0.48 = 0.98 s into the sweep. Power must read at least 0.975 here to give the
			// perfect message, fuel of 100 and a bonus of 50.
			run.Tap(kDown);
			launcher.RequestPower(ref power);
			Assert.True(power >= 0.975f);
			Assert.Contains("text /Hud/Message/Text: Perfect!!!", run.Log);
			Assert.Equal(100, Fuel);
			Assert.Equal(50, Ball.GetComponent<PlayerFuel>().mBonusFuel);

			// top keeps the highest y seen while WaitFor polls until PlayerPhysics turns on at the
			// end of the ramp ride. The arc must clear 17.5.
			float top = 0;
			Assert.True(run.WaitFor(() => {
				top = Math.Max(top, Ball.transform.position.y);
				return Ball.GetComponent<PlayerPhysics>().enabled;
			}, 4));
			Assert.True(top > 17.5f);
			// The ramp hands the ball on at (30, 14, 0), and from then on physics moves it.
			Assert.Equal(new Vector3(30, 14, 0), Ball.transform.position);
			Assert.False(Ball.rigidbody.isKinematic);
			run.Wait(0.1f);
			// The speed comes from this table at index (int)(5 * power). A power of 0.98 gives
			// index 4 and 32; a power of 1 would give index 5 and 32.5.
			float[] speeds = { 30, 30.5f, 31, 31.5f, 32, 32.5f };
			Assert.Equal(speeds[(int)(5 * power)], Ball.rigidbody.velocity.x);
			Assert.True(Ball.rigidbody.velocity.y > 15);
		}
	}

	/// <summary>
	/// Follows one flight from the launch to the stop in the water.
	/// </summary>
	[Fact]
	public void FlightBurnsFuelDivesAndBrakes () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			run.Launch(0.6f);
			Rigidbody body = Ball.rigidbody;
			float fastest = 0;
			// checks counts the burn steps that were verified, index 0 for air and 1 for water.
			// Both must be non-zero by the end.
			int[] checks = new int[2];
			// Thrust burns 5 a second in the air, 6 in water.
			for (int i = 0; i < 300; i++) {
				bool wasWet = false;
				Ball.RequestIsInWater(ref wasWet);
				float fuel = Fuel;
				run.Wait(0.02f);
				fastest = Math.Max(fastest, body.velocity.x);
				bool isWet = false;
				Ball.RequestIsInWater(ref isWet);
				// A step is checked only if fuel fell, did not run out, and the ball stayed on one
				// side of the surface. Then 5 per second times 0.02 is 0.1, and 6 times 0.02 is
				// 0.12. Steps that gain fuel or cross the surface are skipped.
				if (Fuel > 0 && Fuel < fuel && wasWet == isWet) {
					Assert.Equal(isWet ? 0.12f : 0.1f, fuel - Fuel, 3);
					checks[isWet ? 1 : 0]++;
				}
			}
			Assert.DoesNotContain(0, checks);
			// A press dives.
			Assert.True(run.WaitFor(() => Ball.transform.position.y > 15 && body.velocity.y > 0, 10));
			run.Tap(kDown);
			run.Wait(0.02f);
			// A press sets vertical speed to -125, and one step of gravity follows: -125 - 0.196 =
			// -125.196.
			Assert.Equal(-125 - 9.8f * 0.02f, body.velocity.y, 3);

			// With no fuel it coasts and brakes in the water.
			int mark = run.Mark();
			// fastest keeps rising through the coast, because HighSpeed is checked against the
			// truncated top horizontal speed.
			Assert.True(run.WaitFor(() => {
				fastest = Math.Max(fastest, body.velocity.x);
				return !Ball.GetComponent<PlayerPhysics>().enabled;
			}, 60));
			// brake is the time PlayerPhysics was seen off. The timed Game metrics event must end
			// about 3 s later, to one decimal place.
			float brake = Time.time;
			Assert.True(body.isKinematic);
			Assert.Equal(0, Fuel);
			// The ball stops below Ocean.kSurface, in the water.
			Assert.True(Ball.transform.position.y < Ocean.kSurface);
			Assert.Equal(1, IntStat("Deaths").value);
			Assert.Equal((int)fastest, IntStat("HighSpeed").value);
			Assert.Contains("sound Music stopped", run.Since(mark));
			Assert.Contains("sound OutOfFuel", run.Since(mark));
			Assert.True(run.WaitFor(() => run.Log.Contains("metrics: end of timed event Game"), 5));
			Assert.Equal(3, Time.time - brake, 1);
		}
	}

	/// <summary>
	/// Flies a perfect launch and checks each item the ball enters against the fuel, points and
	/// bounce the item reports.
	/// </summary>
	[Fact]
	public void ItemsRefuelPayBounceAndHide () {
		using (GameRun run = new GameRun(5)) {
			run.ToGameStart();
			List<Item> entered = new List<Item>();
			List<Item> all = new List<Item>();
			// The handlers collect every item entered and track the current multiplier, so paid
			// points can be checked as pay times multiplier.
			Ball.HandleItemEnter += entered.Add;
			int multiplier = 1;
			Game.sInstance.HandleMultiplierChanged += m => multiplier = m;
			HashSet<string> kinds = new HashSet<string>();
			run.Launch(0.98f);
			bool isBouncing = false;
			// The loop ends when physics stops or when game time reaches 100 s.
			while (Ball.GetComponent<PlayerPhysics>().enabled && Time.time < 100) {
				float fuel = Fuel;
				int points = Points;
				// These values from before the step are the baseline for each item's effect.
				int times = multiplier;
				entered.Clear();
				run.Wait(0.02f);
				// A bounce pad lifts a fuelled ball on the next step.
				Assert.True(!isBouncing || Ball.rigidbody.velocity.y > 0);
				isBouncing = false;
				all.AddRange(entered);
				foreach (Item item in entered) {
					float gain = 0;
					item.RequestFuel(ref gain);
					int pay = 0;
					item.RequestPoints(ref pay);
					bool isBounce = false;
					item.RequestIsBounce(ref isBounce);
					bool isWet = false;
					Ball.RequestIsInWater(ref isWet);
					if (gain > 0) {
						// Gain is capped at 100 fuel, with 0.2 of slack for the step's burn. The
						// item name labels a failure.
						Assert.True(Fuel >= Math.Min(100, fuel + gain) - 0.2f, item.name);
					}
					// Points are checked only when one item was entered in the step, so two paying
					// items cannot blur the sum. For example, a 20-point item at x2 adds 40.
					if (pay > 0 && entered.Count == 1) {
						Assert.Equal(points + pay * times, Points);
					}
					// A bounce item sets up the next step's upward check only if fuel remains.
					isBouncing |= isBounce && Fuel > 0;
					Assert.True(isWet || item.name != "WaterVolume");
					// Items flagged to deactivate on enter must already be hidden; all other items
					// stay active.
					Assert.True(item.gameObject.activeSelf != item.GetComponent<ItemDeactivate>().mIsDeactivateOnEnter);
					// The lava name is tested before gain and pay, so the lava volume counts as
					// lava whatever values it reports.
					kinds.Add(item.name == "LavaVolume" ? "lava" : gain > 0 ? "fuel" : pay > 0 ? "points" : isBounce ? "bounce" : item.name);
				}
			}
			// kinds is passed as the expected superset, so all five kinds must have turned up at
			// least once; other names may appear as well.
			Assert.Subset(kinds, new HashSet<string> { "fuel", "lava", "points", "bounce", "WaterVolume" });
			// Items left behind the camera hide.
			Vector2 lowerLeft = Vector2.zero, upperRight = Vector2.zero;
			GameCam.RequestBounds(ref lowerLeft, ref upperRight);
			// Any item still active must lie right of 45 units behind the camera's left edge.
			Assert.All(all, item => Assert.True(!item.gameObject.activeSelf || item.transform.position.x > lowerLeft.x - 45));
		}
	}

	/// <summary>
	/// Save is given key=value stats. After it the round starts with no taps, so the test only
	/// waits for the pause button.
	/// </summary>
	[Fact]
	public void PowerUpsOfferedSpentAndRun () {
		using (GameRun run = new GameRun(2)) {
			run.Save("IsTutorialShown=1", "IsAutoPlay=1", "LastScore=60001", "PowerUpCountFire=2", "PowerUpCountWater=2", "PowerUpCountWind=2");
			Assert.True(run.WaitFor(() => Shown(kPause), 2));
			// The offerings filled each count to its cap of 3; the item on the ramp's way spent one.
			Assert.Equal(0, IntStat("LastScore").value);
			GameObject powerUp = GameObject.Find("/PowerUp");
			Assert.Equal(new Vector3(45, 23, 0), powerUp.transform.position);
			ItemPowerUp.Type type = ItemPowerUp.Type.kNone;
			powerUp.GetComponent<Item>().RequestPowerUpType(ref type);
			Assert.Equal(ItemPowerUp.Type.kFire, type);
			Assert.True(Shown("/PowerUp/Vis/Fire"));
			// Fire is at 2: two saved, filled to three, and one spent on the ramp's item. Water
			// and Wind stay at 3.
			Assert.Equal(2, IntStat("PowerUpCountFire").value);
			Assert.Equal(3, IntStat("PowerUpCountWater").value);
			Assert.Equal(3, IntStat("PowerUpCountWind").value);

			// Fire: 15 s of free burn, shown by the first power-up sprite.
			run.Launch(0.98f);
			Assert.True(run.WaitFor(() => Shown("/PlayerVis/Sprites/Fire"), 1));
			Assert.Contains("sound PowerUpB", run.Log);
			Assert.Equal(Color.red, GameObject.Find("/PlayerVis/Sprites/Fire").GetComponent<tk2dSprite>().color);
			PlayerFuel fuel = Ball.GetComponent<PlayerFuel>();
			// bonus must not drop during the free burn. At 14.5 s the bonus is unchanged and the
			// sprite shows; by 15.5 s both have changed.
			float bonus = fuel.mBonusFuel;
			run.Wait(14.5f);
			Assert.Equal(bonus, fuel.mBonusFuel);
			Assert.True(Shown("/PlayerVis/Sprites/Fire"));
			run.Wait(1);
			Assert.False(Shown("/PlayerVis/Sprites/Fire"));
			Assert.True(fuel.mBonusFuel < bonus);
		}
	}

	[Fact]
	public void ScoreDistanceMultiplierAndMarkers () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			float startX = Ball.transform.position.x;
			run.Launch(0);
			int mark = run.Mark();
			// The ball takes a points item over the start section: 20 times 1, then x2.
			Assert.True(run.WaitFor(() => Points > 0, 10));
			Assert.Equal(20, Points);
			// The +20 message must come directly before the Multiplier sound in the log.
			Assert.Contains("text /Hud/Message/Text: +20\nsound Multiplier\n", run.Since(mark));
			Assert.True(GameObject.Find("/Hud/Multiplier/x2").GetComponent<MeshRenderer>().enabled);
			Assert.False(GameObject.Find("/Hud/Multiplier/x3").GetComponent<MeshRenderer>().enabled);
			Assert.True(Shown("/Hud/MultiplierMessage/Sprite"));
			run.Wait(1.1f);
			Assert.False(Shown("/Hud/MultiplierMessage/Sprite"));
			Assert.False(Shown("/Hud/Message/Text"));
			// Distance is the whole units flown from the ball's start x, truncated.
			Assert.Equal((int)(Ball.transform.position.x - startX), Distance);
			Assert.True(run.ToResults());
			// best is this round's score, distance plus points.
			int best = Distance + Points;

			// Next round: the best distance marker stands at the start plus the best distance,
			// and the best score marker shows ahead of the camera once the score passes the best.
			run.Tap(kResultsPlay);
			Assert.True(run.WaitFor(() => Shown(kPause), 2));
			Assert.True(Shown("/StatLineDistance"));
			// The distance marker's x is the start x plus HighDistance, which is the first round's
			// distance.
			Assert.Equal(startX + IntStat("HighDistance").value, GameObject.Find("/StatLineDistance").transform.position.x);
			run.Launch(0.98f);
			Assert.False(Shown("/StatLineScore/Quad"));
			// In the second round, a perfect one, the score marker shows within 30 s only once the
			// score passes best, and then more than 5 ahead of the ball.
			Assert.True(run.WaitFor(() => Shown("/StatLineScore/Quad"), 30));
			Assert.True(Distance + Points > best);
			Assert.True(GameObject.Find("/StatLineScore").transform.position.x > Ball.transform.position.x + 5);
		}
	}

	[Fact]
	public void ResultsBestsServicesAndSavedStats () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			run.Launch(0.98f);
			int mark = run.Mark();
			Assert.True(run.ToResults());
			int distance = Distance, points = Points, score = distance + points;
			Assert.True(score > 1000);
			// The score is written with thousands separators in the invariant culture, so 1234
			// reads 1,234. Distance is formatted the same way, points plainly.
			string comma = score.ToString("#,0", CultureInfo.InvariantCulture);
			run.Wait(1.5f);
			string log = run.Since(mark);
			string[] lines = {
				"achievement: zombiev.100 <- 100%",
				"metrics: end of timed event Game",
				"leaderboard: zombiev.highdistance <- " + distance,
				"text /Menus/Results/Stats/Score/Text: " + comma,
				"leaderboard: zombiev.highscore <- " + score,
				"ads: interstitial asked for (none shown)",
				"text /Menus/Results/Score/DistanceText: " + distance.ToString("#,0", CultureInfo.InvariantCulture),
				"text /Menus/Results/Score/PointsText: " + points,
				"text /Menus/Results/Score/ScoreText: " + comma,
				"text /Menus/Results/Score/HighScoreLabel: new high score!!!"
			};
			// Each search resumes at the previous match, so the list checks the order of the lines
			// as well as their presence.
			int at = 0;
			foreach (string line in lines) {
				at = log.IndexOf(line + "\n", at);
				Assert.True(at >= 0, line);
			}
			// Exactly one achievement line may appear in the round.
			Assert.Single(log.Split('\n'), line => line.StartsWith("achievement:"));
			// Metrics put each value into a range of 1000. A score of 1000 to 1999 reads
			// 1000-1999, and this round's points stay under 1000.
			Assert.Contains("metrics: event Game {Points=0-999, Distance=1000-1999, Score=1000-1999} (timed)", log);
			Assert.Contains("text /Menus/Results/Stats/Deaths/Text: 1\n", log);

			// A second run of the program sees the saved stats, and the results hold the bests.
			mark = run.Mark();
			run.Load();
			run.Wait(1.1f);
			// After the fresh start, the menu's stats show the saved score with its separators.
			Assert.Contains("text /Menus/Results/Stats/Score/Text: " + comma + "\n", run.Since(mark));
			Assert.Equal(score, IntStat("HighScore").value);
			Assert.Equal(distance, IntStat("HighDistance").value);
			Assert.Equal(1, IntStat("Deaths").value);
			Assert.Equal(score, IntStat("LastScore").value);
		}
	}

	[Fact]
	public void WorldStreamsSectionsAlongTheFlight () {
		using (GameRun run = new GameRun()) {
			// The handlers are attached before ToGameStart, so the start section's load and
			// activation are caught.
			Assert.True(run.WaitFor(() => Game.sInstance != null, 2));
			List<string> loaded = new List<string>();
			List<Section> order = new List<Section>();
			List<Vector3> at = new List<Vector3>(), ends = new List<Vector3>();
			List<Vector2> edges = new List<Vector2>();
			List<bool> behind = new List<bool>();
			Vector2 lowerLeft = Vector2.zero, upperRight = Vector2.zero;
			GameWorld.HandleSectionLoaded += section => loaded.Add(section.name);
			// On each activation, the section, its position, its end point and the camera's left
			// and right x go into parallel lists that share one index.
			GameWorld.HandleSectionActivated += section => {
				Vector3 end = Vector3.zero;
				section.RequestEndPoint(ref end);
				GameCam.RequestBounds(ref lowerLeft, ref upperRight);
				order.Add(section);
				at.Add(section.transform.position);
				ends.Add(end);
				edges.Add(new Vector2(lowerLeft.x, upperRight.x));
			};
			// On deactivation, behind records whether the section's end lay left of the camera and
			// the section was hidden.
			GameWorld.HandleSectionDeactivated += section => {
				Vector3 end = Vector3.zero;
				section.RequestEndPoint(ref end);
				GameCam.RequestBounds(ref lowerLeft, ref upperRight);
				behind.Add(end.x < lowerLeft.x && !section.gameObject.activeSelf);
			};
			run.ToGameStart();
			// Lakes is loaded twice; this is the load order at game start.
			Assert.Equal(new[] { "Start", "Hills", "Lakes", "Lakes", "Islands", "Volcano", "FarShore" }, loaded);
			Assert.Equal("Start", order[0].name);
			Assert.Equal(Vector3.zero, at[0]);
			// Land under the start section's path: a bottom at y -1 under each point.
			Transform path = order[0].transform.Find("Path/Line");
			Vector3[] verts = order[0].transform.Find("LandMesh").GetComponent<MeshFilter>().mesh.vertices;
			// The mesh holds two vertices per path point: the even index is the bottom at y -1,
			// and the odd index is the point itself.
			Assert.Equal(2 * path.childCount, verts.Length);
			for (int i = 0; i < path.childCount; i++) {
				Assert.Equal(new Vector3(path.GetChild(i).position.x, -1, 0), verts[2 * i]);
				Assert.Equal(path.GetChild(i).position, verts[2 * i + 1]);
			}
			// Depths by layer: ocean -2, land -1, player 1, item visuals 2.
			Assert.Equal(-2, GameObject.Find("OceanTile").transform.position.z);
			Assert.Equal(-1, order[0].transform.Find("LandMesh").position.z);
			Assert.Equal(1, GameObject.Find("/PlayerVis").transform.position.z);
			Assert.Equal(2, GameObject.Find("/Launch/Vis").transform.position.z);

			run.Launch(0.98f);
			Assert.True(run.ToResults());
			// Each section joins where the last one ended, once the camera's right edge came near.
			Assert.True(order.Count > 6);
			// A volcano 250 to 750 on (give or take a section); the held-back section once passed.
			float volcano = 0;
			for (int i = 1; i < order.Count; i++) {
				// Each section starts where the previous one ended, and that end was no more than
				// 10 past the camera's right edge when the section was activated.
				Assert.Equal(ends[i - 1], at[i]);
				Assert.True(ends[i - 1].x <= edges[i].y + 10);
				if (order[i].name == "Volcano") {
					// Volcanoes must be 250 to 910 (750 + 160) apart in camera right edge. The
					// first is measured from 0.
					Assert.InRange(edges[i].y - volcano, 250, 750 + 160);
					volcano = edges[i].y;
				}
				// FarShore is activated only once the camera's left edge has reached 400.
				Assert.True(order[i].name != "FarShore" || edges[i].x >= 400);
			}
			Assert.True(volcano > 1000);
			Assert.Contains(order, section => section.name == "FarShore");
			Assert.NotEmpty(behind);
			Assert.DoesNotContain(false, behind);
			// More activations than distinct sections means at least one section object was used
			// again.
			Assert.True(order.Count > new HashSet<Section>(order).Count);
		}
	}

	[Fact]
	public void CameraFollowsZoomsAndShakes () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			Transform rig = GameObject.Find("/GameCamera").transform;
			Camera lens = rig.Find("Camera").GetComponent<Camera>();
			// 0.98 s into the sweep the tap gives a perfect launch. The lens shakes off its rig,
			// then settles back to zero within a second.
			run.Wait(0.98f);
			run.Tap(kDown);
			run.Wait(0.1f);
			Assert.NotEqual(Vector3.zero, lens.transform.localPosition);
			run.Wait(1);
			Assert.Equal(Vector3.zero, lens.transform.localPosition);

			const float kMin = 5 / 3f, kMax = 10 / 3f;
			float x = rig.position.x, size = lens.orthographicSize, furthest = 0;
			int[] zooms = new int[2];
			while (!Shown(kResultsPlay) && Time.time < 100) {
				run.Wait(0.02f);
				Vector3 ball = Ball.transform.position;
				furthest = Math.Max(furthest, ball.x);
				// Follows the ball's x and never goes back.
				Assert.Equal(furthest, rig.position.x);
				Assert.True(rig.position.x >= x);
				x = rig.position.x;
				// Zooms out with height at once, in with a lag.
				float goal = Mathf.Lerp(kMin, kMax, Mathf.Clamp((ball.y / 1.75f - kMin) / (kMax - kMin), 0, 1));
				if (goal >= size) {
					Assert.Equal(goal, lens.orthographicSize, 4);
				}
				else {
					// Zooming in keeps 98% of the gap each step, so size 3 toward goal 2 becomes
					// 2.98.
					Assert.Equal(goal + (size - goal) * 0.98f, lens.orthographicSize, 4);
					zooms[1]++;
				}
				// zooms[0] counts steps that zoomed out and zooms[1] steps that zoomed in; both
				// must occur.
				zooms[0] += lens.orthographicSize > size ? 1 : 0;
				size = lens.orthographicSize;
				// The rig's y equals size, which keeps the bottom edge at 0. Once fully zoomed out
				// with the ball above 1.75 * size, it follows the ball instead, keeping the ball
				// 0.75 * size above centre.
				float y = size == kMax && ball.y > 1.75f * size ? ball.y - 0.75f * size : size;
				Assert.Equal(y, rig.position.y, 4);
			}
			Assert.DoesNotContain(0, zooms);
			Vector2 lowerLeft = Vector2.zero, upperRight = Vector2.zero;
			GameCam.RequestBounds(ref lowerLeft, ref upperRight);
			// The bounds are the rig position plus or minus 1.5 * size across and size up and
			// down, a 3:2 view.
			Assert.Equal(new Vector2(x - size * 1.5f, rig.position.y - size), lowerLeft);
			Assert.Equal(new Vector2(x + size * 1.5f, rig.position.y + size), upperRight);
			// The GUI camera shakes when the score shows.
			Transform gui = GameObject.Find("/GuiCamera").transform;
			// The GUI camera moves off the origin within 3 s and is back 1.1 s later.
			Assert.True(run.WaitFor(() => gui.position != Vector3.zero, 3));
			run.Wait(1.1f);
			Assert.Equal(Vector3.zero, gui.position);
		}
	}

	[Fact]
	public void PauseNearlyStopsTime () {
		using (GameRun run = new GameRun()) {
			run.Wait(1.1f);
			Assert.False(Shown(kPause));
			run.ToGameStart();
			run.Launch(0);
			Assert.True(run.WaitFor(() => Points > 0, 10));
			MeshRenderer x2 = GameObject.Find("/Hud/Multiplier/x2").GetComponent<MeshRenderer>();
			int mark = run.Mark();
			run.Tap(kPause);
			// Pause sets the time scale to 0.0001 rather than 0, so the ball still moves, but by
			// under 0.01 in a second.
			Assert.Equal(0.0001f, Time.timeScale);
			Assert.Contains("sound Music paused", run.Since(mark));
			Assert.True(Shown("/Hud/Greeting/Sprite"));
			// The x2 reached before pausing is hidden while paused and returns on resume.
			Assert.False(x2.enabled);
			Vector3 pos = Ball.transform.position;
			run.Wait(1);
			Assert.True((Ball.transform.position - pos).magnitude < 0.01f);
			run.Tap(kPause);
			Assert.Equal(1, Time.timeScale);
			// Resuming restarts the music, which must be the last log line.
			Assert.EndsWith("sound Music\n", run.Log);
			Assert.False(Shown("/Hud/Greeting/Sprite"));
			Assert.True(x2.enabled);
			Assert.True(run.ToResults());
			Assert.False(Shown(kPause));
		}
	}

	[Fact]
	public void SoundAndMusicToggles () {
		using (GameRun run = new GameRun()) {
			run.Wait(1.1f);
			// With the Sound toggle off, music still logs its start and stop, but effects such as
			// HitFuel and OutOfFuel do not.
			run.Tap("/Menus/Sounds/Sound");
			Assert.False(BoolStat("IsSound").value);
			run.ToGameStart();
			Assert.False(Shown("/Menus/Sounds"));
			int mark = run.Mark();
			run.Launch(0);
			Assert.True(run.ToResults());
			string log = run.Since(mark);
			Assert.Contains("sound Music\n", log);
			Assert.Contains("sound Music stopped\n", log);
			Assert.DoesNotContain("sound HitFuel", log);
			Assert.DoesNotContain("sound OutOfFuel", log);
			// The toggles show again on the results screen.
			Assert.True(Shown("/Menus/Sounds"));

			// The next run keeps the toggles: now sound on, music off.
			run.Load();
			run.Wait(1.1f);
			// After Load, the Sound button still reads off, matching the saved stat.
			Assert.False(GameObject.Find("/Menus/Sounds/Sound").GetComponent<NoButton>().isToggleOn);
			run.Tap("/Menus/Sounds/Sound");
			run.Tap("/Menus/Sounds/Music");
			Assert.True(BoolStat("IsSound").value);
			Assert.False(BoolStat("IsMusic").value);
			mark = run.Mark();
			run.ToGameStart();
			run.Launch(0);
			Assert.True(run.ToResults());
			log = run.Since(mark);
			Assert.Contains("sound HitFuel", log);
			Assert.Contains("sound OutOfFuel", log);
			Assert.DoesNotContain("sound Music", log);
		}
	}

	[Fact]
	public void OceanSkyAndIndicatorsFollowTheCamera () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			Transform tile = GameObject.Find("OceanTile").transform;
			// The ocean tile starts at (0, 6.2, -2).
			Assert.Equal(new Vector3(0, 6.2f, -2), tile.position);
			Transform island = GameObject.Find("/Sky/SkyIsland").transform;
			Transform gradient = GameObject.Find("/Sky/SkyGradient").transform;
			Transform rig = GameObject.Find("/GameCamera").transform;
			run.Launch(0.98f);
			Vector2 lowerLeft = Vector2.zero, upperRight = Vector2.zero;
			GameCam.RequestBounds(ref lowerLeft, ref upperRight);
			int wraps = 0, indicators = 0;
			// 1500 steps of 0.02 s follow 30 s of flight.
			for (int i = 0; i < 1500; i++) {
				float islandX = island.position.x, left = lowerLeft.x;
				run.Wait(0.02f);
				GameCam.RequestBounds(ref lowerLeft, ref upperRight);
				// Islands scroll at half the camera's speed and wrap to 10 to 30 past its right edge.
				if (island.position.x > islandX) {
					Assert.InRange(island.position.x, upperRight.x + 10, upperRight.x + 30);
					wraps++;
				}
				else {
					// Outside a wrap, the island's world x moves back by half the camera's step: a
					// step of 2 moves it 1 to the left.
					Assert.Equal(islandX - (lowerLeft.x - left) * 0.5f, island.position.x, 3);
				}
				Assert.Equal(rig.position.x, gradient.position.x);
				// The ocean tile stays between 18 behind and 192 (24 * 8) ahead of the left edge,
				// and by the end it has passed x 192.
				Assert.InRange(tile.position.x, lowerLeft.x - 18, lowerLeft.x + 24 * 8);
				GameObject fuel = GameObject.Find("Fuel");
				// Every tenth step, a Fuel item with a land indicator must have the indicator on
				// the camera's bottom edge, drawn only while that edge is at y 3 or more.
				if (i % 10 == 0 && fuel != null && fuel.GetComponent<ItemLandIndicator>() != null) {
					Transform indicator = fuel.transform.Find("Indicator");
					Assert.Equal(lowerLeft.y, indicator.position.y, 4);
					Assert.Equal(lowerLeft.y >= 3, indicator.GetComponent<MeshRenderer>().enabled);
					indicators++;
				}
			}
			Assert.True(wraps > 1);
			Assert.True(indicators > 0);
			Assert.True(tile.position.x > 24 * 8);
		}
	}

	[Fact]
	public void BallLook () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			Transform vis = GameObject.Find("/PlayerVis").transform;
			// A trail is on when its emission rate is 20 and off at 0.
			ParticleSystem fire = vis.Find("FireTrail(Clone)").GetComponent<ParticleSystem>();
			ParticleSystem rainbow = vis.Find("RainbowTrail(Clone)").GetComponent<ParticleSystem>();
			ParticleSystem splash = GameObject.Find("/WaterExplosion(Clone)").GetComponent<ParticleSystem>();
			Assert.True(Shown("/PlayerVis/Sprites/FuelOn"));
			Assert.False(Shown("/PlayerVis/Sprites/FuelOff"));
			Assert.Equal(0, fire.emissionRate);
			run.Wait(0.6f);
			run.Tap(kDown);
			// A multiplier before the thrust starts: the rainbow from the launch until 5 s after it.
			Game.sInstance.FireMultiplierHit();
			// Impact particles where the ball is, in front.
			foreach (string name in new[] { "/LavaExplosion(Clone)", "/RockExplosion(Clone)" }) {
				// Each impact effect is playing at the ball's x and y, with z -1.
				ParticleSystem impact = GameObject.Find(name).GetComponent<ParticleSystem>();
				Assert.False(impact.isStopped);
				Assert.Equal(new Vector3(vis.position.x, vis.position.y, -1), impact.transform.position);
			}
			Assert.True(run.WaitFor(() => Ball.GetComponent<PlayerPhysics>().enabled, 4));
			run.Wait(0.1f);
			// 0.1 s off the ramp the rainbow runs instead of fire because of the multiplier hit
			// before thrust; 3 s later fire has taken over.
			Assert.Equal(0, fire.emissionRate);
			Assert.Equal(20, rainbow.emissionRate);
			run.Wait(3);
			Assert.Equal(20, fire.emissionRate);
			Assert.Equal(0, rainbow.emissionRate);
			// A multiplier while thrusting swaps the fire trail for the rainbow one for 5 s.
			bool wasWet = false;
			Assert.True(run.WaitFor(() => {
				// In flight, PlayerVis follows the ball at z 1, and any step into or out of water
				// must leave the splash playing.
				Assert.Equal(new Vector3(Ball.transform.position.x, Ball.transform.position.y, 1), vis.position);
				bool isWet = false;
				Ball.RequestIsInWater(ref isWet);
				Assert.True(isWet == wasWet || !splash.isStopped);
				wasWet = isWet;
				return Points > 0;
			}, 10));
			// When the first points arrive, the rainbow trail is running in place of fire; 5 s
			// later they have swapped back.
			Assert.Equal(0, fire.emissionRate);
			Assert.Equal(20, rainbow.emissionRate);
			run.Wait(5);
			Assert.Equal(20, fire.emissionRate);
			Assert.Equal(0, rainbow.emissionRate);
			// Out of fuel: the fuel-off body, tilted to the ground under it, and no trail.
			Assert.True(run.WaitFor(() => Fuel == 0, 20));
			Assert.True(Shown("/PlayerVis/Sprites/FuelOff"));
			Assert.False(Shown("/PlayerVis/Sprites/FuelOn"));
			Assert.Equal(0, fire.emissionRate + rainbow.emissionRate);
			Assert.True(run.ToResults());
			Vector3 up = Vector3.zero;
			Ball.RequestGroundUp(ref up);
			// After the stop, the fuel-off sprite's up vector matches the ground's up under the
			// ball.
			Assert.Equal(up, GameObject.Find("/PlayerVis/Sprites/FuelOff").transform.up);
		}
	}

	[Fact]
	public void DownArrowPressesUntilTheBrake () {
		using (GameRun run = new GameRun()) {
			run.ToGameStart();
			int downs = 0, ups = 0;
			// downs and ups count the ball's input events.
			Ball.HandleInputDown += () => downs++;
			Ball.HandleInputUp += () => ups++;
			run.Wait(0.5f);
			// During the launch the key powers the ramp and is logged, and it counts as one down
			// and one up within the step.
			run.Key(KeyCode.DownArrow);
			Assert.Contains("PlayerLaunch: InputPower", run.Log);
			run.Wait(0.02f);
			Assert.Equal(1, downs);
			Assert.Equal(1, ups);
			Assert.True(run.WaitFor(() => Ball.transform.position.y > 15 && Ball.rigidbody.velocity.y > 0, 10));
			run.Key(KeyCode.DownArrow);
			run.Wait(0.02f);
			// In flight the key dives exactly as a tap does: -125 and one gravity step.
			Assert.Equal(-125 - 9.8f * 0.02f, Ball.rigidbody.velocity.y, 3);
			Assert.True(run.WaitFor(() => !Ball.GetComponent<PlayerPhysics>().enabled, 60));
			run.Key(KeyCode.DownArrow);
			run.Wait(0.02f);
			// By the end, three presses have given two downs and two ups.
			Assert.Equal(2, downs);
			Assert.Equal(2, ups);
		}
	}
}
