// The example host's scenes and prefabs (the engine's part: scenes, prefabs and the player's taps).
using UnityEngine;

/// <summary>
/// Builds the example host's scenes and prefabs in code. Register hands the engine a builder for
/// each scene index and a factory for each prefab name. Each builder creates GameObjects through
/// the small helpers below, adds the game's components and wires their fields to one another. Obj
/// names, tags and parents a new object, and Hidden, Label, Sprite and Tween each build on it and
/// add one setting. Every clip field set here gets the one shared blank Clip.
/// </summary>
public static class Scenes {

	// A blank placeholder for the sounds.
	static readonly AudioClip Clip = new AudioClip();

	/// <summary>
	/// Program.Main loads index 0 first, so Loading is the starting scene.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene(0, "Loading", Loading);
		Engine.RegisterScene(1, "MainMenu", MainMenu);
		Engine.RegisterScene(2, "MissionSelection", MissionSelection);
		Engine.RegisterScene(3, "StageSelectionScene", StageSelection);
		Engine.RegisterScene(4, "Store", Store);
		Engine.RegisterScene(5, "WeaponSelection", WeaponSelection);
		Engine.RegisterScene(6, "PlayScene", PlayScene);
		Engine.RegisterPrefab("Settings", Settings);
		Engine.RegisterPrefab("NotEnoughText", NotEnoughText);
		// These two panels need nothing beyond Panel's title and click sound, so each factory just
		// returns the panel's object.
		Engine.RegisterPrefab("GamePaused", () => Panel<CommonUIController>("GamePaused", "Paused").gameObject);
		Engine.RegisterPrefab("MissionFailedUI", () => Panel<CommonUIController>("MissionFailedUI", "Mission Failed").gameObject);
		Engine.RegisterPrefab("MissionCompleteUI", MissionCompleteUI);
		// Gift is a bare named object with no components.
		Engine.RegisterPrefab("Gift", () => Obj("Gift"));
		// Both missions use one environment layout; only the root's name differs.
		Engine.RegisterPrefab("Mission1", () => World("Mission1"));
		Engine.RegisterPrefab("Mission2", () => World("Mission2"));
		Engine.RegisterPrefab("Soldier", Soldier);
		Engine.RegisterPrefab("Paratrooper", Paratrooper);
		Engine.RegisterPrefab("Humvee", Humvee);
		Engine.RegisterPrefab("Tank", Tank);
	}

	/// <summary>
	/// The tag defaults to "Untagged", the tag Program.Show searches, so any widget built here
	/// without its own tag appears in the show listing. With no parent, the object sits at the
	/// scene's top level.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		if(parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// GameObject.Find skips inactive objects, so Program's commands cannot reach these until a
	/// script activates them.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent) {
		GameObject g = Obj(name, parent);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Label and Sprite each make a new child object for the widget, with empty text or sprite name
	/// unless one is passed.
	/// </summary>
	static UILabel Label(string name, GameObject parent, string text = "") {
		UILabel l = Obj(name, parent).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName = "") {
		UISprite s = Obj(name, parent).AddComponent<UISprite>();
		s.spriteName = spriteName;
		return s;
	}

	// Tweens that the scripts start themselves start disabled.
	static T Tween<T>(GameObject g) where T : UITweener {
		T t = g.AddComponent<T>();
		t.enabled = false;
		return t;
	}

	/// <summary>
	/// Each screen's tweener is the disabled TweenAlpha on this Fader child.
	/// </summary>
	static TweenAlpha Fader(GameObject parent) {
		return Tween<TweenAlpha>(Obj("Fader", parent));
	}

	// A screen's root: tagged UIRoot, with its music source, holding the screen's controller.
	static GameObject UIRoot(string name) {
		GameObject g = Obj(name, null, "UIRoot");
		g.AddComponent<AudioSource>();
		return g;
	}

	/// <summary>
	/// Only Store, WeaponSelection and PlayScene get a UI camera.
	/// </summary>
	static Camera UICamera(GameObject parent) {
		Camera cam = Obj("UICamera", parent, "UICamera").AddComponent<Camera>();
		cam.orthographic = true;
		return cam;
	}

	// A clickable list entry (mission or stage); its collider is enabled by the screen when unlocked.
	static GameObject Entry(string name, GameObject parent, out GameObject lockSprite) {
		// The lock is a child named after the entry plus "Lock" (for example "Mission1Lock")
		// showing sprite "lock". It is returned through lockSprite so the caller can hand it to
		// the entry's click script.
		GameObject g = Obj(name, parent);
		g.AddComponent<BoxCollider>().enabled = false;
		lockSprite = Sprite(name + "Lock", g, "lock").gameObject;
		return g;
	}

	/// <summary>
	/// The center is in the object's local space.
	/// </summary>
	static BoxCollider Box(GameObject g, Vector3 center, Vector3 size) {
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.center = center;
		b.size = size;
		return b;
	}

	/// <summary>
	/// The bar starts at 0 with a "0%" label. The Admob object is a separate root tagged "Admob".
	/// </summary>
	static void Loading() {
		GameObject bar = Obj("LoadingBar");
		LoadingBarController c = bar.AddComponent<LoadingBarController>();
		c.slider = Obj("Bar", bar).AddComponent<UISlider>();
		c.slider.sliderValue = 0;
		c.percent = Label("Percent", bar, "0%");
		Obj("LoadingIcon", bar).AddComponent<LoadingIconRotator>();
		Obj("Admob", null, "Admob").AddComponent<GoogleMobileAdsImplement>();
	}

	static void MainMenu() {
		GameObject root = UIRoot("MainMenu");
		MainMenuUIController c = root.AddComponent<MainMenuUIController>();
		c.tweener = Fader(root);
		c.arrayOfAnims = new TweenPosition[] { Tween<TweenPosition>(Obj("Buttons", root)) };
		c.clickClip = Clip;
	}

	static void MissionSelection() {
		GameObject root = UIRoot("MissionSelection");
		MissionSelectionController c = root.AddComponent<MissionSelectionController>();
		c.tweener = Fader(root);
		c.points = Label("Points", root);
		c.clickClip = Clip;
		// Entries are numbered from 1: at i = 0 the loop builds Mission1 with missionNumb 1,
		// matching the 1-based numbers MissionReader.setCurrentMission takes.
		c.MissionArray = new GameObject[2];
		for(int i = 0; i < 2; i++) {
			GameObject lockSprite;
			c.MissionArray[i] = Entry("Mission" + (i + 1), root, out lockSprite);
			ItemClick item = c.MissionArray[i].AddComponent<ItemClick>();
			item.missionNumb = i + 1;
			item.lockSprite = lockSprite;
			item.missionController = c;
		}
	}

	static void StageSelection() {
		GameObject root = UIRoot("StageSelection");
		StageSelectionUI c = root.AddComponent<StageSelectionUI>();
		c.tweener = Fader(root);
		c.points = Label("Points", root);
		c.btnClip = c.swipeEffect = Clip;
		// Three entries, Stage1 to Stage3, each with stageNum i + 1 and a reference back to this
		// controller.
		c.stagesArray = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			GameObject lockSprite;
			c.stagesArray[i] = Entry("Stage" + (i + 1), root, out lockSprite);
			StageItem item = c.stagesArray[i].AddComponent<StageItem>();
			item.stageNum = i + 1;
			item.lockSprite = lockSprite;
			item.stageController = c;
		}
	}

	static void Store() {
		GameObject root = UIRoot("Store");
		UICamera(root);
		StoreUIController c = root.AddComponent<StoreUIController>();
		c.totalPointsLbl = Label("Points", root);
		c.totalHealth = Label("HealthPacks", root);
		c.totalSprays = Label("Sprays", root);
		c.purchaseClip = c.btnClip = Clip;
		c.tweener = Fader(root);
	}

	static void WeaponSelection() {
		GameObject root = UIRoot("WeaponSelection");
		UICamera(root);
		WeaponSelectionUI c = root.AddComponent<WeaponSelectionUI>();
		// Five guns and five spec panels: index 0 is active and indices 1 to 4 are hidden, so the
		// screen opens on gun 0 with "Pistol" and "0 $".
		c.guns = new GameObject[5];
		c.specs = new GameObject[5];
		for(int i = 0; i < 5; i++) {
			c.guns[i] = i == 0 ? Obj("Gun0", root) : Hidden("Gun" + i, root);
			c.specs[i] = i == 0 ? Obj("Specs0", root) : Hidden("Specs" + i, root);
		}
		c.buyBtn = Obj("BuyBtn", root);
		c.bulletsBuybtn = Obj("BulletsBuyBtn", root);
		c.gunName = Label("GunName", root, "Pistol");
		c.price = Label("Price", root, "0 $");
		c.totalPointsLbl = Label("Points", root);
		// The three bullet-pack labels are children of the bullets buy button, so they hide and
		// show with it.
		c.totalBulletsCount = Label("TotalBullets", c.bulletsBuybtn);
		c.bulletsInItem = Label("BulletsInPack", c.bulletsBuybtn);
		c.bulletsBuyPrice = Label("BulletsPrice", c.bulletsBuybtn);
		c.tweener = Fader(root);
		c.clickClip = Clip;
	}

	static void PlayScene() {
		// The HUD is the only object this builder tags UIRoot, so GunHanddle.Start's
		// FindGameObjectWithTag("UIRoot") finds it and its UIController.
		GameObject hud = UIRoot("HUD");
		UIController ui = hud.AddComponent<UIController>();
		Camera uiCam = UICamera(hud);

		// The player at the origin facing +z, its camera a child that SetPlayer lifts to the stage's fpsY.
		GameObject player = Obj("Player", null, "Player");
		GameObject fps = Obj("FPSCamera", player, "MainCamera");
		Camera fpsCam = fps.AddComponent<Camera>();
		// CameraShake saves its start position and shakes on each enable, so it stays off until
		// something enables it for one shake.
		fps.AddComponent<CameraShake>().enabled = false;
		GameObject gunView = Obj("GunView", fps);
		// Only the gun view starts active; the bazooka view and its BazookaGun start hidden.
		GameObject bazookaView = Hidden("BazookaView", fps);
		BazookaGun bazooka = bazookaView.AddComponent<BazookaGun>();

		// The crosshair at the UI camera's origin, so it maps to the screen centre.
		GameObject cross = Obj("Crosshair", uiCam.gameObject);
		AimController aim = cross.AddComponent<AimController>();
		Tween<TweenColor>(cross);
		Tween<TweenScale>(cross);
		cross.AddComponent<UI2DSprite>();
		aim.fpsCam = fpsCam;
		aim.cam = uiCam;
		aim.cam_GunView = gunView;
		aim.cam_BazookaView = bazookaView;
		aim.timeDelayedToFireNextBazooka = 1;
		aim.metalClip = Clip;
		// BazookaGun fires through the same AimController that GunHanddle uses.
		bazooka.aimController = aim;

		MyFpsController fpsController = player.AddComponent<MyFpsController>();
		fpsController.FpsMain = fps;
		fpsController.bazookaGun_Ref = bazooka;
		GunHanddle gun = player.AddComponent<GunHanddle>();
		gun.aimController = aim;
		gun.fpsCam = fpsCam;
		gun.guns = new GameObject[5];
		gun.muzzles = new GameObject[5];
		// Each gun under GunView gets a hidden Muzzle child. GunHanddle.ShowCurrentGun activates
		// only the current gun, and Shoot activates its muzzle. SwitchGun wraps over this count of
		// five, so after gun 4 it returns to gun 0.
		for(int i = 0; i < 5; i++) {
			gun.guns[i] = Obj("Gun" + i, gunView);
			gun.muzzles[i] = Hidden("Muzzle" + i, gun.guns[i]);
			gun.muzzles[i].AddComponent<Muzzle>();
		}

		// The loading panel also carries the loading texture, the reward label and the objective
		// labels set below.
		GameObject loading = Obj("Loading", hud);
		ui.loading = loading;
		ui.Show_touch_to_play = Hidden("TouchToPlay", hud);
		ui.Show_touch_to_play.AddComponent<UILabel>().text = "Touch to play";
		ui.playerHealth = Label("Health", hud, "100");
		ui.enemiesKilledCount = Label("Kills", hud, "0");
		ui.time = Label("Time", hud, "0");
		ui.bulletsCount = Label("Bullets", hud);
		ui.sprayCount = Label("Sprays", hud);
		ui.healthCount = Label("HealthPacks", hud);
		ui.player_health_slider = Obj("HealthBar", hud).AddComponent<UISlider>();
		ui.ShootBtn = Obj("ShootBtn", hud);
		// Starts hidden, with the fixed text "No bullets".
		ui.warning = Hidden("Warning", hud);
		ui.warning.AddComponent<UILabel>().text = "No bullets";
		// Two hidden flash objects, each with a disabled TweenAlpha.
		ui.playerDamageEffect = Tween<TweenAlpha>(Hidden("DamageFlash1", hud));
		ui.playerDamageEffect1 = Tween<TweenAlpha>(Hidden("DamageFlash2", hud));
		ui.sprayEffect = Hidden("SprayEffect", hud);
		ui.clickClip = ui.sprayclip = Clip;
		Obj("TouchPad", hud).AddComponent<TouchController>();

		// The scene controller is a separate root tagged GameController, with its own AudioSource.
		GameObject controller = Obj("GameScene", null, "GameController");
		controller.AddComponent<AudioSource>();
		GameSceneController game = controller.AddComponent<GameSceneController>();
		game.Player = player;
		game.FPSCam = fps;
		game.camGunView = gunView;
		game.camBazookaView = bazookaView;
		game.btnBazooka = Hidden("BtnBazooka", hud);
		game.loadingScreenTextures = new Texture2D[] { new Texture2D(), new Texture2D() };
		game.loadingScreenTex = loading.AddComponent<UITexture>();
		game.rewardStageClearing = Label("Reward", loading);
		// Four objective labels, Objective1 to Objective4, under the loading panel.
		game.ObjectivesToDispaly_Label = new UILabel[4];
		for(int i = 0; i < 4; i++)
			game.ObjectivesToDispaly_Label[i] = Label("Objective" + (i + 1), loading);
		// Spawn points ahead of the player on the crosshair's line; odd and even stages share them.
		Transform[] spawns = new Transform[5];
		// Spawn i + 1 sits at x 0, y 1, z 110 + 10 i, so Spawn1 is at z 110 and Spawn5 at z 150.
		// Seen from the player at the origin, all of them lie past the attack point at z 104 to
		// 108.
		for(int i = 0; i < 5; i++) {
			spawns[i] = Obj("Spawn" + (i + 1)).transform;
			spawns[i].position = new Vector3(0, 1, 110 + 10 * i);
		}
		// Both fields hold the same array object, so a change made through one shows through the
		// other.
		game.Mission1_enemyPos_Odd = game.Mission1_enemyPos_Even = spawns;
	}

	/// <summary>
	/// The slider names the Settings object, which holds OptionsUIController, as its event
	/// receiver. Music, Sound and the slider each get a disabled TweenPosition.
	/// </summary>
	static GameObject Settings() {
		GameObject g = Obj("Settings");
		g.AddComponent<AudioSource>();
		OptionsUIController c = g.AddComponent<OptionsUIController>();
		c.Music = Sprite("Music", g);
		c.Sound = Sprite("Sound", g);
		c.autoBuy = Sprite("AutoBuy", g);
		c.music = Tween<TweenPosition>(c.Music.gameObject);
		c.sound = Tween<TweenPosition>(c.Sound.gameObject);
		c.slider = Obj("Sensitivity", g).AddComponent<UISlider>();
		c.slider.eventReceiver = g;
		c.sliderTween = Tween<TweenPosition>(c.slider.gameObject);
		c.clickClip = Clip;
		return g;
	}

	/// <summary>
	/// The label and tween share TextSlide's object, and the tween names that object and
	/// DestroySelf as its finish call.
	/// </summary>
	static GameObject NotEnoughText() {
		GameObject g = Obj("NotEnoughText");
		TextSlide t = g.AddComponent<TextSlide>();
		t.textLbl = g.AddComponent<UILabel>();
		t.tweener = Tween<TweenPosition>(g);
		t.tweener.eventReceiver = g;
		t.tweener.callWhenFinished = "DestroySelf";
		return g;
	}

	// A pop-up panel with its title and click sound.
	static T Panel<T>(string name, string title) where T : CommonUIController {
		// The title is a UILabel on the panel's own object. T lets MissionCompleteUI reuse this
		// with its own controller type.
		GameObject g = Obj(name);
		g.AddComponent<AudioSource>();
		g.AddComponent<UILabel>().text = title;
		T c = g.AddComponent<T>();
		c.clickClip = Clip;
		return c;
	}

	/// <summary>
	/// Adds five stat labels as children and a hidden MissionCompleteTex.
	/// </summary>
	static GameObject MissionCompleteUI() {
		MissionCompleteUIController c = Panel<MissionCompleteUIController>("MissionCompleteUI", "Mission Complete");
		GameObject g = c.gameObject;
		c.totalKills = Label("TotalKills", g);
		c.bonus = Label("Bonus", g);
		c.totalbonus = Label("TotalBonus", g);
		c.headShotCount = Label("HeadShots", g);
		c.health = Label("HealthLeft", g);
		c.missionCompleteTex = Hidden("MissionCompleteTex", g);
		return g;
	}

	// The environment: ground (top at y 0, z -15..205) and the attack point trigger across z 104..108.
	static GameObject World(string name) {
		GameObject g = Obj(name);
		// Centre z 95 with depth 220 gives -15 to 205, and centre y -0.5 with height 1 puts the
		// top at 0.
		Box(Obj("Ground", g, "TerrainMesh"), new Vector3(0, -0.5f, 95), new Vector3(400, 1, 220));
		// Centre z 106 with depth 4 gives 104 to 108. It is as wide as the ground, 0.5 high, and a
		// trigger, so it blocks nothing.
		Box(Obj("AttackPoint", g, "AttackPoint"), new Vector3(0, 0.25f, 106), new Vector3(400, 0.5f, 4)).isTrigger = true;
		// Two walls to the right of the field, merged into one mesh and collider by CombineMeshScript.
		GameObject walls = Obj("Walls", g);
		// This MeshCollider is given no mesh here.
		walls.AddComponent<MeshCollider>();
		walls.AddComponent<CombineMeshScript>();
		// WallNear sits at x 20 and WallFar at x 30, in Walls' local space.
		Wall("WallNear", walls, 20);
		Wall("WallFar", walls, 30);
		return g;
	}

	// A blank upright quad at x, 10 high and 200 long.
	static GameObject Wall(string name, GameObject parent, float x) {
		GameObject g = Obj(name, parent);
		g.transform.localPosition = new Vector3(x, 0, 0);
		Mesh quad = new Mesh();
		// All four corners lie in the wall's own x = 0 plane, spanning y 0 to 10 and z 0 to 200.
		// Triangles 0,1,2 and 0,2,3 split the quad along the diagonal from corner 0 to corner 2.
		quad.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 10, 0), new Vector3(0, 10, 200), new Vector3(0, 0, 200) };
		quad.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		g.AddComponent<MeshFilter>().sharedMesh = quad;
		g.AddComponent<MeshRenderer>();
		return g;
	}

	// An enemy's root (at its feet): body collider, physics, agent (enabled by the AI on landing),
	// animation, sound and its type.
	static GameObject Body(string name, string tag, int type, Vector3 size) {
		GameObject g = Obj(name, null, tag);
		g.AddComponent<Rigidbody>();
		// The box's bottom sits at the root's origin: a Humvee, 2 high, gets centre y 1 and spans
		// y 0 to 2.
		Box(g, new Vector3(0, size.y / 2, 0), size);
		g.AddComponent<NavMeshAgent>().enabled = false;
		g.AddComponent<Animation>();
		g.AddComponent<AudioSource>();
		// Soldier passes 1, Humvee 3, Tank 4 and Paratrooper 6.
		g.AddComponent<EnemyTypeEventHandler>().type_Of_Enemy = type;
		return g;
	}

	/// <summary>
	/// Each enemy's health bar is a hidden child slider named EnemyHealth.
	/// </summary>
	static UISlider HealthBar(GameObject root) {
		return Hidden("EnemyHealth", root).AddComponent<UISlider>();
	}

	// A hittable part of a trooper between heights y0 and y1, bleeding a blank particle.
	static GameObject Part(GameObject root, string name, string tag, float y0, float y1, GameObject blood) {
		GameObject g = Obj(name, root, tag);
		// Torso 1 to 1.8 gives centre 1.4 and height 0.8; head 1.8 to 2.2 gives centre 2.0 and
		// height 0.4.
		Box(g, new Vector3(0, (y0 + y1) / 2, 0), new Vector3(0.5f, y1 - y0, 0.4f));
		AS_BulletHiter hitter = g.AddComponent<AS_BulletHiter>();
		hitter.ParticleHit = blood;
		hitter.RootObject = root;
		return g;
	}

	static GameObject Blood() {
		// A root-level object, not a child of the enemy. A trooper's torso and head share one
		// Blood.
		GameObject g = Obj("Blood");
		g.AddComponent<SelfDisable>().timeDelayForDisable = 0.5f;
		return g;
	}

	static GameObject Soldier() {
		// The torso is tagged EnemyParts and the head headshot, and each points at this UIEnemy
		// through refEnemy.
		GameObject g = Body("Soldier", "Enemy", 1, new Vector3(0.6f, 1, 0.6f));
		EnemyAI ai = g.AddComponent<EnemyAI>();
		ai.My_NMA = g.GetComponent<NavMeshAgent>();
		UIEnemy ui = g.AddComponent<UIEnemy>();
		ui.slidervalue = HealthBar(g);
		ui.deadClip = ui.attackClip = Clip;
		g.AddComponent<AnimationManager_Enemies>();
		g.AddComponent<EnemyDetectionPoint>();
		GameObject skin = Obj("Skin", g);
		skin.AddComponent<SkinnedMeshRenderer>().material = new Material();
		skin.AddComponent<TransparencyChanger>();
		GameObject blood = Blood();
		Part(g, "Torso", "EnemyParts", 1, 1.8f, blood).AddComponent<EnemyParts>().refEnemy = ui;
		Part(g, "Head", "headshot", 1.8f, 2.2f, blood).AddComponent<HeadShotScript>().refEnemy = ui;
		return g;
	}

	static GameObject Paratrooper() {
		// Like Soldier, but with paratrooper tags and scripts and a Parachute child as
		// ui.paraTrooper, and with no detection point or skin.
		GameObject g = Body("Paratrooper", "Paratrooper", 6, new Vector3(0.6f, 1, 0.6f));
		ParatrooperAI ai = g.AddComponent<ParatrooperAI>();
		ai.My_NMA = g.GetComponent<NavMeshAgent>();
		UIParatrooper ui = g.AddComponent<UIParatrooper>();
		ui.slidervalue = HealthBar(g);
		ui.paraTrooper = Obj("Parachute", g);
		ui.deadClip = ui.attackClip = Clip;
		g.AddComponent<AnimationManager_Enemies>();
		GameObject blood = Blood();
		Part(g, "Torso", "ParatroopersParts", 1, 1.8f, blood).AddComponent<ParatroopersParts>().refParatrooper = ui;
		Part(g, "Head", "HeadShotParatrooper", 1.8f, 2.2f, blood).AddComponent<HeadShotParatrooperScript>().refParatrooper = ui;
		return g;
	}

	static GameObject Humvee() {
		// Vehicles get only a body, AI and health UI, with no hit parts, blood or animation
		// manager.
		GameObject g = Body("Humvee", "Humvees", 3, new Vector3(2.5f, 2, 5));
		HumverAI ai = g.AddComponent<HumverAI>();
		ai.My_NMA = g.GetComponent<NavMeshAgent>();
		UIHumvee ui = g.AddComponent<UIHumvee>();
		ui.slidervalue = HealthBar(g);
		ui.deadClip = ui.attackClip = Clip;
		return g;
	}

	static GameObject Tank() {
		GameObject g = Body("Tank", "Tanks", 4, new Vector3(3.5f, 2.5f, 7));
		TankAI ai = g.AddComponent<TankAI>();
		ai.My_NMA = g.GetComponent<NavMeshAgent>();
		UITank ui = g.AddComponent<UITank>();
		ui.slidervalue = HealthBar(g);
		ui.deadClip = ui.attackClip = Clip;
		return g;
	}
}
