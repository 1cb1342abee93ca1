/*
 * Builds the two scenes in code for Host. Register maps index 0 to the logo builder and 1 to the
 * game builder, and Host.LoadScene runs one of them. BuildGame creates the managers, then the GUI
 * panels, bonus prefabs, enemy text template, banana spawner and spawner, wiring each script's
 * fields to objects it has just made. Later steps read fields set by earlier ones, so the order
 * matters. Small helpers create named objects with one widget or message each, and templates are
 * taken out of the scene with Host.MakePrefab so they exist only to be cloned.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's part: the two scenes as the editor would hold them, built in code. Art is left
/// blank; every object and inspector value the scripts read is set.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene(0, BuildLogo);
		Host.RegisterScene(1, BuildGame);
	}

	/// <summary>
	/// The parent is set before SetActive, so an object made inactive under an active parent is
	/// inactive in the hierarchy from the start; with active true, SetActive changes nothing.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
	{
		var label = Make(name, parent, active).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static GameObject Sprite(string name, GameObject parent, bool active = true)
	{
		var go = Make(name, parent, active);
		go.AddComponent<UISprite>();
		return go;
	}

	/// <summary>
	/// A button whose click sends function to target.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string function)
	{
		var go = Sprite(name, parent);
		var message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return go;
	}

	static Material Material(string name, float r, float g, float b)
	{
		// Each call makes a new Material, so prefabs given the same result share one instance, as
		// gold is shared by the coins, Ball, Magnet and Arrows.
		return new Material { name = name, color = new Color(r, g, b) };
	}

	static void BuildLogo()
	{
		var camera = Make("Main Camera");
		// The MainCamera tag lets Camera.main find this camera while the logo scene is loaded.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Sprite("LogoSprite", null);
		var logo = Make("logo");
		var source = logo.AddComponent<AudioSource>();
		// Disabled when built; the AudioSource class plays a source whenever it is enabled again.
		source.enabled = false;
		logo.AddComponent<LogoControl>().source = source;
	}

	static void BuildGame()
	{
		Make("GameManager").AddComponent<GameManager>();
		var player = Make("Player");
		// The player object carries the game's main camera, and InputControl and CameraControl are
		// both wired to it.
		player.tag = "MainCamera";
		var camera = player.AddComponent<Camera>();
		var input = player.AddComponent<InputControl>();
		input.camera = camera;
		player.AddComponent<CameraControl>().inputControl = input;

		var sounds = Make("Sounds");
		// Each name becomes a child AudioSource in this order, so sources[0] is background and
		// sources[6] is buying.
		string[] names = { "background", "end", "coin", "punch", "drop", "powerup", "buying" };
		var manager = sounds.AddComponent<SoundsManager>();
		manager.sources = Array.ConvertAll(names, n => Make(n, sounds).AddComponent<AudioSource>());

		var diamond = Material("Diamond", 0.6f, 0.9f, 1);
		Make("Resources").AddComponent<ResourcesManager>().diamondMaterial = diamond;
		var ads = Make("Ads");
		ads.AddComponent<AdsControl>().plugin = ads.AddComponent<AdMobPlugin>();

		var gui = Make("GUI").AddComponent<GUIManager>();
		// The pause menu is built first because the HUD's pause button targets its object.
		gui.pauseMenuPanel = BuildPauseMenu();
		gui.gameMenuPanel = BuildHud(gui.pauseMenuPanel.gameObject);
		gui.mainMenuPanel = BuildMainMenu();
		// A single ShopInfo label, outside any panel, is shared by the shop and the gamble panel.
		var shopInfo = Label("ShopInfo", null);
		// The shop is given the HUD's ScoreLabel rather than a second one, so gameMenuPanel must
		// already be set.
		gui.shopPanel = BuildShop(gui.gameMenuPanel.scoreLabel, shopInfo);
		gui.gamblePanel = BuildGamble(shopInfo);
		gui.deathPanel = BuildDeath();
		gui.bonusPanel = BuildBonusPanel();
		gui.endScenePanel = BuildEndScene();
		BuildTutorials();

		var bonuses = Make("BonusManager").AddComponent<BonusManager>();
		// This reads gui.bonusPanel, so the GUI must be built before the bonus manager.
		bonuses.bonusPanel = gui.bonusPanel;
		BuildBonusPrefabs(bonuses, diamond);

		var texts = Make("EnemyTexts").AddComponent<EnemyTextPanel>();
		var text = Make("EnemyText");
		text.AddComponent<EnemyText>().textLabel = Label("EnemyTextLabel", text);
		// MakePrefab takes the text object and its label child out of the scene, leaving only the
		// EnemyTexts manager in it.
		texts.TextLabelPrefab = Host.MakePrefab(text);

		var banana = Make("BananaTime").AddComponent<BananaTimeControl>();
		// Prefabs[0] is the Coin1 prefab set by BuildBonusPrefabs just above, so this line must
		// follow that call.
		banana.prefab = bonuses.Prefabs[0];
		banana.spawnPoint = Make("BananaSpawn").transform;
		banana.spawnPoint.position = new Vector3(0, 3, 3);

		var scene = player.AddComponent<SceneControl>();
		scene.currentSpawner = BuildSpawner();
		// Both warning sprites are scene roots, not children of any panel.
		scene.leftWarning = Sprite("LeftWarning", null).GetComponent<UISprite>();
		scene.rightWarning = Sprite("RightWarning", null).GetComponent<UISprite>();

		var viewport = Make("ViewportCamera");
		viewport.AddComponent<Camera>();
		var fit = viewport.AddComponent<UIViewport>();
		// The corners are children of the player, 5 units ahead at plus or minus 2 by 1.5 in its
		// local space, so they move with the player's camera.
		fit.topLeft = Make("ViewportTopLeft", player).transform;
		fit.topLeft.localPosition = new Vector3(-2, 1.5f, 5);
		fit.bottomRight = Make("ViewportBottomRight", player).transform;
		fit.bottomRight.localPosition = new Vector3(2, -1.5f, 5);
	}

	static GameMenuPanel BuildHud(GameObject pauseMenu)
	{
		var hud = Make("HUD").AddComponent<GameMenuPanel>();
		var info = Make("Info").AddComponent<InfoLabel>();
		info.infoLabel = Label("InfoLabel", info.gameObject);
		info.normalColor = Color.white;
		info.badColor = Color.red;
		hud.infoLabel = info;
		var score = Make("Score").AddComponent<ScoreLabel>();
		score.textLabel = Label("ScoreLabel", score.gameObject);
		score.coinSprite = Sprite("ScoreCoin", score.gameObject);
		hud.scoreLabel = score;
		var timer = Make("GameTimer").AddComponent<GameTimerLabel>();
		timer.textLabel = Label("GameTimerLabel", timer.gameObject, "00:00");
		hud.gameTimerLabel = timer;
		// The click sends OnPauseClick to the pause menu object, not to the HUD.
		hud.pauseButton = Button("PauseButton", null, pauseMenu, "OnPauseClick").AddComponent<UIButton>();
		return hud;
	}

	static MainMenuPanel BuildMainMenu()
	{
		var menu = Make("MainMenu").AddComponent<MainMenuPanel>();
		var go = menu.gameObject;
		menu.TitleSprite = Sprite("Title", go);
		menu.StartButton = Button("StartButton", go, go, "OnStartGameButton");
		var startLabel = Label("StartLabel", menu.StartButton, "START");
		// START is tinted red, and the ColorAnimation on the same object is given this label.
		startLabel.color = new Color(1, 0.3f, 0.3f);
		startLabel.gameObject.AddComponent<ColorAnimation>().label = startLabel;

		menu.InputButton = Button("InputButton", go, null, "OnButtonClick");
		var inputPanel = menu.InputButton.AddComponent<InputPanel>();
		inputPanel.label = Label("InputLabel", menu.InputButton);
		inputPanel.infoLabel = Label("InputInfo", menu.InputButton);

		menu.MusicButton = Button("MusicButton", go, null, "OnButtonClick");
		menu.musicPanel = SoundToggle(menu.MusicButton, SoundType.Music);
		menu.SoundButton = Button("SoundButton", go, null, "OnButtonClick");
		menu.soundPanel = SoundToggle(menu.SoundButton, SoundType.Sound);

		menu.ResetProcessButton = Button("ResetButton", go, null, "OnResetProgressClick");
		menu.ResetProcessButton.AddComponent<ResetProgressPanel>().label = Label("ResetLabel", menu.ResetProcessButton, "Reset progress?");

		menu.AndroidButton = Button("AndroidButton", go, go, "OnGooglePlay");
		Label("AndroidLabel", menu.AndroidButton, "Get it on Android");
		return menu;
	}

	static MusicSoundPanel SoundToggle(GameObject button, SoundType type)
	{
		var panel = button.AddComponent<MusicSoundPanel>();
		panel.type = type;
		panel.button = button.AddComponent<UIButton>();
		// An enum concatenates as its name, so Music gives MusicOn and MusicOff.
		panel.back1 = Sprite(type + "On", button);
		panel.back2 = Sprite(type + "Off", button);
		return panel;
	}

	static PauseMenuPanel BuildPauseMenu()
	{
		var pause = Make("PauseMenu").AddComponent<PauseMenuPanel>();
		var go = pause.gameObject;
		pause.background = Sprite("PauseBackground", go);
		pause.resumeButton = Button("ResumeButton", go, go, "OnResumeClick");
		pause.resumeLabel = Label("ResumeLabel", pause.resumeButton, "Resume");
		pause.menuButton = Button("MenuButton", go, go, "OnMenuClick");
		Label("MenuLabel", pause.menuButton, "Menu");
		return pause;
	}

	static ShopPanel BuildShop(ScoreLabel scoreLabel, UILabel infoLabel)
	{
		var shop = Make("Shop").AddComponent<ShopPanel>();
		var go = shop.gameObject;
		shop.scoreLabel = scoreLabel;
		shop.infoLabel = infoLabel;
		shop.facebookButton = Button("FacebookButton", go, go, "OnFacebookButton");
		shop.twitterButton = Button("TwitterButton", go, go, "OnTwitterButton");
		shop.buyButton = Button("BuyButton", go, go, "OnBuyButton");
		shop.buyButton.AddComponent<UIButton>();
		Label("Label", shop.buyButton);
		Sprite("Back", shop.buyButton);
		shop.nextPageButton = Button("NextPageButton", go, go, "OnNextPageButton");
		shop.prevPageButton = Button("PrevPageButton", go, go, "OnPrevPageButton");
		// This label is inactive from the start, unlike the rest of the shop.
		shop.playText = Label("PlayText", go, "Tap PLAY to try your luck!", false).gameObject;
		shop.ItemsHolder = Make("ItemsBackground", go);
		// The items background also takes clicks and sends OnBackgroundClick to the shop.
		var background = shop.ItemsHolder.AddComponent<UIButtonMessage>();
		background.target = go;
		background.functionName = "OnBackgroundClick";

		string[] names = { "Ball", "Snow", "Gift", "Magnet", "Arrows", "Fist", "Snail", "BananaTime", "Money", "PlusOne", "Gamble", "EndBag" };
		// This array is kept parallel to names: both hold 12 entries, and index i pairs them, as
		// Ball with Speed.
		BonusType[] types = { BonusType.Speed, BonusType.Snow, BonusType.Gift, BonusType.Magnet, BonusType.Arrows, BonusType.Fist,
			BonusType.Snail, BonusType.BananaTime, BonusType.Money, BonusType.PlusOne, BonusType.Gamble, BonusType.EndBag };
		shop.ShopItems = new ShopItem[names.Length];
		for (int i = 0; i < names.Length; i++) {
			var item = Make(names[i] + "Item", shop.ItemsHolder).AddComponent<ShopItem>();
			item.Type = types[i];
			// Each button sends On<name>Button to the shop, as in OnBallButton; the item's price
			// label and background hang on that button.
			item.button = Button(names[i] + "Button", item.gameObject, go, "On" + names[i] + "Button");
			item.buttonBackground = item.button.GetComponent<UISprite>();
			item.buttonLabel = Label(names[i] + "Price", item.button);
			item.label = Label(names[i] + "Level", item.gameObject);
			item.sprite = Sprite(names[i] + "Icon", item.gameObject);
			item.coin = Sprite(names[i] + "Coin", item.gameObject);
			// Additional is an empty array, not null.
			item.Additional = new GameObject[0];
			shop.ShopItems[i] = item;
		}
		return shop;
	}

	static GamblePanel BuildGamble(UILabel infoLabel)
	{
		var gamble = Make("Gamble").AddComponent<GamblePanel>();
		gamble.panel = Make("GamblePanel", gamble.gameObject);
		gamble.label = Label("GambleLabel", gamble.panel);
		gamble.back = Sprite("GambleBack", gamble.panel).GetComponent<UISprite>();
		gamble.infoLabel = infoLabel;
		gamble.Colors = new Color[11];
		for (int i = 0; i < gamble.Colors.Length; i++) {
			// Eleven hues 1/11 apart at saturation 0.6 and full value; i = 0 gives (1, 0.4, 0.4).
			gamble.Colors[i] = new HSVColor { h = i / 11f, s = 0.6f, v = 1, a = 1 }.ToColor();
		}
		return gamble;
	}

	static DeathPanel BuildDeath()
	{
		var death = Make("Death").AddComponent<DeathPanel>();
		var go = death.gameObject;
		death.deathObject = Sprite("DeathBackground", go);
		// The background is fully transparent, so Program's show skips this sprite until its alpha
		// is raised.
		death.deathObject.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
		death.deathLabelObject = Label("DeathLabel", go).gameObject;
		death.scoreLabelObject = Label("DeathScore", go).gameObject;
		death.sumLabelObject = Label("DeathSum", go).gameObject;
		death.randomLabelObject = Label("DeathRandom", go).gameObject;
		return death;
	}

	static BonusPanel BuildBonusPanel()
	{
		var panel = Make("BonusPanel").AddComponent<BonusPanel>();
		panel.panel = panel.gameObject.AddComponent<UIPanel>();
		panel.timerLabel = Make("BonusTimer").AddComponent<BonusTimerLabel>();
		panel.timerLabel.textLabel = Label("BonusTimerLabel", panel.timerLabel.gameObject);
		panel.ballSpriteBonus = BonusSprite("SpeedSprite");
		panel.snowSpriteBonus = BonusSprite("SnowSprite");
		panel.giftSpriteBonus = BonusSprite("GiftSprite");
		panel.magnetSpriteBonus = BonusSprite("MagnetSprite");
		panel.arrowsSpriteBonus = BonusSprite("ArrowsSprite");
		panel.fistSpriteBonus = BonusSprite("FistSprite");
		return panel;
	}

	static BonusSprite BonusSprite(string name)
	{
		var sprite = Sprite(name, null).AddComponent<BonusSprite>();
		sprite.scale = new Vector3(80, 80, 1);
		// Taken out of the scene at once, with its script dropped from the frame loop, so the
		// panel holds a template.
		Host.MakePrefab(sprite.gameObject);
		return sprite;
	}

	static EndScenePanel BuildEndScene()
	{
		string[] pages = {
			"You open the bag...", "It is full of boxes.", "Small boxes, big boxes.", "They look at you.",
			"You look at them.", "Nobody moves.", "Then they all smile.", "Friends at last!", "THE END"
		};
		var end = Make("EndScene").AddComponent<EndScenePanel>();
		end.windowPanel = Window("End", pages, false);
		end.Timers = new float[pages.Length];
		// Nine pages, three seconds each.
		for (int i = 0; i < pages.Length; i++) end.Timers[i] = 3;
		return end;
	}

	/// <summary>
	/// A window with a background and one page a line of text, all hidden until Show.
	/// </summary>
	static WindowPanel Window(string name, string[] pages, bool nextButton)
	{
		var window = Make(name + "Window").AddComponent<WindowPanel>();
		// The background starts inactive, and the Next button is its child, so both stay hidden
		// until the background is activated.
		window.background = Sprite(name + "Background", window.gameObject, false);
		if (nextButton) {
			Label(name + "NextLabel", Button(name + "Next", window.background, window.gameObject, "OnNextClick"), "Next");
		}
		window.windows = new GameObject[pages.Length];
		for (int i = 0; i < pages.Length; i++) {
			// Pages are numbered from 1, as in EndPage1, and each starts inactive.
			window.windows[i] = Label(name + "Page" + (i + 1), window.gameObject, pages[i], false).gameObject;
		}
		return window;
	}

	static void BuildTutorials()
	{
		var tutorials = Make("Tutorials").AddComponent<TutorialManager>();
		// The windows follow the order of TutorialType's members: Accelerometr, Sliding, Shop,
		// NextPage, RemoveBonus.
		tutorials.windows = new[] {
			Window("Accelerometr", new[] { "Tilt to turn around.", "Tap the boxes before they reach you!" }, true),
			Window("Sliding", new[] { "Slide to turn around.", "Tap the boxes before they reach you!" }, true),
			Window("Shop", new[] { "You have coins! Pause to spend them in the shop." }, true),
			Window("NextPage", new[] { "Pick an item to see what it does.", "There is more on the next page!" }, true),
			Window("RemoveBonus", new[] { "Your power-ups wait in a row.", "Tap one to drop it and start the next." }, true)
		};
	}

	/// <summary>
	/// Prefabs by BonusManager's IDs: coins 0, 1, 2, 15 to 18, the power-ups 9 to 12, 14 and 19,
	/// the Gift's cupcakes in the slots left (3 to 8 and 13) and the pants after them.
	/// </summary>
	static void BuildBonusPrefabs(BonusManager manager, Material diamond)
	{
		var gold = Material("Gold", 1, 0.85f, 0.2f);
		// 23 slots: seven coins, seven cupcakes, three pants and six power-ups together fill every
		// index from 0 to 22.
		var prefabs = new GameObject[23];
		int[] coinIds = { 0, 1, 2, 15, 16, 17, 18 };
		int[] coinValues = { 1, 2, 5, 10, 20, 50, 100 };
		for (int i = 0; i < coinIds.Length; i++) {
			prefabs[coinIds[i]] = BonusPrefab<Bonus>("Coin" + coinValues[i], BonusType.Coin, coinValues[i], gold);
		}
		var cream = Material("Cream", 1, 0.7f, 0.8f);
		int[] cupcakeIds = { 3, 4, 5, 6, 7, 8, 13 };
		for (int i = 0; i < cupcakeIds.Length; i++) {
			// Cupcakes are typed Coin with values 1 to 7, so slot 13 holds Cupcake7, worth 7.
			prefabs[cupcakeIds[i]] = BonusPrefab<Bonus>("Cupcake" + (i + 1), BonusType.Coin, i + 1, cream);
		}
		var cloth = Material("Cloth", 0.9f, 0.4f, 0.9f);
		for (int i = 20; i < 23; i++) {
			// i from 20 to 22 gives Pants1 to Pants3, worth 5, 10 and 15.
			prefabs[i] = BonusPrefab<Bonus>("Pants" + (i - 19), BonusType.Coin, 5 * (i - 19), cloth);
		}
		prefabs[9] = BonusPrefab<ChangeSpeed>("Ball", BonusType.Speed, 0, gold);
		prefabs[10] = BonusPrefab<Magnet>("Magnet", BonusType.Magnet, 0, gold);
		prefabs[11] = BonusPrefab<Gift>("Gift", BonusType.Gift, 0, cream);
		var gift = prefabs[11].GetComponent<Gift>();
		// The Gift shares the cupcakeIds array itself, and its seven priorities pair with those
		// IDs: 5 for slot 3 down to 0.5 for slot 13.
		gift.BonusesId = cupcakeIds;
		gift.BonusesPriority = new[] { 5f, 4f, 3f, 2f, 1.5f, 1f, 0.5f };
		prefabs[12] = BonusPrefab<Snowflakes>("Snow", BonusType.Snow, 0, diamond);
		prefabs[14] = BonusPrefab<Arrows>("Arrows", BonusType.Arrows, 0, gold);
		prefabs[19] = BonusPrefab<Fist>("Fist", BonusType.Fist, 0, cloth);
		manager.Prefabs = prefabs;
		// One priority per prefab slot, all zero as created.
		manager.Priority = new float[prefabs.Length];
		manager.NothingPriorty = 10;
		manager.PantsIDs.AddRange(new[] { 20, 21, 22 });
	}

	static GameObject BonusPrefab<T>(string name, BonusType type, int value, Material material) where T : Bonus, new()
	{
		var go = Make(name);
		go.AddComponent<Collider>();
		var bonus = go.AddComponent<T>();
		bonus.BonusType = type;
		bonus.CoinValue = value;
		// The setter stores the given Material as sharedMaterial, so prefabs built with the same
		// material share it until one reads material.
		Make("Model", go).AddComponent<Renderer>().material = material;
		// Returned as a template, taken out of the scene together with its Model child.
		return Host.MakePrefab(go);
	}

	static Spawner BuildSpawner()
	{
		var spawner = Make("Spawner").AddComponent<Spawner>();
		var wrapper = Make("EnemyWrapper");
		var box = Make("Box", wrapper);
		box.AddComponent<Collider>();
		var enemy = box.AddComponent<BoxEnemy>();
		enemy.normalMaterial = Material("Normal", 0.6f, 0.4f, 0.2f);
		enemy.activeMaterial = Material("Active", 1, 1, 1);
		enemy.freezeMaterial = Material("Frozen", 0.5f, 0.8f, 1);
		box.AddComponent<Renderer>().material = enemy.normalMaterial;
		enemy.shadow = Make("Shadow", box);
		enemy.shadow.transform.localPosition = new Vector3(0, -0.5f, 0);
		enemy.shadow.AddComponent<Renderer>();
		enemy.mark = Make("Mark", box);
		enemy.mark.AddComponent<Renderer>();
		var wrapperScript = wrapper.AddComponent<EnemyWrapper>();
		wrapperScript.Box = enemy;
		// Wrapper and box point at each other; Instantiate remaps both references to the clones.
		enemy.parent = wrapperScript;
		Host.MakePrefab(wrapper);
		// The spawner keeps the wrapper's script, so Instantiate clones the whole wrapper object
		// and returns the cloned script.
		spawner.EnemyWrapperPrefab = wrapperScript;
		return spawner;
	}
}
