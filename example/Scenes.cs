// The start plays Unity's part: it builds in code what the game's scenes (main_menu, level_1, level_2) and
// prefabs would hold, each script where its scene puts it, wired as the scenes wire them.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the prefabs once at Start, then builds a whole scene each time Engine.LoadLevel runs one
/// of the three registered delegates; the static fields carry the prefabs from Prefabs into those
/// scene builds.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Prefab objects from Prefabs: player goes to each level's PlayerCreator, trailPoint to the
	/// player's TrailMaker, pathLine to PathPrediction, spikeDeath to SpikeTrap, levelTile to
	/// HighScore, and tips to level_1's tutorial list.
	/// </summary>
	private static GameObject player;
	private static GameObject trailPoint;
	private static GameObject pathLine;
	private static GameObject spikeDeath;
	private static GameObject levelTile;
	private static TutorialTip[] tips;

	//forgets all, reads the prefs and opens the main menu
	public static void Start(string prefsFile)
	{
		// Reset must come first: it destroys every root object and clears scenes and resources, so
		// running it after Build would wipe out the prefabs.
		Engine.Reset(prefsFile);
		// The prefabs are built before any scene is registered or loaded, so the scene delegates
		// find the static fields already set.
		Engine.Build(Prefabs);
		Engine.AddScene("main_menu", delegate { Shared(1, Window.MainMenu, new List<TutorialTip>()); });
		// Each load of level_1 gets a new list copied from the same two tip prefabs, so nothing a
		// scene does to its list carries over to the next load; main_menu and level_2 get empty
		// lists.
		Engine.AddScene("level_1", delegate { Level(1, new List<TutorialTip>(tips)); });
		Engine.AddScene("level_2", delegate { Level(2, new List<TutorialTip>()); });
		// Only this call builds a scene; AddScene just stores the delegates.
		Engine.LoadLevel("main_menu");
	}

	/// <summary>
	/// With a null parent the object is a scene root; the position is local, with z always 0.
	/// </summary>
	private static GameObject Make(string name, Transform parent, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	private static T Make<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
	{
		return Make(name, parent, x, y).AddComponent<T>();
	}

	private static UILabel Label(string name, Transform parent, float x, float y, string text = "")
	{
		UILabel label = Make<UILabel>(name, parent, x, y);
		label.text = text;
		return label;
	}

	private static UISprite Sprite(string name, Transform parent, float x = 0, float y = 0)
	{
		UISprite sprite = Make<UISprite>(name, parent, x, y);
		// The sprite name is the object name, so Sprite("star1", ...) shows the sprite star1.
		sprite.spriteName = name;
		return sprite;
	}

	//a button that runs the method and plays the click sound
	private static UIButton Button(string name, Transform parent, float x, float y, MonoBehaviour target = null, string method = null)
	{
		UIButton button = Make<UIButton>(name, parent, x, y);
		// With no target only the click sound is wired here; with a target, its method is added
		// first, so it runs before the sound.
		if(target != null)
			button.onClick.Add(new EventDelegate(target, method));
		// Each button gets its own PlayOnClick component to receive this delegate.
		button.onClick.Add(new EventDelegate(button.gameObject.AddComponent<PlayOnClick>(), "PlayClickSound"));
		return button;
	}

	private static UISlider Slider(string name, Transform parent, float y, MonoBehaviour target, string method)
	{
		UISlider slider = Make<UISlider>(name, parent, 0, y);
		slider.onChange.Add(new EventDelegate(target, method));
		return slider;
	}

	private static T Shape<T>(string name, Transform parent, float x, float y, string tag, bool trigger) where T : Collider2D
	{
		T shape = Make<T>(name, parent, x, y);
		// Setting the tag through the collider sets it on the collider's object, which is what
		// CompareTag checks in DragAndLaunch.
		shape.tag = tag;
		shape.isTrigger = trigger;
		return shape;
	}

	private static BoxCollider2D Box(string name, float x, float y, float width, float height, string tag, bool trigger = false)
	{
		// Boxes are always scene roots, so x and y are world positions.
		BoxCollider2D box = Shape<BoxCollider2D>(name, null, x, y, tag, trigger);
		box.size = new Vector2(width, height);
		return box;
	}

	private static List<AudioClip> Clips(params string[] names)
	{
		List<AudioClip> clips = new List<AudioClip>();
		foreach(string name in names)
			clips.Add(new AudioClip { name = name, length = .5f });
		return clips;
	}

	private static void Prefabs()
	{
		LevelConfigList configs = new GameObject("levelOptimalStrokes").AddComponent<LevelConfigList>();
		configs.configList = new LevelConfig[] {
			new LevelConfig { optimalHits = 3, optimalTime = 20, timePerStarPenalty = 10 },
			new LevelConfig { optimalHits = 4, optimalTime = 30, timePerStarPenalty = 10 } };
		// Registered as a resource under this path, while Prefab keeps the object itself out of
		// the scene.
		Engine.AddResource("levelOptimalStrokes", Engine.Prefab(configs.gameObject));

		TrailPoint point = new GameObject("trailPoint").AddComponent<TrailPoint>();
		point.scale = .3f;
		Make<tk2dSprite>("dot", point.transform);
		// Prefab marks the dot child as well, so the whole trail point stays out of the scene.
		trailPoint = Engine.Prefab(point.gameObject);

		pathLine = new GameObject("pathLine");
		pathLine.AddComponent<LineRenderer>();
		pathLine.AddComponent<ChangeLineRendererSortingLayer>();
		// The return value is not needed here, since pathLine already holds the object.
		Engine.Prefab(pathLine);

		spikeDeath = new GameObject("spikeDeath");
		spikeDeath.AddComponent<tk2dSprite>();
		spikeDeath.AddComponent<tk2dSpriteAnimator>().defaultClip = "spike_death";
		Engine.Prefab(spikeDeath);

		player = new GameObject("player");
		player.tag = Tags.Player;
		player.AddComponent<Rigidbody2D>();
		// DragAndLaunch starts aiming only when the press lands inside this circle, so the press
		// must be within half a unit of the ball's centre.
		player.AddComponent<CircleCollider2D>().radius = .5f;
		player.AddComponent<ForceManager>();
		Transform model = Make<tk2dSprite>("model", player.transform).transform;
		player.AddComponent<DragAndLaunch>().playerModel = model;
		TrailMaker trail = player.AddComponent<TrailMaker>();
		trail.template = trailPoint;
		trail.beetweenPointsDistance = .5f;
		trail.lifeTime = 1;
		player.AddComponent<LookAhead>().sprite = model;
		player.AddComponent<TrailRenderer>();
		player.AddComponent<ChangeTrailSortingLayer>();
		Engine.Prefab(player);

		// The tips are made as prefabs here, before any scene, so level_1 can copy them into its
		// list on every load.
		tips = new TutorialTip[] { Tip("tip1", "Drag back from the ball and let go to launch it"), Tip("tip2", "Collect every orb to open the end portal") };

		SingleLevel tile = new GameObject("levelTile").AddComponent<SingleLevel>();
		tile.sprite = Sprite("tile", tile.transform);
		tile.sprite.gameObject.AddComponent<BoxCollider>().size = new Vector3(150, 120, 1);
		tile.sprite.gameObject.AddComponent<OnDragPasser>();
		tile.number = Label("number", tile.transform, 0, 10);
		tile.stars = new UISprite[] { Sprite("star1", tile.transform), Sprite("star2", tile.transform), Sprite("star3", tile.transform), Sprite("star4", tile.transform) };
		tile.spriteLocked = "star_off";
		// These names match StarManager's star_on and star_off below, and Commands.Show counts the
		// stars that show spriteUnlocked.
		tile.spriteUnlocked = "star_on";
		tile.locations = new Vector3[] { new Vector3(-30, -40), new Vector3(0, -40), new Vector3(30, -40),
			new Vector3(-45, -40), new Vector3(-15, -40), new Vector3(15, -40), new Vector3(45, -40) };
		levelTile = Engine.Prefab(tile.gameObject);
	}

	private static TutorialTip Tip(string name, string text)
	{
		TutorialTip tip = new GameObject(name).AddComponent<TutorialTip>();
		Label("tipText", tip.transform, 0, 50, text);
		tip.accept = Button("accept", tip.transform, 0, -100);
		// As a prefab, the tip and its children stay out of the scene until copied.
		Engine.Prefab(tip.gameObject);
		return tip;
	}

	//what every scene holds: the game's managers and the whole UI
	private static void Shared(int level, Window firstWindow, List<TutorialTip> levelTips)
	{
		// Engine.Build runs Awake only after this whole delegate returns, so every field set later
		// in this method is already in place when any Awake runs, whatever the order of creation.
		SoundManager sound = Make<SoundManager>("soundManager", null);
		sound.backgroundMusic = new AudioClip { name = "music", length = 120 };
		sound.starsAquired = Clips("star_1", "star_2", "star_3", "star_4");
		sound.spikeSounds = Clips("spike");
		sound.blackHole = Clips("black_hole");
		sound.reverseBlackHole = Clips("white_hole");
		sound.portalSounds = Clips("portal");
		sound.endOpenSounds = Clips("end_open");
		sound.endEnterSounds = Clips("end_enter");
		sound.wallHitSounds = Clips("wall_hit_1", "wall_hit_2");
		sound.collectSounds = Clips("collect");
		sound.launchSounds = Clips("launch");
		sound.drawPathSounds = Clips("draw_path");
		sound.clickSounds = Clips("click");

		GameObject game = Make("gameManager", null);
		game.AddComponent<SceneControl>();
		game.AddComponent<PersistentDataManager>();
		// The main menu passes 1, and each level passes its own number.
		game.AddComponent<LevelInfo>().currentLevel = level;
		game.AddComponent<TimeManager>();
		game.AddComponent<LockFrameRate>();
		GameObject ads = Make("adsManager", null);
		ads.AddComponent<LP_AdsManager>();
		LP_AdsMessager messager = ads.AddComponent<LP_AdsMessager>();
		EveryPlayController everyplay = Make<EveryPlayController>("everyplayController", null);

		Transform ui = Make("ui", null).transform;
		UIManager manager = ui.gameObject.AddComponent<UIManager>();
		manager.defaultWindow = firstWindow;
		manager.uiCamera = Make<Camera>("uiCamera", ui);
		// Orthographic size 320 makes the UI view 640 units tall, from y -320 to 320, the same
		// height as the 960 by 640 colliders on the level list and the quit panel.
		manager.uiCamera.transform.localPosition = new Vector3(0, 0, -10000);
		manager.uiCamera.orthographicSize = 320;
		manager.menuBackground = Sprite("menuBackground", ui).gameObject;
		manager.background = Sprite("background", ui);
		manager.background.gameObject.AddComponent<DragMainCamera>();
		manager.darkBackground = Sprite("darkBackground", ui);
		// Transparent at start; MainMenu gets the same sprite.
		manager.darkBackground.alpha = 0;
		manager.swapPoint = Make("swapPoint", ui, 0, 1000).transform;

		MainMenu menu = Make<MainMenu>("mainMenuWindow", ui);
		menu.darkBackground = manager.darkBackground;
		// Each menu button calls the MainMenu method of the given name, then plays the click
		// sound.
		Button("play", menu.transform, 0, 100, menu, "Play");
		Button("levels", menu.transform, 0, 0, menu, "HighScores");
		Button("options", menu.transform, 0, -100, menu, "Options");
		Button("quit", menu.transform, 0, -200, menu, "Quit");
		PanelSoftClipAnimation shine = Make<PanelSoftClipAnimation>("titleShine", menu.transform, 0, 220);
		shine.gameObject.AddComponent<UIPanel>();
		shine.startX = -300;
		shine.endX = 300;
		shine.minWaitTime = 1;
		shine.maxWaitTime = 3;
		shine.speed = 600;
		manager.mainMenu = menu.gameObject;

		GameScreenDelegates hud = Make<GameScreenDelegates>("gameScreenWindow", ui);
		hud.respawnButton = Button("respawn", hud.transform, -400, 280);
		hud.restartButton = Button("restart", hud.transform, -300, 280);
		hud.pauseButton = Button("pause", hud.transform, 400, 280);
		InGameLevelInfo info = hud.gameObject.AddComponent<InGameLevelInfo>();
		info.levelInfo = Label("levelName", hud.transform, 0, 290);
		info.currentStrokes = Label("strokes", hud.transform, -100, 250);
		info.optimalStrokes = Label("optimalStrokes", hud.transform, 100, 250);
		TimeOnScreen time = hud.gameObject.AddComponent<TimeOnScreen>();
		time.label = Label("time", hud.transform, 250, 290);
		// The four HUD labels, the same objects held by InGameLevelInfo and TimeOnScreen.
		manager.gameScreenLabels = new UIWidget[] { info.levelInfo, info.currentStrokes, info.optimalStrokes, time.label };
		manager.gameScreen = hud.gameObject;

		PauseMenuDelegates pause = Make<PauseMenuDelegates>("pauseWindow", ui);
		pause.resume = Button("resume", pause.transform, 0, 100);
		pause.highScore = Button("pauseLevels", pause.transform, 0, 0);
		pause.options = Button("pauseOptions", pause.transform, 0, -100);
		pause.mainMenu = Button("pauseMainMenu", pause.transform, 0, -200);
		manager.pauseMenu = pause.gameObject;

		OptionManager options = Make<OptionManager>("optionsWindow", ui);
		options.recordingState = Label("recordingState", options.transform, 0, -150);
		// Moving a slider calls the named OptionManager method through onChange; the music slider
		// sits above the effects one.
		options.musicSlider = Slider("music", options.transform, 100, options, "MusicVolumeIsChanged");
		options.fxSlider = Slider("effects", options.transform, 0, options, "FxVolumeIsChanged");
		options.resetGame = Button("resetGame", options.transform, 0, -250);
		options.backOneWindow = Button("back", options.transform, -400, 280);
		Button("recording", options.transform, 0, -200, options, "ShowRecordToogle");
		manager.options = options.gameObject;

		HighScore levels = Make<HighScore>("levelsWindow", ui);
		levels.template = levelTile;
		levels.xOffset = 200;
		levels.yOffset = 150;
		levels.startYOffset = 150;
		Button("levelsBack", levels.transform, -400, 280, levels, "BackOneWindow");
		PageDrag page = Make<PageDrag>("levelList", levels.transform);
		page.baseSnapPoint = Make("baseSnapPoint", levels.transform, -325, 0).transform;
		// Gives the level list a collider the size of the whole 960 by 640 view.
		page.gameObject.AddComponent<BoxCollider>().size = new Vector3(960, 640, 1);
		levels.container = page.transform;
		manager.highScores = levels.gameObject;

		manager.help = Make("helpWindow", ui);
		TutorialScript tutorial = Make<TutorialScript>("tutorialWindow", ui);
		tutorial.gameObject.AddComponent<TutorialList>().tutorials = levelTips;
		manager.tutorial = tutorial.gameObject;

		EndLevelWindow end = Make<EndLevelWindow>("endWindow", ui);
		end.level = Label("levelCompleted", end.transform, 0, 280);
		end.pTime = Label("yourTime", end.transform, -200, 0);
		end.oTime = Label("optimalTime", end.transform, -200, -40);
		end.penTime = Label("penaltyTime", end.transform, -200, -80);
		end.starTime = Label("timeStars", end.transform, -100, 0);
		end.hitYou = Label("yourStrokes", end.transform, 200, 0);
		end.hitOpt = Label("endOptimalStrokes", end.transform, 200, -40);
		end.starHit = Label("strokeStars", end.transform, 300, 0);
		end.controls = Sprite("controls", end.transform, 0, -200);
		// The three end controls are children of the controls sprite, placed relative to it at x
		// 200, 0 and -200.
		end.nextLevelControl = Button("nextLevel", end.controls.transform, 200, 0);
		end.restartGameControl = Button("restartLevel", end.controls.transform, 0, 0);
		end.mainMenuControl = Button("mainMenu", end.controls.transform, -200, 0);
		StarManager stars = end.gameObject.AddComponent<StarManager>();
		stars.starAchieved = "star_on";
		stars.starNotAchieved = "star_off";
		// Seven positions for four stars, as with the seven locations on the level tile.
		stars.positions = new Vector2[] { new Vector2(-100, 150), new Vector2(0, 170), new Vector2(100, 150),
			new Vector2(-150, 150), new Vector2(-50, 170), new Vector2(50, 170), new Vector2(150, 150) };
		stars.firstStar = Sprite("star1", end.transform);
		stars.secondStar = Sprite("star2", end.transform);
		stars.thirdStar = Sprite("star3", end.transform);
		stars.fourthStar = Sprite("star4", end.transform);
		// Each mask is a child of its star, so it moves with that star.
		stars.firstMask = Sprite("mask1", stars.firstStar.transform);
		stars.secondMask = Sprite("mask2", stars.secondStar.transform);
		stars.thirdMask = Sprite("mask3", stars.thirdStar.transform);
		stars.fourthMask = Sprite("mask4", stars.fourthStar.transform);
		EndLevelInfo digits = Make<EndLevelInfo>("digits", end.transform, 0, 80);
		// The four digit sprites sit 30 apart, from x 30 for units to -60 for thousands, and the
		// sign starts at x 0.
		digits.numberClass = new DigitNumber {
			unitDigit = Sprite("unitDigit", digits.transform, 30), zecimalDigit = Sprite("zecimalDigit", digits.transform, 0),
			hundredsDigit = Sprite("hundredsDigit", digits.transform, -30), thousandsDigit = Sprite("thousandsDigit", digits.transform, -60),
			signDigit = Sprite("signDigit", digits.transform), signOffset = new Vector2(-30, 0), unitPosition = new Vector2(-15, 80),
			zecimalPosition = new Vector2(0, 80), hundredPosition = new Vector2(15, 80), thousandPosition = new Vector2(30, 80) };
		manager.endLevel = end.gameObject;

		ConfirmationPanel confirmation = Make<ConfirmationPanel>("confirmation", ui);
		Label("confirmText", confirmation.transform, 0, 100, "Reset all progress?");
		confirmation.background = Sprite("confirmBackground", confirmation.transform);
		confirmation.deepBackground = Sprite("confirmShade", confirmation.transform);
		confirmation.confirm = Button("confirm", confirmation.transform, 100, 0);
		confirmation.decline = Button("decline", confirmation.transform, -100, 0);

		QuitConfirm quit = Make<QuitConfirm>("quitPanel", ui);
		// A collider over the whole view.
		quit.gameObject.AddComponent<BoxCollider>().size = new Vector3(960, 640, 1);
		Label("quitText", quit.transform, 0, 100, "Quit the game?");
		Button("quitYes", quit.transform, 100, 0, quit, "Quit");
		Button("quitNo", quit.transform, -100, 0, quit, "Cancel");

		RecordConfirmWindow record = Make<RecordConfirmWindow>("recordConfirm", ui);
		record.msgSprite = Label("recordText", record.transform, 0, 100);
		Button("recordYes", record.transform, 100, 0, record, "Accept");
		Button("recordNo", record.transform, -100, 0, record, "Decline");

		// Starts at the x that EveryPlayTooglePopup gives as xHiddenValue.
		EveryPlayTooglePopup popup = Make<EveryPlayTooglePopup>("everyplayPopup", ui, EveryPlayTooglePopup.xHiddenValue, 0);
		Button("everyplay", popup.transform, 0, 100, everyplay, "Home");
		Button("lastVideo", popup.transform, 0, 0, everyplay, "PlayLast");
		popup.shareControl = Button("share", popup.transform, 0, -100, everyplay, "Share");
		// The Everyplay controller, made earlier as a root, gets the popup whose buttons call its
		// Home, PlayLast and Share methods.
		everyplay.endMenu = popup;

		// The anchor puts the two buttons at y -815, below the UI camera's view of y -320 to 320.
		Extra extra = Make<Extra>("extra", Make("extraAnchor", ui, 0, -855).transform);
		Button("homePage", extra.transform, -100, 40, extra, "HomePage");
		Button("goPro", extra.transform, 100, 40, extra, "GoPro");

		LP_InterfataReclama offer = Make<LP_InterfataReclama>("adOffer", ui);
		Label("adText", offer.transform, 0, 100, "Watch an ad for gems?");
		offer.adValue = Label("adValue", offer.transform, 0, 50);
		Button("adYes", offer.transform, 100, 0, offer, "OnClickYes");
		Button("adNo", offer.transform, -100, 0, offer, "OnClickNo");
		// The offer starts inactive; LP_AdsMessager.RaiseReclama fills in the reward and activates
		// it.
		offer.gameObject.SetActive(false);
		// The messager on the ads manager gets the offer and the gem counter, which RaiseReclama
		// and ActivateReclama use.
		messager.reclama = offer;
		messager.gems = Make<LP_Gems>("gems", ui, 400, 230);
		messager.gems.gemLabel = Label("gemCount", messager.gems.transform, 0, 0);
	}

	//a level: the shared scene with the level's objects, each reachable by a launch
	private static void Level(int level, List<TutorialTip> levelTips)
	{
		// Unlike the main menu, a level opens on the tutorial window.
		Shared(level, Window.Tutorial, levelTips);
		Camera camera = Make<Camera>("mainCamera", null);
		// The tag makes this Camera.main, which DragAndLaunch uses to turn the pointer into world
		// points; size 10 gives a view 20 units tall.
		camera.tag = "MainCamera";
		camera.orthographicSize = 10;
		CameraController follow = camera.gameObject.AddComponent<CameraController>();
		follow.leftEdge = Make("leftEdge", null, -30, 0).transform;
		// The edges at -30 and 30 match the floor's ends and the left and right SceneBounds.
		follow.rightEdge = Make("rightEdge", null, 30, 0).transform;
		follow.anchor = Make("anchor", null, -15, 0).transform;//half the screen's width

		// The floor top is -10 + 1 = -9 and the player's radius is .5, so a ball at y -8.5 rests
		// on the floor; the orbs use the same height.
		PlayerCreator creator = Make<PlayerCreator>("startPoint", null, -25, -8.5f);
		creator.playerPrefab = player;
		creator.startPoint = Make<StartPointFadeOut>("spawnGlow", creator.transform);
		creator.startPoint.sprite = creator.startPoint.gameObject.AddComponent<tk2dSprite>();
		creator.startPoint.gameObject.AddComponent<tk2dSpriteAnimator>().defaultClip = "spawn";

		PhysicsMaterial2D bouncy = new PhysicsMaterial2D { bounciness = .5f };
		// A 60-wide floor centred at 0 spans x -30 to 30, with its top at y -9.
		Box("floor", 0, -10, 60, 2, Tags.GroundCollision).sharedMaterial = bouncy;
		// A wall 5 tall centred at -6.5 spans y -9 to -4, so it stands on the floor at x 5.
		Box("wall", 5, -6.5f, 1, 5, Tags.WallCollision).sharedMaterial = bouncy;
		// Trigger orbs tagged Objective are what DragAndLaunch collects when the player enters
		// them.
		Shape<CircleCollider2D>("orb1", null, -18, -8.5f, Tags.Objective, true).gameObject.AddComponent<ObjectiveOrb>();
		Shape<CircleCollider2D>("orb2", null, 22, -8.5f, Tags.Objective, true).gameObject.AddComponent<ObjectiveOrb>();

		// The end portal is untagged, so DragAndLaunch's trigger handler passes over it.
		LevelFinish finish = Shape<CircleCollider2D>("endPortal", null, 27, -8, "Untagged", true).gameObject.AddComponent<LevelFinish>();
		finish.GetComponent<CircleCollider2D>().radius = 1;
		finish.openIndicator = Make<ParticleSystem>("openIndicator", finish.transform);
		finish.openIndicator.gameObject.AddComponent<Renderer>();
		finish.openIndicator.gameObject.AddComponent<ParticleSystemRenderLayer>();

		// The 3-tall entry portal at y -7.5 spans -9 to -6, standing on the floor; the exit is
		// turned 90 degrees at (15, 2).
		Portal entry = Portal("portalA", -8, -7.5f, 0);
		Portal exit = Portal("portalB", 15, 2, 90);
		entry.pair = exit;
		exit.pair = entry;
		DragPortal slide = exit.gameObject.AddComponent<DragPortal>();
		// The exit slides between x 10 and 20 at its own height of 2, starting midway.
		slide.firstPoint = new Vector3(10, 2);
		slide.secondPoint = new Vector3(20, 2);
		slide.dragArea = Shape<CircleCollider2D>("portalHandle", exit.transform, 0, 0, "Untagged", true);
		slide.dragArea.GetComponent<CircleCollider2D>().radius = 2;
		exit.gameObject.AddComponent<RelativeTransform>();

		// A 1 by 1 spike at x -28.5 covers x -29 to -28 on the floor, three units left of the
		// start.
		Box("spike", -28.5f, -8.5f, 1, 1, Tags.Spike, true).gameObject.AddComponent<SpikeTrap>().animationObj = spikeDeath;
		// With strength 30 and reach 5, the pull at 2.5 units from (-14, 0) is 30 × (1 - 2.5/5) =
		// 15; a ball on the floor, at least 8.5 units below, is out of reach.
		Make<BlackHoleManager>("blackHoles", null).entities = new GravityEntity[] {
			new GravityEntity { center = Make("blackHole", null, -14, 0).transform, strength = 30, reach = 5 } };
		// The zone spans x -4 to 0 and y -7 to 1, above the floor.
		Box("zeroGravity", -2, -3, 4, 8, Tags.ZeroGravityZone, true);
		Make<SceneBounds>("leftBound", null, -30, 0).myBoundSide = BoundSide.Left;
		Make<SceneBounds>("rightBound", null, 30, 0).myBoundSide = BoundSide.Right;
		Make<SceneBounds>("topBound", null, 0, 10).myBoundSide = BoundSide.Top;

		PathPrediction path = Make<PathPrediction>("pathPrediction", null);
		// The path line is the prefab made in Prefabs.
		path.lineRenderer = pathLine;
		path.maxDistance = 30;
		path.maxWidth = .3f;
		path.minWidth = .05f;
		path.velocityStep = .25f;
		path.velocityScale = 7.07f;//the path steps gravity once a step, not once a second: this scale makes it follow the flight
	}

	private static Portal Portal(string name, float x, float y, float angle)
	{
		Portal portal = Make<Portal>(name, null, x, y);
		portal.transform.eulerAngles = new Vector3(0, 0, angle);
		portal.tag = Tags.Portal;
		PolygonCollider2D shape = portal.gameObject.AddComponent<PolygonCollider2D>();
		shape.isTrigger = true;
		// A rectangle .6 wide and 3 tall, centred on the portal.
		shape.points = new Vector2[] { new Vector2(-.3f, -1.5f), new Vector2(.3f, -1.5f), new Vector2(.3f, 1.5f), new Vector2(-.3f, 1.5f) };
		// Front and back sit 1.2 units either side along the portal's local x; for the exit,
		// turned 90 degrees, that means above and below it, with front at (15, 3.2).
		portal.centerFront = Make("front", portal.transform, 1.2f, 0).transform;
		portal.centerBack = Make("back", portal.transform, -1.2f, 0).transform;
		portal.flashSprite = Make<tk2dSprite>("flash", portal.transform);
		portal.playerSprite = Make<tk2dSprite>("playerSprite", portal.transform);
		portal.playerSprite.gameObject.AddComponent<tk2dSpriteAnimator>();
		Make<tk2dSprite>("pulse", portal.transform).gameObject.AddComponent<PortalAnim>();
		return portal;
	}
}
