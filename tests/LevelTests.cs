/*
 * Drives the game's levels through a Play session of scripted commands (load, frames, seconds,
 * click, trigger, crash, roll, tilt and others) and checks the route, the clock, damage, rewards,
 * pausing, menus and the level-end payout. Each test opens its own Play in a using block and reads
 * static state, such as RotateToPoint's timeLeft and gameStart or PlayerPrefs, right after the
 * commands that change it. The helpers chain the common openings: Start loads a level, presses
 * Start and crosses the start gate, and Finish goes on through every checkpoint with a chosen time
 * and damage, then waits for scoreTips.startGold to reach 2.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class LevelTests
	{
		/// <summary>
		/// Car and Drive read components of whichever car InGameCarChooser has selected at the
		/// moment of each call, so they see a fresh selection after a reload.
		/// </summary>
		static RotateToPoint Car => InGameCarChooser.selectedCar.GetComponent<RotateToPoint>();
		static EVP.VehicleController Drive => InGameCarChooser.selectedCar.GetComponent<EVP.VehicleController>();
		static List<Transform> Route => wayPointSystem.transforms;
		/// <summary>
		/// Route[i] is resolved when the command is built, so Hit needs the route to exist already;
		/// the path takes the checkpoints to be children of WayPoints, which the first test checks.
		/// </summary>
		static string Hit(int i) => "trigger WayPoints/" + Route[i].name;
		static Text Label(string path) => Play.Get<Text>(path);
		/// <summary>
		/// Scans every scene object on each call; the reward tests use it to count and to find the
		/// spawned Timer and Damage pickups.
		/// </summary>
		static IEnumerable<GameObject> Named(string name) => EngineHost.SceneObjects.Where(g => g.name == name);

		// Picks the controller on the settings page, loads the level and passes the start line.
		static Play Start(Play play, string controller = null, string level = "Level 1")
		{
			// With no controller given, the main menu and settings page are skipped.
			if (controller != null)
				play.Do("load MainMenu", "frames 5", "click Canvas/MainPage/Settings Settings", "click Canvas/SettingsPage/Settings/" + controller + " changeController");
			return play.Do("load " + level, "frames 5", "click StartCanvas/Start startGame", "trigger StartLine/Gate1", "seconds 1");
		}

		// The last checkpoint is reached with the given time and damage left.
		static scoreTips Finish(Play play, string level, float time, int damage)
		{
			Start(play, null, level);
			// Every checkpoint but the last is passed at the running clock; only the last one is
			// reached with the chosen time and damage.
			for (int i = 0; i < Route.Count - 1; i++)
				play.Do(Hit(i));
			RotateToPoint.timeLeft = time;
			RotateToPoint.damageLeft = damage;
			play.Do(Hit(Route.Count - 1));
			scoreTips score = Play.Get<scoreTips>("InGameMenus");
			// Polls one frame at a time until startGold reaches 2, capped at 4000 frames so a
			// score that never settles fails on the asserts rather than hanging.
			for (int i = 0; i < 4000 && score.startGold != 2; i++)
				play.Do("frames 1");
			return score;
		}

		[Fact]
		public void RouteNumbersCheckpointsInOrderTakesOneForkBranchAndColoursTheFinish()
		{
			using var play = new Play().Do("load Level 1", "frames 5");
			// The regex accepts either fork branch, 4a or 4b, so the test holds whichever one the
			// route picks.
			Assert.Matches("^1,2,3,4[ab],5$", string.Join(",", Route.Select(t => t.name.Replace("CheckpointLoc", ""))));
			Assert.Single(EngineHost.SceneObjects, g => g.name.StartsWith("CheckpointLoc4"));
			Assert.Equal(Enumerable.Range(0, 5), Route.Select(t => t.GetComponent<playDisabler>().wayPointNumber));
			Assert.All(Route, t => Assert.Equal("WayPoints", t.parent.name));
			// The route order must equal the order by z, so the checkpoints run forward along one
			// axis.
			Assert.Equal(Route.OrderBy(t => t.position.z), Route);
			Assert.Equal(Color.red, Route[4].GetComponentInChildren<ParticleSystem>().startColor);
			Assert.Equal(Color.white, Route[3].GetComponentInChildren<ParticleSystem>().startColor);
		}

		[Fact]
		public void RouteStopsAtWaypointCountAndKeepsOneRewardOfEachType()
		{
			using var play = new Play().Do("load Level 1");
			// waypointCount is changed before any frame runs, so the route built afterwards has
			// three checkpoints and its third, index 2, carries the red finish colour.
			Play.Get<demoWaypoint_Selecter>("Route/Selecter").waypointCount = 3;
			play.Do("frames 5");
			Assert.Equal(new[] { "CheckpointLoc1", "CheckpointLoc2", "CheckpointLoc3" }, Route.Select(t => t.name));
			Assert.Equal(Color.red, Route[2].GetComponentInChildren<ParticleSystem>().startColor);
			waypointSubs segment = Play.Get<waypointSubs>("Route/Selecter/Segments/2");
			// Sixty calls on one segment must still leave a single Timer and a single Damage
			// object in the scene.
			for (int i = 0; i < 60; i++)
				segment.generateRewards();
			Assert.Single(Named("Timer"));
			Assert.Single(Named("Damage"));
		}

		[Fact]
		public void PreviewDrivesTheIntroCameraToEachCheckpointUntilTheFinish()
		{
			using var play = new Play().Do("load Level 1", "frames 5", "click StartCanvas/Preview yesButtons");
			Text text = Label("StartCanvas/WaypointText");
			Assert.Equal(Route[0].position, Play.Get<NavMeshAgent>("IntroCamera").destination);
			List<string> seen = new List<string> { text.text };
			// The label is sampled every frame for up to 600 frames and only changes are recorded,
			// so a message that stays for several frames appears once in seen.
			for (int i = 0; i < 600 && !text.text.StartsWith("Finish"); i++)
			{
				play.Do("frames 1");
				if (seen.Last() != text.text)
					seen.Add(text.text);
			}
			Assert.Equal(Route.Select(t => t.name + " Checkpoint way..!").Append("Finish Location..!"), seen);
			Assert.True(Play.Get<Animator>("StartCanvas").GetBool("Run"));
			play.Do("click StartCanvas/Retry retryCheckpoints");
			Assert.Equal("CheckpointLoc1 Checkpoint way..!", text.text);
			Assert.All(Route, t => Assert.True(t.gameObject.activeSelf));
		}

		[Fact]
		public void StartTakesTheLevelTimePlusTwoAndTheGateStartsTheClock()
		{
			using var play = new Play().Do("load Level 1", "frames 5");
			Assert.False(Play.Find("Controls").activeSelf);
			play.Do("click StartCanvas/Start startGame");
			// 62 is read right after Start is clicked, before any frame, time or gate has passed.
			Assert.Equal(62f, RotateToPoint.timeLeft);
			Assert.True(RotateToPoint.gameStart);
			Assert.True(Play.Find("Controls").activeSelf);
			Assert.False(Play.Find("StartCanvas").activeSelf);
			// One second passes before the gate and one after it, yet the expected value is only
			// 0.4 to 0.6 below 62, so the second before the gate must not count down.
			play.Do("seconds 1", "trigger StartLine/Gate1", "seconds 1");
			Assert.True(RotateToPoint.timeStart);
			Assert.InRange(RotateToPoint.timeLeft, 61.4f, 61.6f);
		}

		[Fact]
		public void SkipIntroStartsTheNextLoadsByThemselvesThenShowsTheIntroAgain()
		{
			using var play = new Play().Do("load Level 1", "frames 5", "click StartCanvas/SkipMore notShowMore");
			Assert.True(RotateToPoint.gameStart);
			// Each of six reloads starts on its own with the full 62 seconds, and skipMoreCount
			// counts them from 1 to 6.
			for (int n = 1; n <= 6; n++)
			{
				play.Do("load Level 1", "frames 10");
				Assert.True(RotateToPoint.gameStart);
				Assert.Equal(62f, RotateToPoint.timeLeft);
				Assert.Equal(n, PlayerPrefs.GetInt("skipMoreCount"));
			}
			// Six self-starting loads are the limit: the seventh stops at StartCanvas again.
			play.Do("load Level 1", "frames 10");
			Assert.False(RotateToPoint.gameStart);
			Assert.True(Play.Find("StartCanvas").activeSelf);
			Assert.False(PlayerPrefs.HasKey("skipMore"));
		}

		[Fact]
		public void FreeModeStartsByItselfWith302SecondsOrUnlimitedTime()
		{
			using var play = new Play().Do("load FreeModeTest", "frames 5");
			Assert.True(RotateToPoint.gameStart && RotateToPoint.freeMode);
			Assert.Equal(302f, RotateToPoint.timeLeft);
			Assert.False(Play.Find("StartCanvas").activeSelf);
			play.Do(Hit(0));
			// The first checkpoint adds 20 seconds in free mode too: 302 + 20 = 322.
			Assert.Equal(322f, RotateToPoint.timeLeft);
			// unTime is set between loads, so it shows at the next FreeModeTest load; Level 1
			// afterwards still starts at 62, so it does not reach normal levels.
			PlayerPrefs.SetInt("unTime", 1);
			play.Do("load FreeModeTest", "frames 5");
			Assert.Equal(999999f, RotateToPoint.timeLeft);
			play.Do("load Level 1", "frames 5", "click StartCanvas/Start startGame");
			Assert.Equal(62f, RotateToPoint.timeLeft);
		}

		[Fact]
		public void CheckpointsAdd20SecondsAndAimAtTheNextUntilTheLastEndsTheRun()
		{
			using var play = new Play().Do("load Level 1", "frames 5");
			// The car is placed at a known point before Start so the expected aim, LookRotation
			// from it to the first checkpoint, can be computed.
			Vector3 carAt = InGameCarChooser.selectedCar.transform.position = new Vector3(30f, 0f, 0f);
			play.Do("click StartCanvas/Start startGame");
			Assert.Equal(Quaternion.LookRotation(Route[0].position - carAt), Car.textureGameObject.transform.rotation);
			play.Do("trigger StartLine/Gate1", "seconds 1");
			// Each iteration reads timeLeft just before its trigger, so the +20 check holds
			// whatever the clock did since the previous checkpoint.
			for (int i = 0; i < Route.Count - 1; i++)
			{
				float time = RotateToPoint.timeLeft;
				play.Do(Hit(i));
				Assert.Equal(time + 20f, RotateToPoint.timeLeft);
				Assert.Equal(i + 1, RotateToPoint.currentWayPoint);
				Assert.Same(Route[i + 1], Car.target);
				Assert.False(Route[i].gameObject.activeSelf);
				Assert.True(Route[i + 1].gameObject.activeSelf);
			}
			Assert.False(Play.Get<scoreTips>("InGameMenus").startCounter);
			Assert.False(Play.Find("InGameMenus/ScorePanel").activeSelf);
			play.Do(Hit(Route.Count - 1), "frames 1");
			Assert.True(Play.Get<scoreTips>("InGameMenus").startCounter);
			Assert.True(Play.Find("InGameMenus/ScorePanel").activeSelf);
			Assert.False(Play.Find("HUD/TimerPanel").activeSelf);
			// About 61.5 + 4 × 20 = 141.5 seconds were left at the finish; 150 seconds later a
			// running clock would have reached zero, so no time-out means it stopped.
			play.Do("seconds 150");
			Assert.False(Play.Get<Animator>("InGameMenus").GetBool("timeOut"));
			Assert.DoesNotContain("Out of Time", play.Output);
		}

		[Fact]
		public void CheckpointOutOfOrderIsIgnored()
		{
			using var play = Start(new Play());
			// Checkpoint 3 is made active by hand so its trigger can fire while checkpoint 1 is
			// still the target; nothing may change.
			Route[2].gameObject.SetActive(true);
			float time = RotateToPoint.timeLeft;
			play.Do(Hit(2));
			Assert.Equal(0, RotateToPoint.currentWayPoint);
			Assert.Equal(time, RotateToPoint.timeLeft);
			Assert.True(Route[2].gameObject.activeSelf);
		}

		[Fact]
		public void DamageRulesRaiseSmallHitsLimitBigOnesHalveInFreeModeAndChargeAnImpactOnce()
		{
			using var play = Start(new Play());
			// Lost resets damage to 100 before each crash and waits a second afterwards so one
			// measurement's impact is not joined to the next.
			int Lost(float amount)
			{
				RotateToPoint.damageLeft = 100;
				play.Do("crash " + amount, "frames 1");
				int lost = 100 - RotateToPoint.damageLeft;
				play.Do("seconds 1");
				return lost;
			}
			// Boundaries: 10 and 40 are charged as they are, a hit just under 10 costs 15 to 23,
			// and one just over 40 costs 25 to 38.
			Assert.InRange(Lost(9.9f), 15, 23);
			Assert.InRange(Lost(40.1f), 25, 38);
			Assert.Equal(10, Lost(10));
			Assert.Equal(40, Lost(40));
			RotateToPoint.damageLeft = 100;
			// Two crashes of 30 one frame apart are charged as one impact: 100 - 30 = 70.
			play.Do("crash 30", "frames 1", "crash 30", "frames 1");
			Assert.Equal(70, RotateToPoint.damageLeft);
			Assert.Equal("Damage Left : 70%", Label("HUD/DamagePanel/DamageText").text);
			play.Do("seconds 1", "load FreeModeTest", "frames 5", "trigger StartLine/Gate1", "seconds 1");
			// In free mode 13 halves to 6.5 and the expected loss is 6.
			Assert.Equal(6, Lost(13));
		}

		[Fact]
		public void DamageReachingZeroEndsTheRun()
		{
			using var play = Start(new Play());
			// Four hits of 30 would total 120; damageLeft is expected to stop at 0.
			for (int i = 0; i < 4; i++)
				play.Do("crash 30", "frames 1", "seconds 1");
			Assert.Equal(0, RotateToPoint.damageLeft);
			Assert.False(RotateToPoint.gameStart);
			play.Do("inspect InGameMenus", "inspect InGameMenus/PauseButton");
			// Carriage returns are stripped so the inspect dump matches with \n line ends on any
			// platform.
			Assert.Contains("  Animator\n    enabled = True\n    damageLeft = True\n", play.Output.Replace("\r", ""));
			Assert.Contains("  Image\n    enabled = False\n", play.Output.Replace("\r", ""));
			Assert.Equal(0f, Time.timeScale);
			play.Do("click InGameMenus/FailPanel/Restart TekrarDene", "click InGameMenus/ExitCanvas/Panel/Yes yesButton", "frames 5");
			// Splitting on the load message and subtracting one counts its occurrences: one from
			// Start, one from the restart.
			Assert.Equal(2, play.Output.Split("[MadLevel] load Level 1").Length - 1);
			Assert.False(Play.Find("InGameMenus/FailPanel").activeSelf);
		}

		[Fact]
		public void RunningOutOfTimeEndsTheRun()
		{
			// After Start about 61.5 seconds remain, so the run must still be on at 61.4 and over
			// by 61.6.
			using var play = Start(new Play()).Do("seconds 61.4");
			Assert.True(RotateToPoint.gameStart);
			play.Do("seconds 0.2");
			Assert.False(RotateToPoint.gameStart);
			Assert.Equal("Out of Time!", Label("HUD/TimerPanel/TimerText").text);
			play.Do("click InGameMenus/FailPanel/MainMenu AnaMenu", "click InGameMenus/ExitCanvas/Panel/Yes yesButton");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		[Fact]
		public void RewardsAddTimeRepairCappedAtFullAndCountTheGem()
		{
			using var play = Start(new Play());
			// Sixty generateRewards calls leave exactly one Timer and one Damage pickup, as the
			// route test shows, so the Single lookups below find them.
			waypointSubs segment = Play.Get<waypointSubs>("Route/Selecter/Segments/2");
			for (int i = 0; i < 60; i++)
				segment.generateRewards();
			Text reward = Label("HUD/RewardNotifier/Reward/Text");
			float time = RotateToPoint.timeLeft;
			play.Do("trigger " + Host.Game.Path(Named("Timer").Single()));
			Assert.Equal(time + 25f, RotateToPoint.timeLeft);
			Assert.Equal("Timer is Picked!", reward.text);
			GameObject repair = Named("Damage").Single();
			// Two separate crashes of 30 leave 40; the repair brings it to 90, so one pickup
			// repairs 30.
			play.Do("crash 30", "frames 1", "seconds 1", "crash 30", "frames 1", "trigger " + Host.Game.Path(repair));
			Assert.Equal(90, RotateToPoint.damageLeft);
			Assert.Equal("Repair is Picked!", reward.text);
			// The used repair is switched back on; picking it at 90 gives 100, not 120, so repairs
			// stop at full.
			repair.SetActive(true);
			play.Do("trigger " + Host.Game.Path(repair));
			Assert.Equal(100, RotateToPoint.damageLeft);
			play.Do("trigger Gem");
			Assert.Equal(1, PlayerPrefs.GetInt("freeModeGem"));
			Assert.True(MadLevelManager.MadLevelProfile.GetLevelBoolean("Level 1", "gemCollected"));
			Assert.Equal("Free Mode Gem is Picked!", reward.text);
			Assert.False(Play.Find("Gem").activeSelf);
		}

		[Fact]
		public void TippedCarPausesAndIsSetUprightHalfASecondLater()
		{
			using var play = Start(new Play());
			Transform car = InGameCarChooser.selectedCar.transform;
			// Rolls of 60 and 300 degrees (minus 60) keep the game running; 90 pauses it.
			play.Do("roll 60", "frames 1", "roll 300", "frames 1");
			Assert.True(RotateToPoint.gameStart);
			play.Do("roll 90", "frames 1");
			Assert.False(RotateToPoint.gameStart);
			Assert.False(Play.Find("Controls/Gas").activeSelf);
			// The upright reset is expected between 0.4 and 0.6 seconds after the tip.
			play.Do("seconds 0.4");
			Assert.False(RotateToPoint.gameStart);
			play.Do("seconds 0.2");
			Assert.True(RotateToPoint.gameStart);
			Assert.Equal(0f, car.eulerAngles.z, 3);
		}

		[Fact]
		public void WheelDragSteersTheCarAndPedalsDriveIt()
		{
			using var play = Start(new Play(), "Wheel");
			SteeringWheel wheel = Play.Get<SteeringWheel>("Controls");
			play.Do("down Controls/Wheel 300 400", "drag Controls/Wheel 400 300");
			Assert.Equal(90f, wheel.GetAngle(), 2);
			Assert.Equal(0.3f, Drive.steerInput, 2);
			// Released, the wheel returns gradually: part-way right after release, at 0 a second
			// later.
			play.Do("up Controls/Wheel 400 300");
			Assert.InRange(wheel.GetAngle(), 1f, 89f);
			play.Do("seconds 1");
			Assert.Equal(0f, wheel.GetAngle());
			float z = Drive.transform.position.z;
			play.Do("down Controls/Gas 0 0", "seconds 1");
			Assert.Equal(1f, Drive.throttleInput);
			// More than one unit along z after a second of full throttle shows the car really
			// moved, not only the input.
			Assert.True(Drive.transform.position.z > z + 1f);
			play.Do("up Controls/Gas 0 0", "down Controls/Brake 0 0", "frames 1");
			Assert.Equal(0f, Drive.throttleInput);
			Assert.Equal(1f, Drive.brakeInput);
		}

		[Fact]
		public void ArrowsAndTiltSteerAndInGameSettingsKeepTheArrowLimits()
		{
			using var play = Start(new Play(), "Arrows");
			SteeringWheel wheel = Play.Get<SteeringWheel>("Controls");
			for (int i = 0; i < 2; i++)
				play.Do("click InGameMenus/PausePanel/Settings settingsMenu", "frames 2", "click InGameMenus/Settings/Back Back", "seconds 0.5");
			Assert.Equal(new[] { 250f, 200f, 230f }, new[] { wheel.maximumSteeringAngle, wheel.arrowTurnSpeed, wheel.wheelReleasedSpeed });
			play.Do("down Controls/Arrows/Right 0 0", "frames 5");
			Assert.True(wheel.GetAngle() > 0f && Drive.steerInput > 0f);
			Assert.InRange(Drive.transform.eulerAngles.y, 0.1f, 90f);
			// Start is chained on the same play to reload with the Tilt controller; a tilt x of
			// 0.4 becomes steerInput 0.4 in LandscapeLeft and -0.4 in LandscapeRight.
			Start(play, "Tilt").Do("tilt 0.4 -0.5 0 LandscapeLeft", "frames 2");
			Assert.Equal(0.4f, Drive.steerInput, 3);
			Assert.False(Play.Find("Controls/Wheel").activeSelf || Play.Find("Controls/Arrows").activeSelf);
			play.Do("tilt 0.4 0.5 0 LandscapeRight", "frames 2");
			Assert.Equal(-0.4f, Drive.steerInput, 3);
		}

		[Fact]
		public void PauseStopsTimeResumeCountsThreeSecondsAndFocusLossPauses()
		{
			using var play = Start(new Play()).Do("click InGameMenus/PauseButton Paused");
			Animator menus = Play.Get<Animator>("InGameMenus");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(menus.GetBool("showPause"));
			float time = RotateToPoint.timeLeft;
			// Resume counts down with timeScale at 0: still 0 at 2.8 seconds, 1 by 3.2, and
			// timeLeft unchanged during the count.
			play.Do("click InGameMenus/PausePanel/Resume Devam", "seconds 2.8");
			Assert.False(menus.GetBool("showPause"));
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(time, RotateToPoint.timeLeft);
			play.Do("seconds 0.4");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Play.Get<Image>("InGameMenus/PauseButton").enabled);
			// With notPauseScreen set, a focus loss leaves the game running; cleared, the same
			// event pauses it.
			RotateToPoint.notPauseScreen = true;
			play.Do("focus false");
			Assert.Equal(1f, Time.timeScale);
			RotateToPoint.notPauseScreen = false;
			play.Do("focus false");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(menus.GetBool("showPause"));
		}

		[Fact]
		public void PauseOffersAVideoThatPaysGold()
		{
			// Six seconds into the run, the Watch button stays hidden until the pause menu opens.
			using var play = Start(Play.Started()).Do("seconds 6");
			Assert.False(Play.Find("InGameMenus/AdServices/Watch").activeSelf);
			play.Do("click InGameMenus/PauseButton Paused", "frames 1");
			Assert.True(Play.Find("InGameMenus/AdServices/Watch").activeSelf);
			int gold = PlayerPrefs.GetInt("PlayerGold");
			// Collecting the video reward adds 150 gold, after which the Watch button is hidden.
			play.Do("click InGameMenus/AdServices/Watch getVideo", "frames 1", "click AdsCanvas/Popup/Collect collectGold");
			Assert.Equal(gold + 150, PlayerPrefs.GetInt("PlayerGold"));
			Assert.False(Play.Find("InGameMenus/AdServices/Watch").activeSelf);
		}

		[Fact]
		public void MenuConfirmsRestartReturnToTheMainMenuOrQuit()
		{
			using var play = Start(new Play());
			GameObject panel = Play.Find("InGameMenus/ExitCanvas/Panel");
			Text text = Label("InGameMenus/ExitCanvas/Panel/ConfirmText");
			// Clicking MainMenu before pausing finds the button inactive, logs it and leaves the
			// confirm panel shut.
			play.Do("click InGameMenus/PausePanel/MainMenu AnaMenu");
			Assert.False(panel.activeSelf);
			Assert.Contains("! no active object InGameMenus/PausePanel/MainMenu", play.Output);
			play.Do("click InGameMenus/PauseButton Paused", "click InGameMenus/PausePanel/MainMenu AnaMenu");
			Assert.True(panel.activeSelf);
			Assert.Equal("Are you sure you want to return to the Main Menu?", text.text);
			play.Do("click InGameMenus/ExitCanvas/Panel/No noButton");
			Assert.False(panel.activeSelf);
			play.Do("click InGameMenus/PausePanel/Restart TekrarDene");
			Assert.Equal("Are you sure you want to Restart?", text.text);
			play.Do("click InGameMenus/ExitCanvas/Panel/Yes yesButton", "frames 5");
			Assert.Equal(1f, Time.timeScale);
			// Two loads of Level 1: one from Start, one from the confirmed restart; timeScale is
			// back to 1 after leaving the pause.
			Assert.Equal(2, play.Output.Split("[MadLevel] load Level 1").Length - 1);
			Assert.True(Play.Find("StartCanvas").activeSelf);
			Start(play).Do("click InGameMenus/PauseButton Paused", "click InGameMenus/PausePanel/MainMenu AnaMenu", "click InGameMenus/ExitCanvas/Panel/Yes yesButton");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal(1f, Time.timeScale);
			Start(play).Do("click InGameMenus/PauseButton Paused", "click InGameMenus/PausePanel/Exit Cikis");
			Assert.Equal("Do you really want to Exit ?", Label("InGameMenus/ExitCanvas/Panel/ConfirmText").text);
			play.Do("click InGameMenus/ExitCanvas/Panel/Yes yesButton");
			Assert.True(EngineHost.HasQuit);
		}

		[Fact]
		public void LevelEndPaysScoreGoldStarsAndBonusThenLoadsTheNextLevel()
		{
			using var play = new Play();
			int gold = PlayerPrefs.GetInt("PlayerGold");
			scoreTips score = Finish(play, "Level 1", 100f, 70);
			// totalGold matches totalPoint divided by 25 rounded down: 4968 / 25 = 198.7 gives
			// 198, and the player's gold gains it plus the level bonus of 10.
			Assert.Equal(4968, score.totalPoint);
			Assert.Equal(198, score.totalGold);
			Assert.Equal(gold + 10 + 198, PlayerPrefs.GetInt("PlayerGold"));
			Assert.Equal("Level Bonus 10 Gold!", Label("InGameMenus/ScorePanel/Bonus").text);
			Assert.Equal("Congratulations! Level 1 Successfully Completed!", Label("InGameMenus/ScorePanel/Finish").text);
			Assert.True(MadLevelManager.MadLevelProfile.IsCompleted("Level 1"));
			Assert.True(MadLevelManager.MadLevelProfile.GetLevelBoolean("Level 1", "star_3"));
			Assert.Equal("Next Level", Label("InGameMenus/ScorePanel/NextLevel/Text").text);
			play.Do("click InGameMenus/ScorePanel/NextLevel nextLevel", "frames 1");
			Assert.Equal("Level 2", MadLevelManager.MadLevel.currentLevelName);
			// Gold earned at a level end survives a restart without Next Level.
			gold = PlayerPrefs.GetInt("PlayerGold");
			Finish(play, "Level 2", 100f, 70);
			play.Restart().Do("frames 5");
			Assert.Equal(gold + 10 + 198, PlayerPrefs.GetInt("PlayerGold"));
		}

		[Fact]
		public void StarsFollowGoldAndTheLastLevelCapsPaysMostAndWrapsToLevelOne()
		{
			using var play = new Play();
			// Gold decides stars here: 25 gold completes nothing and gives no star, 51 gives
			// star_2 but not star_3, while 198 on Level 1 gave star_3.
			Assert.Equal(25, Finish(play, "Level 2", 8f, 12).totalGold);
			Assert.False(MadLevelManager.MadLevelProfile.IsCompleted("Level 2"));
			Assert.False(MadLevelManager.MadLevelProfile.GetLevelBoolean("Level 2", "star_1"));
			Assert.Equal(51, Finish(play, "Level 3", 23f, 20).totalGold);
			Assert.True(MadLevelManager.MadLevelProfile.GetLevelBoolean("Level 3", "star_2"));
			Assert.False(MadLevelManager.MadLevelProfile.GetLevelBoolean("Level 3", "star_3"));
			int gold = PlayerPrefs.GetInt("PlayerGold");
			// Level 100 is the last: 49500 points give 49500 / 25 = 1980 gold plus a bonus of 100,
			// and Next Level reads Back First and returns to Level 1.
			Assert.Equal(49500, Finish(play, "Level 100", 3000f, 100).totalPoint);
			Assert.Equal(gold + 100 + 1980, PlayerPrefs.GetInt("PlayerGold"));
			Assert.Equal("Back First", Label("InGameMenus/ScorePanel/NextLevel/Text").text);
			play.Do("click InGameMenus/ScorePanel/NextLevel nextLevel", "frames 1");
			Assert.Equal("Level 1", MadLevelManager.MadLevel.currentLevelName);
		}
	}
}
