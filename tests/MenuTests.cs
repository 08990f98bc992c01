/*
 * Each test starts a GameRun, usually at the main menu and sometimes at the ending scene, and
 * drives it with input commands. It checks what those commands print, which camera is main and
 * which material a button shows. Saved choices are proved by calling Start again and reading the
 * menu it rebuilds. Static GlobalSettings fields and Billing.AnswerPaid are set directly, putting
 * the game in a state a real run would reach first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu scene (MenuScript_A with its ad banner), the credits, ads and analytics, as a user runs them.
public class MenuTests
{
	/// <summary>
	/// Swipes cross the 960x640 screen at mid-height: right to left for the next panel, left to
	/// right for the previous one. 480 320 touches the screen's center.
	/// </summary>
	const string NextPanel = "swipe 700 320 100 320", PreviousPanel = "swipe 100 320 700 320", TapPanel = "touch 480 320";

	/// <summary>
	/// Each screen has its own camera, so the main camera's name tells which screen is showing.
	/// </summary>
	static string Screen() => Camera.main.name;

	/// <summary>
	/// Dropping the suffix makes a renderer whose material was copied through Renderer.material
	/// compare the same as one still on its shared material. First throws if no active object has
	/// the name.
	/// </summary>
	static string Look(string name) => EngineHost.ActiveObjects().First(o => o.name == name).GetComponent<Renderer>().sharedMaterial.name.Replace(" (Instance)", "");

	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndEscapeQuits()
	{
		using (GameRun game = new GameRun().Start()) {
			// Carriage returns are removed so the exact one-line comparison holds with either line
			// ending.
			Assert.Equal("OpenURL " + GlobalSettings.snowboardVideoURL + "\n", game.Do("tap mainMenuWatchVideoButton", "frames 20").Replace("\r", ""));
			Assert.Contains("OpenURL market://", game.Do("tap mainMenuMoreGamesButton", "frames 20"));
			game.Do("tap mainMenuShopButton", "frames 20");
			Assert.Equal("extrasMenuCamera", Screen());
			game.Do("tap extrasBackButton", "frames 20", "tap mainMenuOptionsButton", "frames 20");
			Assert.Equal("settingsMenuCamera", Screen());
			game.Do("tap settingsBackButton", "frames 20", "tap mainMenuPlayButton", "frames 20");
			Assert.Equal("locationMenuCamera", Screen());
			// From the carousel, Escape goes back to the main menu without quitting; the second
			// Escape, on the main menu, quits.
			Assert.DoesNotContain("Quit", game.Do("key Escape"));
			Assert.Equal("mainMenuCamera", Screen());
			Assert.Contains("Quit", game.Do("key Escape"));
		}
	}

	[Fact]
	public void LiteBuyNowLogsItsEventAndOpensTheFullVersionOnce()
	{
		using (GameRun game = new GameRun().Start(lite: true)) {
			string printed = game.Do("tap mainMenuBUYNOW", "frames 20");
			Assert.Contains("Flurry logEvent MAIN_MENU_BUY_NOW {CLICKED_BUY_NOW=1}", printed);
			// Single fails if the URL opens twice, not only if it never opens.
			Assert.Single(printed.Split('\n'), l => l.StartsWith("OpenURL " + GlobalSettings.paidVersionLink));
		}
	}

	[Fact]
	public void CarouselSlidesLockedLocationStaysShutAndFirstLevelGoesThroughRedirect()
	{
		using (GameRun game = new GameRun().Start()) {
			game.Do("tap mainMenuPlayButton", "frames 20", NextPanel, "frames 40");
			// One swipe forward leaves the camera at x 970 and one back leaves it at 670, so
			// neighbouring panels are 300 apart.
			Assert.Equal(970f, Camera.main.transform.position.x);
			// With no progress saved, the second location's panel loads nothing when touched.
			Assert.DoesNotContain("Loading scene", game.Do(TapPanel, "frames 20"));
			game.Do(PreviousPanel, "frames 40");
			Assert.Equal(670f, Camera.main.transform.position.x);
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_REDIRECT, game.Do(TapPanel, "frames 20"));
		}
	}

	[Fact]
	public void PanelsShowSavedProgressAndOpenLevelSelect()
	{
		using (GameRun game = new GameRun().Start()) {
			// What finishing three levels of location 1 with three achievements saves.
			GlobalSettings.SaveNumberOfLevelsUnlocked(1, 4);
			GlobalSettings.SaveNumberOfLevelsCompleted(1, 3);
			for (int type = GlobalSettings.ACHIEVE_TYPE_LIVES; type <= GlobalSettings.ACHIEVE_TYPE_TOKENS; type++)
				GlobalSettings.AddLevelAchievement(1, 1, type);
			GlobalSettings.SaveAchievements();
			// Starting again builds the carousel from these saves; the 3 in 3/15 is the three
			// completed levels.
			game.Start();
			string shown = game.Do("show");
			Assert.Contains("locationMenuPanelLevelsUnlocked1: 3/15", shown);
			Assert.Contains("locationMenuPanelAchievements1: 6%", shown);
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_MENU_B, game.Do("tap mainMenuPlayButton", "frames 20", TapPanel, "frames 60"));
		}
	}

	[Fact]
	public void PanelFiveOpensTheShopWhoseBackReturnsToTheCarousel()
	{
		using (GameRun game = new GameRun().Start()) {
			// Four swipes move from the first panel to the fifth.
			game.Do("tap mainMenuPlayButton", "frames 20", NextPanel, "frames 40", NextPanel, "frames 40", NextPanel, "frames 40", NextPanel, "frames 40", TapPanel, "frames 20");
			Assert.Equal("extrasMenuCamera", Screen());
			game.Do("tap extrasBackButton", "frames 20");
			Assert.Equal("locationMenuCamera", Screen());
		}
	}

	[Fact]
	public void SettingsTogglesAreSavedAndInfoOpensTheCredits()
	{
		using (GameRun game = new GameRun().Start()) {
			game.Do("tap mainMenuOptionsButton", "frames 20", "tap settingsOnOffSoundButton", "frames 5", "tap settingsOnOffScreamButton", "frames 5",
				"tap settingsOnOffControlsButton", "frames 5", "tap settingsControlsPanelAuto", "frames 20");
			// Music stops as soon as sound is switched off, before any restart.
			Assert.False(GlobalSettings.soundMenuMusic.GetComponent<AudioSource>().isPlaying);
			// Restarting rebuilds the menu, so the off materials below prove the toggles were
			// saved, not only shown.
			game.Start();
			Assert.Equal("offButtonMaterial", Look("settingsOnOffSoundButton"));
			Assert.Equal("offButtonMaterial", Look("settingsOnOffScreamButton"));
			Assert.Equal("offButtonMaterial", Look("settingsOnOffControlsButton"));
			Assert.False(GlobalSettings.levelSelectAutoMode);
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_ENDGAME, game.Do("tap mainMenuOptionsButton", "frames 20", "tap settingsInfoButton", "frames 20"));
		}
	}

	[Fact]
	public void ShopShowsOwnershipRefusesUnpaidAndSavesTheChosenRide()
	{
		using (GameRun game = new GameRun().Start()) {
			string printed = game.Do("tap mainMenuShopButton", "frames 20", "tap IAPButton2", "frames 20");
			Assert.Contains("Alert: Purchase Failed", printed);
			Assert.Equal("IAPDishBuy", Look("IAPButton2"));
			try {
				// AnswerPaid is static, so finally resets it even if the step throws, keeping
				// other tests on refused purchases.
				Billing.AnswerPaid = true;
				game.Do("tap IAPButton2", "frames 20");
			} finally {
				Billing.AnswerPaid = false;
			}
			// After paying, the dish shows On, the snowboard shows Off and the unbought skis still
			// show Buy.
			Assert.Equal(new[] { "IAPSnowOff", "IAPDishOn", "IAPSkiBuy" }, new[] { Look("IAPButton1"), Look("IAPButton2"), Look("IAPButton3") });
			game.Do("tap IAPButton1", "frames 20");
			// Choosing IAPButton1 and restarting shows that the chosen ride was saved.
			game.Start();
			game.Do("tap mainMenuShopButton", "frames 20");
			Assert.Equal(new[] { "IAPSnowOn", "IAPDishOff" }, new[] { Look("IAPButton1"), Look("IAPButton2") });
		}
	}

	[Fact]
	public void ProPackOfferAfterTheCreditsRefusesUnpaidAndItsBackOpensTheShop()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_ENDGAME)) {
			// Finishing the last level without the pro pack sets this before the credits.
			GlobalSettings.showProPackBuyNowFullScreen = true;
			// The touch skips the credits, and the offer screen opens within three frames.
			game.Do("touch 100 100", "frames 3");
			Assert.Equal("buyNowProPackMenuCamera", Screen());
			Assert.Contains("Alert: Purchase Failed", game.Do("tap buyNowProPackGetItHere", "frames 20"));
			Assert.False(GlobalSettings.purchasedProPack);
			game.Start(GlobalSettings.SCENE_ENDGAME);
			GlobalSettings.showProPackBuyNowFullScreen = true;
			game.Do("touch 100 100", "frames 3", "tap buyNowProPackBack", "frames 20");
			Assert.Equal("extrasMenuCamera", Screen());
		}
	}

	[Fact]
	public void BuyNowOfferOpensTheFullVersionOnceAndItsBackOpensTheMainMenu()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_ENDGAME)) {
			GlobalSettings.showBuyNowFullScreen = true;
			game.Do("touch 100 100", "frames 3");
			Assert.Equal("upgradeMenuCamera", Screen());
			string printed = game.Do("tap buyNowGetItHere", "frames 20");
			Assert.Contains("Flurry logEvent FULLSCREEN_PROMO_GET_IT_HERE", printed);
			Assert.Single(printed.Split('\n'), l => l.StartsWith("OpenURL " + GlobalSettings.paidVersionLink));
			game.Do("tap buyNowBack", "frames 20");
			Assert.Equal("mainMenuCamera", Screen());
		}
	}

	[Fact]
	public void ShopReachedFromALevelReturnsToThatLevel()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_ENDGAME)) {
			// What Next sets after five levels in a session.
			GlobalSettings.redirectShopFromIngame = true;
			GlobalSettings.redirectShopFromIngameLocationNumber = 2;
			GlobalSettings.redirectShopFromIngameLevelNumber = 6;
			// Coming from a level, the visit checks no ad and opens the shop; Back then goes to
			// the redirect scene, keeping level 6 as the current level.
			string printed = game.Do("touch 100 100", "frames 3");
			Assert.DoesNotContain("AdMob isInterstitalReady", printed);
			Assert.Equal("extrasMenuCamera", Screen());
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_REDIRECT, game.Do("tap extrasBackButton", "frames 20"));
			Assert.Equal(6, GlobalSettings.levelSelectCurrentLevelNumber);
		}
	}

	/// <summary>
	/// Touching ends the credits within 3 frames; left alone, 400 + 1 + 2640 frames are enough for
	/// them to finish.
	/// </summary>
	[Theory]
	[InlineData("touch 100 100", 3)]
	[InlineData("frames 1", 2640)]
	public void CreditsScrollThenReturnToTheMainMenu(string input, int frames)
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_ENDGAME)) {
			Assert.Contains("Keep Riding...", game.Do("show"));
			game.Do("frames 400");
			// After 400 frames the text has scrolled up past y 2.
			Assert.True(EngineHost.ActiveObjects().First(o => o.name == "textBody").transform.position.y > 2f);
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_MENU_A, game.Do(input, "frames " + frames));
		}
	}

	[Fact]
	public void AdsSkipTheFirstVisitThenTryAdMobThenChartboostButNeverTooSoonOrForPurchasers()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_ENDGAME)) {
			// The first visit to the main menu checks no ad.
			Assert.DoesNotContain("AdMob isInterstitalReady", game.Do("touch 100 100", "frames 3"));
			game.Start(GlobalSettings.SCENE_ENDGAME);
			string printed = game.Do("touch 100 100", "frames 3");
			// \s+ accepts any line breaks between the calls: AdMob not ready, Chartboost not
			// cached so it caches, then AdMob checked again and requested.
			Assert.Matches("AdMob isInterstitalReady false\\s+Chartboost hasCachedInterstitial HomeScreen false\\s+Chartboost cacheInterstitial HomeScreen\\s+AdMob isInterstitalReady false\\s+AdMob requestInterstital", printed);
			game.Start(GlobalSettings.SCENE_ENDGAME);
			// Setting the last ad time to now makes the next visit too soon for an AdMob ad.
			GlobalSettings.lastAdLoadTime = Time.time;
			Assert.Contains("TOO SOON SINCE LAST ADMOB AD!", game.Do("touch 100 100", "frames 3"));
			// Once the user has purchased, no ad is checked at all.
			GlobalSettings.SetHasPurchasedPreviously();
			game.Start(GlobalSettings.SCENE_ENDGAME);
			Assert.DoesNotContain("AdMob isInterstitalReady", game.Do("touch 100 100", "frames 3"));
		}
	}

	[Fact]
	public void AdBannerGetItOpensTheGamesPageAndBackClosesIt()
	{
		using (GameRun game = new GameRun().Start()) {
			// Get It opens the game's page; Back closes the banner and leaves the main menu
			// showing.
			Assert.Contains("OpenURL " + GlobalSettings.skaterFreeUrl, game.Do("tap mainMenuGetItButton", "frames 20"));
			Assert.Contains("CLOSING AD BANNER", game.Do("tap mainMenuBackButton", "frames 20"));
			Assert.Equal("mainMenuCamera", Screen());
		}
	}
}
