/*
 * Builds each scene of the host from code and feeds the game the messages that the Android side
 * would send. StartGame resets the engine, registers Build as the scene builder and loads Splash;
 * later loads go through Load, which lets the engine destroy the previous scene's roots and call
 * Build at the end of a frame. Build keeps every root inactive while Path fills in children,
 * components and inspector fields, then activates the roots together, so each script's Awake and
 * OnEnable see a fully wired scene. A builder that asks for a path already made gets that object
 * back, which is how later steps find buttons made earlier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part that Unity would do: it builds the game's scenes as their files would hold them
// (the objects, their scripts and what the inspector wires), and sends what the Android side sends.
public static class Scenes
{
	/// <summary>
	/// The position here is each scene's build index, which Engine.LoadScene takes with
	/// Array.IndexOf; LoadingScene has no builder, so it holds only the objects kept across loads.
	/// </summary>
	public static readonly string[] scenesInBuild = { "Splash", "MainMenu", "LoadingScene", "Level" };
	/// <summary>
	/// Roots of the scene being built, collected by Root and activated together at the end of
	/// Build.
	/// </summary>
	static readonly List<GameObject> sceneRoots = new List<GameObject>();

	// Starts the game as the device does: the splash scene with the objects kept across scenes, then
	// the placement IDs, the store, the version code and the prices from the Android side.
	public static void StartGame()
	{
		// Destroys all objects, kept ones included, and sets the clock to zero, so a second
		// StartGame begins from nothing.
		Engine.Reset();
		SceneManager.scenesInBuild = scenesInBuild;
		SceneManager.sceneBuilder = Build;
		Load("Splash");
		// Found by name only because Load has already activated the Splash roots; GameObject.Find
		// skips inactive objects.
		GameObject globalVariables = GameObject.Find("GlobalVariables");
		// Sent after the Splash scripts have woken, so their Awake has already run and does not
		// run again over these values.
		globalVariables.SendMessage("SetNativePlacementID", "1234567890_1111");
		globalVariables.SendMessage("SetPauseNativePlacementID", "1234567890_2222");
		globalVariables.SendMessage("SetAndroidStore", "false");
		globalVariables.SendMessage("SetVersionCode", "1200");
		// Filled in before the price message below, which is made by AndroidJavaObject.PriceList.
		AndroidJavaObject.products["coins600"] = "0.99 €";
		AndroidJavaObject.products["coins1500"] = "2.49 €";
		AndroidJavaObject.products["coins2500"] = "3.99 €";
		AndroidJavaObject.products["remove_ads"] = "1.99 €";
		GameObject inApps = GameObject.Find("ZenvirixAndroidInApps");
		inApps.SendMessage("InternetConnectionOn", "true");
		inApps.SendMessage("PriceForAllInApps", AndroidJavaObject.PriceList());
		inApps.SendMessage("OnInAppLoad", "1#OK");
	}

	// Loads the scene at the end of one frame.
	public static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Engine.RunFrames(1);
	}

	static void Build(string scene)
	{
		// Cleared first, so the roots of the previous scene, already destroyed, are not activated
		// again.
		sceneRoots.Clear();
		if (scene == "Splash")
			Splash();
		else if (scene == "MainMenu")
			MainMenu();
		else if (scene == "Level")
			Level();
		// Activating each root wakes the scripts in its active subtree; objects made with Hidden
		// stay asleep until shown.
		foreach (GameObject root in sceneRoots)
			root.SetActive(true);
	}

	// A root object; it wakes when the whole scene is built, as a scene's objects do.
	static GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		// Inactive from the start, so components added anywhere below it do not wake inside
		// AddComponent.
		root.SetActive(false);
		sceneRoots.Add(root);
		return root;
	}

	// The object at the path below parent, made where it is missing.
	static GameObject Path(GameObject parent, string path)
	{
		// Each name reuses the first child with that name or creates one; a new GameObject starts
		// as a root, and setting its parent moves it under parent. A path already built gives back
		// the same object: MainMenu's Path(shop, "AnimationHolder/coins600Holder/BuyBtn") gets the
		// button that Shop made, listener included.
		foreach (string name in path.Split('/'))
		{
			Transform child = parent.transform.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.parent = parent.transform;
			}
			parent = child.gameObject;
		}
		return parent;
	}

	static GameObject Hidden(GameObject gameObject)
	{
		// Hiding before the roots are activated keeps the scripts on this object and below it from
		// waking with the scene.
		gameObject.SetActive(false);
		return gameObject;
	}

	static GameObject At(GameObject gameObject, float x)
	{
		// A local position: x is relative to the parent, so a panel at 12 under a holder at -12
		// sits at world x 0.
		gameObject.transform.localPosition = new Vector3(x, 0);
		return gameObject;
	}

	static void Splash()
	{
		Root("GlobalVariables").AddComponent<GlobalVariables>();
		Root("ZenvirixAndroidInApps").AddComponent<ZenvirixAndroidInApps>();
		GameObject sounds = Root("SoundManager");
		SoundManager soundManager = sounds.AddComponent<SoundManager>();
		// GetComponent cannot tell four AudioSources on one object apart, so each is wired to its
		// field directly.
		soundManager.addCoinsSound = sounds.AddComponent<AudioSource>();
		soundManager.winStarSound = sounds.AddComponent<AudioSource>();
		soundManager.buttonClickSound = sounds.AddComponent<AudioSource>();
		soundManager.gameplayMusic = sounds.AddComponent<AudioSource>();
		Root("AssetBundleManager").AddComponent<AssetBundleManager>();
		Root("ZenvirixCMS").AddComponent<ZenvirixCMS>();
		Root("CrossPromotion").AddComponent<CrossPromotion>().crossPromotionData.Add(new CrossPromotionItem
		{
			appNameTranslations = new[] { "Word Garden", "Wortgarten" },
			appIcon = new Texture2D(128, 128),
			link = "market://details?id=com.Company.WordGarden"
		});
	}

	// The canvas with the menu manager and the dialog that the in-app purchases find.
	static GameObject Canvas()
	{
		GameObject canvas = Root("Canvas");
		// 1280 × 720, the same as Screen.width and Screen.height; every GameObject here already
		// carries a RectTransform.
		canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 720);
		canvas.AddComponent<MenuManager>();
		// These paths and the Animator match what MenuManager's pop-up dialog methods look up;
		// PopupDialog stays active so that GameObject.Find can see it.
		GameObject dialog = Path(canvas, "PopupDialog");
		Path(dialog, "AnimationHolder").AddComponent<Animator>();
		Path(dialog, "AnimationHolder/RatePopup/Header/TextLevel").AddComponent<Text>();
		Path(dialog, "AnimationHolder/RatePopup/TextHolder/Text").AddComponent<Text>();
		return canvas;
	}

	// The coin packs, remove ads and restore, each button buying its product.
	static GameObject Shop(GameObject canvas)
	{
		GameObject shop = Path(canvas, "Shop");
		Path(shop, "AnimationHolder").AddComponent<Animator>();
		// foreach gives each pass its own product variable, so each BuyBtn buys its own pack.
		foreach (string product in new[] { "coins600", "coins1500", "coins2500", "coins1500ads", "coins2500ads" })
			Path(shop, "AnimationHolder/" + product + "Holder/BuyBtn").AddComponent<Button>().onClick.AddListener(() => ZenvirixAndroidInApps.Instance.BuyInApp(product));
		// The plain 1500 and 2500 packs start hidden, while the packs that include remove ads
		// show.
		Hidden(Path(shop, "AnimationHolder/coins1500Holder"));
		Hidden(Path(shop, "AnimationHolder/coins2500Holder"));
		Path(shop, "AnimationHolder/BuyRemoveAdsHolder/BuyRemoveAdsBtn").AddComponent<Button>().onClick.AddListener(() => ZenvirixAndroidInApps.Instance.BuyInApp("remove_ads"));
		Path(shop, "AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIcon");
		Hidden(Path(shop, "AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIconBought"));
		Path(shop, "AnimationHolder/RestoreInappsHolder/RestoreBtn").AddComponent<Button>().onClick.AddListener(() => ZenvirixAndroidInApps.Instance.RestoreInapps());
		return shop;
	}

	// A +coins or -coins animation: hidden, with the animator and the number below it.
	static GameObject CoinsHolder(GameObject parent, string name)
	{
		GameObject holder = Hidden(Path(parent, name));
		Path(holder, "AnimationHolder").AddComponent<Animator>();
		Path(holder, "AnimationHolder/TextNumber").AddComponent<Text>();
		return holder;
	}

	// Child 0 the ad, child 1 the cross-promotion, child 2 the placeholder; borders 2 either side.
	static FacebookNativeAd NativeAdPanel(GameObject parent, string name, bool dualAd, bool pauseNativeAd)
	{
		GameObject holder = Path(parent, name);
		// Creation order fixes the child indices: Ad 0, Promo 1, Placeholder 2, then the borders 3
		// and 4; Program reads child 0 as the ad.
		GameObject ad = Hidden(Path(holder, "Ad")), promo = Hidden(Path(holder, "Promo"));
		Path(holder, "Placeholder");
		FacebookNativeAd panel = holder.AddComponent<FacebookNativeAd>();
		panel.dualAd = dualAd;
		panel.pauseNativeAd = pauseNativeAd;
		panel.hasCoverImage = true;
		panel.title = Path(ad, "Title").AddComponent<Text>();
		panel.callToActionButton = Path(ad, "CallToAction").AddComponent<Button>();
		panel.callToAction = Path(ad, "CallToAction/Text").AddComponent<Text>();
		panel.iconImage = Path(ad, "Icon").AddComponent<Image>();
		panel.coverImage = Path(ad, "Cover").AddComponent<Image>();
		Path(ad, "AdChoices").AddComponent<Animator>();
		panel.adChoiceIcon = Path(ad, "AdChoices/Holder/Icon").AddComponent<Image>();
		panel.adChoiceIcon.gameObject.AddComponent<Button>();
		panel.adChoicesText = Path(ad, "AdChoices/Holder/Text").AddComponent<Button>();
		panel.zenvirixAdIcon = Path(promo, "Icon").AddComponent<RawImage>();
		panel.zenvirixAdTitle = Path(promo, "Title").AddComponent<Text>();
		Path(promo, "InstallBtn").AddComponent<Button>().onClick.AddListener(panel.GoToMarket);
		// Borders at -2 and 2 from the holder, so the panel's edges move with it as the level
		// strip scrolls.
		panel.leftBorder = At(Path(holder, "LeftBorder"), -2).transform;
		panel.rightBorder = At(Path(holder, "RightBorder"), 2).transform;
		return panel;
	}

	// The level select: each world's scroll of levels (4 apart) with a native ad after them, in a
	// view whose native ad strip runs from -6 to 6.
	static void MainMenu()
	{
		// The shop lives on the Canvas root; its +CoinsHolder sits beside the packs under
		// AnimationHolder.
		GameObject shop = Shop(Canvas());
		CoinsHolder(Path(shop, "AnimationHolder"), "+CoinsHolder");
		GameObject levelSelect = Root("LevelSelect");
		LevelSelectControler controler = levelSelect.AddComponent<LevelSelectControler>();
		// Each Path below gives back an object that Shop already made, so these fields point at
		// the buttons and holders that carry listeners.
		controler.removeAdsButton = Path(shop, "AnimationHolder/BuyRemoveAdsHolder/BuyRemoveAdsBtn").GetComponent<Button>();
		controler.removeAdsIconGameObject = Path(shop, "AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIcon");
		controler.removeAdsBoughtIconGameObject = Path(shop, "AnimationHolder/BuyRemoveAdsHolder/RemoveAdsIconBought");
		controler.restoreInappsHolder = Path(shop, "AnimationHolder/RestoreInappsHolder");
		controler.coinsPack2PlusRemoveAdsHolder = Path(shop, "AnimationHolder/coins1500adsHolder");
		controler.coinsPack3PlusRemoveAdsHolder = Path(shop, "AnimationHolder/coins2500adsHolder");
		controler.coinsPack2Holder = Path(shop, "AnimationHolder/coins1500Holder");
		controler.coinsPack3Holder = Path(shop, "AnimationHolder/coins2500Holder");
		controler.coins600Button = Path(shop, "AnimationHolder/coins600Holder/BuyBtn").GetComponent<Button>();
		controler.coins1500Button = Path(shop, "AnimationHolder/coins1500Holder/BuyBtn").GetComponent<Button>();
		controler.coins2500Button = Path(shop, "AnimationHolder/coins2500Holder/BuyBtn").GetComponent<Button>();
		controler.coins1500RAButton = Path(shop, "AnimationHolder/coins1500adsHolder/BuyBtn").GetComponent<Button>();
		controler.coins2500RAButton = Path(shop, "AnimationHolder/coins2500adsHolder/BuyBtn").GetComponent<Button>();
		controler.coinsNumber = Path(shop, "AnimationHolder/CoinsNumber").AddComponent<Text>();
		LevelSelectManager manager = levelSelect.AddComponent<LevelSelectManager>();
		// LevelSelect is a root at the origin, so these borders sit at world x -6 and 6.
		manager.nativeAdLeftBorder = At(Path(levelSelect, "NativeAdLeftBorder"), -6).transform;
		manager.nativeAdRightBorder = At(Path(levelSelect, "NativeAdRightBorder"), 6).transform;
		controler.levelsScrollRectsHolder = Root("LevelsScrollRects");
		// The number of worlds, and of levels in each, comes from GlobalVariables.levelTypes at
		// build time.
		for (int w = 0; w < GlobalVariables.levelTypes.Length; w++)
		{
			GameObject items = Path(controler.levelsScrollRectsHolder, "World" + (w + 1) + "ScrollRect/ScrollObjectHolder");
			// Only the selected world's scroll is active; the others' scripts, their native ad
			// panels included, stay asleep.
			items.transform.parent.gameObject.SetActive(w == GlobalVariables.selectedWorld);
			for (int l = 0; l < GlobalVariables.levelTypes[w].Count; l++)
				At(Path(items, "Level" + (l + 1)), 4 * l);
			At(NativeAdPanel(items, "NativeAdHolder", true, false).gameObject, 4 * GlobalVariables.levelTypes[w].Count);
			items.AddComponent<ScrollRectSnapController>();
		}
	}

	// A level: the gameplay with its finish screen, shop, pause and loading panels.
	static void Level()
	{
		GameObject canvas = Canvas();
		GameObject gameplayObject = Root("Gameplay");
		LevelControler level = gameplayObject.AddComponent<LevelControler>();
		GameplayManager gameplay = gameplayObject.AddComponent<GameplayManager>();
		gameplayObject.AddComponent<StoryManager>();
		// Both gameplay scripts share the one MenuManager on the Canvas root.
		gameplay.menuManager = level.menuManager = canvas.GetComponent<MenuManager>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject sound = Path(gameplayObject, "AmbientSound" + i);
			sound.AddComponent<ObjectSound>();
			gameplay.ambientAndIdleSounds.Add(sound);
		}

		// The same shop layout as in the menu, hidden whole until the level shows it; only this
		// scene gives it a CloseBtn.
		GameObject shop = level.shopPopup = Hidden(Shop(canvas));
		Path(shop, "AnimationHolder/CloseBtn").AddComponent<Button>().onClick.AddListener(gameplay.CloseShopLevelScene);
		level.coinsPack2PlusRemoveAdsHolder = Path(shop, "AnimationHolder/coins1500adsHolder");
		level.coinsPack3PlusRemoveAdsHolder = Path(shop, "AnimationHolder/coins2500adsHolder");
		level.coinsPack2Holder = Path(shop, "AnimationHolder/coins1500Holder");
		level.coinsPack3Holder = Path(shop, "AnimationHolder/coins2500Holder");
		level.ratePopup = Hidden(Path(canvas, "RatePopup"));
		Path(level.ratePopup, "AnimationHolder").AddComponent<Animator>();

		GameObject finish = level.gameOverPanel = Hidden(Path(canvas, "GameOverPanel"));
		level.fillStarInterfaceHolder = Path(finish, "FillStarInterface");
		level.fillStarInterfaceHolder.AddComponent<Animator>();
		level.fillStarButton = Path(finish, "FillStarInterface/FillStarButton").AddComponent<Button>();
		level.fillStarButton.onClick.AddListener(gameplay.FillStarClicked);
		Path(finish, "DoubleCoinsButton").AddComponent<Button>().onClick.AddListener(gameplay.DoubleCoinsButtonClicked);
		level.gameOverStarsCollectedText = Path(finish, "StarsCollected").AddComponent<Text>();
		level.pointsToNextStarHolder = Path(finish, "PointsToNextStar");
		level.pointsLeftForNextStar = Path(finish, "PointsToNextStar/Text").AddComponent<Text>();
		level.allStarsCollectedHolder = Hidden(Path(finish, "AllStarsCollected"));
		// Five stars, each with its own hidden particle object below it.
		level.levelFinishedStars = new Image[5];
		level.levelStarFinishParticles = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			level.levelFinishedStars[i] = Path(finish, "Stars/Star" + (i + 1)).AddComponent<Image>();
			level.levelStarFinishParticles[i] = Hidden(Path(finish, "Stars/Star" + (i + 1) + "/Particles"));
		}
		// Continue starts hidden; Program reads its activeSelf after fill star to choose between
		// Continue and Home.
		level.finishContinueButton = Hidden(Path(finish, "ContinueButton"));
		level.finishHomeButton = Path(finish, "HomeButton");
		level.finishReplayButton = Path(finish, "ReplayButton");
		// Each finish button carries an Animator and a Button, and its listener goes to
		// GameplayManager.
		foreach (GameObject button in new[] { level.finishContinueButton, level.finishHomeButton, level.finishReplayButton })
		{
			button.AddComponent<Animator>();
			button.AddComponent<Button>();
		}
		level.finishContinueButton.GetComponent<Button>().onClick.AddListener(gameplay.ContinueToNextLevel);
		level.finishHomeButton.GetComponent<Button>().onClick.AddListener(gameplay.BackToMainMenu);
		level.finishReplayButton.GetComponent<Button>().onClick.AddListener(gameplay.ReplayLevel);
		level.minusCoinsHolder = CoinsHolder(finish, "MinusCoinsHolder");

		level.pausePanel = Hidden(Path(canvas, "PausePanel"));
		// The pause native ad is not dual and is marked for pause; it stays asleep inside the
		// hidden pause panel until the panel opens.
		NativeAdPanel(level.pausePanel, "PauseNativeAdHolder", false, true);
		level.loadingHolder = Hidden(Path(canvas, "LoadingHolder"));
		Path(level.loadingHolder, "AnimationHolder").AddComponent<Animator>();
		// A second object named Canvas, below the ScenePrefab root; GameObject.Find("Canvas")
		// meets the Canvas root first, since roots are searched in the order they were made.
		CoinsHolder(Path(Root("ScenePrefab"), "Canvas"), "+CoinsHolder");
		GameObject camera = Root("Main Camera");
		camera.AddComponent<Camera>();
		// The only Camera, so Camera.main finds it; placed at x 0 and y 0, it maps a world point
		// at x 0 to viewport x 0.5.
		camera.transform.position = new Vector3(0, 0, -10);
	}
}
