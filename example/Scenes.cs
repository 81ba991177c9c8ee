// The host's part of the two scenes: the objects and inspector values that the scripts look up,
// as the editor's scene files would hold them, with blank placeholder sprites.
using System;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Lightning;
using Object = UnityEngine.Object;

/// <summary>
/// Builds each scene's objects in code: Register gives Host one builder per SceneNames value, and
/// each builder creates objects, adds components and fills their fields, the public ones directly
/// and private ones through Set.
/// </summary>
public static class Scenes
{
	/// <summary>Where the leaderboard's web service is: the start points it at the dreamlo replacement.</summary>
	public static string LeaderboardUrl = "http://127.0.0.1:8042/lb/";
	/// <summary>
	/// The same two codes go to the leaderboard component and to the DreamloServer that Program
	/// starts, so the game's add and pipe requests match the codes the server accepts.
	/// </summary>
	public const string PrivateCode = "private-code";
	public const string PublicCode = "public-code";
	/// <summary>
	/// Every Character value in declaration order; the bird lists, shop items and death particles
	/// are all built from it, so each has one entry per character in this order.
	/// </summary>
	static readonly Character[] Characters = (Character[])Enum.GetValues(typeof(Character));

	/// <summary>
	/// Each builder is keyed by the enum's name, the same string Program passes to Host.LoadScene,
	/// which is why Program calls Register first.
	/// </summary>
	public static void Register()
	{
		Host.Register(SceneNames.Main.ToString(), BuildMain);
		Host.Register(SceneNames.Gameplay.ToString(), BuildGameplay);
	}

	/// <summary>
	/// SetParent with false keeps local rather than world values, and the position set next is
	/// local too, so x and y are offsets from the parent; a tag is set only when one is given.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Each component gets its own new object, so it appears under its own name in Program's screen
	/// listing.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = null) where T : Component =>
		Obj(name, parent, x, y, active, tag).AddComponent<T>();

	/// <summary>
	/// Program's screen command reads a Text first and a UILabel second, so a label made here is
	/// listed as "name: text".
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static UILabel NguiLabel(string name, GameObject parent, string text = "")
	{
		var label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// A 1x1 texture covering the whole rect with its pivot at the bottom-left corner; sprites made
	/// here differ only by name.
	/// </summary>
	static Sprite Blank(string name)
	{
		var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		sprite.name = name;
		return sprite;
	}

	static Image Picture(string name, GameObject parent, bool active = true)
	{
		var image = Add<Image>(name, parent, active: active);
		image.sprite = Blank(name);
		return image;
	}

	/// <summary>A private [SerializeField] value, as the inspector sets it.</summary>
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	/// <summary>
	/// Created inactive with its duration set to seconds, 1 by default; the callers get the
	/// GameObject because the fields they fill hold GameObjects.
	/// </summary>
	static GameObject Particle(string name, GameObject parent, float seconds = 1)
	{
		var particle = Add<ParticleSystem>(name, parent, active: false);
		particle.duration = seconds;
		return particle.gameObject;
	}

	/// <summary>
	/// One inactive object with an Animator per character, named after it, under parent; index i
	/// holds Characters[i].
	/// </summary>
	static BirdController.Birds[] Birds(GameObject parent) =>
		Characters.Select(c => new BirdController.Birds { character = c, birdObject = Add<Animator>(c.ToString(), parent, active: false).gameObject }).ToArray();

	/// <summary>
	/// One child per SFXList name under the MasterAudio object, matching that enum's note that each
	/// name is a sound group.
	/// </summary>
	static void Sounds()
	{
		var sounds = Obj("MasterAudio");
		sounds.AddComponent<MasterAudio>();
		sounds.AddComponent<MAController>();
		foreach (var group in Enum.GetNames(typeof(SFXList))) Obj(group, sounds);
	}

	/// <summary>
	/// Both builders call this first, so both scenes have the sounds, flash, scene loader and
	/// Facebook objects.
	/// </summary>
	static void Common()
	{
		Sounds();
		var flash = Add<WhiteFlashController>("WhiteFlash");
		// The image starts inactive; each WhiteFlashController fade turns it on and turns it off
		// again once it ends clear, so with 0.25 seconds a ShowHalfFlash takes about 0.5 seconds,
		// its action running at full white halfway.
		flash.flashImage = Picture("FlashImage", flash.gameObject, false);
		flash.fadeSeconds = 0.25f;

		var loader = Add<SceneLoader>("SceneLoader");
		loader.holder = Obj("LoadingScreen", loader.gameObject, active: false);
		// loadingText is private, so it is filled by reflection as the inspector would fill it.
		Set(loader, "loadingText", Label("LoadingText", loader.holder));
		loader.birds = Birds(loader.holder);
		loader.maxCounter = 30;

		Add<FacebookController>("FacebookController");
	}

	/// <summary>
	/// Only an object placed at local x equal to hidden, -235 or -260 at the call sites; the
	/// controllers get its Transform.
	/// </summary>
	static Transform BackButton(string name, GameObject parent, float hidden) => Obj(name, parent, x: hidden).transform;

	static void BuildMain()
	{
		Common();
		// Tagged MainCamera so a main-camera lookup finds it; z -10 puts it in front of the
		// objects at z 0 that Obj makes.
		var camera = Add<Camera>("Main Camera", tag: "MainCamera");
		camera.transform.localPosition = new Vector3(0, 0, -10);
		Add<AdsController>("AdsController");

		// ScreenZoomer.MoveDown tweens this view's local y from 3 down to downPosition 0 over 0.5
		// seconds.
		var zoomer = Add<ScreenZoomer>("MenuView", y: 3);
		zoomer.downPosition = 0;
		zoomer.tweenSpeed = 0.5f;
		var decoration = Add<RandomWaypoint>("MenuBird", zoomer.gameObject);
		decoration.speed = 2;

		var mainMenu = Obj("MainMenu");
		var menuPanel = mainMenu.AddComponent<UITweenController>();
		// UITweenController.Awake records the holder's local y, 0 here, as its show position, so
		// Show jumps it to -2000 and slides it to 0 over 0.4 seconds; ease is left at its default,
		// which the tween code runs as t*(2-t), so halfway the panel is at -2000 + 2000*0.75 =
		// -500.
		menuPanel.holder = Obj("MainMenuPanel", mainMenu, active: false);
		menuPanel.hidePosition = -2000;
		menuPanel.tweenSpeed = 0.4f;
		mainMenu.AddComponent<MainMenuController>().uiTweenController = menuPanel;

		var menu = Add<MenuController>("Menu");
		menu.holder = Obj("MenuHolder", menu.gameObject);
		menu.hidePosition = -2000;
		menu.tweenSpeed = 0.4f;

		var coins = Add<CoinHolderController>("CoinHolder");
		coins.coinText = Label("CoinText", coins.gameObject);

		BuildShop();

		var credits = Add<CreditsController>("Credits");
		credits.holder = Obj("CreditsPanel", credits.gameObject);
		// The credits and more-games panels repeat one pattern: a panel, a back button at x -235,
		// hidden at y -2000 and tweened in 0.4 seconds.
		credits.backButton = BackButton("CreditsBackButton", credits.gameObject, -235);
		credits.hideYPos = -2000;
		credits.tweenSpeed = 0.4f;

		var moreGames = Add<MoreGamesController>("MoreGames");
		moreGames.holder = Obj("MoreGamesPanel", moreGames.gameObject);
		moreGames.backButton = BackButton("MoreGamesBackButton", moreGames.gameObject, -235);
		moreGames.hideYPos = -2000;
		moreGames.tweenSpeed = 0.4f;

		BuildLeaderboard();

		var upgrades = Add<UpgradesController>("Upgrades");
		upgrades.freeDiamondsButton = Obj("FreeDiamondsButton", upgrades.gameObject);

		var borders = Add<BlackBorderTopBottomController>("BlackBorders");
		// Each border starts 200 units past where it shows: 1100 against 900 at the top, -1100
		// against -900 at the bottom.
		borders.topBorder = Obj("TopBorder", borders.gameObject, y: 1100).transform;
		borders.bottomBorder = Obj("BottomBorder", borders.gameObject, y: -1100).transform;
		borders.showTopYPosition = 900;
		borders.showBottomYPosition = -900;
		borders.showSpeed = 0.3f;

		var test = Add<TestScript>("TestPanel");
		test.dataText = Label("TestDataText", test.gameObject);
		test.dataText2 = Label("TestDataText2", test.gameObject);
	}

	static void BuildShop()
	{
		// The UITweenController and BirdSelectController share this object, and the select
		// controller reaches the panel through uiTweenController; the panel's holder starts
		// inactive.
		var shop = Obj("BirdSelect");
		var panel = shop.AddComponent<UITweenController>();
		panel.holder = Obj("ShopPanel", shop, active: false);
		panel.hidePosition = -2000;
		panel.tweenSpeed = 0.4f;
		var select = shop.AddComponent<BirdSelectController>();
		select.uiTweenController = panel;
		select.PlayButton = Obj("ShopPlayButton", panel.holder);
		// BuyButton and BuyCashButton sit at the same x of 60; only BuyButton gets a Button
		// component.
		select.BuyButton = Obj("BuyButton", panel.holder, x: 60);
		select.BuyButton.AddComponent<Button>();
		select.BuyButtonText = Label("BuyButtonText", select.BuyButton);
		select.BuyCashButton = Obj("BuyCashButton", panel.holder, x: 60);
		select.BuyCashButtonText = Label("BuyCashButtonText", select.BuyCashButton);
		select.ShareButton = Obj("ShareButton", panel.holder);
		select.backButton = BackButton("ShopBackButton", panel.holder, -260);
		select.tweenSpeed = 0.3f;
		select.Birds = Obj("Birds", panel.holder).transform;

		// A running price: coinPrice += 50 runs before the assignment, so the characters in
		// Characters order cost 50, 100, 150 and so on.
		int coinPrice = 0;
		foreach (var character in Characters)
		{
			var item = Add<BirdItem>(character + "Item", select.Birds.gameObject);
			item.gameObject.AddComponent<Image>().sprite = Blank(character + " layout");
			item.selectors = Obj("Selector", item.gameObject, active: false);
			item.character = character;
			// BrownBird is marked Share, unlocked by sharing per PriceType, though it still gets a
			// coin price from the running total.
			item.priceType = character == Character.BrownBird ? PriceType.Share : PriceType.Coin;
			item.coinPrice = coinPrice += 50;
			// Each item gets four separate sprites, its layout, layout gray, gray bird and bird
			// image, told apart only by name.
			item.layoutGray = Blank(character + " layout gray");
			item.birdGray = Blank(character + " gray");
			item.birdImage = Picture("BirdImage", item.gameObject);
		}
	}

	static void BuildLeaderboard()
	{
		var board = Add<LeaderboardController>("Leaderboard");
		// Read when the scene is built, so Program sets LeaderboardUrl to the server's base before
		// Register and LoadScene.
		board.webURL = LeaderboardUrl;
		board.privateCode = PrivateCode;
		board.publicCode = PublicCode;
		// The holder starts at y -2000, the tween's from value, and inactive; the tween raises it
		// to 0 over 0.4 seconds and then calls board.OnFinishedTween.
		board.holder = Obj("LeaderboardPanel", board.gameObject, y: -2000, active: false);
		var tween = board.holder.AddComponent<TweenPosition>();
		tween.from = new Vector3(0, -2000, 0);
		tween.to = Vector3.zero;
		tween.duration = 0.4f;
		tween.onFinished.AddListener(board.OnFinishedTween);
		board.scrollview = Add<UIScrollView>("LeaderboardScroll", board.holder);
		board.grid = Add<UIGrid>("LeaderboardGrid", board.scrollview.gameObject);
		board.leaderboardItemPrefab = LeaderboardItemPrefab();
		board.leaderboardBlocker = Obj("LeaderboardBlocker", board.gameObject, active: false);
		board.backButton = BackButton("LeaderboardBackButton", board.holder, -235);
		board.tweenSpeed = 0.3f;
		// The profile row starts inactive and holds its own place, name and score labels and
		// picture, separate from the grid rows.
		board.ProfileItem = Obj("ProfileItem", board.holder, active: false);
		var profile = board.profileController = board.ProfileItem.AddComponent<ProfileController>();
		profile.placeLabel = NguiLabel("ProfilePlace", board.ProfileItem);
		profile.nameLabel = NguiLabel("ProfileName", board.ProfileItem);
		profile.bestScoreLabel = NguiLabel("ProfileScore", board.ProfileItem);
		profile.profileImage = Add<UI2DSprite>("ProfilePicture", board.ProfileItem);
		board.globalButton = Add<UIButton>("GlobalButton", board.holder);
		board.friendsButton = Add<UIButton>("FriendsButton", board.holder);
		board.LoginButton = Obj("LoginButton", board.holder, active: false);
		board.loadingText = NguiLabel("LeaderboardLoading", board.holder, "Loading...");
	}

	/// <summary>
	/// One row template for the grid; the atlas sits on its own parentless object, not under root,
	/// and goes to Host.MakePrefab by itself before the row does.
	/// </summary>
	static GameObject LeaderboardItemPrefab()
	{
		var root = Obj("LeaderboardItem");
		var item = root.AddComponent<LeaderboardItem>();
		item.placeLabel = NguiLabel("Place", root);
		item.nameLabel = NguiLabel("Name", root);
		item.bestScoreLabel = NguiLabel("Score", root);
		item.profileImage = Add<UI2DSprite>("Picture", root);
		item.background = Add<UISprite>("Background", root);
		item.background.spriteName = "white_button";
		item.uiAtlas = Host.MakePrefab(Obj("ButtonsAtlas")).AddComponent<UIAtlas>();
		// The cheater icon starts inactive, like the other objects the scripts switch on later.
		item.cheaterIcon = Obj("CheaterIcon", root, active: false);
		return Host.MakePrefab(root);
	}

	static void BuildGameplay()
	{
		Common();

		// Tagged Player; the Rigidbody2D is added before JumpController, which requires one, and
		// the box is 0.5 by 0.5.
		var bird = Obj("Bird", tag: "Player");
		bird.AddComponent<Rigidbody2D>();
		bird.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		var birdController = bird.AddComponent<BirdController>();
		birdController.bird = bird;
		// The bird lists and death particles both come from Characters, so the same index picks
		// the same character in both.
		birdController.birds = Birds(bird);
		birdController.deathParticles = Characters.Select(c => new BirdController.Deathparticle { character = c, particle = Particle(c + "DeathParticle", bird) }).ToArray();
		foreach (var death in birdController.deathParticles) death.particle.AddComponent<CFX_AutoDestructShuriken>();
		var jump = bird.AddComponent<JumpController>();
		// JumpController sets velocity (±1.5, 6) on a tap and (0, 5) for the dead hop.
		jump.jumpSpeed = 6;
		jump.sideSpeed = 1.5f;
		jump.deadJumpSpeed = 5;
		bird.AddComponent<TrailRenderer>();
		bird.AddComponent<TrailRendererFixer>();

		var camera = Add<Camera>("Main Camera", tag: "MainCamera");
		camera.transform.localPosition = new Vector3(0, 0, -10);
		var cameraController = camera.gameObject.AddComponent<CameraController>();
		// The rect starts at x -3 with width 6 and at y -10 with height 100000, so x runs from -3
		// to 3 and y from -10 to 99990.
		cameraController.scrollBounds = new Rect(-3, -10, 6, 100000);
		cameraController.duration = 0.5f;
		cameraController.strength = 0.3f;
		cameraController.vibrato = 10;
		// Rain starts inactive and carries its own AudioSource.
		cameraController.rain = Obj("Rain", camera.gameObject, active: false);
		cameraController.rain.AddComponent<AudioSource>();
		var follow = camera.gameObject.AddComponent<CameraSmoothFollow>();
		follow.target = bird;
		Add<CloudMover>("Cloud", camera.gameObject, x: 2, y: 3).speed = 28;

		var gameplay = Add<GameplayController>("Gameplay");
		gameplay.bird = bird.transform;
		// GameplayController.Start shows this line only when BestScore is above 0 and moves it to
		// the bird's start height plus BestScore, so a bird starting at y 0 with a best of 12 puts
		// it at y 12; the collider is 10 by 0.2.
		var bestLine = Add<BestScoreController>("BestScoreLine", tag: "BestScoreLine");
		bestLine.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(10, 0.2f);
		bestLine.particle = Particle("BestScoreParticle", bestLine.gameObject);
		gameplay.bestScoreLine = bestLine.gameObject;

		var spawner = Add<ObstacleSpawnController>("Obstacles");
		spawner.bird = bird.transform;
		spawner.obstaclePrefabCollection = ObstaclePrefabs();

		var hud = Add<ScoreHUDController>("ScoreHUD");
		hud.holder = Obj("ScoreHUDPanel", hud.gameObject);
		hud.scoreText = Label("ScoreText", hud.holder);
		hud.cointText = Label("CoinCountText", hud.holder);
		hud.cointText.gameObject.AddComponent<Outline>();
		hud.coinIcon = Picture("CoinIcon", hud.holder);
		// Unlike the panels hidden at -2000, the HUD hides at y 400.
		hud.hidePosition = 400;
		hud.tweenSpeed = 0.3f;
		hud.maxCounter = 120;
		hud.counterSpeed = 120;
		hud.fadeSpeed = 255;

		var gameOver = Add<GameOverController>("GameOver");
		// The game-over panel starts inactive; the speech text draws on two lists, one for a new
		// record and one for other rounds.
		gameOver.holder = Obj("GameOverPanel", gameOver.gameObject, active: false);
		gameOver.tweenSpeed = 0.4f;
		gameOver.hidePosition = -2000;
		gameOver.scoreText = Label("GameOverScore", gameOver.holder);
		gameOver.bestScoreText = Label("GameOverBest", gameOver.holder);
		gameOver.newRecordImage = Picture("NewRecord", gameOver.holder, false);
		gameOver.particle = Particle("NewRecordParticle", gameOver.holder);
		gameOver.birdHolder = Obj("GameOverBird", gameOver.holder);
		gameOver.birds = Birds(gameOver.birdHolder);
		gameOver.maxCounter = 30;
		gameOver.speechText = Label("Speech", gameOver.holder);
		gameOver.winSpeechStrings = new[] { "New record!", "Higher than ever!" };
		gameOver.randomSpeechStrings = new[] { "Try again!", "So close!" };

		var tutorial = Add<TutorialController>("Tutorial");
		tutorial.holder = Obj("TutorialPanel", tutorial.gameObject, active: false);
		// The hand starts at x -1 with its click mark inactive; the target (1, 0) lies on the
		// other side.
		tutorial.hand = Obj("Hand", tutorial.holder, x: -1);
		tutorial.click = Obj("Click", tutorial.hand, active: false);
		tutorial.birdLeft = Obj("TutorialBirdLeft", tutorial.holder);
		tutorial.birdRight = Obj("TutorialBirdRight", tutorial.holder, active: false);
		tutorial.target = new Vector2(1, 0);
		tutorial.speed = 0.5f;
		tutorial.delay = 0.3f;
		tutorial.clickSpeed = 0.15f;
		tutorial.clickTimes = 2;
	}

	/// <summary>
	/// Tagged Spike with a box of width by 0.5; width is 1.6 unless given.
	/// </summary>
	static GameObject Spike(GameObject parent, float x, float y, float width = 1.6f)
	{
		var spike = Obj("Spike", parent, x, y, tag: "Spike");
		spike.AddComponent<BoxCollider2D>().size = new Vector2(width, 0.5f);
		return spike;
	}

	/// <summary>Five easy obstacles first (the spawner's first picks), then the hard ones.</summary>
	static Transform[] ObstaclePrefabs()
	{
		// Every prefab shares one layout: a detector with a 6 by 0.2 box at the root, spikes at x
		// -2 and 2, y 1.5, and a diamond at y 3; prefab 0 keeps only that.
		var prefabs = Enumerable.Range(0, 8).Select(i =>
		{
			var root = Obj("Obstacle" + i);
			var detector = Add<BirdObstacleCollisionDetector>("Detector", root);
			detector.obstacle = root;
			detector.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(6, 0.2f);
			Spike(root, -2, 1.5f);
			Spike(root, 2, 1.5f);
			var diamond = Add<DiamondController>("Diamond", root, y: 3, tag: "Diamond");
			diamond.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
			diamond.gameObject.AddComponent<SpriteRenderer>();
			Add<SpriteRenderer>("New Sprite", diamond.gameObject);
			Add<SpriteRenderer>("New Sprite (1)", diamond.gameObject);
			diamond.particle = Particle("DiamondParticle", diamond.gameObject);
			diamond.particle.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
			diamond.particle2 = Particle("DiamondParticle2", diamond.gameObject);
			// DiamondGlow is made inactive by Particle, then switched on, though it stays under
			// the inactive particle2.
			Particle("DiamondGlow", diamond.particle2).SetActive(true);
			return root;
		}).ToArray();

		// Prefab 1's spike starts at (-1.5, 2.5) and its target is the mirror point (1.5, 2.5).
		var patrol = Spike(prefabs[1], -1.5f, 2.5f, 0.8f).AddComponent<Patrol>();
		patrol.target = new Vector2(1.5f, 2.5f);
		patrol.speed = 1.5f;
		patrol.delay = 0.2f;

		Spike(prefabs[2], 0, 2.5f, 0.8f).AddComponent<PatrolUpdateStyle>().speed = 1;

		var coin = Add<CoinController>("Coin", prefabs[3], y: 4);
		coin.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
		coin.gameObject.AddComponent<SpriteRenderer>();
		coin.particle = Obj("CoinSparkle", coin.gameObject, active: false);
		Add<DestroySparkle>("Sparkle", coin.particle);

		// fromPos matches the spike's start position, so the path from -1.5 to 1.5 starts where
		// the spike sits.
		var fromTo = Spike(prefabs[4], -1.5f, 2.5f, 0.8f).AddComponent<FromToWaypoint>();
		fromTo.fromPos = new Vector2(-1.5f, 2.5f);
		fromTo.toPos = new Vector2(1.5f, 2.5f);
		fromTo.speed = 1;

		var trap = Obj("ElecTrap", prefabs[5], y: 2.5f);
		// The LightningController is disabled, and the 3-wide trap collider starts inactive
		// between balls at x -1.5 and 1.5.
		trap.AddComponent<LightningController>().enabled = false;
		trap.AddComponent<LineRenderer>();
		trap.AddComponent<LineRendererFixer>();
		var elec = trap.AddComponent<ElecBallController>();
		elec.initializeSeconds = 0.5f;
		elec.turnOnSeconds = 1;
		elec.turnOffSeconds = 1.5f;
		elec.trapCollider = Spike(trap, 0, 0, 3);
		elec.trapCollider.SetActive(false);
		elec.highlightElectricPath = Add<HighlightElectricPathManager>("Highlight", trap).gameObject;
		elec.highlightElectricPath.GetComponent<HighlightElectricPathManager>().duration = 1;
		elec.elecBallCollection = new[] { -1.5f, 1.5f }.Select(x =>
		{
			var ball = Obj("ElecBall", trap, x);
			return new ElecBallController.ElecBall { elecball = ball, elecBallParticle = Particle("ElecBallParticle", ball), elecBallAnim = Obj("ElecBallAnim", ball, active: false) };
		}).ToArray();

		var loop = Spike(prefabs[6], 0, 2.5f, 0.8f).AddComponent<LoopWaypoint>();
		// The spike starts at (0, 2.5), and the loop runs through three points around y 2.5 to
		// 3.5.
		loop.targets = new[] { new Vector2(1, 2.5f), new Vector2(1, 3.5f), new Vector2(-1, 3.5f) };
		loop.speed = 0.8f;

		var center = Obj("OrbitCenter", prefabs[7], y: 3);
		// The spike starts 1.2 to the right of the center at (0, 3), which is already
		// DesiredMoonDistance away.
		var orbit = Spike(prefabs[7], 1.2f, 3, 0.5f).AddComponent<Orbit>();
		orbit.target = center.transform;
		orbit.DesiredMoonDistance = 1.2f;

		// Each prefab goes to MakePrefab only after all its parts are added; the transforms keep
		// index order, the easy ones first.
		foreach (var prefab in prefabs) Host.MakePrefab(prefab);
		return prefabs.Select(p => p.transform).ToArray();
	}
}
