/*
 * Builds the menu scenes that Game.Start registers: the main menu, level mode, shop, loading and
 * language screens. MainMenu first builds the managers, then a canvas whose MainMenuScript
 * receives five pages, each with its own Animator, plus an exit confirmation and a language
 * button. It then fills the car, settings, modes and store pages. Settings is shared with
 * DrivingScene's in-game menus, and Store is shared with the Shop scene. Every button, slider and
 * toggle is wired as a persistent call that Game.Click invokes by method name.
 */
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	/// <summary>
	/// The objects of the menu scenes as the editor would have laid them out: 0 MainMenu (with the
	/// persistent managers), 1 LevelMode, 3 Shop, 4 Loading and 22 the language screen.
	/// </summary>
	static class MenuScenes
	{
		public static void MainMenu()
		{
			// The managers are built first so their tracker can be given to MainMenuScript below.
			trackingService tracker = Managers();

			GameObject canvas = Go("Canvas");
			MainMenuScript menu = canvas.AddComponent<MainMenuScript>();
			RectTransform main = Page("MainPage", canvas);
			RectTransform settingsPage = Page("SettingsPage", canvas);
			RectTransform carPage = Page("CarPage", canvas);
			RectTransform modesPage = Page("ModesPage", canvas);
			RectTransform storePage = Page("GoldStorePage", canvas);
			menu.mainMenuChild = main;
			menu.settingsMenuChild = settingsPage;
			menu.carSelectMenuChild = carPage;
			menu.selectModesMenuChild = modesPage;
			menu.goldStoreMenuChild = storePage;
			menu.trackingEvents = tracker;

			// The exit panel starts inactive. The mainMenuExit that owns it sits on the canvas,
			// and MainMenuScript reaches it through exitSystem.
			RectTransform exitPanel = Ui("ExitPanel", canvas.gameObject, false);
			mainMenuExit exit = canvas.AddComponent<mainMenuExit>();
			exit.confirmPanel = exitPanel.gameObject;
			Btn("Yes", exitPanel.gameObject, exit, "yesButton");
			Btn("No", exitPanel.gameObject, exit, "noButton");
			menu.exitSystem = exit;

			Btn("Play", main.gameObject, menu, "PlayButton");
			Btn("Settings", main.gameObject, menu, "Settings");
			Btn("Shop", main.gameObject, menu, "Shop");
			Btn("Exit", main.gameObject, menu, "ExitButton");
			Button language = Btn("Language", main.gameObject, menu, "LanguageButton");
			LanguageChanger label = Label("Label", language.gameObject).gameObject.AddComponent<LanguageChanger>();
			// The label variant is given texts, while the flag variant below is given sprites and
			// its own Image.
			label.langChoser = 1;
			label.English_Text = "Language";
			label.Turkish_Text = "Dil";
			LanguageChanger flag = Ui("Flag", language.gameObject).gameObject.AddComponent<LanguageChanger>();
			flag.gameObject.AddComponent<Image>();
			flag.langChoser = 0;
			flag.English = new Sprite { name = "English" };
			flag.Turkish = new Sprite { name = "Turkish" };

			CarPage(carPage, menu);
			SettingsPage(settingsPage, menu);
			ModesPage(modesPage, menu);
			Store(storePage.gameObject);

			Go("BuyedItems").AddComponent<buyedItems>();
		}

		static RectTransform Page(string name, GameObject canvas)
		{
			RectTransform page = Ui(name, canvas);
			Anim(page.gameObject);
			return page;
		}

		/// <summary>
		/// The managers that keep themselves across scenes; each scene 0 load builds them again and
		/// the copies destroy themselves, as in the editor's scene.
		/// </summary>
		static trackingService Managers()
		{
			GameObject tracking = Go("Tracking");
			trackingService tracker = tracking.AddComponent<trackingService>();
			// The tracker's analytics component lives on the same object.
			tracker.googleInstance = tracking.AddComponent<GoogleAnalyticsV4>();

			GameObject ads = Go("AdsCanvas");
			ads.AddComponent<Canvas>();
			Anim(ads);
			unityAdsME adsMe = ads.AddComponent<unityAdsME>();
			adsMe.trackingEvents = tracker;
			adsMe.chartBoostAppId = "app";
			adsMe.chartBoostAppSig = "signature";
			adsMe.VungleAndroid = "vungle-android";
			adsMe.VungleIos = "vungle-ios";
			adsMe.unityAdGameId = "1";
			// Each ad counter is a prefList with its own preference key.
			adsMe.unityAdCount = new prefList { prefId = "unityAdCount" };
			adsMe.chartBoostCount = new prefList { prefId = "chartBoostCount" };
			adsMe.VungleCount = new prefList { prefId = "VungleCount" };
			RectTransform topBar = Ui("TopBar", ads);
			adsMe.topBar = topBar;
			RectTransform goldBar = Ui("GoldBar", topBar.gameObject);
			goldSystem gold = Label("Gold", goldBar.gameObject).gameObject.AddComponent<goldSystem>();
			// goldText is the Text that Label created on the same object.
			gold.goldText = gold.GetComponent<Text>();
			adsMe.myGoldSystem = gold;
			Button free = Btn("FreeGold", ads, adsMe, "getFreeCoin");
			adsMe.buttonTyper = (RectTransform)free.transform;
			adsMe.getFree = Label("Text", free.gameObject);
			// The FreeGold button is hidden from the start, but its Text and transform are already
			// wired to adsMe.
			free.gameObject.SetActive(false);
			// The popup is shown while the AdsCanvas Animator's "popupStatus" bool is true. Its
			// Collect button calls the gold system, not the ad script.
			GameObject popup = Panel("Popup", ads, "popupStatus");
			adsMe.popupTransform = (RectTransform)popup.transform;
			adsMe.collectGoldText = Label("Message", popup).transform;
			Btn("Collect", popup, gold, "collectGold");
			adsMe.moreApp = (RectTransform)Btn("MoreApps", ads, adsMe, "showMoreapp").transform;

			GameObject save = Go("SaveGame");
			saveGame saver = save.AddComponent<saveGame>();
			saver.saveLoading = Go("SaveLoading", save);

			GameObject sound = Go("SoundChecker");
			sound.AddComponent<AudioSource>();
			sound.AddComponent<soundChecker>();

			Go("MainLang").AddComponent<mainLang>();

			GameObject logo = Go("Logo");
			Anim(logo);
			logo.AddComponent<velvoriaLogo>();

			GameObject rot = Go("ScreenRot");
			rot.AddComponent<ScreenRot>().myBaby = Label("Text", rot);
			return tracker;
		}

		static void CarPage(RectTransform page, MainMenuScript menu)
		{
			GameObject select = Go("CarSelect", page.gameObject);
			selectCar cars = select.AddComponent<selectCar>();
			MenuShopping shopping = select.AddComponent<MenuShopping>();
			// Prices and models pair by index: Car1 costs 250 and keeps its state under the key
			// "shopCar1", while Car0 is free.
			int[] prices = { 0, 250, 2500 };
			cars.Cars = new Transform[prices.Length];
			cars.Cars2 = new carList[prices.Length];
			for (int i = 0; i < prices.Length; i++)
			{
				// Each car model becomes a prefab and is not placed as a visible object under the
				// page.
				GameObject model = EngineHost.MakePrefab(Go("Car" + i));
				model.AddComponent<MeshRenderer>();
				cars.Cars[i] = model.transform;
				cars.Cars2[i] = new carList { Car = model.transform, price = prices[i], detail = new prefList { prefId = "shopCar" + i } };
			}
			GameObject camera = Go("MenuCamera", page.gameObject, new Vector3(0f, 2f, -6f));
			camera.AddComponent<Camera>();
			cars.menuCamera = camera.transform;
			camera.AddComponent<TurnCamera>();
			cars.mainScript = menu;
			cars.playButton = Btn("Select", page.gameObject, cars, "SelectButton").gameObject;
			// Both buttons call ChangeCar with a fixed argument. Click passes the fixed "next" or
			// "back" over anything typed.
			Btn("Next", page.gameObject, cars, "ChangeCar", "next");
			Btn("Previous", page.gameObject, cars, "ChangeCar", "back");
			RectTransform locked = Ui("Locked", page.gameObject);
			cars.lockedCanvas = locked.gameObject;
			Label("Coin", locked.gameObject);
			Btn("Buy", locked.gameObject, shopping, "buyCar");
			Btn("BuyYes", page.gameObject, shopping, "yesButton");
			Btn("BuyNo", page.gameObject, shopping, "noButton");
			shopping.carSystem = cars;
			shopping.discountImage = Ui("Discount", page.gameObject).gameObject;
			Label("Text", shopping.discountImage);
		}

		static void SettingsPage(RectTransform page, MainMenuScript menu)
		{
			// The main menu copy is built with inGame set to false and is tied back to
			// MainMenuScript.
			settingsMenu settings = Settings(page.gameObject, false);
			settings.mainScript = menu;
		}

		/// <summary>The settings panel, on the main menu page and in the game's menus alike.</summary>
		public static settingsMenu Settings(GameObject page, bool inGame)
		{
			GameObject panel = Go("Settings", page);
			settingsMenu settings = panel.AddComponent<settingsMenu>();
			settings.inGame = inGame;
			settings.sliderText = Label("MusicText", panel);
			// Each slider calls its own update method on change, over the 0 to 100 range that
			// Slide sets.
			settings.soundSlider = Slide("Music", panel, settings, "textUpdate");
			settings.sliderText2 = Label("EffectsText", panel);
			settings.soundSlider2 = Slide("Effects", panel, settings, "textUpdate2");
			string[] controllers = { "Wheel", "Arrows", "Tilt" };
			settings.controllerToogle = new Toggle[controllers.Length];
			// The three toggles share one ToggleGroup. Each passes its index as a fixed argument,
			// so Tilt calls changeController(2).
			ToggleGroup group = panel.AddComponent<ToggleGroup>();
			for (int i = 0; i < controllers.Length; i++)
			{
				settings.controllerToogle[i] = Tick(controllers[i], panel, settings, "changeController", i);
				settings.controllerToogle[i].group = group;
			}
			Btn("Back", panel, settings, "Back");
			return settings;
		}

		static void ModesPage(RectTransform page, MainMenuScript menu)
		{
			GameObject grid = Go("Modes", page.gameObject);
			grid.AddComponent<GridLayoutGroup>();
			selectModeMenu modes = grid.AddComponent<selectModeMenu>();
			modes.LevelName = "Level 10";
			modes.mainScript = menu;
			Button free = Btn("FreeMode", grid, modes, "openFreeMode");
			// The lock image is placed inside the FreeMode button, while the lock text and gold
			// count labels sit in the grid.
			modes.lockImage = Ui("Lock", free.gameObject);
			modes.lockText = (RectTransform)Label("LockText", grid).transform;
			modes.youHave = (RectTransform)Label("YouHave", grid).transform;
			// The loading indicator starts hidden.
			modes.Loading = Ui("Loading", grid, false);
			Btn("ChildMode", grid, modes, "openChildMode");
			Btn("LevelMode", grid, modes, "openLevelMode");
			Btn("Back", grid, modes, "Back");
		}

		/// <summary>The gold store, a page of the main menu and the whole Shop scene.</summary>
		static void Store(GameObject page)
		{
			GameObject store = Go("Store", page);
			shopMenu shop = store.AddComponent<shopMenu>();
			// The templates start inactive, so Show skips their Price and GoldCount labels until
			// something activates them.
			shop.templateGold = Template("GoldTemplate", store);
			shop.templateTime = Template("TimeTemplate", store);
			shop.templateCar = Template("CarTemplate", store);
			shop.templateDir = Ui("Products", store);
			shop.templateDir.gameObject.AddComponent<GridLayoutGroup>();
			shop.loadingStore = Ui("LoadingStore", store);
			Label("Text", shop.loadingStore.gameObject);
			Btn("Back", store, shop, "Back");
			Btn("Reload", store, shop, "demoyuBitir2");
		}

		static RectTransform Template(string name, GameObject store)
		{
			RectTransform template = Ui(name, store, false);
			template.gameObject.AddComponent<Button>();
			Label("Price", template.gameObject);
			Label("GoldCount", template.gameObject);
			return template;
		}

		public static void LevelMode()
		{
			Label("LevelSelect", Go("Canvas"), "Select a level");
		}

		public static void Shop()
		{
			Store(Go("Canvas"));
		}

		public static void Loading()
		{
			GameObject loading = Go("Loading");
			// demoAsync is given a MadSprite on a child object as its progress display.
			loading.AddComponent<demoAsync>().sprite = Go("Progress", loading).AddComponent<MadLevelManager.MadSprite>();
		}

		public static void Language()
		{
			GameObject canvas = Go("Canvas");
			GuiClassLang language = canvas.AddComponent<GuiClassLang>();
			// Both buttons call setLanguage, with fixed arguments 0 and 1.
			Btn("English", canvas, language, "setLanguage", 0);
			Btn("Turkish", canvas, language, "setLanguage", 1);
		}
	}
}
