/*
 * Builds the menu scene's objects in one pass. Build makes the preference and sound managers, the
 * platform objects, the menu controller with its top panel and load screen, and the start screen.
 * It then hands the screens made by VehicleScreen, UpgradeScreen and LevelScreen to the menu
 * controller. Each screen helper creates its root, fills the script's fields and wires buttons'
 * onClick to the script's methods; Host.Click checks those wirings before a click command may call
 * the method.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Menu scene as Unity would load it: the managers, the title screen and the vehicle, upgrade
/// and level screens, with every field the scripts use set. Art and sound are blank.
/// </summary>
public static class MenuScene {

	public static void Build() {
		var prefs = Object("PlayerPrefsManager", null, typeof(PlayerPrefsManager));
		// The preferences manager gets the same deleteWindow child as in the game scene, so it is
		// set up alike in both scenes.
		prefs.GetComponent<PlayerPrefsManager>().deleteWindow = Ui("deleteWindow", prefs);

		var sound = Object("SoundMenuManager", null, typeof(SoundMenuManager), typeof(AudioSource), typeof(AudioSource));
		SoundMenuManager soundManager = sound.GetComponent<SoundMenuManager>();
		// Index 0 becomes exfSource and index 1 musicSource, matching the order of the two
		// AudioSource types added above.
		soundManager.exfSource = sound.GetComponents<AudioSource>()[0];
		soundManager.musicSource = sound.GetComponents<AudioSource>()[1];
		soundManager.musicSource.loop = true;
		// At Clip's 1000 Hz, this 0.2 s click is 200 samples and the 90 s menu music is 90000.
		soundManager.menuClickSound = Clip("menuClickSound", 0.2f);
		soundManager.cashSound = Clip("cashSound", 0.5f);
		soundManager.menuMusic = Clip("menuMusic", 90f);

		Object("GooglePGames", null, typeof(GooglePGames));
		Object("AppleGameCenter", null, typeof(AppleGameCenter));

		MenuController menu = Object("MenuController", null, typeof(MenuController)).GetComponent<MenuController>();
		menu.panelTop = Ui("panelTop", null);
		menu.soundOff = Image("soundOff", menu.panelTop);
		// gameLoadScreen starts inactive, so Host's Find can't reach it until a script activates
		// it. Every other screen here starts active.
		menu.gameLoadScreen = Inactive(Ui("gameLoadScreen", null));

		StartScreen start = Ui("startScreen", null, typeof(StartScreen)).GetComponent<StartScreen>();
		// startScreen and vehicleScreen each have a child named exitWindow, and coinsText appears
		// under four screens. A command naming one of these while several are active may reach any
		// of them.
		start.exitWindow = Ui("exitWindow", start.gameObject);
		start.coinsText = Text("coinsText", start.gameObject);

		menu.vehicleScreen = VehicleScreen();
		menu.upgradeScreen = UpgradeScreen();
		menu.levelScreen = LevelScreen();
	}

	static GameObject VehicleScreen() {
		var screen = Ui("vehicleScreen", null, typeof(VehicleScreen));
		VehicleScreen vehicle = screen.GetComponent<VehicleScreen>();
		vehicle.exitWindow = Ui("exitWindow", screen);
		vehicle.unlockWindow = Ui("unlockWindow", screen);
		vehicle.unlockButton = Ui("unlockButton", vehicle.unlockWindow, typeof(Button));
		// Wiring UnlockYes here lets Host.Click refuse a click for UnlockYes while unlockWindow,
		// and so unlockButton, is inactive.
		vehicle.unlockButton.GetComponent<Button>().onClick.AddListener(vehicle.UnlockYes);
		vehicle.needMoneyText = Text("needMoneyText", vehicle.unlockWindow, "You need more coins").gameObject;
		vehicle.vehicleText = Text("vehicleText", vehicle.unlockWindow);
		vehicle.priceUnlockText = Text("priceUnlockText", vehicle.unlockWindow);
		vehicle.GDPRWindow = Ui("GDPRWindow", screen);
		// GDPRText is kept in no field; it only adds a visible text under GDPRWindow.
		Text("GDPRText", vehicle.GDPRWindow, "We respect your privacy. Read the policy or close to agree.");
		vehicle.coinsText = Text("coinsText", screen);

		// Both the vehicle and the level screen have a child named scrollRect, which the scroll
		// command finds by that name.
		var scroll = Ui("scrollRect", screen, typeof(ScrollRect));
		vehicle.scrollRect = scroll.GetComponent<ScrollRect>();
		vehicle.scrollContent = Ui("content", scroll);
		// Each bike image is named bike plus the vehicle name, e.g. bikeJobo, and gets a Button
		// with no listener added here. lockImages then puts vehicleLock0 to vehicleLock6 each
		// under the bike at the same index.
		vehicle.vehicleImages = Host.vehicles.Select(n => Ui("bike" + n, vehicle.scrollContent, typeof(Image), typeof(Button))).ToArray();
		vehicle.lockImages = Images("vehicleLock", vehicle.vehicleImages);

		vehicle.vehicleNameText = Text("vehicleNameText", screen);
		vehicle.priceText = Text("priceText", screen);
		vehicle.infoText = Text("infoText", screen);
		vehicle.selectionKnob = Image("selectionKnob", screen);
		vehicle.speedBar = Image("speedBar", screen);
		return screen;
	}

	static GameObject UpgradeScreen() {
		var screen = Ui("upgradeScreen", null, typeof(UpgradeScreen));
		UpgradeScreen upgrade = screen.GetComponent<UpgradeScreen>();
		upgrade.coinsText = Text("coinsText", screen);
		upgrade.headerText = Text("headerText", screen);

		upgrade.upgradeWindow = Ui("upgradeWindow", screen);
		upgrade.windowHeaderText = Text("windowHeaderText", upgrade.upgradeWindow);
		upgrade.windowDescriptionText = Text("windowDescriptionText", upgrade.upgradeWindow);
		upgrade.windowPriceText = Text("windowPriceText", upgrade.upgradeWindow);
		upgrade.upgradeButton = Ui("upgradeButton", upgrade.upgradeWindow, typeof(Button));
		// The upgrade, ad and bonus buttons are wired to PlusUpgrade, ClickShowAd and ClickBonus,
		// so Host.Click refuses those methods while their buttons are hidden or not interactable.
		upgrade.upgradeButton.GetComponent<Button>().onClick.AddListener(upgrade.PlusUpgrade);

		upgrade.bonusWindow = Ui("bonusWindow", screen);
		upgrade.bonusCoinsText = Text("bonusCoinsText", upgrade.bonusWindow);
		Ui("showAdButton", upgrade.bonusWindow, typeof(Button)).GetComponent<Button>().onClick.AddListener(upgrade.ClickShowAd);
		// This is the same PhysicsMaterial2D instance that each bike wheel's collider uses in the
		// game scene.
		upgrade.gearMaterial = Host.gearMaterial;

		// Images gives each stat seven bars, speedBar0 to speedBar6 and so on, all directly under
		// upgradeScreen.
		upgrade.speedBars = Images("speedBar", screen, 7);
		upgrade.tiresBars = Images("tiresBar", screen, 7);
		upgrade.weightBars = Images("weightBar", screen, 7);
		upgrade.powerBars = Images("powerBar", screen, 7);
		upgrade.price_speedText = Text("price_speedText", screen);
		upgrade.price_tiresText = Text("price_tiresText", screen);
		upgrade.price_weightText = Text("price_weightText", screen);
		upgrade.price_powerText = Text("price_powerText", screen);

		upgrade.bonusButton = Ui("bonusButton", screen, typeof(Image), typeof(Button), typeof(EffectAlpha));
		upgrade.bonusButton.GetComponent<Button>().onClick.AddListener(upgrade.ClickBonus);
		upgrade.bonusButtonText = Text("bonusButtonText", upgrade.bonusButton);
		upgrade.bonusGlow = Image("bonusGlow", screen);
		return screen;
	}

	static GameObject LevelScreen() {
		var screen = Ui("levelScreen", null, typeof(LevelScreen));
		LevelScreen level = screen.GetComponent<LevelScreen>();
		level.unlockWindow = Ui("unlockWindow", screen);
		level.unlockButton = Ui("unlockButton", level.unlockWindow, typeof(Button));
		level.unlockButton.GetComponent<Button>().onClick.AddListener(level.UnlockYes);
		level.needMoneyText = Text("needMoneyText", level.unlockWindow, "You need more coins").gameObject;
		level.priceUnlockText = Text("priceUnlockText", level.unlockWindow);

		level.coinsText = Text("coinsText", screen);
		level.levelNameText = Text("levelNameText", screen);
		level.bestRecordText = Text("bestRecordText", screen);

		var scroll = Ui("scrollRect", screen, typeof(ScrollRect));
		level.scrollRect = scroll.GetComponent<ScrollRect>();
		level.scrollContent = Ui("content", scroll);
		// There are twelve level images, level0 to level11, one per entry of Host.levels. The
		// lock, border and selection images are built from that array, so levelLock3, border3 and
		// selection3 are all children of level3.
		level.levelImages = Images("level", level.scrollContent, 12);
		level.lockImages = Images("levelLock", level.levelImages);
		level.borderImages = Images("border", level.levelImages);
		level.selectionImages = Images("selection", level.levelImages);

		level.star1 = Image("star1", screen);
		level.star2 = Image("star2", screen);
		level.star3 = Image("star3", screen);
		level.star4 = Image("star4", screen);
		level.star5 = Image("star5", screen);
		// starsText gets a Text and a StarsText script but is assigned to no field; it is reached
		// by name or through the screen's hierarchy.
		Ui("starsText", screen, typeof(Text), typeof(StarsText));
		return screen;
	}
}
