/*
 * Tests of the menu scene that drive it through the Play harness. Each test opens a Play session,
 * sometimes with PlayerPrefs values seeded as name and value pairs, and sends it text commands
 * through Run ("click object Method args", "scroll", "key", "wait"). It then checks scene objects,
 * PlayerPrefs and the harness's Output and Show text. Sessions built with false keep what earlier
 * sessions saved (M1 and M6 depend on this), so a test can play across a simulated restart. The
 * static properties look up the controller and its screens by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Menu scene's jobs (M1 to M14), then the rules they rest on.</summary>
public class MenuTests {

	/// <summary>
	/// Each access looks the controller up again by name, so every test reaches the current
	/// session's scene rather than one kept from an earlier session.
	/// </summary>
	static MenuController Menu {
		get { return Play.Get<MenuController>("MenuController"); }
	}

	/// <summary>
	/// The screen properties go through Menu each time and read the component from the GameObject
	/// that the controller references.
	/// </summary>
	static VehicleScreen Vehicle {
		get { return Menu.vehicleScreen.GetComponent<VehicleScreen>(); }
	}

	static UpgradeScreen Upgrade {
		get { return Menu.upgradeScreen.GetComponent<UpgradeScreen>(); }
	}

	static LevelScreen Level {
		get { return Menu.levelScreen.GetComponent<LevelScreen>(); }
	}

	/// <summary>
	/// The sound manager is reached through its static instance, not by name.
	/// </summary>
	static SoundMenuManager Sound {
		get { return SoundMenuManager.instance; }
	}

	[Fact]
	public void M1_ProgressLoadsWithDefaultsSurvivesARestartAndIsDeleted() {
		using (var p = new Play()) {
			// A first run starts at the first level and first bike with no coins.
			Assert.Equal(("Mountain1", "Jobo", 0), (p.Prefs.levelselection, p.Prefs.vehicleselection, p.Prefs.coins));
			// A 0 marks an unlocked bike: only Jobo starts free. M5 shows a purchase turning a 1
			// into a 0.
			Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 1 }, p.Prefs.vehicleLocked);
			Assert.Equal((0, 1), (p.Prefs.levelLocked[0], p.Prefs.levelLocked[1]));
			// These two commands are the first half of the restart check. Turning sound on and
			// scrolling to 0.17 (Vintage, as in M5) are saved here and read back by the next
			// session.
			p.Run("click MenuController ToggleSound", "scroll scrollRect 0.17");
		}
		using (var p = new Play(false, ("coins", 20000))) {
			// Because Vintage was saved as the selection, ClickNext here opens its unlock window.
			// The level chain likewise buys Mountain2 by clicking Next on a locked level and
			// confirming.
			p.Run("click vehicleScreen ClickNext", "click vehicleScreen UnlockYes", "click vehicleScreen ClickNext",
				"click upgradeScreen OpenUpgradeWindow power", "click upgradeScreen PlusUpgrade", "click upgradeScreen ClickNext",
				"click levelScreen ClickLevel Mountain2", "click levelScreen ClickNext", "click levelScreen UnlockYes");
		}
		// Written straight into PlayerPrefs between sessions, to check that loading reads the
		// per-level keys for the selected level (Mountain2).
		PlayerPrefs.SetInt("levelStarsMountain2", 4);
		PlayerPrefs.SetFloat("bestRecordMountain2", 150.5f);
		using (var p = new Play(false)) {
			// Expected coins: 20000, less 3000 for Vintage (its price in M5), less 180 for one
			// power upgrade, less 2000 for Mountain2 (its price in M11), which leaves 14820.
			Assert.Equal(("Vintage", 0, 1, 20000 - 3000 - 180 - 2000), (p.Prefs.vehicleselection, p.Prefs.vehicleLocked[1], p.Prefs.sound, p.Prefs.coins));
			Assert.Equal(("Mountain2", 0, 1), (p.Prefs.levelselection, p.Prefs.levelLocked[1], p.Prefs.powerLevel));
			Assert.Equal((4, 150.5f), (p.Prefs.levelStars, p.Prefs.bestRecord));

			// Captured before deletion so the window's state can still be checked after the data
			// is gone.
			GameObject deleteWindow = p.Prefs.deleteWindow;
			p.Run("click PlayerPrefsManager OpenDeleteWindow true");
			Assert.True(deleteWindow.activeSelf);
			p.Run("click PlayerPrefsManager OpenDeleteWindow false");
			Assert.False(deleteWindow.activeSelf);
			// Confirming the delete closes the window and removes saved keys. The next session
			// shows everything back at the defaults, sound off included.
			p.Run("click PlayerPrefsManager OpenDeleteWindow true", "click PlayerPrefsManager DeleteSaveData");
			Assert.False(deleteWindow.activeSelf);
			Assert.False(PlayerPrefs.HasKey("coins"));
		}
		using (var p = new Play(false)) {
			Assert.Equal(("Mountain1", "Jobo", 0, 0), (p.Prefs.levelselection, p.Prefs.vehicleselection, p.Prefs.coins, p.Prefs.sound));
		}
	}

	[Fact]
	public void M2_NextAndBackMoveBetweenTheScreensAndTheTitleScreenOpensTheVehicleScreen() {
		using (var p = new Play(true, ("coins", 42))) {
			// With a seeded coin count the session opens on the vehicle screen, and the title
			// screen's label shows the seeded 42.
			Assert.True(Menu.vehicleScreen.activeSelf);
			Assert.False(Menu.upgradeScreen.activeSelf || Menu.levelScreen.activeSelf);
			Assert.Equal("42", Play.Get<StartScreen>("startScreen").coinsText.text);

			p.Run("click vehicleScreen ClickNext");
			Assert.Equal((false, true, false), (Menu.vehicleScreen.activeSelf, Menu.upgradeScreen.activeSelf, Menu.levelScreen.activeSelf));
			Assert.Equal("UPGRADE Jobo", Upgrade.headerText.text);
			p.Run("click upgradeScreen ClickNext");
			Assert.Equal((false, false, true), (Menu.vehicleScreen.activeSelf, Menu.upgradeScreen.activeSelf, Menu.levelScreen.activeSelf));
			p.Run("click levelScreen ClickBack");
			Assert.True(Menu.upgradeScreen.activeSelf);
			p.Run("click upgradeScreen ClickBack");
			Assert.True(Menu.vehicleScreen.activeSelf);
			// Clicking a method on a screen that is not active does not throw. The harness writes
			// a message to Output instead.
			p.Run("click upgradeScreen ClickNext");
			Assert.Contains("No active object named upgradeScreen", p.Output);

			// ClickSingle on the title screen leads back to the vehicle screen even when the
			// upgrade screen was open.
			p.Run("click vehicleScreen ClickNext", "click startScreen ClickSingle");
			Assert.Equal((true, false), (Menu.vehicleScreen.activeSelf, Menu.upgradeScreen.activeSelf));

			// The multiplayer button loads its scene, which the host does not have.
			p.Run("click startScreen ClickMulti");
			// The loading screen is shown before the scene load fails, so it stays up with the
			// vehicle screen hidden.
			Assert.Equal((true, false), (Menu.gameLoadScreen.activeSelf, Menu.vehicleScreen.activeSelf));
			Assert.Contains("The host has no scene named Multiplayer", p.Output);
		}
		// A saved fromGameScreen flag of 1 opens straight on the upgrade screen, as after
		// returning from a game.
		using (var p = new Play(true, ("fromGameScreen", 1))) {
			Assert.Equal((false, true), (Menu.vehicleScreen.activeSelf, Menu.upgradeScreen.activeSelf));
		}
	}

	[Fact]
	public void M3_SoundTogglesTheMusicAndGatesClicksAndCash() {
		using (var p = new Play()) {
			// Sound starts off: the soundOff marker is shown, no music plays and clicks play no
			// effect.
			Assert.True(Menu.soundOff.activeSelf);
			Assert.False(Sound.musicSource.isPlaying);
			p.Run("click vehicleScreen ClickNext");
			Assert.False(Sound.exfSource.isPlaying);

			p.Run("click MenuController ToggleSound");
			Assert.False(Menu.soundOff.activeSelf);
			// Once sound is on, Show lists the playing clips as "sound name" entries, and the menu
			// music is among them.
			Assert.Contains("sound menuMusic", p.Show());
			p.Run("click upgradeScreen OpenUpgradeWindow speed");
			Assert.Equal((true, "menuClickSound"), (Sound.exfSource.isPlaying, Sound.exfSource.clip.name));
			p.Run("click upgradeScreen DevBuyCoins");
			// DevBuyCoins replaces the click clip with the cash clip on the same effects source.
			Assert.Equal("cashSound", Sound.exfSource.clip.name);

			p.Run("wait 1", "click MenuController ToggleSound", "click upgradeScreen DevBuyCoins");
			Assert.True(Menu.soundOff.activeSelf);
			// After sound is turned off again, a further cash click adds no sound entry.
			Assert.DoesNotContain("sound ", p.Show());
		}
	}

	[Fact]
	public void M4_ScrollingTheBikeListShowsTheBikeAndSavesTheChoice() {
		using (var p = new Play()) {
			// With seven bikes, 0.5 lands on index 3 (0.5 × 6 = 3), Hybrid, and 0 lands on Jobo.
			p.Run("scroll scrollRect 0.5");
			string screen = p.Show();
			Assert.Contains("text vehicleNameText: Hybrid", screen);
			Assert.Contains("text infoText: Wheelie coins: 4/m", screen);
			Assert.Contains("text priceText: Unlock price: 35000", screen);
			// Only the selected locked bike's lock is fully opaque. Other locks, like Ultimate's
			// at index 4, are dimmed to alpha 0.2.
			Assert.True(Vehicle.lockImages[3].activeSelf);
			Assert.False(Vehicle.lockImages[0].activeSelf);
			Assert.Equal((1f, 0.2f), (Vehicle.lockImages[3].GetComponent<Image>().color.a, Vehicle.lockImages[4].GetComponent<Image>().color.a));
			Assert.False(Vehicle.vehicleImages[2].GetComponent<Button>().interactable);
			Assert.Equal(170f, Vehicle.selectionKnob.transform.localPosition.x);
			// Scrolling saves the selection and its wheelie coin rate even though Hybrid is still
			// locked.
			Assert.Equal(("Hybrid", 4), (PlayerPrefs.GetString("vehicleselection"), PlayerPrefs.GetInt("wheelieCoins")));

			p.Run("scroll scrollRect 0");
			// Jobo costs nothing, so its price label is empty.
			Assert.Equal(("Jobo", ""), (Vehicle.vehicleNameText.text, Vehicle.priceText.text));
		}
	}

	[Fact]
	public void M5_ALockedBikeIsBoughtOnlyWithEnoughCoins() {
		using (var p = new Play()) {
			p.Run("scroll scrollRect 0.17", "click vehicleScreen ClickNext");
			Assert.True(Vehicle.unlockWindow.activeSelf);
			// With 0 coins the unlock window opens but shows "need money" in place of the button
			// and no price. Confirming then changes nothing.
			Assert.Equal((false, true, ""), (Vehicle.unlockButton.activeSelf, Vehicle.needMoneyText.activeSelf, Vehicle.priceUnlockText.text));
			p.Run("click vehicleScreen UnlockYes");
			Assert.Equal((1, 0), (p.Prefs.vehicleLocked[1], p.Prefs.coins));
		}
		using (var p = new Play(true, ("coins", 5000))) {
			p.Run("scroll scrollRect 0.17", "click vehicleScreen ClickNext");
			Assert.Equal("Unlock Vintage", Vehicle.vehicleText.text);
			// With 5000 coins the 3000 price is shown and the button is available.
			Assert.Equal((true, false, "Price: 3000"), (Vehicle.unlockButton.activeSelf, Vehicle.needMoneyText.activeSelf, Vehicle.priceUnlockText.text));
			p.Run("click vehicleScreen UnlockYes");
			Assert.False(Vehicle.unlockWindow.activeSelf);
			// Buying clears the saved lock flag and takes off the price: 5000 − 3000 = 2000. The
			// price label and lock image then clear, and Next goes on to the upgrade screen.
			Assert.Equal((0, 2000), (PlayerPrefs.GetInt("vehicleLocked1"), PlayerPrefs.GetInt("coins")));
			Assert.Equal(("", "2000"), (Vehicle.priceText.text, Vehicle.coinsText.text));
			Assert.False(Vehicle.lockImages[1].activeSelf);
			p.Run("click vehicleScreen ClickNext");
			Assert.Equal("UPGRADE Vintage", Upgrade.headerText.text);
		}
	}

	[Fact]
	public void M6_ThePrivacyWindowShowsUntilClosedAndOpensThePolicy() {
		using (var p = new Play()) {
			// A fresh start shows the privacy window. Reading the policy sends an OpenURL line to
			// Output, and closing it is remembered by the next non-fresh session.
			Assert.True(Vehicle.GDPRWindow.activeSelf);
			p.Run("click vehicleScreen ReadGDPR");
			Assert.Contains("OpenURL https://policy.example/privacy-policy", p.Output);
			p.Run("click vehicleScreen CloseGDPR");
			Assert.False(Vehicle.GDPRWindow.activeSelf);
		}
		using (var p = new Play(false)) {
			Assert.False(Vehicle.GDPRWindow.activeSelf);
		}
	}

	[Fact]
	public void M7_TheExitPromptClosesOrQuitsOnTheVehicleAndTitleScreens() {
		using (var p = new Play()) {
			p.Run("click vehicleScreen AreYouSureExit");
			Assert.True(Vehicle.exitWindow.activeSelf);
			p.Run("click vehicleScreen Exit false");
			Assert.False(Vehicle.exitWindow.activeSelf);
			// After the prompt is dismissed, Escape (the key command, with its 0.1 argument) opens
			// it again just as AreYouSureExit does.
			p.Run("click vehicleScreen ClickBack", "click vehicleScreen Exit false", "key Escape 0.1");
			Assert.True(Vehicle.exitWindow.activeSelf);
			// On the vehicle screen, quitting is seen through Engine.quit. The title screen's quit
			// shows up as an Application.Quit line in Output.
			Assert.False(Engine.quit);
			p.Run("click vehicleScreen Exit true");
			Assert.True(Engine.quit);
		}
		using (var p = new Play()) {
			StartScreen start = Play.Get<StartScreen>("startScreen");
			// On the title screen ClickBack opens the exit prompt, and AreYouSureExit opens it
			// too.
			p.Run("click startScreen ClickBack");
			Assert.True(start.exitWindow.activeSelf);
			p.Run("click startScreen Exit false");
			Assert.False(start.exitWindow.activeSelf);
			p.Run("click startScreen AreYouSureExit", "click startScreen Exit true");
			Assert.Contains("Application.Quit", p.Output);
		}
	}

	[Fact]
	public void M8_UpgradesArePaidShownAndKeptPerBike() {
		using (var p = new Play(true, ("coins", 100), ("vehicleLocked1", 0))) {
			p.Run("click vehicleScreen ClickNext", "click upgradeScreen OpenUpgradeWindow speed");
			// Jobo's first speed level costs 80 of the 100 coins.
			Assert.Equal(("Upgrade speed", "PRICE: 80", "Faster bike!"), (Upgrade.windowHeaderText.text, Upgrade.windowPriceText.text, Upgrade.windowDescriptionText.text));
			p.Run("click upgradeScreen PlusUpgrade");
			// After buying, 20 coins remain and the next level costs 140, so Jobo's speed price
			// rises by 60 per level. One bar lights for level 1.
			Assert.Equal((20, "PRICE: 140"), (p.Prefs.coins, Upgrade.price_speedText.text));
			Assert.Equal((true, false), (Upgrade.speedBars[0].activeSelf, Upgrade.speedBars[1].activeSelf));
			p.Run("click upgradeScreen OpenUpgradeWindow speed");
			// With 20 coins the window explains the shortfall and hides the button. PlusUpgrade
			// then leaves both coins and level unchanged.
			Assert.Equal(("You need more coins", "", false), (Upgrade.windowDescriptionText.text, Upgrade.windowPriceText.text, Upgrade.upgradeButton.activeSelf));
			p.Run("click upgradeScreen PlusUpgrade");
			Assert.Equal((20, 1), (p.Prefs.coins, PlayerPrefs.GetInt("speedJobo")));
			p.Run("click upgradeScreen MinusUpgrade");
			// MinusUpgrade lowers the level back to 0 without a refund: coins stay at 20 while the
			// price returns to 80.
			Assert.Equal((0, 20, "PRICE: 80"), (PlayerPrefs.GetInt("speedJobo"), p.Prefs.coins, Upgrade.price_speedText.text));
			Assert.False(Upgrade.speedBars[0].activeSelf);

			// Setting every upgrade to 7 and reopening the tires window shows the maximum message,
			// and the seventh bar (index 6) lights.
			p.Run("click upgradeScreen OpenUpgradeWindow tires", "click upgradeScreen SetAllUpgrades 7", "click upgradeScreen OpenUpgradeWindow tires");
			Assert.Equal(("Upgrade is maximum", "", false), (Upgrade.windowDescriptionText.text, Upgrade.windowPriceText.text, Upgrade.upgradeButton.activeSelf));
			Assert.True(Upgrade.tiresBars[6].activeSelf);
			// At tires level 7 the friction on the shared material is 0.1 + 7 × 0.038 = 0.366.
			Assert.Equal(0.1f + 7 * 0.038f, Host.gearMaterial.friction, 5);
			p.Run("click upgradeScreen ClickColor 2");
			Assert.Equal((7, 2), (PlayerPrefs.GetInt("tiresJobo"), PlayerPrefs.GetInt("colorselectionJobo")));

			// Levels and colour are stored per bike under keys suffixed with the bike name.
			// Switching to Vintage shows its own level 0 and price 180, and Jobo's 7 is kept.
			p.Run("click upgradeScreen ClickBack", "scroll scrollRect 0.17", "click vehicleScreen ClickNext");
			Assert.Equal(("UPGRADE Vintage", "PRICE: 180"), (Upgrade.headerText.text, Upgrade.price_tiresText.text));
			Assert.False(Upgrade.tiresBars[0].activeSelf);
			p.Run("click upgradeScreen ClickNext");
			// Moving on to the level screen applies Vintage's tires level 0, giving friction 0.08.
			Assert.Equal(0.08f, Host.gearMaterial.friction, 5);
			Assert.Equal((0, 7), (PlayerPrefs.GetInt("tiresVintage"), PlayerPrefs.GetInt("tiresJobo")));
		}
	}

	[Fact]
	public void M9_TheBonusVideoPaysOnceOnEveryThirdFinish() {
		// The seeds meet every bonus condition: coming from a game, a third finish and an ad
		// allowed.
		using (var p = new Play(true, ("fromGameScreen", 1), ("countFinish", 3), ("adAllowed", 1), ("coins", 10))) {
			Assert.True(Upgrade.bonusButton.GetComponent<Button>().interactable);
			Assert.True(Upgrade.bonusGlow.activeSelf);
			Assert.Equal("GET\n96\nCOINS", Upgrade.bonusButtonText.text);
			p.Run("click upgradeScreen ClickBonus");
			// The button's label and the window both show the same reward, 96 coins.
			Assert.Equal((true, "Watch video and get \n96 coins!"), (Upgrade.bonusWindow.activeSelf, Upgrade.bonusCoinsText.text));
			p.Run("click upgradeScreen ClickShowAd");
			Assert.Contains("Ad shown: rewardedVideo", p.Output);
			// Watching the ad adds 96 to the 10 coins, 106 in total. The button is then disabled,
			// its alpha effect stopped, the glow and window hidden, and its text faded to alpha
			// 0.3, so the reward can be taken only once.
			Assert.Equal((106, "106"), (p.Prefs.coins, Upgrade.coinsText.text));
			Assert.False(Upgrade.bonusButton.GetComponent<Button>().interactable);
			Assert.False(Upgrade.bonusButton.GetComponent<EffectAlpha>().enabled);
			Assert.Equal((false, false), (Upgrade.bonusGlow.activeSelf, Upgrade.bonusWindow.activeSelf));
			Assert.Equal(0.3f, Upgrade.bonusButtonText.color.a);
		}
		using (var p = new Play(true, ("fromGameScreen", 1), ("countFinish", 1), ("adAllowed", 1), ("coins", 10))) {
			p.Run("click upgradeScreen ClickBonus", "click upgradeScreen ClickShowAd");
			// On a first finish the button cannot be pressed, so the window never opens and coins
			// stay at 10.
			Assert.Contains("The button bonusButton can't be pressed", p.Output);
			Assert.Equal((10, false), (p.Prefs.coins, Upgrade.bonusWindow.activeSelf));
		}
	}

	[Theory]
	[InlineData(1, 3, 1, true)]
	[InlineData(1, 0, 1, true)]
	[InlineData(1, 4, 1, false)]
	[InlineData(1, 3, 0, false)]
	[InlineData(0, 3, 1, false)]
	public void TheBonusIsOfferedOnlyFromAGameOnAThirdFinishWhileAnAdIsAllowed(int fromGame, int finishes, int adAllowed, bool offered) {
		// Cases: finishes of 0 and 3 are offered, 4 is not, and either flag at 0 blocks the offer.
		// In the fromGame 0 case it is this ClickNext that opens the upgrade screen.
		using (var p = new Play(true, ("fromGameScreen", fromGame), ("countFinish", finishes), ("adAllowed", adAllowed))) {
			p.Run("click vehicleScreen ClickNext");
			Assert.Equal(offered, Upgrade.bonusButton.GetComponent<Button>().interactable);
			// Opening the upgrade screen always clears fromGameScreen. adAllowed is cleared only
			// when the bonus is offered and otherwise keeps its seeded value.
			Assert.Equal(0, PlayerPrefs.GetInt("fromGameScreen"));
			Assert.Equal(offered ? 0 : adAllowed, PlayerPrefs.GetInt("adAllowed"));
		}
	}

	[Fact]
	public void M10_ClickLevelShowsTheLevelAndNextStartsIt() {
		using (var p = new Play(true, ("levelStarsMountain1", 3), ("bestRecordMountain1", 123.456f))) {
			p.Run("click vehicleScreen ClickNext", "click upgradeScreen ClickNext", "click levelScreen ClickLevel Grand Canyon1");
			// A locked level shows its unlock price in the record label, is marked with both its
			// lock and its selection image, and shows no stars.
			Assert.Equal(("Grand Canyon1", "Unlock price: 260000"), (Level.levelNameText.text, Level.bestRecordText.text));
			Assert.True(Level.lockImages[9].activeSelf);
			Assert.True(Level.selectionImages[9].activeSelf);
			Assert.False(Level.star1.activeSelf);

			p.Run("click levelScreen ClickLevel Mountain1");
			// The saved 123.456 is shown to one decimal, against Mountain1's 200m distance, and
			// three saved stars light star1 to star3.
			Assert.Equal("My record: 123.5m/200m", Level.bestRecordText.text);
			Assert.Equal((true, true, true, false), (Level.star1.activeSelf, Level.star2.activeSelf, Level.star3.activeSelf, Level.star4.activeSelf));
			Assert.False(Level.lockImages[0].activeSelf);
			Assert.Equal("Mountain1", PlayerPrefs.GetString("levelselection"));

			p.Run("click levelScreen ClickNext");
			// Next on an unlocked level loads the game scene.
			Assert.Equal("GameRunning", Engine.sceneName);
		}
	}

	[Fact]
	public void M11_TheNextLockedLevelIsBoughtAndLaterLocksAreGreyedAndIgnoreNext() {
		using (var p = new Play(true, ("coins", 3000))) {
			// Mountain3 is selected while Mountain2 is still locked, so Next opens no window and
			// Mountain3's lock is greyed to 0.7.
			p.Run("click vehicleScreen ClickNext", "click upgradeScreen ClickNext", "click levelScreen ClickLevel Mountain3", "click levelScreen ClickNext");
			Assert.False(Level.unlockWindow.activeSelf);
			Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 1f), Level.lockImages[2].GetComponent<Image>().color);
			Assert.Equal(Color.white, Level.lockImages[1].GetComponent<Image>().color);

			p.Run("click levelScreen ClickLevel Mountain2", "click levelScreen ClickNext");
			Assert.True(Level.unlockWindow.activeSelf);
			Assert.Equal((true, "Price: 2000"), (Level.unlockButton.activeSelf, Level.priceUnlockText.text));
			p.Run("click levelScreen UnlockYes");
			// Buying Mountain2 takes 2000 of the 3000 coins. Its record label then switches from
			// price to distance.
			Assert.Equal((0, 1000), (PlayerPrefs.GetInt("levelLocked1"), PlayerPrefs.GetInt("coins")));
			Assert.Equal("My record: 0m/250m", Level.bestRecordText.text);
			// Mountain3 is now the next locked level, so its lock turns white.
			Assert.Equal(Color.white, Level.lockImages[2].GetComponent<Image>().color);

			p.Run("click levelScreen ClickLevel Mountain3", "click levelScreen ClickNext");
			// With 1000 coins Mountain3 cannot be afforded, and confirming leaves it locked and
			// the coins unchanged.
			Assert.Equal((false, true), (Level.unlockButton.activeSelf, Level.needMoneyText.activeSelf));
			p.Run("click levelScreen UnlockYes");
			Assert.Equal((1, 1000), (p.Prefs.levelLocked[2], p.Prefs.coins));
		}
	}

	[Fact]
	public void M12_DevCoinsAddAThousandOnTheLevelScreenAndTenThousandOnTheUpgradeScreen() {
		using (var p = new Play()) {
			p.Run("click vehicleScreen ClickNext", "click upgradeScreen DevBuyCoins");
			// The upgrade screen's dev button adds 10000, the level screen's adds 1000, and each
			// screen's label follows the saved total.
			Assert.Equal(("10000", 10000), (Upgrade.coinsText.text, PlayerPrefs.GetInt("coins")));
			p.Run("click upgradeScreen ClickNext", "click levelScreen DevBuyCoins");
			Assert.Equal(("11000", 11000), (Level.coinsText.text, PlayerPrefs.GetInt("coins")));
		}
	}

	[Fact]
	public void M13_PlayGamesSignsInAndBothServicesPostToAndShowTheChosenBoard() {
		using (var p = new Play()) {
			// The session starts signed in, and the flag is also saved.
			Assert.True(p.Prefs.loggedIn);
			Assert.Equal(1, PlayerPrefs.GetInt("loggedIn"));
			p.Run("click GooglePGames LogOut");
			Assert.False(Social.localUser.authenticated);
			// After LogOut, the level screen's LoginDev signs the local user in again.
			p.Run("click vehicleScreen ClickNext", "click upgradeScreen ClickNext", "click levelScreen LoginDev");
			Assert.True(Social.localUser.authenticated);
			p.Run("click levelScreen ClickLevel Desert1", "click levelScreen ClickLeaderboard");
			// The leaderboard for the selected level is shown, and it reports no score.
			Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID_DESERT1 no score", p.Output);

			p.Run("click AppleGameCenter AuthenticateUser", "click AppleGameCenter SetCurrentLeaderboard Grand Canyon2",
				"click AppleGameCenter PostScoreOnLeaderBoard 500", "click AppleGameCenter PostScoreOnLeaderBoard 300",
				"click AppleGameCenter ShowLeaderBoard");
			Assert.True(Play.Get<AppleGameCenter>("AppleGameCenter").loginSuccessful);
			Assert.Contains("Successfully uploaded", p.Output);
			Assert.Contains("grand2.leaderboard 500", p.Output);
		}
	}

	[Fact]
	public void M14_TheStarsLabelSumsTheSavedStarsOfAllLevels() {
		using (var p = new Play(true, ("levelStarsMountain1", 3), ("levelStarsGrand Canyon3", 5))) {
			p.Run("click vehicleScreen ClickNext", "click upgradeScreen ClickNext");
			// Saved stars for Mountain1 (3) and Grand Canyon3 (5) sum to 8 out of 60.
			Assert.Equal("8/60", Play.Get<Text>("starsText").text);
		}
	}

	[Fact]
	public void EachSavedBikeReopensOnItsOwnPlaceInTheList() {
		// The three arrays run in list order, so index i of each belongs to the same bike.
		string[] names = { "Jobo", "Vintage", "City", "Hybrid", "Ultimate", "Ultra", "Fatbike" };
		string[] rates = { "1", "2", "3", "4", "5", "6", "7" };
		int[] prices = { 0, 3000, 10000, 35000, 95000, 160000, 320000 };
		for (int i = 0; i < names.Length; i++) {
			// Each pass seeds only the saved bike name, then checks that the vehicle screen opens
			// on that bike with its rate and price.
			using (var p = new Play(true, ("vehicleselection", names[i]))) {
				Assert.Equal(names[i], Vehicle.vehicleNameText.text);
				Assert.Equal("Wheelie coins: " + rates[i] + "/m", Vehicle.infoText.text);
				Assert.Equal(i == 0 ? "" : "Unlock price: " + prices[i], Vehicle.priceText.text);
			}
		}
	}

	[Theory]
	[InlineData("Vintage", 2, "PRICE: 480", "PRICE: 460")]
	[InlineData("Fatbike", 1, "PRICE: 7600", "PRICE: 7500")]
	public void UpgradePricesRiseByTheBikesStepPerLevel(string bike, int level, string speedPrice, string weightPrice) {
		// The selected bike's speed and weight levels are seeded under keys with the bike's name.
		using (var p = new Play(true, ("vehicleselection", bike), ("speed" + bike, level), ("weight" + bike, level))) {
			// OpenScreen on the controller opens the upgrade screen directly, and both price
			// labels then reflect the seeded level for that bike.
			p.Run("click MenuController OpenScreen upgradeScreen");
			Assert.Equal((speedPrice, weightPrice), (Upgrade.price_speedText.text, Upgrade.price_weightText.text));
		}
	}
}
