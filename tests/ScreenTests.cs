// The menu screens, each reached and driven the way a player does.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test enters a screen through the taps and waits a player would use and checks
/// Engine.sceneName after every scene change, so a changed transition delay shows up as a wrong
/// scene name.
/// </summary>
public class ScreenTests : GameTest
{
	/// <summary>
	/// Main menu, then mission selection, then one of its buttons; 2 s lets mission selection load
	/// and 1.1 s the screen the button opens.
	/// </summary>
	static void OpenFromMissions(string button, string scene) {
		Launch();
		Call("MainMenu", "Play");
		Wait(2);
		Call("MissionSelection", button);
		Wait(1.1f);
		Assert.Equal(scene, Engine.sceneName);
	}

	[Fact]
	public void LoadingScreenWritesDefaultsFillsTheBarAndOpensMainMenu() {
		PlayerPrefs.SetInt("totalHealth", 4);  // saved by an earlier session: kept
		Engine.LoadLevel(0);
		Wait(1);
		Assert.Equal("Loading", Engine.sceneName);
		// One second into loading, the label and the slider agree on 49 percent; by three seconds
		// the main menu is up.
		Assert.Equal("49%", Text("Percent"));
		Assert.Equal(0.49f, Get<UISlider>("Bar").sliderValue, 3);
		Wait(2);
		Assert.Equal("MainMenu", Engine.sceneName);
		Assert.NotNull(GameObject.Find("MissionReader"));
		// The loading screen's defaults win over the main menu's (500 points, 2 sprays).
		Assert.Equal(0, PlayerPrefs.GetInt("totalPoints", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("totalSprays"));
		Assert.Equal(4, PlayerPrefs.GetInt("totalHealth"));
		// A second load of the loading scene, one frame in, leaves a single object tagged Admob,
		// so the one from the first load is not doubled.
		Engine.LoadLevel(0);
		Engine.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Admob"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MainMenuOpensStorePagesSettingsAndMissionSelection() {
		PlayerPrefs.SetInt("music", 1);  // music off: the menu stays silent
		Launch();
		Assert.False(Get<AudioSource>("MainMenu").isPlaying);
		// The Fader tween runs on arrival even with music off.
		Assert.True(Get<TweenAlpha>("Fader").enabled);
		string printed = Printed(() => {
			Call("MainMenu", "ratePressed");
			Call("MainMenu", "moreGamesPressed");
			Call("MainMenu", "settingPressed");
			Wait(0.6f);
			Assert.True(Get<TweenPosition>("Buttons").enabled);
			Wait(4);  // past the banner request
		});
		// Both the developer page and the app page were opened, as the printed OpenURL lines show.
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=", printed);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", printed);
		// The settings panel is created as a child of the MainMenu object, not as a scene of its
		// own.
		Assert.Equal(Find("MainMenu").transform, Find("Settings(Clone)").transform.parent);
		Call("MainMenu", "Play");
		Wait(2);
		Assert.Equal("MissionSelection", Engine.sceneName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SettingsPanelSwitchesAndSavesTheOptions() {
		Launch();
		Call("MainMenu", "settingPressed");
		Wait(0.3f);
		// A fresh save shows music and sound on, auto-buy off and the lowest sensitivity.
		Assert.Equal("btnOn", Get<UISprite>("Music").spriteName);
		Assert.Equal("btnOn", Get<UISprite>("Sound").spriteName);
		Assert.Equal("btnOff", Get<UISprite>("AutoBuy").spriteName);
		Assert.Equal(0f, Get<UISlider>("Sensitivity").sliderValue);
		AudioSource music = Get<AudioSource>("MainMenu");
		Call("Settings(Clone)", "MusicClicked");
		Assert.False(music.isPlaying);
		Call("Settings(Clone)", "MusicClicked");
		Assert.True(music.isPlaying);
		Call("Settings(Clone)", "SoundClicked");
		Call("Settings(Clone)", "autoBuyClicked");
		// The slider is set as a drag would leave it; reopening the panel below shows that 0.7 was
		// kept.
		Get<UISlider>("Sensitivity").sliderValue = 0.7f;
		Call("Settings(Clone)", "BackPressed");
		Wait(0.2f);
		Assert.Null(GameObject.Find("Settings(Clone)"));
		// The saved flags are inverted: music toggled twice saves 0 for on, sound toggled once
		// saves 1 for off, and auto-buy toggled once from off saves 0 for on.
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("autoBuy"));
		// Opened again, the panel shows what was saved.
		Call("MainMenu", "settingPressed");
		Wait(0.3f);
		Assert.Equal("btnOff", Get<UISprite>("Sound").spriteName);
		Assert.Equal("btnOn", Get<UISprite>("AutoBuy").spriteName);
		Assert.Equal(0.7f, Get<UISlider>("Sensitivity").sliderValue);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MissionSelectionIgnoresLockedMissionsAndSetsTheMode() {
		Launch();
		Call("MainMenu", "Play");
		Wait(2);
		// A fresh save shows 0 points and only mission 1 open.
		Assert.Equal("0", Text("Points"));
		Assert.Null(GameObject.Find("Mission1Lock"));
		Call("Mission2", "OnClick");  // locked: ignored
		Wait(1.5f);
		Assert.Equal("MissionSelection", Engine.sceneName);
		Assert.True(Find("Mission2Lock").activeSelf);
		// Mode buttons go straight to stage selection: survival sets game mode 2 and time mode 1,
		// while a mission button sets 0 and the selected mission.
		Call("MissionSelection", "SurvivalModeClicked");
		Wait(1);
		Assert.Equal("StageSelectionScene", Engine.sceneName);
		Assert.Equal(2, Singleton<GameController>.Instance.GetGameMode());
		// Escape in stage selection goes back to mission selection; in mission selection, further
		// down, it goes to the main menu.
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Call("MissionSelection", "TimeModeClicked");
		Wait(1);
		Assert.Equal(1, Singleton<GameController>.Instance.GetGameMode());
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Call("Mission1", "OnClick");
		Wait(1);
		Assert.Equal("StageSelectionScene", Engine.sceneName);
		Assert.Equal(0, Singleton<GameController>.Instance.GetGameMode());
		Assert.Equal(1, Singleton<GameController>.Instance.SelectedMission);
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Call("MissionSelection", "homePressed");
		Wait(1);
		Assert.Equal("MainMenu", Engine.sceneName);
		Call("MainMenu", "Play");
		Wait(2);
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("MainMenu", Engine.sceneName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void StageSelectionIgnoresLockedStagesAndStartsTheChosenOne() {
		Launch();
		Call("MainMenu", "Play");
		Wait(2);
		// Opening stage selection also prints an interstitial ad request.
		string printed = Printed(() => {
			Call("Mission1", "OnClick");
			Wait(1.1f);
		});
		Assert.Contains("[Heyzap stand-in] interstitial 'default' asked", printed);
		Assert.Equal("0", Text("Points"));
		Assert.Null(GameObject.Find("Stage1Lock"));
		Assert.NotNull(GameObject.Find("Stage2Lock"));
		Call("Stage3", "OnClick");  // locked: ignored
		Wait(1.5f);
		Assert.Equal("StageSelectionScene", Engine.sceneName);
		// A locked stage's tap saves no stageNumb; an open one's tap leads to stageNumb 1, checked
		// at the end.
		Assert.False(PlayerPrefs.HasKey("stageNumb"));
		Call("StageSelection", "HomePressed");
		Wait(1);
		Assert.Equal("MainMenu", Engine.sceneName);
		Call("MainMenu", "Play");
		Wait(2);
		Call("Mission1", "OnClick");
		Wait(1);
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("MissionSelection", Engine.sceneName);
		Call("Mission1", "OnClick");
		Wait(1);
		Call("Stage1", "OnClick");
		Wait(1);
		Assert.Equal("PlayScene", Engine.sceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("stageNumb"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void StoreSellsHealthAndSpraysAndRefusesWithoutPoints() {
		// A spray costs 200 but needs at least 500 points, health costs 300: 700 less 200 leaves
		// 500, less 300 leaves 200, and 200 is refused for a spray.
		PlayerPrefs.SetInt("totalPoints", 700);
		OpenFromMissions("StorePressed", "Store");
		Assert.Equal("700", Text("Points"));
		Call("Store", "SprayBuy");
		// The count changes at once; the points label catches up within a second.
		Assert.Equal("2", Text("Sprays"));
		Wait(1);
		Assert.Equal("500", Text("Points"));
		Call("Store", "HealthBuy");
		Assert.Equal("2", Text("HealthPacks"));
		Wait(1);
		Assert.Equal("200", Text("Points"));
		Call("Store", "SprayBuy");  // needs 500
		Assert.Equal("not enough Points!!", Text("NotEnoughText(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("totalSprays"));
		Wait(1.1f);
		Assert.Null(GameObject.Find("NotEnoughText(Clone)"));
		// The hidden button pays nothing for its first 15 presses; the 16th adds 1000 (200 to
		// 1200), which is saved and shown again when the store reopens.
		for(int i = 0; i < 15; i++)
			Call("Store", "HiddenPressed");
		Assert.Equal("200", Text("Points"));
		Call("Store", "HiddenPressed");
		Assert.Equal("1200", Text("Points"));
		Assert.Equal(1200, PlayerPrefs.GetInt("totalPoints"));
		Call("Store", "BackPressed");
		Wait(1);
		Assert.Equal("MissionSelection", Engine.sceneName);
		Call("MissionSelection", "StorePressed");
		Wait(1.1f);
		Assert.Equal("1200", Text("Points"));
		Call("Store", "HomePressed");
		Wait(1);
		Assert.Equal("MainMenu", Engine.sceneName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WeaponSelectionShowsGunsAndSellsGunsAndBullets() {
		PlayerPrefs.SetInt("totalPoints", 3005);
		OpenFromMissions("WeaponSelectionPressed", "WeaponSelection");
		Assert.Equal("3005", Text("Points"));
		Call("WeaponSelection", "LeftPressed");  // already the first gun: ignored
		Assert.Equal("Pistol", Text("GunName"));
		Assert.Null(GameObject.Find("BuyBtn"));
		// The owned pistol has no buy button; its pack of 300 bullets for 5 points takes 3005 to
		// 3000 and the gun's total from 200 to 500.
		Assert.Equal("300", Text("BulletsInPack"));
		Assert.Equal("$ 5", Text("BulletsPrice"));
		Call("WeaponSelection", "BulletsBuyPressed");
		Assert.Equal("500", Text("TotalBullets"));
		Call("WeaponSelection", "RightPressed");
		Assert.Equal("M 24-Semi", Text("GunName"));
		Assert.Equal("3000 $", Text("Price"));
		Assert.Null(GameObject.Find("Gun0"));
		Assert.NotNull(GameObject.Find("Gun1"));
		// 3000 for the M 24-Semi leaves exactly 0 points; the purchase unlocks it and shows its
		// own stock of 200 bullets.
		Call("WeaponSelection", "BuyPressed");  // leaves exactly 0
		Assert.Null(GameObject.Find("BuyBtn"));
		Assert.Equal("200", Text("TotalBullets"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedGuns1"));
		// The -1 fallback shows totalPoints was written as 0, not removed.
		Assert.Equal(0, PlayerPrefs.GetInt("totalPoints", -1));
		Wait(1.1f);
		Assert.Equal("0", Text("Points"));
		Call("WeaponSelection", "BulletsBuyPressed");
		Assert.Equal("not Enough Points!!", Text("NotEnoughText(Clone)"));
		Assert.Equal("200", Text("TotalBullets"));
		Wait(1.1f);
		Call("WeaponSelection", "RightPressed");
		Assert.Equal("M 16", Text("GunName"));
		Call("WeaponSelection", "BuyPressed");
		// Each screen has its own refusal text: the store's lower-case one, this screen's
		// capitalized one for bullets and another for guns; the tests match them exactly.
		Assert.Equal("not sufficient Points!!", Text("NotEnoughText(Clone)"));
		Assert.NotNull(GameObject.Find("BuyBtn"));
		Call("WeaponSelection", "BackPressed");
		Wait(1);
		Assert.Equal("MissionSelection", Engine.sceneName);
		Call("MissionSelection", "WeaponSelectionPressed");
		Wait(1.1f);
		Call("WeaponSelection", "HomePressed");
		Wait(1);
		Assert.Equal("MainMenu", Engine.sceneName);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void StoreTakesEachPriceFromTheSavedTotal() {
		// 400 less 300 for health leaves 100, under the price, so the next health buy is refused
		// and nothing is saved.
		PlayerPrefs.SetInt("totalPoints", 400);
		OpenFromMissions("StorePressed", "Store");
		Call("Store", "HealthBuy");
		Wait(1.1f);
		Assert.Equal("100", Text("Points"));
		Call("Store", "HealthBuy");  // under the 300 a pack costs
		Assert.Equal("not enough Points!!", Text("NotEnoughText(Clone)"));
		Assert.Equal(100, PlayerPrefs.GetInt("totalPoints"));
		Assert.Equal(2, PlayerPrefs.GetInt("totalHealth"));
		// Sixteen hidden presses add 1000, making 1100; two health buys one frame apart take 300
		// each from the saved total, leaving 500 and 4 health packs.
		for(int i = 0; i < 16; i++)
			Call("Store", "HiddenPressed");
		// A second pack bought while the label still counts down is paid from the saved total too.
		Call("Store", "HealthBuy");
		Engine.Frame();
		Call("Store", "HealthBuy");
		Wait(2.1f);
		Assert.Equal("500", Text("Points"));
		Assert.Equal(500, PlayerPrefs.GetInt("totalPoints"));
		Assert.Equal(4, PlayerPrefs.GetInt("totalHealth"));
		Call("Store", "SprayBuy");  // 500 is enough, 200 are taken
		Wait(1.1f);
		Assert.Equal("300", Text("Points"));
		// Sprays start from the loading screen's default of 1, so one buy makes 2.
		Assert.Equal(2, PlayerPrefs.GetInt("totalSprays"));
		Call("Store", "SprayBuy");  // 300 would pay but is under 500
		Assert.Equal(2, PlayerPrefs.GetInt("totalSprays"));
		Assert.Equal(300, PlayerPrefs.GetInt("totalPoints"));
		Assert.Empty(Engine.errors);
	}
}
