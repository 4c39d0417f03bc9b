// One test for each thing the game does, then the rules those rest on, played on the scenes example/ builds.
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine, Input, Time and Random are static and shared across all tests. Each test therefore
/// starts with Load to reset them, and the assembly attribute runs the tests one at a time.
/// </summary>
public class GameTests {
	static void Load(int level, int pads = 2) {
		Scenes.Register();
		// Level 2 only creates an object named "End", so a test can tell that the final level
		// loaded by finding it.
		Engine.Levels[2] = () => new GameObject("End");
		Input.axes.Clear();
		Input.buttons.Clear();
		Input.keys.Clear();
		Input.joystickNames = Enumerable.Repeat("Pad", pads).ToArray();
		Time.timeScale = 1;
		// A fixed seed makes the random placements and pickup types repeat from run to run.
		UnityEngine.Random.InitState(1);
		Engine.Load(level);
		// One frame runs Start on every object, so the scene is set up before a test looks at it.
		Engine.Frame();
	}

	// The arena once its countdown is over.
	static void Arena() {
		Load(1);
		// 3.1 s is 155 frames, just past the three-second hold in which the time scale stays 0.
		Run(3.1f);
	}

	static void Run(float seconds) {
		// Rounding the frame count avoids float error. For example, 0.06 / 0.02 can come out just
		// under 3, and rounding gives 3 frames instead of 2.
		for (int i = 0; i < Math.Round(seconds / Engine.Step); i++) {
			Engine.Frame();
		}
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	static Rigidbody2D Body(string name) { return Get<Rigidbody2D>(name); }
	static SkeletonAnimation Skeleton(string name) { return Find(name).GetComponentInChildren<SkeletonAnimation>(); }
	/// <summary>
	/// The name of the clip that is still playing, or null. Clip names are the SFX field names set
	/// in Scenes.Sounds.
	/// </summary>
	static string Playing() { return SFXController.Instance.SoundPlayer.isPlaying ? SFXController.Instance.SoundPlayer.clip.name : null; }
	/// <summary>
	/// A cell in row 44 of a 0.48 grid. x is -19.56 + 0.48 × column, and y is -11.22 + 21.12 = 9.9,
	/// so column 10 lies at (-14.76, 9.9).
	/// </summary>
	static Vector2 Cell(int column) { return new Vector2(-19.56f + column * 0.48f, -11.22f + 44 * 0.48f); }

	static GameObject Tile(int column) {
		// Null when no child of Map lies within 0.01 of the cell.
		return Engine.Scene.Find(g => g.transform.parent == Find("Map").transform && Vector2.Distance(g.transform.position, Cell(column)) < 0.01f);
	}

	static void Near(Vector2 expected, Vector2 actual) {
		Assert.True(Vector2.Distance(expected, actual) < 0.01f, expected + " expected, " + actual + " found");
	}

	// Player 1's velocity after one frame of walking right from rest.
	static float Push() {
		// The velocity is zeroed first, so the value returned is the gain from a single frame. The
		// axis is then removed so that later frames do not keep walking.
		Body("Player1").velocity = Vector2.zero;
		Input.axes["P1Horizontal"] = 1;
		Engine.Frame();
		Input.axes.Remove("P1Horizontal");
		return Body("Player1").velocity.x;
	}

	// Player 1's stick at full spin.
	static StickController Spin() {
		Input.axes["Horizontal2"] = 1;
		// 175 frames, long enough for the spin to reach its cap of 25.
		Run(3.5f);
		return Get<StickController>("Stick1");
	}

	static ItemController Take(string item, int type) {
		var taken = Get<ItemController>(item);
		// Taking an item switches its collider off, so the collider is switched back on here and
		// the same item can be taken again with a new type.
		taken.GetComponent<CircleCollider2D>().enabled = true;
		taken.ItemType = type;
		Engine.Contact(Find("Player1"), taken.gameObject);
		return taken;
	}

	[Fact]
	public void MenuConfirmPlaysWinAndLoadsTheArenaASecondLater() {
		Load(0);
		Input.keys.Add(KeyCode.Space);
		Engine.Frame();
		Input.keys.Clear();
		Assert.Equal("Win", Playing());
		Run(0.5f);
		// Fire1 is pressed half a second after Space. The menu must still be there 0.9 s after
		// that press and must be replaced by the arena within 0.2 s more.
		Input.buttons.Add("Fire1");
		Engine.Frame();
		Input.buttons.Clear();
		Run(0.9f);
		Assert.NotNull(Find("Menu"));
		Run(0.2f);
		Assert.Null(Find("Menu"));
		Assert.NotNull(Find("Map"));
	}

	[Fact]
	public void ArenaPlacesSpawnsSpotsAndEnemiesParksTheRestAndHoldsTimeThreeSeconds() {
		Load(1);
		// With two pads, Player1 and Player2 spawn on columns 10 and 30. Player3 gets no spawn,
		// and Players 3 and 4 are disabled and parked at x = 1000.
		Near(Cell(10), Get<PlayerController>("Player1").SpawnLocation);
		Near(Cell(30), Get<PlayerController>("Player2").SpawnLocation);
		Assert.Equal(Vector2.zero, Get<PlayerController>("Player3").SpawnLocation);
		var boss = Get<BossController>("Boss");
		Vector2[] spots = { boss.Location1, boss.Location2, boss.Location3, boss.Location4, boss.Location5, boss.Location6 };
		for (int i = 0; i < 6; i++) {
			// The six boss spots are expected on columns 15, 25, 35, 45, 55 and 65.
			Near(Cell(15 + 10 * i), spots[i]);
		}
		Near(Cell(20), Get<EnemyBumpController>("bomber(Clone)").SpawnLoc);
		Near(Cell(60), Get<EnemyBumpController>("gumbo(Clone)").SpawnLoc);
		Assert.NotNull(Get<MapController>("Map").GroundSprites[15].texture);
		Assert.True(Get<PlayerController>("Player2").enabled);
		foreach (string parked in new[] { "Player3", "Player4" }) {
			Assert.False(Get<PlayerController>(parked).enabled);
			Assert.Equal(1000, Find(parked).transform.position.x);
		}
		Run(2.9f);
		// The time scale is still 0 at 2.92 s after loading and back to 1 by 3.12 s.
		Assert.Equal(0, Time.timeScale);
		Run(0.2f);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MapLaysEachTileKindWithItsLookAndNoneOnSpotCells() {
		Load(1);
		var map = Get<MapController>("Map");
		// Each row gives a column, the expected index into GroundSprites, the tag, the layer and
		// whether the collider is on.
		foreach (var (column, sprite, tag, layer, solid) in new[] { (2, 0, "Untagged", 0, false), (8, 1, "Untagged", 0, false), (5, 2, "Untagged", 13, true), (38, 4, "Swing", 4, true), (0, 5, "Spike", 8, true) }) {
			GameObject tile = Tile(column);
			Assert.Equal((sprite, tag, layer, solid), (Array.IndexOf(map.GroundSprites, tile.GetComponentInChildren<SpriteRenderer>().sprite), tile.tag, tile.layer, tile.GetComponent<BoxCollider2D>().enabled));
		}
		Assert.Equal("lava", Tile(0).name);
		// Column 10 is Player1's spawn and column 15 a boss spot, so neither has a tile.
		// Sixty-eight tiles are expected under the map.
		Assert.Null(Tile(10));
		Assert.Null(Tile(15));
		Assert.Equal(68, Engine.Scene.Count(g => g.transform.parent == map.transform));
	}

	[Fact]
	public void EachPlayerWalksOnItsOwnAxesAndPlayerOneRuns() {
		Arena();
		Input.axes["P1Horizontal"] = 1;
		Input.axes["P2Vertical"] = -1;
		Engine.Frame();
		// One frame at full axis adds 0.04 to the velocity, in x for Player1 and in y for Player2.
		Assert.Equal(0.04, Body("Player1").velocity.x, 3);
		Assert.Equal(-0.04, Body("Player2").velocity.y, 3);
		Assert.Equal("run", Skeleton("Player1").AnimationName);
		Input.axes.Clear();
		Engine.Frame();
		Assert.Equal("idle", Skeleton("Player1").AnimationName);
	}

	[Fact]
	public void TheFlowerBoostsWalkingAndAFastSpinSlowsItNoMoreThanTwoAndAHalfTimes() {
		Arena();
		Take("Item1", 4);
		Assert.Equal(0.05, Push(), 3);
		Get<StickController>("Stick1").Faster = true;
		Spin();
		// The flower raises one frame's push from 0.04 to 0.05. A full Faster spin then divides it
		// by 2.5, giving 0.02.
		Assert.Equal(0.02, Push(), 3);
	}

	[Fact]
	public void LavaSinksThePlayerWhoIsParkedAfterASecondAndRespawnsTwoSecondsLater() {
		Arena();
		GameObject player = Find("Player1");
		GameObject lava = Tile(0);
		Engine.Contact(player, lava);
		Assert.StartsWith("Death", Playing());
		// The player is moved to the lava tile's corner plus 0.24, half a cell, on each axis.
		Near(new Vector2(lava.transform.position.x + 0.24f, lava.transform.position.y + 0.24f), player.transform.position);
		Assert.False(player.GetComponent<CircleCollider2D>().enabled);
		Run(0.5f);
		Assert.InRange(player.transform.localScale.x, 0.7f, 0.8f);
		Run(0.52f);
		// About one second after contact the player is parked at x = 1000, back at full scale with
		// the collider on. Respawn comes between 2.92 and 3.12 s after contact.
		Assert.Equal(1000, player.transform.position.x);
		Assert.Equal((1f, true), (player.transform.localScale.x, player.GetComponent<CircleCollider2D>().enabled));
		Run(1.9f);
		Assert.Equal(1000, player.transform.position.x);
		Run(0.2f);
		Near(player.GetComponent<PlayerController>().SpawnLocation, player.transform.position);
		Assert.Equal("Spawn", Playing());
	}

	[Fact]
	public void TouchingAnEnemyHitsItGumSlowsThePlayerThreeSecondsAndABombIsPushedAway() {
		Arena();
		GameObject player = Find("Player1");
		Engine.Contact(player, Find("gumbo(Clone)"));
		Assert.False(Get<EnemyBumpController>("gumbo(Clone)").IsAlive);
		// Gum cuts one frame's push to about a third, 0.04 / 3 ≈ 0.0133, and the push is back to
		// 0.04 after 3 s.
		Assert.Equal(0.0133, Push(), 4);
		Run(3);
		Assert.Equal(0.04, Push(), 3);
		GameObject bomber = Find("bomber(Clone)");
		// The bomber's velocity is expected to gain exactly the x distance from the player to it.
		float pushed = Body("bomber(Clone)").velocity.x + bomber.transform.position.x - player.transform.position.x;
		Engine.Contact(player, bomber);
		Assert.Equal(pushed, Body("bomber(Clone)").velocity.x, 3);
	}

	[Fact]
	public void AnItemGivesItsPowerThenPopsAndVanishes() {
		Arena();
		var stick = Get<StickController>("Stick1");
		var box = stick.GetComponent<BoxCollider2D>();
		ItemController item = Take("Item1", 1);
		Assert.Equal("Pickup", Playing());
		Assert.Equal((true, false, "pickup"), (item.Taken, item.GetComponent<CircleCollider2D>().enabled, Skeleton("Item1").AnimationName));
		Take("Item2", 1);
		// After two type-1 pickups the stick's box is 1.5 high with its centre offset to y = -1.
		Assert.Equal((1.5, -1.0), (Math.Round(box.size.y, 3), (double)box.offset.y));
		Take("Item2", 2);
		Take("Item2", 3);
		Take("Item2", 5);
		Take("Item2", 5);
		Take("Item2", 7);
		Engine.Frame();
		// Only the combined result of types 2, 3, 5, 5 and 7 is checked here, not which type gives
		// which power.
		Assert.Equal((true, true, true, stick.Rainbow), (stick.Harder, stick.Bee.enabled, stick.DuctTape.enabled, stick.Slash.sprite));
		GameObject extra = Engine.Scene.Single(g => g.name == "Stick1(Clone)");
		Assert.Equal((true, 12), (extra.GetComponent<StickController>().altStick, extra.layer));
		Assert.Equal("Swing", Find("Player1").tag);
		Run(0.5f);
		// Half a second after it is taken, the item is moved to (1000, 5000), out of play.
		Near(new Vector2(1000, 5000), item.transform.position);
	}

	[Fact]
	public void PickupsAreLaidAgainWithNewTypesOnlyOnceAllThreeAreTakenAndTheHeartsFollow() {
		Arena();
		Take("Item1", 4);
		Take("Item2", 4);
		Run(0.6f);
		// Two of three taken and 0.6 s gone, Item1 is still taken, so nothing is laid again before
		// the third item is taken.
		Assert.True(Get<ItemController>("Item1").Taken);
		Take("Item3", 4);
		Engine.Frame();
		Run(0.6f);
		Vector2 first = Find("Item1").transform.position;
		// The first item reappears at one of three fixed positions, and all 15 hearts aim at it.
		Assert.Contains(first, new[] { new Vector2(-12, 0), new Vector2(-0.25f, 7.75f), new Vector2(14, 0) });
		foreach (string name in new[] { "Item1", "Item2", "Item3" }) {
			var item = Get<ItemController>(name);
			Assert.Equal((false, true), (item.Taken, item.GetComponent<CircleCollider2D>().enabled));
			Assert.InRange(item.ItemType, 1, 7);
			Assert.NotEqual(6, item.ItemType);
			Assert.True(item.transform.position.x < 500);
		}
		HeartController[] hearts = Engine.Scene.Select(g => g.GetComponent<HeartController>()).Where(h => h != null).ToArray();
		Assert.Equal(15, hearts.Length);
		Assert.All(hearts, h => Near(first, h.Target));
	}

	[Fact]
	public void HeartsDriftToTheirTargetFadeNearItAndStartAgainFromASide() {
		Arena();
		var heart = Engine.Scene.First(g => g.name == "Heart(Clone)").GetComponent<HeartController>();
		heart.Target = new Vector2(5, 0);
		heart.transform.position = new Vector3(-15, 0, 0);
		Engine.Frame();
		// From 20 units behind its target, the heart moves less than 0.1 in one frame.
		Assert.InRange(heart.transform.position.x, -14.99f, -14.9f);
		heart.transform.position = new Vector3(15, 0, 0);
		Engine.Frame();
		Assert.Equal(0.5, heart.GetComponent<SpriteRenderer>().color.a, 2);
		heart.transform.position = new Vector3(7, 0, 0);
		Engine.Frame();
		// A heart 2 past its target starts again at x = -20.
		Assert.Equal(-20, heart.transform.position.x);
	}

	[Fact]
	public void TheSpinAxisBuildsSpeedTurnsTheStickBesideItsPlayerAndShowsTheSlashAbove8() {
		Arena();
		var stick = Get<StickController>("Stick1");
		Input.axes["Horizontal2"] = 1;
		Run(1);
		// After 50 frames the spin is 7.75, and the slash is still hidden. Within 5 more frames
		// the slash shows.
		Assert.Equal(7.75, stick.rotateModifer, 2);
		Assert.False(stick.Slash.enabled);
		Run(0.1f);
		Assert.True(stick.Slash.enabled);
		Assert.InRange(stick.transform.eulerAngles.z, 238.6f, 238.8f);
		Vector3 player = Find("Player1").transform.position;
		// The stick is expected 0.25 above its player's position.
		Near(new Vector2(player.x, player.y + 0.25f), stick.transform.position);
	}

	[Fact]
	public void TheSpinCapsAt25Or35WhenFasterAndReversingOrLettingGoRestartsIt() {
		Arena();
		StickController stick = Spin();
		// The cap may overshoot by up to one step, so a range from 25 to 25.16 is accepted.
		Assert.InRange(stick.rotateModifer, 25, 25.16f);
		Input.axes["Horizontal2"] = -1;
		Engine.Frame();
		// One frame of reversed input drops the spin to 0.155, and half input resets it to 1.
		Assert.Equal(0.155, stick.rotateModifer, 3);
		Input.axes["Horizontal2"] = 0.5f;
		Engine.Frame();
		Assert.Equal(1, stick.rotateModifer);
		stick.Faster = true;
		Input.axes["Horizontal2"] = -1;
		Run(4);
		Assert.InRange(stick.rotateModifer, 35, 35.2f);
	}

	[Fact]
	public void AFullSpinHitOnAGumboKillsItPausesTimeBleedsAndReversesAQuarterOfTheSpin() {
		Arena();
		StickController stick = Spin();
		float speed = stick.rotateModifer;
		Engine.Contact(stick.gameObject, Find("gumbo(Clone)"));
		Assert.False(Get<EnemyBumpController>("gumbo(Clone)").IsAlive);
		// The spin is reversed at a quarter of its size, so 25 becomes -6.25.
		Assert.Equal(-0.25 * speed, stick.rotateModifer, 3);
		Assert.NotNull(Find("Impact(Clone)"));
		Assert.NotNull(Find("Blood(Clone)"));
		float angle = stick.transform.eulerAngles.z;
		Run(0.06f);
		// At 0.06 s after the hit, time still stands still and the stick has not turned. By 0.12 s
		// the time scale is 1 again.
		Assert.Equal((0f, angle), (Time.timeScale, stick.transform.eulerAngles.z));
		Run(0.06f);
		Assert.Equal(1, Time.timeScale);
		angle = stick.transform.eulerAngles.z;
		Engine.Frame();
		// Each frame then turns the stick by 0.3 × the spin, wrapped into 0 to 360. At -6.25 that
		// is -1.875 degrees per frame.
		Assert.Equal((angle + 0.3 * stick.rotateModifer + 360) % 360, stick.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void BossDamageIsTheSpinDoubledWhenHarderAndHitsOf2OrLessAreIgnored() {
		Arena();
		StickController stick = Spin();
		var boss = Get<BossController>("Boss");
		stick.Harder = true;
		float speed = stick.rotateModifer;
		Engine.Contact(stick.gameObject, boss.gameObject);
		// With Harder on, a spin of 25 costs the boss 50, leaving 950.
		Assert.Equal(1000 - 2 * speed, boss.Hitpoints, 2);
		Assert.Equal("Heavy", Playing());
		Run(0.2f);
		Input.axes.Clear();
		Engine.Frame();
		// With the axis let go the spin has restarted near 1, so this hit changes nothing, and
		// time is not paused either.
		Engine.Contact(stick.gameObject, boss.gameObject);
		Assert.Equal(1000 - 2 * speed, boss.Hitpoints, 2);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheStickKnocksRivalsAndBombsAwayButNotItsOwnPlayer() {
		Arena();
		Transform stick = Find("Stick1").transform;
		foreach (string name in new[] { "Player2", "bomber(Clone)" }) {
			float knocked = Body(name).velocity.x + Find(name).transform.position.x - stick.position.x;
			Engine.Contact(stick.gameObject, Find(name));
			// Player2 and the bomber each gain x velocity equal to their x distance from the
			// stick, while the stick's own player stays at rest.
			Assert.Equal(knocked, Body(name).velocity.x, 3);
		}
		Engine.Contact(stick.gameObject, Find("Player1"));
		Assert.Equal(Vector2.zero, Body("Player1").velocity);
	}

	[Fact]
	public void TheBlowThatTakesTheBossBelowZeroRemovesTheStrikersRivals() {
		Arena();
		StickController stick = Spin();
		Get<BossController>("Boss").Hitpoints = 10;
		Engine.Contact(stick.gameObject, Find("Boss"));
		Engine.Frame();
		// After the blow, Player2 and Player3 are expected to be gone while Player1 and Player4
		// remain.
		Assert.Equal((false, false, true, true), (Find("Player2") != null, Find("Player3") != null, Find("Player1") != null, Find("Player4") != null));
	}

	[Fact]
	public void AGumboWandersChasesANearPlayerAndComesHomeAfterDying() {
		Arena();
		GameObject gumbo = Find("gumbo(Clone)");
		var enemy = gumbo.GetComponent<EnemyBumpController>();
		Assert.NotEqual(Vector2.zero, Body("gumbo(Clone)").velocity);
		Assert.Equal("walk", Skeleton("gumbo(Clone)").AnimationName);
		Body("gumbo(Clone)").velocity = Vector2.zero;
		Engine.Trigger(gumbo, Find("Player1"));
		Engine.Frame();
		Assert.Equal("agro", Skeleton("gumbo(Clone)").AnimationName);
		Assert.True(Body("gumbo(Clone)").velocity.x * (Find("Player1").transform.position.x - gumbo.transform.position.x) > 0);
		enemy.SendMessage("HIT");
		Assert.Equal("EnemyGumbo", Playing());
		// Up to 1300 frames, 26 s, are allowed for the gumbo to come back to life. It must then
		// stand on its spawn point.
		for (int i = 0; i < 1300 && !enemy.IsAlive; i++) {
			Engine.Frame();
		}
		Near(enemy.SpawnLoc, gumbo.transform.position);
	}

	[Fact]
	public void AHitBomberNearAPlayerTicksTwoSecondsExplodesAndComesHomeUnlessSummoned() {
		Arena();
		GameObject bomber = Find("bomber(Clone)");
		var enemy = bomber.GetComponent<EnemyBumpController>();
		Engine.Trigger(bomber, Find("Player1"));
		enemy.SendMessage("HIT");
		Run(1.9f);
		// The bomber is still alive and playing "hit" at 1.9 s after the hit, and gone with an
		// Explosion clone by 2.1 s.
		Assert.Equal((true, "hit"), (enemy.IsAlive, Skeleton("bomber(Clone)").AnimationName));
		Run(0.2f);
		Assert.False(enemy.IsAlive);
		Assert.NotNull(Find("Explosion(Clone)"));
		for (int i = 0; i < 1300 && !enemy.IsAlive; i++) {
			Engine.Frame();
		}
		Near(enemy.SpawnLoc, bomber.transform.position);
		enemy.Summoned = true;
		Engine.Trigger(bomber, Find("Player1"));
		enemy.SendMessage("HIT");
		Run(2.1f);
		// A summoned bomber, once exploded, is no longer in the scene.
		Assert.DoesNotContain(bomber, Engine.Scene);
	}

	[Fact]
	public void TheBossJumpsEveryTenSecondsToASpotLandsAndSummonsABomber() {
		Load(1);
		var boss = Get<BossController>("Boss");
		Run(8.2f);
		// "Jump" plays by 8.2 s and "Land" by 9.8 s. The boss stands on a spot 0.22 s later, and
		// the next "Jump" plays about 10 s after the first.
		Assert.Equal("Jump", Playing());
		Run(0.8f);
		Assert.Null(Playing());
		Run(0.8f);
		Assert.Equal("Land", Playing());
		Run(0.22f);
		Vector2 at = boss.transform.position;
		Assert.Contains(at, new[] { boss.Location1, boss.Location2, boss.Location3, boss.Location4, boss.Location5, boss.Location6 });
		Run(3);
		GameObject summoned = Engine.Scene.Single(g => g.name == "bomber(Clone)" && g.GetComponent<EnemyBumpController>().Summoned);
		// The summoned bomber's spawn point is where the boss landed.
		Near(at, summoned.GetComponent<EnemyBumpController>().SpawnLoc);
		Run(5.2f);
		Assert.Equal("Jump", Playing());
	}

	[Fact]
	public void HitsOver2HurtTheBossWithAShakeAndAtZeroItDiesAndBelowMinus100TheEndLoads() {
		Load(1);
		var boss = Get<BossController>("Boss");
		Transform camera = Find("Main Camera").transform;
		// A hit of 2 does nothing. A hit of 3 leaves 997 and shifts the camera by 0.1 in y.
		boss.SendMessage("HIT", 2f);
		Assert.Equal(1000, boss.Hitpoints);
		float y = camera.position.y;
		boss.SendMessage("HIT", 3f);
		Assert.Equal(997, boss.Hitpoints);
		Assert.Equal(0.1, Math.Abs(camera.position.y - y), 3);
		Engine.Frame();
		Assert.Equal((true, true, true, "hit"), (boss.A.enableEmission, boss.B.enableEmission, boss.C.enableEmission, Skeleton("Boss").AnimationName));
		Run(0.5f);
		// Exactly 0 hit points starts the death and plays "Win" without loading the end. Going
		// past -100 loads it.
		boss.SendMessage("HIT", 997f);
		Engine.Frame();
		Assert.Equal(("death", false, "Win"), (Skeleton("Boss").AnimationName, Skeleton("Boss").loop, Playing()));
		Assert.Null(Find("End"));
		Run(0.2f);
		boss.SendMessage("HIT", 101f);
		Engine.Frame();
		Assert.NotNull(Find("End"));
	}

	[Fact]
	public void TheCameraFollowsThePlayersThenTheWeakBossWithOtherMusicAndEscapeLeaves() {
		Load(1);
		var camera = Get<CameraController>("Main Camera");
		Assert.Equal(-0.03, camera.transform.position.x, 3);
		camera.Boss.transform.position = new Vector3(10, 0, 0);
		Get<BossController>("Boss").Hitpoints = 50;
		Engine.Frame();
		// The camera starts at x = -0.03 and moves 1% of the way to the boss each frame: -0.03 +
		// 0.01 × (10 - (-0.03)) ≈ 0.0703.
		Assert.Equal(-0.03 + 0.01 * 10.03, camera.transform.position.x, 3);
		// At 50 hit points the view is expected to zoom to size 4 and switch to the Alternate
		// music.
		Assert.Equal((4f, camera.Alternate, true), (Camera.main.orthographicSize, camera.ThisAudio.clip, camera.ThisAudio.isPlaying));
		Input.keys.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.NotNull(Find("Menu"));
	}

	[Fact]
	public void ASoundPlaysAtASlightlyRandomPitchAndARequestWhileOnePlaysIsDropped() {
		Load(0);
		SFXController.Instance.PlaySound("Heavy");
		Assert.Equal("Heavy", Playing());
		// The pitch may vary by up to 4% either way.
		Assert.InRange(SFXController.Instance.SoundPlayer.pitch, 0.96f, 1.04f);
		// While the 0.5 s "Heavy" clip plays, the new request is dropped. After 0.52 s a request
		// plays.
		SFXController.Instance.PlaySound("Light");
		Assert.Equal("Heavy", Playing());
		Run(0.52f);
		SFXController.Instance.PlaySound("Light");
		Assert.Equal("Light", Playing());
	}

	[Fact]
	public void TheOverlayIsLoadedFromStreamingAssets() {
		Load(1);
		// The Texture2D stub reads only the PNG header, so the height is the only thing checked.
		Assert.Equal(2160, Get<SpriteRenderer>("Overlay").sprite.texture.height);
	}

	[Fact]
	public void AnEffectIsGone125RealSecondsAfterItStartsEvenWhileTimeStandsStill() {
		Load(1);
		// Load(1) leaves the arena in its hold with the time scale at 0, so the effect must be
		// removed by real time. It is still there at 1.22 s and gone by 1.32 s.
		UnityEngine.Object.Instantiate(Get<StickController>("Stick1").Impact);
		Engine.Frame();
		Run(1.2f);
		Assert.NotNull(Find("Impact(Clone)"));
		Run(0.1f);
		Assert.Null(Find("Impact(Clone)"));
	}
}
