/*
 * Each test builds a Play session from saved PlayerPrefs pairs and rides it from the menu into the
 * GameRunning scene through Game. It then feeds the session text commands (click, move, contact,
 * trigger, key, wait) and checks the scene's objects, texts and saved prefs. Engine state is
 * static and replaced on every scene load, so World and Trunk look their objects up again on each
 * read. Game must run first, because Trunk reads PlayerPrefsManager.instance from the loaded menu.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The GameRunning scene's jobs (G1 to G8), then the rules they rest on.</summary>
public class GameTests {

	/// <summary>
	/// This is looked up on every read, so after a restart or an exit it gives the new scene's
	/// controller; G5 and G7 compare instances with Assert.Same and Assert.NotSame for exactly
	/// that.
	/// </summary>
	static WorldController World {
		get { return Play.Get<WorldController>("WorldController"); }
	}

	static GameObject Trunk {
		// The trunk is named after the saved bike, as trunk_City in G1; with no bike saved the
		// tests use trunk_Jobo. Find skips inactive objects and gives null for them.
		get { return GameObject.Find("trunk_" + PlayerPrefsManager.instance.vehicleselection); }
	}

	/// <summary>Saved unlocks of the levels up to that number, so none of them is greyed.</summary>
	static (string, object)[] Unlocked(string level, int number) {
		// Unlocked("Desert2", 4) gives levelLocked1 to levelLocked4 set to 0 plus levelselection
		// "Desert2"; with a number of 0 the range is empty and only the selection is saved, as for
		// the first level of the every-level test.
		return Enumerable.Range(1, number).Select(i => ("levelLocked" + i, (object)0)).Append(("levelselection", level)).ToArray();
	}

	/// <summary>Starts the example and rides from the menu into the saved level, sound on.</summary>
	static Play Game(params (string key, object value)[] saved) {
		// Sound and consent are appended after the caller's pairs. The three ClickNext clicks pass
		// the vehicle, upgrade and level screens, and the 1 s wait lets the new scene run frames
		// before its name is checked.
		var p = new Play(true, saved.Append(("sound", 1)).Append(("gdprAgreed", 1)).ToArray());
		p.Run("click vehicleScreen ClickNext", "click upgradeScreen ClickNext", "click levelScreen ClickNext", "wait 1");
		Assert.Equal("GameRunning", Engine.sceneName);
		return p;
	}

	/// <summary>A wheelie from the start that ends on the front wheel after `meters` and a half.</summary>
	static void Wheelie(Play p, int meters) {
		// The trunk starts at x = 30 (G1) and the tests count 0.15 m per unit, so a 150 m wheelie
		// moves it to 30 + 150.5 / 0.15 ≈ 1033.3, which G6 reads back as 150.5m. The front contact
		// then ends the wheelie.
		p.Run("contact terrain wheel_r 0.1", "move " + Trunk.name + " " + (30 + (meters + 0.5f) / 0.15f) + " 12 0 0", "wait 0.1", "contact terrain wheel_f 0.1");
	}

	static void Finish(Play p) {
		// For Mountain1's 200 m the trunk goes to 200 / 0.15 ≈ 1333.3. The 0.5 s wait lets the
		// finish object appear before the trigger, and the 7 s wait lets the results screen come
		// up.
		p.Run("move " + Trunk.name + " " + (World.levelMeters / 0.15f) + " 12 0 0", "wait 0.5", "trigger finish(Clone) " + Trunk.name, "wait 7");
	}

	[Fact]
	public void G1_TheChosenBikeAndLevelAreSetUpAndFollowTheRide() {
		using (var p = Game(Unlocked("Desert2", 4).Concat(new (string, object)[] { ("vehicleselection", "City"), ("vehicleLocked2", 0),
			("speedCity", 2), ("powerCity", 1), ("weightCity", 3) }).ToArray())) {
			Assert.NotNull(GameObject.Find("City(Clone)"));
			Assert.Equal(30f, Trunk.transform.position.x, 3);
			Assert.Equal(12f, Trunk.transform.position.y, 3);
			// The expected mass for weight level 3 is 1.1 − 3 × 0.04 = 0.98, the same on the wheel
			// as on the trunk.
			Assert.Equal(1.1f - 3 * 0.04f, Trunk.GetComponent<Rigidbody2D>().mass, 5);
			Assert.Equal(1.1f - 3 * 0.04f, GameObject.Find("wheel_f").GetComponent<Rigidbody2D>().mass, 5);
			p.Run("click Controls gasButtonDown", "wait 0.1");
			JointMotor2D motor = Trunk.GetComponents<WheelJoint2D>()[0].motor;
			// This is gas on the City bike with saved speed and power levels; G2's Jobo, with none
			// saved, gets (−600, 28).
			Assert.Equal((-800f, 36f), (motor.motorSpeed, motor.maxMotorTorque));

			GameObject ground = GameObject.Find("terrain");
			Vector2[] points = ground.GetComponent<EdgeCollider2D>().points;
			// The terrain has 4000 edge points, starting at x 1.5 and height 6 and ending at
			// height 0; the mesh has 4 vertices per point, 4 × 4000 = 16000.
			Assert.Equal((4000, 1.5f, 6f, 0f), (points.Length, points[0].x, points[0].y, points[3999].y));
			Assert.Equal(16000, ground.GetComponent<MeshFilter>().mesh.vertices.Length);
			Assert.Equal("Desert2", ground.GetComponent<MeshRenderer>().material.mainTexture.name);
			// A stage part with no file has flat ground, even after a part that has one.
			var terrain = new LoadTerrainTxt();
			Assert.Equal(new float[4000], terrain.loadTerrain(2, "Bottom"));
			Assert.Equal(20f, terrain.loadTerrain(1, "Bottom")[0]);
			// Asking for part 2 again after part 1 checks that part 1's heights do not carry into
			// a part with no file.
			Assert.Equal(new float[4000], terrain.loadTerrain(2, "Bottom"));
			Assert.Equal(new Color(0, 0, 0.545f, 1), World.coinsText.color);
			Assert.Equal("Levels2/sky1", GameObject.Find("sky1").GetComponent<SpriteRenderer>().sprite.name);
			Assert.NotNull(GameObject.Find("terrainObjects"));
			// The level's full 350 m is shown before any wheelie.
			Assert.Equal("0m/350m", World.allWheelieMetersText.text);

			Assert.Equal(90f, GameObject.Find("coin1(Clone)").transform.position.x, 3);
			Assert.Null(GameObject.Find("finish(Clone)"));
			// Moving the trunk to x 200 passes coin1 at x 90, which is then gone, and brings in
			// box1. The camera is expected 15 right of and 3 above the trunk at (200, 12).
			p.Run("move trunk_City 200 12 0 0", "wait 1");
			Assert.Null(GameObject.Find("coin1(Clone)"));
			Assert.NotNull(GameObject.Find("box1(Clone)"));
			Assert.Equal(215f, GameObject.Find("Main Camera").transform.position.x, 3);
			Assert.Equal(15f, GameObject.Find("Main Camera").transform.position.y, 3);
			Assert.Equal(new[] { 180f, 210f, 240f }, new[] { 1, 2, 3 }.Select(i => GameObject.Find("decorations" + i).transform.position.x));
			p.Run("move trunk_City 2400 12 0 0", "wait 0.5");
			Assert.NotNull(GameObject.Find("finish(Clone)"));
			// box1 is searched among all scene objects because Find skips inactive ones; it is
			// expected to have moved on ahead of the trunk at 2400.
			Assert.Contains(Engine.SceneObjects, go => go.name == "box1(Clone)" && go.transform.position.x > 2390f);

			Camera camera = Play.Get<Camera>("Main Camera");
			p.Run("key Z 0.5");
			// Holding Z for 0.5 s widens the view past 16; holding X for 5 s brings it back to 10.
			Assert.True(camera.orthographicSize > 16f);
			p.Run("key X 5");
			Assert.Equal(10f, camera.orthographicSize, 1);
		}
		using (var p = Game(Unlocked("Grand Canyon1", 9))) {
			// A second ride with no bike saved gets Jobo, no terrain objects, another sky and 400
			// m.
			Assert.NotNull(GameObject.Find("Jobo(Clone)"));
			Assert.Null(GameObject.Find("terrainObjects"));
			Assert.Equal("Levels4/sky2", GameObject.Find("sky2").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal("0m/400m", World.allWheelieMetersText.text);
		}
	}

	[Fact]
	public void G2_GasAndBrakeDriveTheMotorsAndTheSoundFollowsSpeed() {
		using (var p = Game()) {
			WheelJoint2D rear = Trunk.GetComponents<WheelJoint2D>()[0];
			HingeJoint2D crank = Trunk.GetComponent<HingeJoint2D>();
			Rigidbody2D body = Trunk.GetComponent<Rigidbody2D>();
			// The move sets the trunk's velocity to (3, 4) at x 40. The 0.2 s rear contact makes
			// the gravel sound, which is silent again after 0.5 s.
			p.Run("move trunk_Jobo 40 12 3 4", "click Controls gasButtonDown", "contact terrain wheel_r 0.2");
			Assert.Equal((-600f, 28f, -400f, 50f), (rear.motor.motorSpeed, rear.motor.maxMotorTorque, crank.motor.motorSpeed, crank.motor.maxMotorTorque));
			Assert.True(World.gasButtonDown);
			Assert.Equal(230f, Play.Get<RectTransform>("gasButton").sizeDelta.y);
			Assert.Equal("7", Play.Get<Controls>("Controls").speedText.text);
			Assert.Equal(0.14f, SoundGameManager.instance.gravelSource.volume, 4);
			p.Run("wait 0.5");
			Assert.Equal(0f, SoundGameManager.instance.gravelSource.volume);

			float torque = body.torque;
			p.Run("click Controls gasButtonUp", "click Controls brakeButtonDown", "wait 0.1");
			// Braking while still rolling forward is expected to lower the body's torque and stop
			// both motors, with the rear torque at 50.
			Assert.True(body.torque < torque);
			Assert.Equal((0f, 50f, 0f), (rear.motor.motorSpeed, rear.motor.maxMotorTorque, crank.motor.motorSpeed));
			p.Run("move trunk_Jobo 40 12 -5 0", "wait 0.1");
			// When rolling backward at −5, the brake drives both motors forward.
			Assert.Equal((600f, 40f, 200f), (rear.motor.motorSpeed, rear.motor.maxMotorTorque, crank.motor.motorSpeed));
			p.Run("click Controls brakeButtonUp", "wait 0.1");
			// Releasing the brake clears the rear speed and the crank torque.
			Assert.Equal((0f, 0f), (rear.motor.motorSpeed, crank.motor.maxMotorTorque));

			torque = body.torque;
			p.Run("key D 0.3");
			// Holding D for 0.3 s raises the body's torque, and holding A for 0.3 s lowers it.
			Assert.True(body.torque > torque);
			torque = body.torque;
			p.Run("key A 0.3");
			Assert.True(body.torque < torque);
		}
	}

	[Fact]
	public void G3_AWheelieCountsMetersAndCoinsWithBonusesAndBanksThemWhenItEnds() {
		using (var p = Game()) {
			p.Run("contact terrain wheel_r 0.1");
			Assert.True(World.wheelie);
			// From x 30 to 200 is (200 − 30) × 0.15 = 25.5 m, shown as 25m with 75 coins.
			p.Run("move trunk_Jobo 200 12 0 0", "wait 0.5");
			Assert.Equal(("25m", "+75", "25m BONUS!"), (World.wheelieMetersText.text, World.wheelieCoinsText.text, World.BonusMetersText.text));
			// (366.7 − 30) × 0.15 ≈ 50.5 m, which is past the 50 m bonus.
			p.Run("move trunk_Jobo 207 12 0 0", "wait 0.05", "move trunk_Jobo 366.7 12 0 0", "wait 0.05");
			Assert.Equal("50m BONUS!", World.BonusMetersText.text);
			// The wheelie's coins stay out of the total until the front wheel lands, which banks
			// 200.
			Assert.Equal("0", World.coinsText.text);
			p.Run("contact terrain wheel_f 0.1");
			Assert.False(World.wheelie);
			Assert.Equal(("50m/200m", "200"), (World.allWheelieMetersText.text, World.coinsText.text));
		}
	}

	[Fact]
	public void G4_CoinsAndDiamondsPayTheLevelsValues() {
		using (var p = Game(Unlocked("Mountain2", 1).Append(("coins", 10)).ToArray())) {
			GameObject coin = GameObject.Find("coin1(Clone)");
			p.Run("trigger trunk_Jobo coin1(Clone)");
			// Starting from 10 saved coins, coin1 pays 5 and counts one pickup.
			Assert.Equal(("15", "+5", "1"), (World.coinsText.text, World.pickCoinsText.text, World.coinsQuantityText.text));
			Assert.Equal("coinSound", SoundGameManager.instance.exfSource.clip.name);
			p.Run("wait 0.3");
			// The picked coin turns inactive within 0.3 s.
			Assert.False(coin.activeSelf);
			p.Run("trigger trunk_Jobo coin2(Clone)", "move trunk_Jobo 150 12 0 0", "wait 0.3",
				"trigger trunk_Jobo diamond1(Clone)", "trigger trunk_Jobo diamond2(Clone)", "trigger trunk_Jobo diamond3(Clone)");
			Assert.Equal(("725", "+400", "5"), (World.coinsText.text, World.pickCoinsText.text, World.coinsQuantityText.text));

			new GameObject("bullet_player(Clone)", typeof(CircleCollider2D));
			// The test makes the bullet with a collider so that Trigger reaches the coin. Find
			// gives null whether the coin ends up inactive or destroyed.
			p.Run("trigger coin1(Clone) bullet_player(Clone)");
			Assert.Null(GameObject.Find("coin1(Clone)"));
		}
	}

	[Fact]
	public void G5_HitsCostEnergyByTheSpeedLostUntilTheBikeCrashesAndTheLevelRestarts() {
		using (var p = Game()) {
			RectTransform bar = World.energyBar.GetComponent<RectTransform>();
			// A pause before the hits must not stop them counting.
			p.Run("key Escape 0.05", "click WorldController Resume", "move trunk_Jobo 40 12 30 0", "wait 0.3", "move trunk_Jobo 60 12 0 0", "contact trunk_Jobo terrain 0.1");
			// Losing a speed of 30 leaves the bar 74 × 2.18 ≈ 161.3 wide.
			Assert.Equal(74f * 2.18f, bar.sizeDelta.x, 2);
			Assert.False(World.playerCrashed);
			// A stop from 100 crashes the bike and empties the bar.
			p.Run("move trunk_Jobo 60 12 100 0", "wait 0.3", "move trunk_Jobo 60 12 0 0", "contact trunk_Jobo terrain 0.1");
			Assert.True(World.playerCrashed);
			Assert.Equal(0f, bar.sizeDelta.x);
			Assert.Contains("text crashedText: CRASHED!", p.Show());
			// After the crash the arm keeps one hinge and the body has none.
			Assert.Single(GameObject.Find("arm").GetComponents<HingeJoint2D>());
			Assert.Empty(GameObject.Find("body").GetComponents<HingeJoint2D>());

			WorldController crashed = World;
			p.Run("wait 1.5");
			// The level restarts between 1.5 and 2 s after the crash with a new controller, and
			// countStart counts both starts.
			Assert.Same(crashed, World);
			p.Run("wait 0.5");
			Assert.NotSame(crashed, World);
			Assert.False(World.playerCrashed);
			Assert.Equal(2, PlayerPrefs.GetInt("countStart"));
		}
	}

	[Fact]
	public void G6_TheFinishPaysStarsSavesTheRecordAndShowsTheResults() {
		using (var p = Game(("coins", 100))) {
			Wheelie(p, 150);
			// This is the 100 saved coins plus 450 for the 150 m wheelie.
			Assert.Equal("550", World.coinsText.text);
			Finish(p);
			Assert.True(World.finished);
			Assert.Equal((3, 150), (World.stars, World.starBonus));
			FinishScreen results = Play.Get<FinishScreen>("finishScreen");
			Assert.False(World.gameScreen.activeSelf);
			// Coins +600 is the wheelie's 450 plus the 150 star bonus.
			Assert.Equal(("Mountain1", "Your wheelie: \n150.5m / 200m", "Coins +600"), (results.levelText.text, results.wheelieText.text, results.coinsText.text));
			Assert.Equal("3 star bonus \n +150 coins", results.starBonus.GetComponent<Text>().text);
			Assert.Equal((true, true, false), (results.starsYellow[2].activeSelf, results.newBestWheelie.activeSelf, results.starsYellow[3].activeSelf));
			Assert.True(results.continueButton.activeSelf);
			// The record is saved as 150.5 and a first finish is counted.
			Assert.Equal((3, 150.5f, 1), (PlayerPrefs.GetInt("levelStarsMountain1"), PlayerPrefs.GetFloat("bestRecordMountain1"), PlayerPrefs.GetInt("countFinish")));

			// The clicks come straight after the scene change, so they must wait for its Starts.
			p.Run("click WorldController Exit true", "click upgradeScreen ClickNext", "click levelScreen ClickLeaderboard");
			// The exit saves 100 + 600 = 700.
			Assert.Equal(700, PlayerPrefs.GetInt("coins"));
			Assert.Contains("text bestRecordText: My record: 150.5m/200m", p.Show());
			// The leaderboard score is 150.5 × 100 = 15050.
			Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID_MOUNTAIN1 15050", p.Output);
			Assert.True(Play.Get<LevelScreen>("levelScreen").star3.activeSelf);
		}
	}

	[Fact]
	public void G7_PauseStopsTimeAndMusicAndRestartAndExitAskFirst() {
		using (var p = Game(("bestRecordMountain1", 42.4f), ("coins", 7))) {
			p.Run("key Escape 0.1");
			// Pausing stops time, shows the pause screen and stops the music; the saved record of
			// 42.4 is shown as 42m.
			Assert.Equal((0f, true, false), (Time.timeScale, World.pauseScreen.activeSelf, SoundGameManager.instance.musicSource.isPlaying));
			Assert.Equal(("Mountain1", "42m"), (World.levelPauseText.text, World.bestRecordPauseText.text));
			p.Run("click WorldController Resume");
			// Resume restores a time scale of 1.3, not 1.
			Assert.Equal((1.3f, false, true), (Time.timeScale, World.pauseScreen.activeSelf, SoundGameManager.instance.musicSource.isPlaying));

			p.Run("click WorldController Pause", "click WorldController AreYouSureRestart");
			Assert.True(World.restartWindow.activeSelf);
			p.Run("click WorldController Restart false");
			// Declining the restart returns to the pause screen; accepting it reloads the level at
			// a time scale of 1.3.
			Assert.Equal((false, true), (World.restartWindow.activeSelf, World.pauseScreen.activeSelf));
			WorldController first = World;
			p.Run("click WorldController Restart true", "wait 0.1");
			Assert.NotSame(first, World);
			Assert.Equal(1.3f, Time.timeScale);

			p.Run("trigger trunk_Jobo coin1(Clone)", "click WorldController Pause", "click WorldController AreYouSureExit");
			Assert.True(World.exitWindow.activeSelf);
			p.Run("click WorldController Exit false");
			Assert.False(World.exitWindow.activeSelf);
			p.Run("click WorldController Exit true", "wait 0.1");
			// The menu runs at scale 1, and the coin picked in the run raises the saved 7 coins to
			// 10.
			Assert.Equal(("Menu", 1f, 10), (Engine.sceneName, Time.timeScale, PlayerPrefs.GetInt("coins")));
			Assert.Equal("10", Play.Get<UpgradeScreen>("upgradeScreen").coinsText.text);
		}
	}

	[Fact]
	public void G8_EffectsPulseFadeAndRemoveThemselves() {
		using (var p = Game()) {
			p.Run("wait 0.1");
			// Within 0.1 s the start text is gone and OnGUI draws an fps label.
			Assert.Null(GameObject.Find("startText"));
			Assert.Contains(Engine.Labels, l => l.EndsWith(" fps)"));

			p.Run("move trunk_Jobo 300 12 0 0", "wait 0.3");
			Bomb bomb = Play.Get<Bomb>("bomb1(Clone)");
			p.Run("trigger bomb1(Clone) trunk_Jobo");
			Assert.True(World.playerCrashed);
			Assert.Equal("explosionSound", SoundGameManager.instance.exfSource.clip.name);
			Assert.True(bomb.explosion.activeSelf);
			GameObject blast = GameObject.Find("blast");
			p.Run("wait 0.3");
			// The destroyed blast is still a live reference, so the test uses the engine's ==,
			// which counts a destroyed object as null, and not Assert.Null.
			Assert.True(blast == null);
			Assert.False(bomb.gameObject.activeSelf);
		}
		using (var p = Game()) {
			// x 1340 is past 1333.3, Mountain1's finish line.
			p.Run("move trunk_Jobo 1340 12 0 0", "wait 0.5", "trigger finish(Clone) trunk_Jobo", "wait 0.2");
			Text finish = World.finishText.GetComponent<Text>();
			float alpha = finish.color.a;
			p.Run("wait 0.2");
			Assert.NotEqual(alpha, finish.color.a);
			// The finish text's alpha changes between reads and stays within 0 to 0.7.
			Assert.InRange(finish.color.a, 0f, 0.7f);
			p.Run("wait 7");
			Transform button = Play.Get<FinishScreen>("finishScreen").continueButton.transform;
			float size = button.localScale.x;
			p.Run("wait 0.2");
			Assert.NotEqual(size, button.localScale.x);
			// The continue button's scale changes between reads and stays within 0.8 to 1.05.
			Assert.InRange(button.localScale.x, 0.8f, 1.05f);

			p.Run("click WorldController Exit true", "wait 0.1");
			Image glow = Play.Get<UpgradeScreen>("upgradeScreen").bonusButton.GetComponent<Image>();
			alpha = glow.color.a;
			p.Run("wait 0.3");
			// After the exit, the bonus button's glow on the upgrade screen keeps changing its
			// alpha.
			Assert.NotEqual(alpha, glow.color.a);
		}
	}

	[Fact]
	public void EveryLevelLoadsWithTheMenusDistanceAndCanBeFinished() {
		for (int i = 0; i < 12; i++) {
			string level = Host.levels[i];
			using (var p = Game(Unlocked(level, i))) {
				int meters = p.Prefs.GetLevelMeters(level);
				// Each level shows the same distance the menu's prefs give for it, and can be
				// finished.
				Assert.Equal(("0m/" + meters + "m", meters), (World.allWheelieMetersText.text, World.levelMeters));
				Finish(p);
				Assert.True(World.finishScreen.activeSelf, level);
			}
		}
	}

	/// <summary>
	/// Wheelie(p, m) rides m + 0.5 m and pays 50 per star. A saved count is replaced only by a
	/// higher one, so 90 m's single star leaves the saved 4.
	/// </summary>
	[Theory]
	[InlineData(89, 0, 0, 0)]
	[InlineData(90, 1, 4, 4)]
	[InlineData(139, 2, 0, 2)]
	[InlineData(179, 4, 0, 4)]
	[InlineData(180, 5, 0, 5)]
	public void StarsFollowTheLevelsThresholdsPayTheirBonusAndOnlyABetterCountIsSaved(int meters, int stars, int saved, int kept) {
		using (var p = Game(("levelStarsMountain1", saved))) {
			Wheelie(p, meters);
			Finish(p);
			Assert.Equal((stars, stars * 50), (World.stars, World.starBonus));
			Assert.Equal(kept, PlayerPrefs.GetInt("levelStarsMountain1"));
		}
	}

	[Fact]
	public void AWheelieStartsOnlyAfterTheFrontWheelIsUpForLongEnough() {
		using (var p = Game()) {
			// The rear contact comes while the 0.3 s front contact still lasts, so no wheelie
			// starts; after 1 s the front contact has ended.
			p.Run("contact terrain wheel_f 0.3", "contact terrain wheel_r 0.1");
			Assert.False(World.wheelie);
			p.Run("wait 1", "contact terrain wheel_r 0.1");
			Assert.True(World.wheelie);
		}
	}

	[Fact]
	public void AirWheelieCoinsAreBankedOnTheRearWheelAndLostOnTheFront() {
		using (var p = Game()) {
			// After 1 s in the air the trunk is moved to 100, showing +200 air coins, which the
			// rear wheel's landing banks.
			p.Run("contact terrain wheel_r 0.1", "wait 1", "move trunk_Jobo 100 12 0 0", "wait 0.05");
			Assert.Equal("+200", World.airWheelieCoinsText.text);
			p.Run("contact terrain wheel_r 0.1");
			Assert.Equal("200", World.coinsText.text);
			p.Run("wait 1.2", "move trunk_Jobo 133.4 12 0 0", "wait 0.05");
			Assert.Equal("+100", World.airWheelieCoinsText.text);
			// Landing on the front wheel drops the +100, so the total is 215, not 315.
			p.Run("contact terrain wheel_f 0.1");
			Assert.Equal("215", World.coinsText.text);
		}
	}

	[Fact]
	public void FlipPayoutsFallOffAfterThreeAndSixAndStopAfterACrash() {
		using (var p = Game(("vehicleselection", "Vintage"), ("vehicleLocked1", 0), ("wheelieCoins", 2))) {
			int[] paid = new int[8];
			for (int i = 0; i < 8; i++) {
				// Each of the first seven rounds turns a full circle in 90° steps; the eighth
				// turns the other way and stops at 300.
				foreach (int angle in i < 7 ? new[] { 90, 180, 270, 0 } : new[] { 270, 180, 90, 300 }) {
					p.Run("move trunk_Vintage 30 12 0 0 " + angle, "wait 0.05");
				}
				paid[i] = int.Parse(World.coinsText.text);
			}
			// The payouts per round are 50, 50, 50, then 20, 20, 20, then 4, 4.
			Assert.Equal(new[] { 50, 100, 150, 170, 190, 210, 214, 218 }, paid);
			Assert.Equal(("FLIP", "+4"), (World.FlipText.text, World.FlipCoinsText.text));

			p.Run("contact terrain head 0.1");
			Assert.True(World.playerCrashed);
			foreach (int angle in new[] { 90, 180, 270, 0 }) {
				p.Run("move trunk_Vintage 30 12 0 0 " + angle, "wait 0.05");
			}
			p.Run("trigger trunk_Vintage coin1(Clone)");
			// After the crash, neither the flip nor the coin pays anything.
			Assert.Equal("218", World.coinsText.text);
		}
	}
}
