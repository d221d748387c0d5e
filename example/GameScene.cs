/*
 * Builds the game scene's objects in one pass. Build first registers the Resources assets through
 * Prefabs, then creates the managers, the world controller and its screens (through World), the
 * camera, the ground, and the sky and terrain holders. Each script field is assigned right after
 * its object is made. Host reaches objects later by the names given here, through GameObject.Find,
 * and Host.Show groups images under the nearest ancestor whose name ends in screen or window.
 * Renaming or reparenting an object therefore changes what commands can reach and what is printed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The GameRunning scene as Unity would load it, and the prefabs its scripts load: the managers, the
/// world controller with its screens, the controls, the camera and background, the ground, the sky
/// and the terrain objects. Art and sound are blank.
/// </summary>
public static class GameScene {

	public static void Build() {
		// Prefabs runs before any scene object is made, so every Resources path is already
		// registered by the time the scene's objects exist.
		Prefabs();

		var prefs = Object("PlayerPrefsManager", null, typeof(PlayerPrefsManager));
		// deleteWindow is a child of the manager, and its name ends in window, so Host.Show lists
		// it as a window of its own.
		prefs.GetComponent<PlayerPrefsManager>().deleteWindow = Ui("deleteWindow", prefs);

		// The three AudioSource types are added in this order and read back by index on the next
		// lines. Adding, removing or reordering a source here shifts which field gets which
		// source.
		var sound = Object("SoundGameManager", null, typeof(SoundGameManager), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
		SoundGameManager soundManager = sound.GetComponent<SoundGameManager>();
		AudioSource[] sources = sound.GetComponents<AudioSource>();
		(soundManager.exfSource, soundManager.musicSource, soundManager.gravelSource) = (sources[0], sources[1], sources[2]);
		soundManager.musicSource.loop = true;
		// Clip makes seconds × 1000 mono samples at 1000 Hz. This two-second clip holds 2000
		// samples, and gameMusic1 below holds 90000.
		soundManager.gravelSound = Clip("gravelSound", 2f);
		soundManager.explosionSound = Clip("explosionSound", 1f);
		soundManager.coinSound = Clip("coinSound", 0.3f);
		soundManager.touchSound = Clip("touchSound", 0.3f);
		soundManager.shootSound = Clip("shootSound", 0.3f);
		soundManager.jumpSound = Clip("jumpSound", 0.5f);
		soundManager.gameMusic1 = Clip("gameMusic1", 90f);
		soundManager.gameMusic2 = Clip("gameMusic2", 90f);
		soundManager.powerClick = Clip("powerClick", 0.1f);

		Object("SetVehicle", null, typeof(SetVehicle));
		World();
		Object("CreateItems", null, typeof(CreateItems));

		MoveCamera camera = Object("Main Camera", null, typeof(Camera), typeof(MoveCamera)).GetComponent<MoveCamera>();
		camera.decorations1 = Object("decorations1", null, typeof(SpriteRenderer));
		camera.decorations2 = Object("decorations2", null, typeof(SpriteRenderer));
		camera.decorations3 = Object("decorations3", null, typeof(SpriteRenderer));

		// The ground carries both the texture and the collider script on one object. Each has its
		// own stageNumber, and both are set to 1 here, so they agree.
		var ground = Object("terrain", null, typeof(MeshFilter), typeof(MeshRenderer), typeof(TerrainTexturesBottom), typeof(TerrainColliderBottom), typeof(GroundCollision));
		ground.GetComponent<MeshRenderer>().sharedMaterial = new Material { name = "terrain" };
		TerrainTexturesBottom textures = ground.GetComponent<TerrainTexturesBottom>();
		textures.stageNumber = 1;
		// One 256 by 256 texture per entry of Host.levels, in that order, so textureStage has 12
		// entries and index i carries the name of level i (Mountain1 at 0, Grand Canyon3 at 11).
		textures.textureStage = Host.levels.Select(l => new Texture2D(256, 256) { name = l }).ToArray();
		TerrainColliderBottom collider = ground.GetComponent<TerrainColliderBottom>();
		collider.stageNumber = 1;
		collider.terrainMaterial = new PhysicsMaterial2D("terrainMaterial");
		// Only the ice material has its friction changed, to 0.05; the plain terrain material
		// keeps the PhysicsMaterial2D default.
		collider.terrainMaterialIce = new PhysicsMaterial2D("terrainMaterialIce") { friction = 0.05f };

		LevelTextures sky = Object("LevelTextures", null, typeof(LevelTextures)).GetComponent<LevelTextures>();
		sky.sky1Object = Object("sky1", sky.gameObject, typeof(SpriteRenderer));
		sky.sky2Object = Object("sky2", sky.gameObject, typeof(SpriteRenderer));

		SetTerrain terrain = Object("SetTerrain", null, typeof(SetTerrain)).GetComponent<SetTerrain>();
		// The trees are children of terrainObjects rather than fields of SetTerrain, so they are
		// reached through that holder's hierarchy.
		terrain.terrainObjects = Object("terrainObjects", terrain.gameObject);
		Object("tree1", terrain.terrainObjects, typeof(SpriteRenderer));
		Object("tree2", terrain.terrainObjects, typeof(SpriteRenderer));

		Object("FPS", null, typeof(FPS));
	}

	/// <summary>
	/// Makes the root UI holders startScreen, gameScreen and pauseScreen, plus finishScreen. Every
	/// HUD text, image and button is parented to one of them, so Host.Show prints each under its
	/// screen.
	/// </summary>
	static void World() {
		WorldController world = Object("WorldController", null, typeof(WorldController)).GetComponent<WorldController>();
		world.startScreen = Ui("startScreen", null);

		GameObject game = world.gameScreen = Ui("gameScreen", null);
		world.pauseButton = Ui("pauseButton", game, typeof(Image), typeof(Button), typeof(SetUIColor));
		world.coinsText = Text("coinsText", game);
		// Text adds only a RectTransform and a Text, so extra scripts such as SetUIColor are added
		// afterwards on the label's own object.
		world.coinsText.gameObject.AddComponent<SetUIColor>();
		world.coinsTextObject = world.coinsText.gameObject;
		world.timeTextObject = Text("timeText", game).gameObject;
		world.bestRecordGameText = Text("bestRecordGameText", game);
		world.bestTimeTextObject = world.bestRecordGameText.gameObject;
		world.allWheelieMetersText = Text("allWheelieMetersText", game);
		world.allWheelieMetersText.gameObject.AddComponent<SetUIColor>();
		world.energyBar = Image("energyBar", game);
		world.distanceKnob = Image("distanceKnob", game);
		world.coinsQuantityText = Text("coinsQuantityText", game, "0");
		world.startText = Text("startText", game, "GO!").gameObject;
		world.startText.AddComponent<AddCoins>();
		world.finishText = Text("finishText", game, "FINISH!").gameObject;
		world.finishText.AddComponent<TextEffectAlpha>();
		world.crashedText = Text("crashedText", game, "CRASHED!").gameObject;

		world.wheelieObject = Ui("wheelieObject", game);
		world.wheelieText = Text("wheelieText", world.wheelieObject, "WHEELIE");
		world.wheelieMetersText = Text("wheelieMetersText", world.wheelieObject);
		world.wheelieCoinsText = Text("wheelieCoinsText", world.wheelieObject);
		world.wheelieCoin = Image("wheelieCoin", world.wheelieObject).GetComponent<Image>();
		world.BonusMetersText = Text("BonusMetersText", game);
		world.BonusCoinsText = Text("BonusCoinsText", game);
		world.BonusCoin = Image("BonusCoin", game).GetComponent<Image>();
		world.AirWheelieText = Text("AirWheelieText", game, "AIR WHEELIE");
		// AirWheelieCoinsText and airWheelieCoinsText hold the same Text instance, so a change
		// through either field is seen through the other.
		world.AirWheelieCoinsText = world.airWheelieCoinsText = Text("AirWheelieCoinsText", game);
		world.AirWheelieCoin = Image("AirWheelieCoin", game).GetComponent<Image>();
		world.FlipText = Text("FlipText", game);
		world.FlipCoinsText = Text("FlipCoinsText", game);
		world.flipCoin = Image("flipCoin", game);
		world.pickCoinsText = Text("pickCoinsText", game);
		world.pickCoinImage = Image("pickCoinImage", game).GetComponent<Image>();

		GameObject pause = world.pauseScreen = Ui("pauseScreen", null);
		world.levelPauseText = Text("levelPauseText", pause);
		world.bestRecordPauseText = Text("bestRecordPauseText", pause);
		world.restartWindow = Ui("restartWindow", pause);
		world.exitWindow = Ui("exitWindow", pause);

		// finishScreen is the one screen of this scene made inactive. While it stays inactive,
		// GameObject.Find in Host can't reach it or any of its children.
		GameObject finish = world.finishScreen = Inactive(Ui("finishScreen", null, typeof(FinishScreen)));
		FinishScreen results = finish.GetComponent<FinishScreen>();
		results.levelText = Text("levelText", finish);
		results.wheelieText = Text("wheelieText", finish);
		results.coinsText = Text("coinsText", finish);
		results.coinsQuantityText = Text("coinsQuantityText", finish);
		results.newBestWheelie = Text("newBestWheelie", finish, "NEW BEST WHEELIE!").gameObject;
		// Images names these starGrey0 to starGrey4 and starYellow0 to starYellow4, all directly
		// under finishScreen; Host.Show can print such a run as starGrey0-4.
		results.starsGrey = Images("starGrey", finish, 5);
		results.starsYellow = Images("starYellow", finish, 5);
		results.starBonus = Text("starBonus", finish).gameObject;
		results.continueButton = Ui("continueButton", finish, typeof(Image), typeof(Button), typeof(EffectSize));

		// The Controls object sits at the root, but its speed text and buttons are parented to
		// gameScreen, so they are active only while the game screen is.
		Controls controls = Object("Controls", null, typeof(Controls)).GetComponent<Controls>();
		controls.speedText = Text("speedText", game);
		controls.buttonGas = Ui("gasButton", game, typeof(Image), typeof(Button));
		controls.buttonBrake = Ui("brakeButton", game, typeof(Image), typeof(Button));
	}

	/// <summary>Registers the prefabs and sprites that the scripts load from Resources.</summary>
	static void Prefabs() {
		// Each of the seven vehicles is registered under Prefabs/Vehicles/ plus its name, e.g.
		// Prefabs/Vehicles/Jobo, with the root object that Vehicle returns.
		foreach (string bike in Host.vehicles) {
			Engine.RegisterAsset("Prefabs/Vehicles/" + bike, Vehicle(bike));
		}
		Engine.RegisterAsset("Prefabs/finish", Object("finish", null, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Finish)));
		// bomb1 nests bomb and explosion under it, and blast under explosion. Only the first two
		// are held in Bomb's fields; blast is reached through the hierarchy.
		var bomb = Object("bomb1", null, typeof(CircleCollider2D), typeof(Bomb));
		bomb.GetComponent<Bomb>().bomb = Object("bomb", bomb, typeof(SpriteRenderer));
		bomb.GetComponent<Bomb>().explosion = Object("explosion", bomb, typeof(SpriteRenderer));
		Object("blast", bomb.GetComponent<Bomb>().explosion, typeof(SpriteRenderer), typeof(Explosion));
		Engine.RegisterAsset("Prefabs/bomb1", bomb);
		foreach (string coin in new[] { "coin1", "coin2" }) {
			Engine.RegisterAsset("Prefabs/" + coin, Object(coin, null, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Coin)));
		}
		// These items carry only a renderer and a circle collider, with no script attached.
		foreach (string item in new[] { "diamond1random", "diamond1", "diamond2", "diamond3", "GhostBike" }) {
			Engine.RegisterAsset("Prefabs/" + item, Object(item, null, typeof(SpriteRenderer), typeof(CircleCollider2D)));
		}
		// Four sets of six items give 24 objects under paths such as Stages/Levels2/rock1, plus
		// two sky sprites per set. The sprite names drop the Stages/ prefix, e.g. Levels2/sky1.
		for (int set = 1; set <= 4; set++) {
			foreach (string item in new[] { "box1", "rock1", "poisonplant1", "poisonplant2", "decoration1", "decoration2" }) {
				Engine.RegisterAsset("Stages/Levels" + set + "/" + item, Object(item, null, typeof(SpriteRenderer), typeof(CircleCollider2D)));
			}
			Engine.RegisterAsset("Stages/Levels" + set + "/sky1", new Sprite { name = "Levels" + set + "/sky1" });
			Engine.RegisterAsset("Stages/Levels" + set + "/sky2", new Sprite { name = "Levels" + set + "/sky2" });
		}
	}

	/// <summary>
	/// A bike: the trunk carries the body, the joints and the detectors; the wheels and the rider are
	/// its children, so they move with it.
	/// </summary>
	static GameObject Vehicle(string bike) {
		var root = Object(bike, null);
		// The trunk gets two WheelJoint2D components and one HingeJoint2D, along with the detector
		// scripts.
		var trunk = Object("trunk_" + bike, root, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D),
			typeof(WheelJoint2D), typeof(WheelJoint2D), typeof(HingeJoint2D), typeof(DetectorDriver), typeof(CoinDetector));
		// The wheels sit 1.5 either side of the trunk and 0.5 below it in local space; the body
		// sits 1.5 above and the head 2.5 above.
		Wheel("wheel_r", "Rearwheel", trunk, -1.5f);
		Wheel("wheel_f", "Frontwheel", trunk, 1.5f);
		Object("body", trunk, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(HingeJoint2D)).transform.localPosition = new Vector3(0f, 1.5f);
		foreach (string limb in new[] { "arm", "leg1", "leg2" }) {
			// Each limb gets two HingeJoint2D components and keeps the trunk's origin as its local
			// position.
			Object(limb, trunk, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(HingeJoint2D), typeof(HingeJoint2D));
		}
		var head = Object("head", trunk, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D));
		// The head and the wheels are told apart by their tags (Head, Rearwheel, Frontwheel), not
		// by fields.
		head.tag = "Head";
		head.transform.localPosition = new Vector3(0f, 2.5f);
		return root;
	}

	/// <summary>
	/// Places one wheel at local (x, -0.5) under the trunk and tags it. Its collider shares
	/// Host.gearMaterial, the same instance MenuScene gives the upgrade screen, so a change made
	/// through either reference is seen by every wheel.
	/// </summary>
	static void Wheel(string name, string tag, GameObject trunk, float x) {
		var wheel = Object(name, trunk, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D));
		wheel.tag = tag;
		wheel.transform.localPosition = new Vector3(x, -0.5f);
		wheel.GetComponent<CircleCollider2D>().sharedMaterial = Host.gearMaterial;
	}
}
