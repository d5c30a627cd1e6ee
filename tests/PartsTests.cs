/*
 * Checks individual in-level parts through the Play harness, most of them in Level 1 loaded from
 * the menu: horn, sound levels, camera intro, lights, anti-roll force, pedestrian animation, lane
 * change, child mode and analytics. Tests set component fields or transforms directly, run frames
 * or seconds, and then read component state, GameObject activity or lines in the harness Output. A
 * few tests cover menu-level parts: the intro logo, the loading screen, ScreenRot and
 * myClasses.keypressCheck.
 */
using System.Linq;
using EVP;
using MadLevelManager;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PartsTests
	{
		static Play Level(string name = "Level 1")
		{
			// Ten frames let the menu settle before the level loads, and five more let the level
			// finish its Start calls.
			return new Play().Do("frames 10", "load " + name, "frames 5");
		}

		static void Start(Play play)
		{
			// Starting a run takes both the start button and entering the first start gate. Tests
			// that need driving call this first.
			play.Do("click StartCanvas/Start startGame", "trigger StartLine/Gate1");
		}

		static int Count(string text, string part)
		{
			// Counts Output lines containing the fragment, so repeated log entries can be checked.
			// For example, a fragment seen on two lines gives 2.
			return text.Split('\n').Count(line => line.Contains(part));
		}

		[Fact]
		public void HornMovesTheTrafficCarAheadIntoTheLinkedLaneAndSoundsWhenEffectsAreOn()
		{
			using var play = Level();
			Start(play);
			TSNavigation navigation = Play.Get<TSNavigation>("TrafficCar");
			// With default settings the horn volume is 0.8.
			AudioSource horn = Play.Get<AudioSource>("Controls/Horn");
			Assert.Equal(0.8f, horn.volume, 3);
			// A honk moves the traffic car ahead into lane 1 and plays the horn.
			play.Do("click Controls/Horn hornMe");
			Assert.Equal(1, navigation.currentLane);
			Assert.True(horn.isPlaying);

			// With the player car turned 90 degrees no lane change follows: the lane stays 1 and
			// only one LaneChange line is logged in total.
			Play.Find("Cars/Car0").transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			play.Do("click Controls/Horn hornMe");
			Assert.Equal(1, navigation.currentLane);
			Assert.Equal(1, Count(play.Output, "LaneChange"));

			horn.Stop();
			// With effects at 0 the horn is not played, and honking is still allowed.
			PlayerPrefs.SetInt("soundSettings2", 0);
			play.Do("click Controls/Horn hornMe");
			Assert.False(horn.isPlaying);
		}

		[Fact]
		public void SoundSettingsSetTheMusicAndTheCarAudioAndPausingSilencesBoth()
		{
			using var play = new Play().Do("frames 10");
			AudioSource music = Play.Get<AudioSource>("SoundChecker");
			// The default music setting of 25 yields a SoundChecker volume of 0.125.
			Assert.Equal(0.125f, music.volume, 4);
			Assert.True(music.isPlaying);
			play.Do("click Canvas/MainPage/Settings Settings", "click Canvas/SettingsPage/Settings/Effects textUpdate2 40",
				"click Canvas/SettingsPage/Settings/Back Back", "load Level 1", "frames 5");
			VehicleAudio audio = Play.Get<VehicleAudio>("Cars/Car0");
			Assert.True(audio.enabled);
			// Effects at 40 scale the car audio. The expected values are 0.4 times 0.8, 0.6 and
			// 0.7, with the impact minimum being the maximum divided by 1.55.
			Assert.Equal(0.32f, audio.impacts.maxVolume, 4);
			Assert.Equal(0.32f / 1.55f, audio.impacts.minVolume, 4);
			Assert.Equal(0.24f, audio.engine.maxVolume, 4);
			Assert.Equal(0.28f, audio.wheels.skidMaxVolume, 4);
			Assert.Equal(0.28f, audio.engineExtras.turboMaxVolume, 4);

			Start(play);
			// Pausing stops the music and disables the car audio.
			play.Do("frames 30", "click InGameMenus/PauseButton Paused");
			Assert.False(music.isPlaying);
			Assert.False(audio.enabled);
			// Setting both sliders to 0 from the pause menu mutes and disables the music. The car
			// audio stays disabled when the level is loaded again.
			play.Do("click InGameMenus/PausePanel/Settings settingsMenu", "click InGameMenus/Settings/Music textUpdate 0",
				"click InGameMenus/Settings/Effects textUpdate2 0", "click InGameMenus/Settings/Back Back");
			Assert.True(music.mute);
			Assert.False(music.enabled);
			play.Do("load Level 1", "frames 5");
			Assert.False(Play.Get<VehicleAudio>("Cars/Car0").enabled);
		}

		[Fact]
		public void CameraEasesToItsDrivingViewAfterTheStartLineThenLocksIn()
		{
			using var play = Level();
			cameraEffector effector = Play.Get<cameraEffector>("GameCamera");
			var follow = Play.Get<VehicleCameraController>("GameCamera").smoothFollowSettings;
			Start(play);
			// One second after the start the camera is still easing toward its driving view, with
			// distance and height between the start and final values.
			play.Do("seconds 1");
			Assert.True(effector.startEffect);
			Assert.InRange(follow.distance, 10.3f, 10.7f);
			Assert.InRange(follow.height, 6.5f, 7.5f);
			// After two seconds it has reached distance 11 and height 8.5. The view height ratio
			// is still between 0.3 and 0.4, and traffic spawning is active.
			play.Do("seconds 1");
			Assert.Equal(11f, follow.distance);
			Assert.Equal(8.5f, follow.height);
			Assert.InRange(follow.viewHeightRatio, 0.3f, 0.4f);
			Assert.True(effector.enabled);
			Assert.True(Play.Find("TrafficSpawner").activeSelf);
			// By 5.5 seconds the ratio settles at 0.1, the effector and traffic spawner are off,
			// and the EVP camera has been reset.
			play.Do("seconds 3.5");
			Assert.Equal(0.1f, follow.viewHeightRatio);
			Assert.False(effector.enabled);
			Assert.False(effector.startEffect);
			Assert.False(Play.Find("TrafficSpawner").activeSelf);
			Assert.Contains("[EVP] ResetCamera", play.Output);
		}

		[Fact]
		public void BrakeAndBackLightsFollowTheCarAndSirensAlternate()
		{
			using var play = Level();
			// The cop car's lights start both on. After 29 frames only blue is on, and from then
			// on they swap every 15 frames.
			play.Do("frames 19");
			GameObject red = Play.Find("CopCar/RedLight"), blue = Play.Find("CopCar/BlueLight");
			Assert.True(red.activeSelf && blue.activeSelf);
			play.Do("frames 10");
			Assert.True(blue.activeSelf);
			Assert.False(red.activeSelf);
			play.Do("frames 15");
			Assert.True(red.activeSelf);
			Assert.False(blue.activeSelf);
			play.Do("frames 15");
			Assert.True(blue.activeSelf);
			Assert.False(red.activeSelf);

			GameObject brake = Play.Find("Cars/Car0/CarLight/BrakeLight"), back = Play.Find("Cars/Car0/CarLight/BackLight");
			Assert.False(brake.activeSelf);
			Assert.False(back.activeSelf);
			Start(play);
			// Braking after a second of gas lights the brake light only. Holding the brake two
			// more seconds adds the back light, which stays on after the brake is released.
			play.Do("down Controls/Gas 0 0", "seconds 1", "up Controls/Gas 0 0", "down Controls/Brake 0 0");
			Assert.True(brake.activeSelf);
			Assert.False(back.activeSelf);
			play.Do("seconds 2");
			Assert.True(back.activeSelf);
			play.Do("up Controls/Brake 0 0");
			Assert.False(brake.activeSelf);
			Assert.True(back.activeSelf);
		}

		[Fact]
		public void AntiRollBarPushesTheCompressionDifferenceOntoBothWheels()
		{
			using var play = Level();
			TSSimpleCar_Wheel left = Play.Get<TSSimpleCar_Wheel>("Cars/Car0/WheelLeft"), right = Play.Get<TSSimpleCar_Wheel>("Cars/Car0/WheelRight");
			// The compression difference is 0.3 - 0.1 = 0.2 and gives +1200 and -1200, equal and
			// opposite. Equal compression gives zero force on both wheels.
			left.compression = 0.3f;
			right.compression = 0.1f;
			play.Do("frames 1");
			Assert.Equal(1200f, left.AntiRollBarForce, 2);
			Assert.Equal(-1200f, right.AntiRollBarForce, 2);
			left.compression = 0.1f;
			play.Do("frames 1");
			Assert.Equal(0f, left.AntiRollBarForce, 3);
			Assert.Equal(0f, right.AntiRollBarForce, 3);
		}

		[Fact]
		public void PedestrianAnimatorFollowsTheAiThrottleFromItsSpeedAlongItsFacing()
		{
			using var play = Level();
			GameObject walker = Play.Find("Pedestrian");
			Animator animator = walker.GetComponent<Animator>();
			// The Speed and Direction parameters are driven from the AI. Rotation is frozen on the
			// Rigidbody.
			Assert.Equal(0.5f, animator.GetFloat("Speed"), 4);
			Assert.Equal(0f, animator.GetFloat("Direction"));
			Assert.Equal(RigidbodyConstraints.FreezeRotation, walker.GetComponent<Rigidbody>().constraints);

			// With steering at 0.5 and identity rotation, Speed becomes 1 and Direction 22.5,
			// which is 45 per unit of steering.
			walker.GetComponent<TSTrafficAI>().steering = 0.5f;
			walker.transform.rotation = Quaternion.identity;
			play.Do("frames 1");
			Assert.Equal(1f, animator.GetFloat("Speed"));
			Assert.Equal(22.5f, animator.GetFloat("Direction"), 4);
		}

		[Fact]
		public void ChangeLaneTurnsTheTrafficCarLeftOnceWhenFlagged()
		{
			using var play = Level();
			changeLane lane = Play.Get<changeLane>("TrafficCar");
			// Setting emrecik makes the traffic car turn left once. The flag clears itself, and
			// OnTurnLeft True is logged a single time.
			lane.emrecik = true;
			play.Do("frames 5");
			Assert.False(lane.emrecik);
			Assert.True(Play.Get<TSTrafficAI>("TrafficCar").turnLeft);
			Assert.Equal(1, Count(play.Output, "OnTurnLeft True"));
		}

		[Fact]
		public void ChildModeClearerPutsThePlayerBackAndChildModeDropsTheTimer()
		{
			// The clearer exists only in children mode; in Level 1 it is inactive.
			using (Level())
				Assert.False(Play.Find("ChildClearer").activeSelf);

			using var play = Level("ChildrenMode");
			GameObject car = Play.Find("Cars/Car0");
			Assert.True(Play.Find("ChildClearer").activeSelf);
			Assert.False(car.GetComponent<RotateToPoint>().enabled);
			// A crash of 50 in children mode leaves damageLeft at 100, because VehicleDamage and
			// its colliders are disabled. The checkpoint has no trigger collider, so the harness
			// logs that instead of firing it.
			play.Do("click StartCanvas/Start startGame", "trigger StartLine/Gate1", "seconds 1", "trigger WayPoints/CheckpointLoc1", "crash 50", "frames 2");
			Assert.Contains("! CheckpointLoc1 has no trigger collider", play.Output);
			Assert.True(RotateToPoint.timeStart);
			Assert.False(car.GetComponent<VehicleDamage>().enabled);
			Assert.False(car.GetComponent<VehicleDamage>().colliders[0].enabled);
			Assert.Equal(100, RotateToPoint.damageLeft);

			// Entering ChildClearer puts the car back at the origin with zero yaw and zero speed,
			// whatever its position, heading and speed beforehand.
			car.transform.position = new Vector3(3f, 0f, 190f);
			car.transform.rotation = Quaternion.Euler(0f, 40f, 0f);
			car.GetComponent<VehicleController>().speed = 12f;
			play.Do("trigger ChildClearer");
			Assert.Equal(Vector3.zero, car.transform.position);
			Assert.Equal(0f, car.transform.eulerAngles.y);
			Assert.Equal(0f, car.GetComponent<VehicleController>().speed);
			Assert.DoesNotContain("Exception", play.Output);
		}

		[Fact]
		public void AnalyticsTracksScreensFocusLevelEndsAndQuit()
		{
			// Repeated focus changes in the same direction dispatch a single Paused hit each, and
			// the two focus gains start two sessions.
			using var play = new Play().Do("frames 10", "focus false", "focus false");
			Assert.Single(GoogleAnalyticsV4.Dispatched, "Paused/Not Active Game//0");
			play.Do("focus true", "focus true");
			Assert.Single(GoogleAnalyticsV4.Dispatched, "Paused/Active Game//0");
			Assert.Equal(2, Count(play.Output, "StartSession"));

			// The LevelMode screen is not reported to analytics, while the menu and Level 1 are.
			play.Do("load LevelMode", "load Level 1", "frames 5");
			Assert.Contains("[GoogleAnalytics] screenName = MainMenu", play.Output);
			Assert.DoesNotContain("screenName = LevelMode", play.Output);
			Assert.Contains("[GoogleAnalytics] screenName = Level 1", play.Output);
			Start(play);
			// After 63 seconds of play Level 1 reports Out of Time. Quitting stops one more
			// session and disposes the tracker.
			play.Do("seconds 63");
			Assert.Single(GoogleAnalyticsV4.Dispatched, "Level : Level 1/Out of Time//0");
			int stops = Count(play.Output, "StopSession");
			play.Do("quit");
			Assert.Equal(stops + 1, Count(play.Output, "StopSession"));
			Assert.Contains("[GoogleAnalytics] Dispose", play.Output);
		}

		[Fact]
		public void LevelStartShowsTheInterstitialAndClosingOrFailingEndsThePauseScreen()
		{
			using var play = Level();
			// Output line endings are normalised so the bare ShowInterstitialAd line can be
			// matched.
			Assert.Contains("[UM_AdManager] ShowInterstitialAd\n", play.Output.Replace("\r", ""));
			Assert.False(RotateToPoint.notPauseScreen);
			play.Do("load Level 1");
			// no reload by InGameMenu.Start: the show finds none loaded
			Play.Get<InGameMenu>("InGameMenus").enabled = false;
			play.Do("frames 2");
			Assert.Contains("[UM_AdManager] ShowInterstitialAd: none loaded", play.Output);
			Assert.False(RotateToPoint.notPauseScreen);
		}

		[Fact]
		public void IntroLogoPlaysFirstAndHidesOnceTheMenuHasAnInterstitial()
		{
			// The logo is triggered on the first frame, is still showing after 151 frames, and
			// hides by 211.
			using var play = new Play().Do("frames 1");
			GameObject logo = Play.Find("Logo");
			Assert.True(logo.GetComponent<Animator>().HasTrigger("getIntro"));
			play.Do("frames 150");
			Assert.True(logo.activeSelf);
			play.Do("frames 60");
			Assert.False(logo.activeSelf);

			// Leaving the main page for settings keeps the logo showing even after 300 frames.
			using var other = new Play().Do("frames 5", "click Canvas/MainPage/Settings Settings", "frames 300");
			Assert.True(Play.Find("Logo").activeSelf);
		}

		[Fact]
		public void LoadingScreenFillsWithTheAsyncProgressThenOpensTheGamesStart()
		{
			// Scene 4 is the loading screen: its fill grows over frames, and then scene 0 is
			// loaded with the main page.
			using var play = new Play().Do("frames 10", "scene 4", "frames 2");
			MadSprite sprite = Play.Get<MadSprite>("Loading/Progress");
			float first = sprite.fillValue;
			play.Do("frames 2");
			Assert.True(sprite.fillValue > first);
			play.Do("frames 10");
			Assert.Equal(0, Application.loadedLevel);
			Assert.NotNull(Play.Find("Canvas/MainPage"));
			Assert.DoesNotContain("Exception", play.Output);
		}

		[Fact]
		public void ScreenRotShowsTheAccelerationAndTheSignedX()
		{
			// The trailing number has the size of x and the opposite sign of y: -0.5 gives 0.3,
			// and 0.5 gives -0.3.
			using var play = new Play().Do("frames 5", "tilt 0.3 -0.5 0", "frames 1");
			UnityEngine.UI.Text text = Play.Get<UnityEngine.UI.Text>("ScreenRot/Text");
			Assert.Equal("(0.3, -0.5, 0.0) 0.3", text.text);
			play.Do("tilt 0.3 0.5 0", "frames 1");
			Assert.Equal("(0.3, 0.5, 0.0) -0.3", text.text);
		}

		[Fact]
		public void KeypressCheckKnowsTheHotkeys()
		{
			KeyCode Check(EventType type, KeyCode key, bool control)
			{
				// keypressCheck reads Event.current, so each check sets a new event first.
				Event.current = new Event { type = type, keyCode = key, control = control };
				return myClasses.keypressCheck();
			}
			// R counts only on KeyDown with control, and B only on KeyUp with control. G, H, Y and
			// U count on KeyDown without control, and A with control does not count.
			Assert.Equal(KeyCode.R, Check(EventType.KeyDown, KeyCode.R, true));
			Assert.Equal(KeyCode.None, Check(EventType.KeyUp, KeyCode.R, true));
			Assert.Equal(KeyCode.None, Check(EventType.KeyDown, KeyCode.R, false));
			Assert.Equal(KeyCode.B, Check(EventType.KeyUp, KeyCode.B, true));
			Assert.Equal(KeyCode.None, Check(EventType.KeyDown, KeyCode.B, false));
			foreach (KeyCode key in new[] { KeyCode.G, KeyCode.H, KeyCode.Y, KeyCode.U })
				Assert.Equal(key, Check(EventType.KeyDown, key, false));
			Assert.Equal(KeyCode.None, Check(EventType.KeyDown, KeyCode.A, true));
		}
	}
}
