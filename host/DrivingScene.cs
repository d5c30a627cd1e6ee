/*
 * Builds scene 2 in one pass: HUD, in-game menus, cameras, three player cars, the route, the intro
 * camera and start canvas, the start gates, the controls and the traffic. Objects made early are
 * handed to fields of components made later; for example, the HUD texts, the arrow and the game
 * camera are all passed to each car's RotateToPoint. For that reason the sections must run in this
 * order. Child mode is read once from MadLevel.arguments and changes the score panel, the
 * checkpoint trigger and the waypoint count. The two layer constants tie the layers given to
 * objects to the masks that moveCamera and carHorn use.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
using static Host.Build;

namespace Host
{
	/// <summary>
	/// Scene 2, the driving scene of every level, free mode and child mode: the cars, the cameras,
	/// the checkpoint route, the HUD, the in-game menus, the controls and a little traffic.
	/// The cars start at the origin facing +z; the route runs ahead of them along z. Child mode, where
	/// RotateToPoint disables itself, has no level-end tally and of the route only the start's target.
	/// </summary>
	static class DrivingScene
	{
		/// <summary>
		/// The checkpoint prefab is put on this layer, and moveCamera's mask is built from it as 1
		/// &lt;&lt; 8 = 256. If one changes, the other must change with it.
		/// </summary>
		public const int CheckpointLayer = 8;
		/// <summary>
		/// The traffic car's layer. carHorn's mask is 1 &lt;&lt; 9 = 512.
		/// </summary>
		public const int TrafficLayer = 9;

		public static void Build()
		{
			// Only the exact string "ChildMode" selects child mode. Any other argument, or none,
			// builds the normal level.
			bool childMode = MadLevelManager.MadLevel.arguments == "ChildMode";

			// HUD
			GameObject hud = Go("HUD");
			hud.AddComponent<Canvas>();
			Anim(hud);
			hud.AddComponent<animatorEvents>();
			GameObject arrow = Go("Arrow", hud);
			GameObject arrowMesh = Go("ArrowMesh", arrow);
			arrowMesh.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			wayTextures textures = arrowMesh.AddComponent<wayTextures>();
			// Named textures print by name in Inspect's field listing.
			textures.defaultTexture = new Texture { name = "Arrow" };
			textures.wrongWayTexture = new Texture { name = "WrongWay" };
			arrowMesh.AddComponent<Animation>();
			// The timer and damage panels start inactive. Their labels are therefore inactive in
			// the hierarchy, and Show does not list them until a panel is switched on.
			RectTransform timerText = (RectTransform)Label("TimerText", Go("TimerPanel", hud, false)).transform;
			RectTransform damageText = (RectTransform)Label("DamageText", Go("DamagePanel", hud, false)).transform;
			GameObject checkpointNotifier = Go("CheckpointNotifier", hud);
			Anim(checkpointNotifier);
			RectTransform checkpointText = (RectTransform)Label("Text", checkpointNotifier).transform;
			GameObject rewardNotifier = Go("RewardNotifier", hud);
			Anim(rewardNotifier);
			RectTransform reward = Ui("Reward", rewardNotifier);
			reward.gameObject.AddComponent<Image>();
			Label("Text", reward.gameObject);
			// The same inactive TurnRight object is given to moveCamera and to both start gates.
			RectTransform turnRight = Ui("TurnRight", hud, false);
			GameObject garage = Go("Garage");
			Animator garageAnimator = Anim(garage);

			// In-game menus
			GameObject menus = Ui("InGameMenus", null).gameObject;
			Anim(menus);
			InGameMenu inGameMenu = menus.AddComponent<InGameMenu>();
			// The score panel and its scoreTips exist only outside child mode, which has no
			// level-end tally.
			if (!childMode)
			{
				scoreTips score = menus.AddComponent<scoreTips>();
				// The panel is shown while the InGameMenus Animator's "finishedGame" bool is true.
				GameObject scorePanel = Panel("ScorePanel", menus, "finishedGame");
				score.score3DText = (RectTransform)Label("Score", scorePanel).transform;
				score.timer3DText = (RectTransform)Label("Time", scorePanel).transform;
				score.gold3DText = (RectTransform)Label("Gold", scorePanel).transform;
				score.finishText = (RectTransform)Label("Finish", scorePanel).transform;
				score.bonusComp = (RectTransform)Label("Bonus", scorePanel).transform;
				// score.buttons receives the Text inside the NextLevel button, not the button
				// itself.
				score.buttons = Label("Text", Btn("NextLevel", scorePanel, score, "nextLevel").gameObject);
			}
			GameObject exitCanvas = Ui("ExitCanvas", menus).gameObject;
			mainMenuExit exit = exitCanvas.AddComponent<mainMenuExit>();
			GameObject confirm = Go("Panel", exitCanvas, false);
			exit.confirmPanel = confirm;
			inGameMenu.exitCanvas = (RectTransform)exitCanvas.transform;
			inGameMenu.confirmTexter = (RectTransform)Label("ConfirmText", confirm).transform;
			Btn("Yes", confirm, exit, "yesButton");
			Btn("No", confirm, exit, "noButton");
			// This is the same settings builder the main menu uses, with inGame set to true. It
			// gets its own Animator and stays hidden until the menu turns it on through
			// settingsPanel.
			settingsMenu settings = MenuScenes.Settings(menus, true);
			Anim(settings.gameObject);
			settings.gameObject.SetActive(false);
			inGameMenu.settingsPanel = settings.gameObject;
			GameObject adServices = Go("AdServices", menus);
			InGameAdServices inGameAds = adServices.AddComponent<InGameAdServices>();
			Btn("Watch", adServices, inGameAds, "getVideo");
			Label("Offer", adServices, "Watch a video for gold");
			GameObject pausePanel = Panel("PausePanel", menus, "showPause");
			Btn("Resume", pausePanel, inGameMenu, "Devam");
			Btn("Restart", pausePanel, inGameMenu, "TekrarDene");
			Btn("Exit", pausePanel, inGameMenu, "Cikis");
			Btn("MainMenu", pausePanel, inGameMenu, "AnaMenu");
			Btn("Settings", pausePanel, inGameMenu, "settingsMenu");
			// The fail panel shows when either "damageLeft" or "timeOut" is true.
			GameObject failPanel = Panel("FailPanel", menus, "damageLeft", "timeOut");
			Btn("Restart", failPanel, inGameMenu, "TekrarDene");
			Btn("MainMenu", failPanel, inGameMenu, "AnaMenu");
			GameObject pauseButton = Ui("PauseButton", menus).gameObject;
			pauseButton.AddComponent<Image>();
			PauseButton pause = pauseButton.AddComponent<PauseButton>();
			// The Button goes on the object that already holds the Image and PauseButton, so a
			// click on PauseButton with method "Paused" reaches it.
			pauseButton.AddComponent<Button>().onClick.AddPersistentCall(pause, "Paused");
			pause.buttons = new GameObject[] { pausePanel, Go("Counter", menus) };

			// Cameras
			GameObject gameCamera = Go("GameCamera", null, false);
			gameCamera.transform.position = new Vector3(0f, 3f, -8f);
			Camera cam = gameCamera.AddComponent<Camera>();
			gameCamera.AddComponent<VehicleCameraController>();
			cameraEffector effector = gameCamera.AddComponent<cameraEffector>();
			effector.otherTrafficSpawner = Go("TrafficSpawner");

			// Cars
			GameObject carsRoot = Go("Cars");
			InGameCarChooser chooser = carsRoot.AddComponent<InGameCarChooser>();
			chooser.gameCameraObject = gameCamera;
			// All three cars start inactive and are tagged Player. Game.Player looks them up with
			// FindWithTag, which returns only active objects, so player commands fail until one
			// car is active.
			chooser.cars = new GameObject[3];
			for (int i = 0; i < chooser.cars.Length; i++)
			{
				GameObject car = Go("Car" + i, carsRoot, false);
				chooser.cars[i] = car;
				car.tag = "Player";
				// This sphere is both the collider that Game's trigger command sends as the
				// entering body and the only collider listed for VehicleDamage.
				Collider body = car.AddComponent<SphereCollider>();
				body.radius = 1.5f;
				car.AddComponent<Rigidbody>();
				RotateToPoint rotate = car.AddComponent<RotateToPoint>();
				rotate.textureGameObject = arrow;
				rotate.cam = cam;
				rotate.checkPointNot = checkpointText;
				rotate.rewardNot = reward;
				rotate.timeTimerText = timerText;
				rotate.DamageLeftText = damageText;
				rotate.ingameMenus = (RectTransform)menus.transform;
				rotate.garageAnimator = garageAnimator;
				rotate.myColor = new Color[] { Color.yellow, Color.green, Color.blue };
				// The centre of mass is an empty child placed at the car's origin.
				car.AddComponent<VehicleController>().centerOfMass = Go("CenterOfMass", car).transform;
				car.AddComponent<VehicleStandardInput>();
				car.AddComponent<VehicleDamage>().colliders = new Collider[] { body };
				car.AddComponent<VehicleAudio>();
				car.AddComponent<RigidbodyPause>();
				GameObject lights = Go("CarLight", car);
				Go("BrakeLight", lights);
				Go("BackLight", lights);
				car.AddComponent<carLightEffects>();
				TSAntiRollBar bar = car.AddComponent<TSAntiRollBar>();
				// The anti-roll bar joins two child wheel objects. Both are created here and are
				// not referenced anywhere else.
				bar.wheel1 = Go("WheelLeft", car).AddComponent<TSSimpleCar_Wheel>();
				bar.wheel2 = Go("WheelRight", car).AddComponent<TSSimpleCar_Wheel>();
			}

			// The route is built after the cars and before the intro camera, which targets the
			// route's first checkpoint.
			Route(childMode);

			// Intro camera and start canvas
			GameObject intro = Go("IntroCamera", null, new Vector3(0f, 8f, -10f));
			intro.AddComponent<NavMeshAgent>();
			moveCamera mover = intro.AddComponent<moveCamera>();
			Go("IntroCam", intro).AddComponent<Camera>();
			// With CheckpointLayer 8, this mask equals 256.
			mover.maskMe = 1 << CheckpointLayer;
			mover.turnRight = turnRight;
			mover.spawner = Go("Spawner").transform;
			mover.volumer = Go("Volumer").transform;
			mover.showerCar = Go("ShowerCar");
			mover.otherCamera = cam;
			GameObject start = Ui("StartCanvas", null).gameObject;
			start.AddComponent<Canvas>();
			Animator startAnimator = Anim(start);
			mover.startButtons = (RectTransform)start.transform;
			mover.waypointText = (RectTransform)Label("WaypointText", start).transform;
			swagRunner runner = Ui("Runner", start).gameObject.AddComponent<swagRunner>();
			runner.animator = startAnimator;
			runner.moveSystem = mover;
			// The runner's fixed moveFloat of -210 is set here. The start buttons below call the
			// runner and the intro mover by method name.
			runner.moveFloat = -210f;
			Btn("Preview", start, runner, "yesButtons");
			Btn("Start", start, mover, "startGame");
			Btn("SkipMore", start, mover, "notShowMore");
			Btn("Retry", start, mover, "retryCheckpoints");

			// The start line sits at z = 10. Its gates at x = -3 and x = 3 have trigger radius 3,
			// so together they cover x = -6 to 6 across the road.
			GameObject startLine = Go("StartLine", null, new Vector3(0f, 0f, 10f));
			for (int i = 1; i <= 2; i++)
			{
				GameObject gate = Go("Gate" + i, startLine, new Vector3(i == 1 ? -3f : 3f, 0f, 0f));
				Trigger(gate, 3f);
				gate.AddComponent<timerStarter>().turnRight = turnRight;
			}

			// Controls
			GameObject controls = Go("Controls");
			// The controls root carries the "Controller" tag.
			controls.tag = "Controller";
			SteeringWheel wheel = controls.AddComponent<SteeringWheel>();
			wheel.otherPad = Ui("Wheel", controls);
			wheel.otherPad.gameObject.AddComponent<Image>();
			wheel.otherPad.position = new Vector3(300f, 300f, 0f);
			// The wheel's pad serves as both otherPad and UI_Element.
			wheel.UI_Element = wheel.otherPad;
			wheel.controlOtherPad = Ui("Arrows", controls);
			// Each side gets an image under Arrows and a separate rightArrow object directly under
			// Controls. Both arrows report to the same SteeringWheel.
			foreach (string side in new[] { "Left", "Right" })
			{
				RectTransform button = Ui(side, wheel.controlOtherPad.gameObject);
				button.gameObject.AddComponent<Image>();
				rightArrow arrowButton = Go(side + "Arrow", controls).AddComponent<rightArrow>();
				arrowButton.UI_Element = button;
				arrowButton.master = wheel;
			}
			Pedal<gasPad>("Gas", controls);
			Pedal<brakePad>("Brake", controls);
			GameObject horn = Go("Horn", controls);
			horn.AddComponent<AudioSource>();
			carHorn hornScript = horn.AddComponent<carHorn>();
			hornScript.maskMe = 1 << TrafficLayer;
			horn.AddComponent<Button>().onClick.AddPersistentCall(hornScript, "hornMe");

			Traffic();
		}

		/// <summary>
		/// The gasPad constraint accepts gasPad itself and brakePad, since Brake is built through
		/// this method too. The image and the script object are siblings under Controls.
		/// </summary>
		static void Pedal<T>(string name, GameObject controls) where T : gasPad
		{
			RectTransform pedal = Ui(name, controls);
			pedal.gameObject.AddComponent<Image>();
			Go(name + "Pedal", controls).AddComponent<T>().UI_Element = pedal;
		}

		/// <summary>
		/// The route generator over six segments with one fork (3 leads to 4a or 4b), the checkpoint
		/// and reward prefabs, a gem and the wayPointSystem that numbers the checkpoints; in child
		/// mode one checkpoint with no trigger, the intro's and start's target.
		/// </summary>
		static void Route(bool childMode)
		{
			// The checkpoint is turned into a prefab for demoWaypoint to instantiate. In child
			// mode it gets no trigger, so driving through it does nothing.
			GameObject checkpoint = EngineHost.MakePrefab(Go("Checkpoint"));
			checkpoint.layer = CheckpointLayer;
			checkpoint.AddComponent<MeshRenderer>();
			if (!childMode)
				Trigger(checkpoint, 3f);
			checkpoint.AddComponent<playDisabler>();
			Go("Particles", checkpoint).AddComponent<ParticleSystem>();

			GameObject wayPoints = Go("WayPoints");
			wayPointSystem system = wayPoints.AddComponent<wayPointSystem>();
			system.finishColor = Color.red;

			GameObject route = Go("Route");
			route.AddComponent<demoWaypoint>().prefabSelect = checkpoint.transform;
			GameObject selecterObject = Go("Selecter", route);
			demoWaypoint_Selecter selecter = selecterObject.AddComponent<demoWaypoint_Selecter>();
			// Normal levels ask the selecter for 10 waypoints; child mode asks for 1.
			selecter.waypointCount = childMode ? 1 : 10;
			selecter.wayPointSystem = system;
			// Reward type 0 is the timer reward and type 1 the damage reward. The gem below uses
			// type 2.
			selecter.rewardPrefabs = new Transform[] { RewardPrefab("TimerReward", 0), RewardPrefab("DamageReward", 1) };

			GameObject segments = Go("Segments", selecterObject);
			segments.AddComponent<waypointTyper>().waypoinType = waypointTyper.typer.Array;
			string[] names = { "1", "2", "3", "4a", "4b", "5" };
			// Segments sit at z = 30, 60 and 90. The fork places 4a at (-10, 120) and 4b at (10,
			// 120), and both meet at 5 on z = 150. Each segment gets Start and End children at x =
			// -2 and x = 2.
			Vector3[] places = { new Vector3(0f, 0f, 30f), new Vector3(0f, 0f, 60f), new Vector3(0f, 0f, 90f), new Vector3(-10f, 0f, 120f), new Vector3(10f, 0f, 120f), new Vector3(0f, 0f, 150f) };
			waypointSubs[] subs = new waypointSubs[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				GameObject segment = Go(names[i], segments, places[i]);
				Go("Start", segment, new Vector3(-2f, 0f, 0f));
				Go("End", segment, new Vector3(2f, 0f, 0f));
				subs[i] = segment.AddComponent<waypointSubs>();
			}
			// The links form 1 → 2 → 3 → (4a or 4b) → 5. subs[2] is the only segment with two
			// successors, and subs[5] has none, which ends the route.
			subs[0].nextWaypoint.Add(subs[1]);
			subs[1].nextWaypoint.Add(subs[2]);
			subs[2].nextWaypoint.Add(subs[3]);
			subs[2].nextWaypoint.Add(subs[4]);
			subs[3].nextWaypoint.Add(subs[5]);
			subs[4].nextWaypoint.Add(subs[5]);

			// The gem sits between segments 1 and 2, offset 4 to the right of the route's centre
			// line.
			GameObject gem = Go("Gem", null, new Vector3(4f, 1f, 45f));
			Trigger(gem, 1f);
			gem.AddComponent<rewardItems>().rewardType = 2;
		}

		static Transform RewardPrefab(string name, int type)
		{
			GameObject reward = EngineHost.MakePrefab(Go(name));
			Trigger(reward, 1f);
			reward.AddComponent<rewardItems>().rewardType = type;
			return reward.transform;
		}

		/// <summary>
		/// A traffic car ahead of the start on the left of two linked lanes, a pedestrian walking
		/// along x, a cop car with its sirens, a bystander and child mode's clearer.
		/// </summary>
		static void Traffic()
		{
			GameObject car = Go("TrafficCar", null, new Vector3(0f, 0f, 20f));
			car.tag = "TrafficCar";
			car.layer = TrafficLayer;
			car.AddComponent<SphereCollider>().radius = 2f;
			TSNavigation navigation = car.AddComponent<TSNavigation>();
			// Lane links and parallel indices refer to positions in the lanes array set below. The
			// left lane must stay at index 0 and the right lane at index 1.
			TSNavigation.Lane left = new TSNavigation.Lane { laneLinkRight = 1 };
			left.points = new[] { new TSNavigation.Point { rightParalelLaneIndex = 1 } };
			TSNavigation.Lane right = new TSNavigation.Lane { laneLinkLeft = 0 };
			right.points = new[] { new TSNavigation.Point { leftParalelLaneIndex = 0 } };
			navigation.lanes = new[] { left, right };
			car.AddComponent<carHornTrigger>();
			car.AddComponent<TSTrafficAI>();
			car.AddComponent<changeLane>();

			GameObject walker = Go("Pedestrian", null, new Vector3(10f, 0f, 40f));
			walker.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			// The pedestrian is turned 90 degrees to face +x and given 1.5 units per second along
			// x, so it walks across the road.
			walker.AddComponent<Rigidbody>().velocity = new Vector3(1.5f, 0f, 0f);
			Anim(walker);
			walker.AddComponent<TSTrafficAI>().maxSpeed = 3f;
			walker.AddComponent<PedestrianController>();

			GameObject cop = Go("CopCar", null, new Vector3(-8f, 0f, 70f));
			Go("RedLight", cop);
			Go("BlueLight", cop);
			cop.AddComponent<copCarLights>();

			GameObject bystander = Go("Bystander", null, new Vector3(6f, 0f, 80f));
			bystander.AddComponent<Animation>();
			bystander.AddComponent<animationController>();

			// The clearer sits at z = 200, past the last segment at z = 150, with a trigger radius
			// of 5.
			GameObject clearer = Go("ChildClearer", null, new Vector3(0f, 0f, 200f));
			Trigger(clearer, 5f);
			clearer.AddComponent<trafficCarClearer>();
		}
	}
}
