// The games' scenes, built as Unity would load them: each script on an object named after it, each object that an
// inspector field points to named after the field, blank placeholder sprites and textures, a camera, an
// EventSystem, and the UI under a canvas of scale 1/60 (60 canvas pixels a world unit, canvas (0, 0) at the screen's
// centre).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly string[] Games = { "MilkCheckers", "MilkRuzzle", "SelfServe", "MilkMarathon", "MilkPirates", "MilkMaze", "MilkyWay", "CatchItllAllShapely", "Awesomify" };
	static GameObject canvas;

	/// <summary>Registers the game's scenes with the engine and returns the one to load first.</summary>
	public static string Register(string game)
	{
		// Awesomify has two scenes: CommonScene (menus, score, leaderboard; loaded first) and Awesomify (the round).
		string[] names = game == "Awesomify" ? new[] { "CommonScene", "Awesomify" } : new[] { game };
		foreach (string name in names)
		{
			MethodInfo build = typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic);
			Engine.Scenes[name] = () => build.Invoke(null, null);
		}
		return names[0];
	}

	// ---- building blocks ----
	static void Common()
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		canvas = new GameObject("Canvas");
		canvas.AddComponent<RectTransform>();
		canvas.transform.localScale = new Vector3(1 / 60f, 1 / 60f, 1 / 60f);
	}

	/// <summary>A UI object under parent (the canvas when none), at canvas pixels (x, y) from the parent.</summary>
	static GameObject UI(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		go.transform.SetParent((parent ?? canvas).transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>The script T on an object named after it.</summary>
	static T Script<T>(GameObject parent = null, float x = 0, float y = 0) where T : Component, new()
	{
		return UI(typeof(T).Name, parent, x, y).AddComponent<T>();
	}

	static T With<T>(GameObject go) where T : Component, new() { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

	static RectTransform Area(GameObject go, float x, float y, float width, float height)
	{
		RectTransform rt = (RectTransform)go.transform;
		rt.anchoredPosition = new Vector2(x, y);
		rt.sizeDelta = new Vector2(width, height);
		return rt;
	}

	/// <summary>Fills the script's unset inspector fields (those named, when any are) with objects named after the
	/// fields, under parent.</summary>
	static T Wire<T>(T script, GameObject parent, params string[] only) where T : Component
	{
		for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.GetCustomAttribute<HideInInspector>() != null || f.GetValue(script) != null) continue;
				if (only.Length > 0 && !only.Contains(f.Name)) continue;
				object value = Make(f.FieldType, f.Name, parent);
				if (value != null) f.SetValue(script, value);
			}
		return script;
	}

	static object Make(Type type, string name, GameObject parent)
	{
		if (type == typeof(GameObject)) return UI(name, parent);
		if (type == typeof(RectTransform) || type == typeof(Transform)) return UI(name, parent).transform;
		if (type == typeof(Button)) { GameObject go = UI(name, parent); go.AddComponent<Image>(); return go.AddComponent<Button>(); }
		if (typeof(Behaviour).IsAssignableFrom(type) || type == typeof(ParticleSystem))
			return typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(UI(name, parent), null);
		if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
		if (type == typeof(Sprite) || type == typeof(RuntimeAnimatorController) || type == typeof(GUIStyle))
		{
			object o = Activator.CreateInstance(type);
			if (o is UnityEngine.Object uo) uo.name = name;
			return o;
		}
		if (type == typeof(Material)) return new Material(Shader.Find("Default")) { name = name };
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
		return null;
	}

	/// <summary>The leaderboard manager on LeaderboardObject, its texts under it and textPrefab a Text prefab.</summary>
	static T Leaderboard<T>() where T : Component, new()
	{
		GameObject lb = UI("LeaderboardObject", null, 0, -250);
		T manager = lb.AddComponent<T>();
		FieldInfo prefab = typeof(T).GetField("textPrefab");
		GameObject row = new GameObject("textPrefab");
		row.AddComponent<RectTransform>();
		row.AddComponent<Text>();
		prefab.SetValue(manager, Engine.Prefab(row));
		Wire(manager, lb);
		// The thank-you text shows once a score is sent.
		((Text)typeof(T).GetField("ThankYouText").GetValue(manager)).gameObject.SetActive(false);
		return manager;
	}

	/// <summary>The screens' manager T, made after the scripts whose Start must run before it hides their screens: the
	/// round's screen is given, the slides go under the context screen, TScore sits on the screen the round ends on, and
	/// TBoard on LeaderboardObject.</summary>
	static T Menus<T, TScore, TBoard>(string screenField, GameObject screen, string scoreScreen, string context, params string[] slides)
		where T : Component, new() where TScore : Component, new() where TBoard : Component, new()
	{
		T buttons = Script<T>();
		typeof(T).GetField(screenField).SetValue(buttons, screen);
		if (context != null) Wire(buttons, (GameObject)typeof(T).GetField(context).GetValue(Wire(buttons, canvas, context)), slides);
		Wire(buttons, canvas);
		GameObject end = (GameObject)typeof(T).GetField(scoreScreen).GetValue(buttons);
		Wire(end.AddComponent<TScore>(), end);
		Leaderboard<TBoard>();
		return buttons;
	}

	/// <summary>A Button on the object that calls the script's method by name, as the inspector's OnClick does.</summary>
	static Button OnClick(GameObject go, Component script, string method)
	{
		Button button = With<Button>(go);
		button.onClick.AddListener(() => script.SendMessage(method));
		return button;
	}

	// ---- MilkCheckers ----
	static void MilkCheckers()
	{
		Common();
		GameObject scene = UI("gameScene");
		MCGridManager grid = Script<MCGridManager>(scene);
		for (int i = 0; i < 16; i++)
		{
			GameObject cell = UI("MCBlockManager" + i, grid.gameObject, -135 + 90 * (i % 4), 135 - 90 * (i / 4));
			MCBlockManager block = cell.AddComponent<MCBlockManager>();
			block.row = i / 4;
			block.column = i % 4;
			block.image = cell.AddComponent<Image>();
			UI("PlacedItem" + i, cell).AddComponent<MCTouchHandlerScript>();
		}
		Wire(grid, scene);
		for (int k = 1; k <= 4; k++)
		{
			GameObject item = UI("PaletteItem" + k, scene, -350, 250 - 100 * k);
			item.AddComponent<Image>().sprite = new Sprite { name = "item" + k };
			item.AddComponent<MCTouchHandlerScript>().elemId = k;
		}
		MCDraggableElement drag = Script<MCDraggableElement>(scene);
		drag.mElementImg = drag.gameObject.AddComponent<Image>();
		Wire(drag, scene);
		With<Image>(Script<MCDilogueManager>(scene).gameObject);
		Menus<MCButtonManager, MCWinScoreManager, MCLeaderBoardManager>("gameScene", scene, "gameWin", null);
	}

	// ---- MilkRuzzle: 16 cells 60 px apart, row by row from cell 0 at screen (390, 390), inside mGridRect ----
	static void MilkRuzzle()
	{
		Common();
		GameObject panel = UI("gamePanel");
		MRGridManager grid = Script<MRGridManager>(panel);
		for (int i = 0; i < 16; i++)
		{
			GameObject cell = UI("MRBlockManager" + i, grid.gameObject, -90 + 60 * (i % 4), 90 - 60 * (i / 4));
			MRBlockManager block = cell.AddComponent<MRBlockManager>();
			block.image = cell.AddComponent<Image>();
			block.character = UI("Letter" + i, cell).AddComponent<Text>();
		}
		Wire(grid, panel);
		MRDrawHandler draw = Script<MRDrawHandler>(panel);
		draw.mGridRect = Area(UI("mGridRect", panel), 360, 180, 240, 240);
		Wire(draw, panel);
		Menus<MRButtonManager, MRWinScoreManager, MRLeaderBoardManager>("gamePanel", panel, "gameOver", "contextSetter", "mplayButton", "mslideTextOne", "mslideTextTwo", "mnextButton");
	}

	// ---- SelfServe: the answer goes into mInputField ----
	static void SelfServe()
	{
		Common();
		GameObject panel = UI("gamePanel");
		Wire(Script<SSGameScript>(panel), panel);
		Menus<SSButtonManager, SSWinScreenManager, SSLeaderBoardManager>("gamePanel", panel, "gameOver", "contextSetter", "mSlideOne", "mSlideTwo", "mPlayBtn", "mNextBtn");
	}

	// ---- MilkyWay: item k (MWDragFigure1 to 8) at screen (80, 510 - 60 (k - 1)); the play area is (300, 150) to (660, 450) ----
	static void MilkyWay()
	{
		Common();
		GameObject screen = UI("gameScreen");
		MWGameScript game = Script<MWGameScript>(screen);
		for (int k = 1; k <= 8; k++)
		{
			Item<MWDragFigure>("MWDragFigure", k, game.gameObject, "figure");
			typeof(MWGameScript).GetField("item" + k).SetValue(game, Item<MWDragElementsInside1>("item", k, game.gameObject, "figure").gameObject);
		}
		Wire(game, game.gameObject, "TwinklingStar", "ElementObjectPos");
		for (int k = 1; k <= 8; k++)
		{
			UI("star" + k, game.TwinklingStar, -200 + 50 * k, 250).AddComponent<Image>();
			UI("target" + k, game.ElementObjectPos, -135 + 90 * ((k - 1) % 4), 75 - 150 * ((k - 1) / 4));
		}
		game.mGridRect = Area(UI("mGridRect", screen), 300, 150, 360, 300);
		game.mGridRect2 = Area(UI("mGridRect2", screen), 300, 150, 360, 300);
		Wire(game, screen);
		Script<MWScoreManager>(screen);
		Wire(Script<MWDialoguemanager>(screen), screen);
		MWButtonManager buttons = Menus<MWButtonManager, MWWinScreenScript, MWLeaderBoardManager>("gameScreen", screen, "gameOver", "contextSetter",
			"slide1Text", "slide2Text", "slide3Text", "nextButton", "playButton", "milkyWayImage");
		UI("milkyWayStar1", buttons.milkyWayImage);
		UI("milkyWayStar2", buttons.milkyWayImage);
	}

	/// <summary>Item k of a column of eight at screen (80, 510 - 60 (k - 1)): an Image and the script T.</summary>
	static T Item<T>(string name, int k, GameObject parent, string sprite) where T : Component, new()
	{
		GameObject item = UI(name + k, parent, -400, 210 - 60 * (k - 1));
		item.AddComponent<Image>().sprite = new Sprite { name = sprite + k };
		return item.AddComponent<T>();
	}

	// ---- CatchItllAllShapely: item k (CIADragFigure1 to 8) at screen (80, 510 - 60 (k - 1)); shape k (img1 to img6) is
	// a polygon of k + 2 sides, radius 120 px round the screen's centre, with a point at each corner and mid-side ----
	static void CatchItllAllShapely()
	{
		Common();
		GameObject scene = UI("gameScene");
		CIACreateCentreImage centre = Script<CIACreateCentreImage>(scene);
		for (int k = 1; k <= 8; k++) Item<CIADragFigure>("CIADragFigure", k, centre.gameObject, "glass");
		for (int k = 1; k <= 6; k++)
		{
			GameObject shape = UI("img" + k, centre.gameObject);
			shape.AddComponent<Image>().sprite = new Sprite { name = "shape" + k };
			shape.AddComponent<CIAGetObjectChildren>();
			int sides = k + 2, n = 0;
			for (int side = 0; side < sides; side++)
			{
				Vector2 a = Corner(side, sides), b = Corner(side + 1, sides);
				UI("img" + k + "point" + n++, shape, a.x, a.y);
				UI("img" + k + "point" + n++, shape, (a.x + b.x) / 2, (a.y + b.y) / 2);
			}
			typeof(CIACreateCentreImage).GetField("img" + k).SetValue(centre, shape);
		}
		Wire(centre, scene);
		Wire(Script<CIADrawImage>(scene), scene);
		Wire(Script<CIACalculateScore>(scene), scene);
		CIATimerScript timer = Script<CIATimerScript>(scene);
		timer.gameScreen = scene;
		timer.pauseScreen = Menus<CIAButtonManager, CIAWinScreenScript, CIALeaderBoardManager>("gameScene", scene, "gameWin", "contextSetter",
			"mSlideOne", "mSlidetwo", "mPlaybutton", "mNextbutton").gamePause;
		Wire(timer, scene);
	}

	static Vector2 Corner(int i, int sides)
	{
		double angle = Math.PI / 2 + 2 * Math.PI * (i % sides) / sides;
		return new Vector2((float)Math.Round(120 * Math.Cos(angle)), (float)Math.Round(120 * Math.Sin(angle)));
	}

	// ---- MilkMaze: the maze is drawn at GUI (240, 40), 480 px square; the pointer's GUI point, 100 px higher, is what
	// the maze is read at. Maze 1's path runs down from the start at its top left (screen (274, 530)) and along the bottom
	// to the end at its bottom right (screen (690, 40)); maze 2's start, at screen (515, 465), is its end area. ----
	static void MilkMaze()
	{
		Common();
		GameObject scene = UI("gameScene");
		MMZMazeManager maze = Script<MMZMazeManager>(scene);
		Color wall = new Color(0.35f, 0.2f, 0.1f, 1);
		maze.image1 = Maze("image1", new Color(0.88235295f, 0.70980394f, 0.39607844f, 1), wall, new RectInt(0, 0, 8, 46), new RectInt(0, 38, 48, 8));
		maze.image2 = Maze("image2", Color.white, wall, new RectInt(24, 4, 12, 12), new RectInt(4, 4, 20, 6), new RectInt(4, 4, 6, 40), new RectInt(4, 38, 40, 6));
		Wire(maze, scene);
		Wire(Script<MMZPlayerManager>(scene), scene).mDialogueImage.gameObject.SetActive(false);
		Menus<MMZButtonManager, MMZWinScore, MMZLeaderBoardManager>("gameScene", scene, "gameWin", null);
	}

	struct RectInt { public int x, y, w, h; public RectInt(int x, int y, int w, int h) { this.x = x; this.y = y; this.w = w; this.h = h; } }

	/// <summary>A 48 x 48 maze (10 maze pixels a texel), walls but for the path's rectangles (texels, from the top left).</summary>
	static Texture2D Maze(string name, Color path, Color wall, params RectInt[] corridors)
	{
		Texture2D t = new Texture2D(48, 48) { name = name };
		for (int x = 0; x < 48; x++)
			for (int y = 0; y < 48; y++)
				t.SetPixel(x, 47 - y, corridors.Any(c => x >= c.x && x < c.x + c.w && y >= c.y && y < c.y + c.h) ? path : wall);
		t.Apply();
		return t;
	}

	// ---- MilkMarathon: the runner and the two floors (4000 px apart, each with milkN, boostN and obstacleN) sit on
	// mGameLayer1; collisions come from the hit command ----
	static void MilkMarathon()
	{
		Common();
		Camera.main.gameObject.AddComponent<MMRCameraManager>();
		GameObject layer = UI("mGameLayer1");
		MMRPlayerManager runner = Script<MMRPlayerManager>(layer, -300, -150);
		runner.gameObject.AddComponent<Animator>();
		runner.gameObject.AddComponent<Collider>();
		Wire(runner, layer);
		MMRFloorOneManager one = Script<MMRFloorOneManager>(layer, 0, -200);
		Floor(one.gameObject, 1);
		one.mOpponent = UI("mOpponent", one.gameObject, 300, 0);
		Floor(Script<MMRFloorTwoManager>(layer, 4000, -200).gameObject, 2);
		Menus<MMRbtnManager, MMRWinScoreManager, MMRLeaderBoardManager>("mGameLayer1", layer, "mGameOverScreen", "mContextSetter",
			"mSlidetextOne", "mSlideTextTwo", "mPlayButton", "mNextButton");
	}

	static void Floor(GameObject floor, int n)
	{
		floor.AddComponent<Collider>();
		UI("milk" + n, floor, 500).AddComponent<MMRMilkObjectManager>().gameObject.AddComponent<Collider>();
		UI("boost" + n, floor, 1500).AddComponent<MMRBoostManager>().gameObject.AddComponent<Collider>();
		UI("obstacle" + n, floor, 2500).AddComponent<MMRObstaclManager>().gameObject.AddComponent<Collider>();
	}

	// ---- MilkPirates: the ships, obstacles and pirates sit on mGameScreen; the pirates are mPiratePrefab(Clone) ----
	static void MilkPirates()
	{
		Common();
		GameObject screen = UI("mGameScreen");
		MPGameScript game = Script<MPGameScript>(screen);
		game.mCalroriaStack = UI("mCalroriaStack", screen, 400, 0);
		game.mCalroriaStack.AddComponent<Image>();
		for (int i = 1; i <= 15; i++) UI("bottle" + i, game.mCalroriaStack, 0, -280 + 35 * i).AddComponent<Image>().sprite = new Sprite { name = "bottle" };
		GameObject pirate = new GameObject("mPiratePrefab");
		pirate.AddComponent<RectTransform>();
		pirate.AddComponent<MPPiratePrefab>();
		pirate.AddComponent<Collider>();
		game.mPiratePrefab = Engine.Prefab(pirate);
		PirateShipManager pirateShip = Script<PirateShipManager>(screen, -203, -231);
		game.mPirateShip = pirateShip.transform;
		GameObject ship = Script<AwiShipmanager>(screen, 203, 0).gameObject;
		ship.tag = "awiship";
		ship.AddComponent<Collider>();
		Wire(game, screen);
		OnClick(game.mBoostbutton, game, "Boost");
		MPObstclesManager obstacles = Script<MPObstclesManager>(screen, 0, 408);
		obstacles.gameObject.AddComponent<Collider>();
		Wire(obstacles, screen);
		MPPirateGameOver over = Script<MPPirateGameOver>(screen, 0, 9);
		over.gameObject.AddComponent<Collider>();
		UI("pirateSail", over.gameObject);
		Wire(over, over.gameObject).mBlackSail.SetActive(false);
		// The win screen is hidden at load: its score counts the bottles that MPGameScript's Start gathers.
		Menus<MPButtonManager, MPScoreManager, MPLeaderBoardManager>("mGameScreen", screen, "mWinScreen", "mContextSetter",
			"mSlideOneText", "mSlideTwoText", "mNextButton", "mPlayButton").mWinScreen.SetActive(false);
	}

	// ---- Awesomify: CommonScene (menus, score, leaderboard) and Awesomify (the round) ----
	static void CommonScene()
	{
		Common();
		ASFButtonManager buttons = Wire(Script<ASFButtonManager>(), canvas);
		Wire(buttons.mGameOver.AddComponent<ASFScoreManager>(), buttons.mGameOver);
		buttons.mGameOver.SetActive(false);
		Leaderboard<ASFLeaderBoardManager>();
	}

	// The selection (ImagePanel) shows at load; the drawing screen (GameScreenOne: pictures, drawing area
	// (240, 100) to (720, 500), tools, the picker on (780, 150) to (930, 450)) and the drink screen (GameScreenTwo) are
	// hidden. The tools' managers sit on the canvas.
	static void Awesomify()
	{
		Common();
		GameObject selection = UI("ImagePanel"), one = UI("GameScreenOne"), two = UI("GameScreenTwo");
		ASFImageManager images = Script<ASFImageManager>();
		images.buttonList.AddRange(new bool[21]);
		images.doodleImagesList = new[] { "one", "two", "three", "four" }.Select(tag =>
		{
			GameObject doodle = UI("doodle" + char.ToUpper(tag[0]) + tag.Substring(1), one);
			doodle.tag = tag;
			doodle.AddComponent<Image>().sprite = new Sprite { name = "doodle_" + tag };
			return doodle;
		}).ToList();
		images.mDoneButton = UI("mDoneButton");
		OnClick(images.mDoneButton, images, "DoneButtonClicked");
		Wire(Script<ASFTimeScript>(), one);
		Wire(Script<ImageSelectionpanel>(selection), selection);
		ColorManager colors = Script<ColorManager>();
		colors.picker = UI("picker", one);
		Area(colors.picker, 780, 150, 150, 300);
		colors.picker.AddComponent<ColorPicker>().receiver = colors.gameObject;
		LineManager lines = Script<LineManager>();
		Area(lines.gameObject, 240, 100, 480, 400);
		GameObject line = new GameObject("linePrefab");
		line.AddComponent<DrawLine>();
		lines.linePrefab = Engine.Prefab(line);
		lines.gamescreem = one;
		Wire(lines, one);
		CropManager crop = Script<CropManager>();
		FrameManager frames = Script<FrameManager>();
		frames.frameImages = Enumerable.Range(1, 3).Select(n => UI("frame" + n, one).AddComponent<Image>()).ToList();
		MagicalHatManager hats = Wire(Script<MagicalHatManager>(), one);
		hats.filtersList = Enumerable.Range(1, 3).Select(n => UI("filter" + n, one)).ToList();
		foreach (GameObject shown in hats.filtersList.Concat(frames.frameImages.Select(f => f.gameObject))) shown.SetActive(false);
		MilkToolManager milk = Script<MilkToolManager>();
		milk.ImagePanel = selection;
		milk.GameScreenOne = one;
		milk.GameScreenTwo = two;
		Wire(milk, two);
		SparcklesPatchManager sparkles = Script<SparcklesPatchManager>();
		GameObject sparkle = new GameObject("sparkle");
		sparkle.AddComponent<RectTransform>();
		sparkle.AddComponent<Image>();
		sparkles.sparckesPrefab = Engine.Prefab(sparkle);
		Wire(sparkles, one);
		ElementsHandler tools = Wire(Script<ElementsHandler>(), one);
		OnClick(tools.mCrop.gameObject, crop, "CropClicked");
		OnClick(tools.mPencil.gameObject, crop, "PencilClicked");
		OnClick(tools.mColor.gameObject, colors, "colorPaletteSelected");
		OnClick(tools.mFrame.gameObject, frames, "ButtonClicked");
		OnClick(tools.mMagic.gameObject, hats, "hatClicked");
		Wire(Script<SonnyImagesManager>(), one);
		Script<ASFBackButtonScript>();
		one.SetActive(false);
		two.SetActive(false);
	}
}
