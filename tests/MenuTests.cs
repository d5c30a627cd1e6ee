/*
 * Drives the main menu scene end to end through the Play harness. Each test builds a Play, feeds
 * it text commands such as frames, click, key, down, dialog and load, and then checks PlayerPrefs,
 * UI text, Animator flags and the harness Output. Gold, settings and purchases live in PlayerPrefs
 * and the profile file, and Restart keeps them. Several tests therefore set keys first and restart
 * to see how startup reads them. Store products are marked paid through UM_InAppPurchaseManager
 * before a press is made to complete a purchase.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MenuTests
	{
		/// <summary>
		/// Scene path prefixes shared by the tests. Gold is the full path of the object holding
		/// both the gold label and the goldSystem component. The other prefixes end in a slash so a
		/// child name can be appended directly.
		/// </summary>
		const string Gold = "AdsCanvas/TopBar/GoldBar/Gold", Car = "Canvas/CarPage/", Set = "Canvas/SettingsPage/Settings/", Modes = "Canvas/ModesPage/Modes/", Store = "Canvas/GoldStorePage/Store/";

		/// <summary>
		/// Reads the stored balance straight from PlayerPrefs, not from the label, so the tests
		/// check the saved value as well as what is displayed.
		/// </summary>
		static int PlayerGold => PlayerPrefs.GetInt("PlayerGold");
		/// <summary>
		/// Uses activeInHierarchy, so a page counts as hidden when any of its parents is inactive.
		/// Tests that need the object's own flag call activeSelf instead.
		/// </summary>
		static bool Active(string path) => Play.Find(path).activeInHierarchy;
		static string Text(string path) => Play.Get<Text>(path).text;
		/// <summary>
		/// The popup on AdsCanvas counts as open when its Animator's popupStatus bool is true. The
		/// welcome gift and purchases both use this popup.
		/// </summary>
		static bool PopupOpen => Play.Get<Animator>("AdsCanvas").GetBool("popupStatus");

		[Fact]
		public void FirstStartGivesThousandGoldAndOneWelcomeGiftADay()
		{
			using var play = new Play();
			// Ten frames let the menu start up. A first start seeds 1000 gold and opens the daily
			// gift popup.
			play.Do("frames 10");
			Assert.Equal(1000, PlayerGold);
			Assert.True(PopupOpen);
			// The gift amount is read from goldSystem.pgoldCount and must fall between 150 and 249
			// inclusive. The popup message must quote the same number.
			int gift = Play.Get<goldSystem>(Gold).pgoldCount;
			Assert.InRange(gift, 150, 249);
			Assert.Contains(gift.ToString(), Text("AdsCanvas/Popup/Message"));

			// Collecting adds the gift on top of the starting 1000. For example, a gift of 180
			// leaves 1180 both in PlayerPrefs and on the Gold label.
			play.Do("click AdsCanvas/Popup/Collect collectGold");
			Assert.Equal(1000 + gift, PlayerGold);
			Assert.Equal((1000 + gift).ToString(), Text(Gold));
			Assert.False(PopupOpen);
			// A second collect must not pay again. The Collect button is inactive once the popup
			// closes, so the harness logs the failed click and the balance stays the same.
			play.Do("click AdsCanvas/Popup/Collect collectGold");
			Assert.Equal(1000 + gift, PlayerGold);
			Assert.Contains("! no active object AdsCanvas/Popup/Collect", play.Output);

			// Restarting on the same day keeps the balance but offers no gift: no popup appears
			// and pgoldCount stays 0.
			play.Restart().Do("frames 10");
			Assert.False(PopupOpen);
			Assert.Equal(0, Play.Get<goldSystem>(Gold).pgoldCount);
			Assert.Equal(1000 + gift, PlayerGold);
		}

		[Fact]
		public void PagesOpenAndEscapeReturnsToMainMenu()
		{
			using var play = new Play();
			// Shop is clicked while the welcome popup is still open, and the store page must not
			// appear, so the popup blocks page buttons until it is collected.
			play.Do("frames 10", "click Canvas/MainPage/Shop Shop");
			Assert.False(Active("Canvas/GoldStorePage"));

			play.Do("click AdsCanvas/Popup/Collect collectGold");
			// Each pair is a main menu button and the page it opens. Escape must close that page
			// and set MainMenuScript.nowPage back to MainMenu.
			foreach (var (button, page) in new[] { ("Play", "CarPage"), ("Settings", "SettingsPage"), ("Shop", "GoldStorePage") })
			{
				// The click command takes the object path and then a method name. Only Play calls
				// a differently named method, PlayButton. Replace turns Play into PlayButton and
				// leaves Settings and Shop unchanged.
				play.Do("click Canvas/MainPage/" + button + " " + button.Replace("Play", "PlayButton"));
				Assert.True(Active("Canvas/" + page));
				Assert.True(Play.Get<Animator>("Canvas/" + page).GetBool("showMenu"));
				Assert.False(Active("Canvas/ExitPanel"));
				play.Do("key Escape");
				Assert.False(Active("Canvas/" + page));
				Assert.Equal("MainMenu", MainMenuScript.nowPage);
			}

			// Escape on the main menu asks before quitting: the exit panel opens, and No closes it
			// without quitting.
			play.Do("key Escape");
			Assert.True(Active("Canvas/ExitPanel"));
			play.Do("click Canvas/ExitPanel/No noButton");
			Assert.False(Active("Canvas/ExitPanel"));
			Assert.False(EngineHost.HasQuit);

			// A marker key is stored just before Yes so the test can confirm that quitting writes
			// PlayerPrefs.txt into the play folder.
			PlayerPrefs.SetInt("quitMark", 1);
			play.Do("key Escape", "click Canvas/ExitPanel/Yes yesButton");
			Assert.True(EngineHost.HasQuit);
			Assert.Contains("quitMark", File.ReadAllText(Path.Combine(play.Folder, "PlayerPrefs.txt")));

			// Loading SelectModes straight after a restart must show the modes page and record
			// SelectModes as the current page.
			play.Restart().Do("frames 5", "load SelectModes", "frames 2");
			Assert.True(Active("Canvas/ModesPage"));
			Assert.Equal("SelectModes", MainMenuScript.nowPage);
		}

		[Fact]
		public void SettingsStoreVolumesAndControllerAndApplyThemOnBack()
		{
			using var play = Play.Started();
			play.Do("click Canvas/MainPage/Settings Settings");
			// Defaults on a fresh start: music at 25, effects at 100, and the Arrows controller
			// toggle on.
			Assert.Equal("Volume : %25", Text(Set + "MusicText"));
			Assert.Equal("Volume : %100", Text(Set + "EffectsText"));
			Assert.True(Play.Get<Toggle>(Set + "Arrows").isOn);

			// The profile file is removed here so the later Back click has to write it again.
			File.Delete(Path.Combine(play.Folder, "DefaultProfile.dat"));
			// Clicking Wheel stores controllerSettings 0 and Arrows stores 1. Tilt, clicked below,
			// stores 2.
			foreach (var (toggle, controller) in new[] { ("Wheel", 0), ("Arrows", 1) })
			{
				play.Do("click " + Set + toggle + " changeController");
				Assert.Equal(controller, PlayerPrefs.GetInt("controllerSettings"));
			}
			// A slider value of 60.7 is stored and shown as 60, so the fraction is dropped rather
			// than rounded up. Effects gets 30.
			play.Do("click " + Set + "Music textUpdate 60.7", "click " + Set + "Effects textUpdate2 30", "click " + Set + "Tilt changeController");
			Assert.Equal("Volume : %60", Text(Set + "MusicText"));
			Assert.Equal("Volume : %30", Text(Set + "EffectsText"));
			Assert.Equal(60, PlayerPrefs.GetInt("soundSettings"));
			Assert.Equal(30, PlayerPrefs.GetInt("soundSettings2"));
			Assert.Equal(2, PlayerPrefs.GetInt("controllerSettings"));
			Assert.False(Play.Get<Toggle>(Set + "Arrows").isOn);

			// Back applies the settings: the SoundChecker source ends at volume 0.3, stays
			// unmuted, and the profile file is written again.
			play.Do("click " + Set + "Back Back");
			AudioSource music = Play.Get<AudioSource>("SoundChecker");
			Assert.Equal(0.3f, music.volume, 3);
			Assert.False(music.mute);
			Assert.True(File.Exists(Path.Combine(play.Folder, "DefaultProfile.dat")));
			Assert.False(Active("Canvas/SettingsPage"));

			// With the music at 0, Back mutes the SoundChecker source and stops it instead of
			// leaving it playing silently.
			play.Do("click Canvas/MainPage/Settings Settings", "click " + Set + "Music textUpdate 0", "click " + Set + "Back Back");
			Assert.True(music.mute);
			Assert.False(music.isPlaying);

			// After a restart the settings page must reload its saved state from PlayerPrefs: Tilt
			// is selected and the Effects slider shows 30.
			play.Restart().Do("frames 2", "click Canvas/MainPage/Settings Settings");
			Assert.True(Play.Get<Toggle>(Set + "Tilt").isOn);
			Assert.Equal(30f, Play.Get<Slider>(Set + "Effects").value);
		}

		[Fact]
		public void CarsWrapAroundAndLockedCarsAreBoughtWithGold()
		{
			using var play = new Play();
			// Previous from the first car wraps to index 2, a locked car priced at 2500, and hides
			// the Select button.
			play.Do("frames 5", "click Canvas/MainPage/Play PlayButton", "click " + Car + "Previous ChangeCar");
			Assert.Equal(2, Play.Get<selectCar>(Car + "CarSelect").nowCarNumber);
			Assert.Equal("2500", Text(Car + "Locked/Coin"));
			Assert.False(Active(Car + "Select"));
			// Next from index 2 wraps back to 0, which is owned, so Select shows and the Locked
			// panel hides. Next again reaches car 1, priced at 250.
			play.Do("click " + Car + "Next ChangeCar");
			Assert.Equal(0, Play.Get<selectCar>(Car + "CarSelect").nowCarNumber);
			Assert.True(Active(Car + "Select"));
			Assert.False(Active(Car + "Locked"));
			play.Do("click " + Car + "Next ChangeCar");
			Assert.Equal("250", Text(Car + "Locked/Coin"));

			// Buying is two steps: buyCar opens the CarPage confirmation popup and yesButton pays.
			// Here 1000 - 250 = 750 gold remains, shopCar1 becomes 1, and car 1 stays selected as
			// owned.
			play.Do("click " + Car + "Locked/Buy buyCar");
			Assert.True(Play.Get<Animator>("Canvas/CarPage").GetBool("popupStatus"));
			play.Do("click " + Car + "BuyYes yesButton");
			Assert.Equal(1, PlayerPrefs.GetInt("shopCar1"));
			Assert.Equal(750, PlayerGold);
			Assert.Equal(1, Play.Get<selectCar>(Car + "CarSelect").nowCarNumber);
			Assert.True(Active(Car + "Select"));
			Assert.False(Play.Get<Animator>("Canvas/CarPage").GetBool("popupStatus"));

			// The welcome gift is collected first, and even then the balance is below car 2's
			// 2500. Buying it shows a "Gold Is Not Enough" dialog instead of the confirmation
			// popup.
			play.Do("click AdsCanvas/Popup/Collect collectGold", "click " + Car + "Next ChangeCar", "click " + Car + "Locked/Buy buyCar");
			int gold = PlayerGold;
			Assert.Contains("[Dialog] Gold Is Not Enough", play.Output);
			Assert.False(Play.Get<Animator>("Canvas/CarPage").GetBool("popupStatus"));
			// Answering no keeps the car page open. Answering yes opens the gold store. Neither
			// answer buys the car or changes the balance.
			play.Do("dialog no");
			Assert.True(Active("Canvas/CarPage"));
			Assert.False(Active("Canvas/GoldStorePage"));
			play.Do("click " + Car + "Locked/Buy buyCar", "dialog yes");
			Assert.True(Active("Canvas/GoldStorePage"));
			Assert.Equal(0, PlayerPrefs.GetInt("shopCar2"));
			Assert.Equal(gold, PlayerGold);
		}

		[Fact]
		public void DiscountLowersLockedPricesUntilItExpires()
		{
			using var play = new Play();
			// The discount runs as three PlayerPrefs keys: an on flag, a percentage, and an expiry
			// written as Unix seconds one hour from now.
			long now = oneSignalService.ConvertToUnixTime(DateTime.Now);
			PlayerPrefs.SetInt("discount", 1);
			PlayerPrefs.SetInt("discount_limit", 20);
			PlayerPrefs.SetString("discount_time", (now + 3600).ToString());
			// A restart is needed so the car page reads the discount keys at startup. Car 1's
			// price of 250 drops by 20 percent to 200, and buying it leaves 1000 - 200 = 800.
			play.Restart().Do("frames 5", "click Canvas/MainPage/Play PlayButton", "click " + Car + "Next ChangeCar");
			Assert.Equal("200", Text(Car + "Locked/Coin"));
			Assert.True(Active(Car + "Discount"));
			Assert.Equal("% 20", Text(Car + "Discount/Text"));
			Assert.True(Play.Get<Animator>("Canvas/CarPage").HasTrigger("discount"));
			play.Do("click " + Car + "Locked/Buy buyCar", "click " + Car + "BuyYes yesButton");
			Assert.Equal(800, PlayerGold);

			// An expiry ten seconds in the past makes the next startup show full prices again,
			// such as 2500 for car 2, hide the badge, and delete all three discount keys.
			PlayerPrefs.SetString("discount_time", (now - 10).ToString());
			play.Restart().Do("frames 5", "click Canvas/MainPage/Play PlayButton", "click " + Car + "Previous ChangeCar");
			Assert.Equal("2500", Text(Car + "Locked/Coin"));
			Assert.False(Active(Car + "Discount"));
			Assert.False(PlayerPrefs.HasKey("discount") || PlayerPrefs.HasKey("discount_limit") || PlayerPrefs.HasKey("discount_time"));
		}

		[Fact]
		public void FreeModeOpensByGemsLevelOrUnlimitedTime()
		{
			using var play = new Play();
			play.Do("frames 2");
			// A fresh profile locks free mode: the button is not interactable, the lock icon
			// shows, and the gem count reads 0.
			Assert.Equal("You must pass the Level 10 or need 12 free mode gem!", Text(Modes + "LockText"));
			Assert.Equal("You have 0 gem!", Text(Modes + "YouHave"));
			Assert.False(Play.Get<Button>(Modes + "FreeMode").interactable);
			Assert.True(Play.Find(Modes + "FreeMode/Lock").activeSelf);

			// Any one of three conditions unlocks free mode on the next start: 12 gems, a
			// completed Level 10, or the unTime flag.
			foreach (Action unlock in new Action[] {
				() => PlayerPrefs.SetInt("freeModeGem", 12),
				() => MadLevelManager.MadLevelProfile.SetCompleted("Level 10", true),
				() => PlayerPrefs.SetInt("unTime", 1) })
			{
				// Each round first restores a locked state with 11 gems, one short of the 12
				// needed, and checks that the button is still locked.
				PlayerPrefs.SetInt("freeModeGem", 11);
				PlayerPrefs.SetInt("unTime", 0);
				MadLevelManager.MadLevelProfile.SetCompleted("Level 10", false);
				play.Restart().Do("frames 2");
				Assert.False(Play.Get<Button>(Modes + "FreeMode").interactable);
				Assert.Equal("You have 11 gem!", Text(Modes + "YouHave"));
				unlock();
				// After the single unlock step and a restart, the lock and gem count hide and the
				// text switches to the free mode description.
				play.Restart().Do("frames 2");
				Assert.True(Play.Get<Button>(Modes + "FreeMode").interactable);
				Assert.False(Play.Find(Modes + "FreeMode/Lock").activeSelf);
				Assert.False(Play.Find(Modes + "YouHave").activeSelf);
				Assert.StartsWith("50% less damage", Text(Modes + "LockText"));
			}
			// Opening free mode loads scene index 2, which MadLevel reports as FreeModeTest.
			play.Do("load SelectModes", "frames 2", "click " + Modes + "FreeMode openFreeMode", "frames 2");
			Assert.Equal(2, Application.loadedLevel);
			Assert.Equal("FreeModeTest", MadLevelManager.MadLevel.currentLevelName);
		}

		[Fact]
		public void LanguageScreenSwitchesTextsToTurkishAndBack()
		{
			using var play = new Play();
			// The language button loads scene 22. Choosing Turkish returns to scene 0 with
			// translated labels and the Turkish flag sprite.
			play.Do("frames 2", "click Canvas/MainPage/Language LanguageButton");
			Assert.Equal(22, Application.loadedLevel);
			play.Do("click Canvas/Turkish setLanguage", "frames 2");
			Assert.Equal(0, Application.loadedLevel);
			Assert.Equal("Dil", Text("Canvas/MainPage/Language/Label"));
			Assert.Equal("Turkish", Play.Get<Image>("Canvas/MainPage/Language/Flag").sprite.name);

			play.Do("click Canvas/MainPage/Language LanguageButton", "click Canvas/English setLanguage", "frames 2");
			Assert.Equal("Language", Text("Canvas/MainPage/Language/Label"));
		}

		// The gold store page with its products listed.
		static Play StoreOpen()
		{
			Play play = Play.Started();
			play.Do("click Canvas/MainPage/Shop Shop", "frames 3");
			return play;
		}

		[Fact]
		public void GoldStoreListsProductsWithCurrenciesAndDoubledGoldOffer()
		{
			using var play = StoreOpen();
			Transform products = Play.Find(Store + "Products").transform;
			// Product rows must appear in this order. Prices keep their own currency suffixes.
			Assert.Equal(new[] { "ngold_500", "ngold_1500", "ngold_5000", "unlimited_time", "all_cars" }, products.Cast<Transform>().Select(t => t.name));
			Assert.Equal("0.99 $", Text(Store + "Products/ngold_500/Price"));
			Assert.Equal("2.99 €", Text(Store + "Products/ngold_1500/Price"));
			Assert.Equal("24.99 TL", Text(Store + "Products/ngold_5000/Price"));
			Assert.Equal("500 Gold!", Text(Store + "Products/ngold_500/GoldCount"));
			Assert.Equal("Unlimited Time!", Text(Store + "Products/unlimited_time/GoldCount"));
			Assert.False(Active(Store + "LoadingStore"));

			// With an active multiPurcashe offer, reloading the store through demoyuBitir2 doubles
			// the gold shown: 500 becomes 1000 and 5000 becomes 10000.
			PlayerPrefs.SetInt("multiPurcashe", 1);
			PlayerPrefs.SetString("multiPurcashe_time", (oneSignalService.ConvertToUnixTime(DateTime.Now) + 3600).ToString());
			play.Do("click " + Store + "Reload demoyuBitir2");
			Assert.Equal("1000 Gold!", Text(Store + "Products/ngold_500/GoldCount"));
			Assert.Equal("10000 Gold!", Text(Store + "Products/ngold_5000/GoldCount"));
			int gold = PlayerGold;
			// Pressing a paid product pays the doubled amount, so ngold_500 adds 1000 gold once
			// collected.
			UM_InAppPurchaseManager.instance.MarkPaid("ngold_500");
			play.Do("down " + Store + "Products/ngold_500 0 0", "click AdsCanvas/Popup/Collect collectGold");
			Assert.Equal(gold + 1000, PlayerGold);
		}

		[Fact]
		public void StorePurchasesPayOnlyWhenPaid()
		{
			using var play = StoreOpen();
			int gold = PlayerGold;
			// An unpaid product fails with a message, opens no popup, and pays nothing even if
			// Collect is clicked afterwards.
			play.Do("down " + Store + "Products/ngold_500 0 0");
			Assert.Contains("[Message] Purchase Failed!: Product 500 Gold Purchase Failed!", play.Output);
			Assert.False(PopupOpen);
			play.Do("click AdsCanvas/Popup/Collect collectGold");
			Assert.Equal(gold, PlayerGold);

			// Once paid, the same press opens the popup with the congratulation text, and
			// collecting adds the plain 500.
			UM_InAppPurchaseManager.instance.MarkPaid("ngold_500");
			play.Do("down " + Store + "Products/ngold_500 0 0");
			Assert.True(PopupOpen);
			Assert.Equal("Congratulations! 500 was purchased!", Text("AdsCanvas/Popup/Message"));
			play.Do("click AdsCanvas/Popup/Collect collectGold");
			Assert.Equal(gold + 500, PlayerGold);

			UM_InAppPurchaseManager.instance.MarkPaid("unlimited_time");
			UM_InAppPurchaseManager.instance.MarkPaid("all_cars");
			play.Do("down " + Store + "Products/unlimited_time 0 0", "down " + Store + "Products/all_cars 0 0");
			Assert.Equal(1, PlayerPrefs.GetInt("unTime"));
			Assert.Equal(1, PlayerPrefs.GetInt("fullCar"));
			// Buying all_cars sets fullCar and marks every car from shopCar0 through shopCar9 as
			// owned.
			Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(1, PlayerPrefs.GetInt("shopCar" + i)));
			Assert.Contains("[Message] Purchase Successful!: Product All Cars Purchase Successful!", play.Output);
		}

		[Fact]
		public void OwnedProductsAreRestoredAtStart()
		{
			using var play = new Play();
			// Products already owned before startup are restored. After five frames car 2 is still
			// unowned, and the restore only takes effect after a further second.
			UM_InAppPurchaseManager.instance.MarkPaid("all_cars");
			UM_InAppPurchaseManager.instance.MarkPaid("unlimited_time");
			play.Do("frames 5");
			Assert.Equal(0, PlayerPrefs.GetInt("shopCar2"));
			play.Do("seconds 1");
			Assert.Equal(1, PlayerPrefs.GetInt("fullCar"));
			Assert.Equal(1, PlayerPrefs.GetInt("unTime"));
			Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(1, PlayerPrefs.GetInt("shopCar" + i)));
		}

		// A started game where only network stays under its daily cap.
		static Play OnlyNetwork(string network)
		{
			// Each ad network has a PlayerPrefs counter. The chosen one is reset to 0 and the
			// others get counts that suppress them. A restart and three seconds let the ad code
			// choose a network.
			Play play = Play.Started();
			foreach (var (name, over) in new[] { ("unityAdCount", 11), ("chartBoostCount", 6), ("VungleCount", 14) })
				PlayerPrefs.SetInt(name, name == network ? 0 : over);
			play.Restart().Do("seconds 3");
			return play;
		}

		[Theory]
		[InlineData("unityAdCount", typer.UnityAd)]
		[InlineData("chartBoostCount", typer.ChartBoost)]
		[InlineData("VungleCount", typer.Vungle)]
		public void RewardedVideoPaysGoldThroughEachNetwork(string counter, typer network)
		{
			using var play = OnlyNetwork(counter);
			// The free gold offer uses the only network under its cap and shows 150 gold.
			Assert.Equal(network, unityAdsME.Instance.adType);
			Assert.True(Active("AdsCanvas/FreeGold"));
			Assert.Equal("Earn Free 150 Gold!", Text("AdsCanvas/FreeGold/Text"));
			int gold = PlayerGold;
			play.Do("click AdsCanvas/FreeGold getFreeCoin");
			Assert.True(PopupOpen);
			// Watching one video raises that network's counter to 1 and dispatches two
			// RewardSystem analytics hits, one with 0 and one with 150.
			Assert.Equal(1, PlayerPrefs.GetInt(counter));
			Assert.Equal(new[] { "RewardSystem/Gold/" + network + "/0", "RewardSystem/Gold/" + network + "/150" }, GoogleAnalyticsV4.Dispatched.Where(h => h.StartsWith("RewardSystem")));
			play.Do("click AdsCanvas/Popup/Collect collectGold");
			Assert.Equal(gold + 150, PlayerGold);
			Assert.False(PopupOpen);
		}

		[Fact]
		public void NoVideoIsOfferedOfflineOrPastTheDailyCapsUntilANewDay()
		{
			// No counter name matches "none", so every network is over its cap and no video is
			// offered.
			using var play = OnlyNetwork("none");
			Assert.Equal(typer.None, unityAdsME.Instance.adType);
			Assert.False(Active("AdsCanvas/FreeGold"));

			// A unityAdCount of 10 is still under its cap, unlike the 11 used above. With the
			// network off nothing is offered, and turning it back on selects UnityAd.
			PlayerPrefs.SetInt("unityAdCount", 10);
			play.Restart().Do("network off", "seconds 3");
			Assert.Equal(typer.None, unityAdsME.Instance.adType);
			Assert.False(Active("AdsCanvas/FreeGold"));
			play.Do("network on", "seconds 3");
			Assert.Equal(typer.UnityAd, unityAdsME.Instance.adType);

			// A stored date from an earlier day resets all three counters at startup, saves
			// today's date as dd-MM-yyyy, and gives the daily gift popup again.
			PlayerPrefs.SetString("dateTime", "01-01-2000");
			play.Restart().Do("seconds 3");
			Assert.Equal(0, PlayerPrefs.GetInt("unityAdCount"));
			Assert.Equal(0, PlayerPrefs.GetInt("chartBoostCount"));
			Assert.Equal(0, PlayerPrefs.GetInt("VungleCount"));
			Assert.Equal(DateTime.Now.ToString("dd-MM-yyyy"), PlayerPrefs.GetString("dateTime"));
			Assert.True(PopupOpen);
		}

		[Fact]
		public void SaveFileKeepsEncryptedGoldAndLevelsAndRestoresThem()
		{
			using var play = Play.Started();
			int gold = PlayerGold;
			MadLevelManager.MadLevelProfile.SetCompleted("Level 3", true);
			// Opening settings and pressing Back writes the profile file. It is read as Latin1 so
			// that any byte maps to one char and the encrypted strings can be searched for.
			play.Do("click Canvas/MainPage/Settings Settings", "click " + Set + "Back Back");
			string file = File.ReadAllText(Path.Combine(play.Folder, "DefaultProfile.dat"), System.Text.Encoding.Latin1);
			// The file must hold the encrypted gold and level profile, and neither the plain gold
			// number nor the level name.
			Assert.Contains(EncryptedXmlSerializer.EncryptData(gold.ToString()), file);
			Assert.Contains(EncryptedXmlSerializer.EncryptData(MadLevelManager.MadLevelProfile.SaveProfileToString()), file);
			Assert.DoesNotContain(gold.ToString(), file);
			Assert.DoesNotContain("Level 3", file);

			// PlayerPrefs and the level profile are altered after saving. The next start must
			// restore the gold and Level 3's completion from the file.
			PlayerPrefs.SetInt("PlayerGold", 5);
			MadLevelManager.MadLevelProfile.SetCompleted("Level 3", false);
			play.Restart().Do("frames 2");
			Assert.Equal(gold, PlayerGold);
			Assert.True(MadLevelManager.MadLevelProfile.IsCompleted("Level 3"));
		}
	}
}
