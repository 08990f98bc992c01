/*
 * Drives the level-select grid as a player would. Each test saves some finished levels and
 * restarts at the main menu, then feeds GameRun input commands: frames, taps by object name,
 * touches at screen points and key presses. It checks the text those commands print and the
 * objects left in the scene. Button clones share one name and are told apart only by their order
 * in EngineHost.ActiveObjects, so every slot index below depends on that order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	// The n-th (0-based) clone of that name, touched at its point on screen.
	static string Touch(string clone, int n)
	{
		// ElementAt throws if fewer than n + 1 active clones have that name.
		Vector3 at = Camera.main.WorldToScreenPoint(EngineHost.ActiveObjects().Where(o => o.name == clone).ElementAt(n).transform.position);
		// Invariant culture keeps the decimal separator a dot, so the command reads the same in
		// any locale.
		return "touch " + at.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + at.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	// A user who has finished these levels (as the game's level-complete code saves them), back at the main menu.
	static GameRun Finished(bool lite, params int[] locationLevel)
	{
		GameRun game = new GameRun().Start(lite: lite);
		// locationLevel is flat (location, level) pairs, so an odd count throws at i + 1;
		// Finished(false, 1, 1) saves location 1 with 1 completed and 2 unlocked.
		for (int i = 0; i < locationLevel.Length; i += 2) {
			GlobalSettings.SaveNumberOfLevelsCompleted(locationLevel[i], locationLevel[i + 1]);
			GlobalSettings.SaveNumberOfLevelsUnlocked(locationLevel[i], locationLevel[i + 1] + 1);
			// In lite, finishing level 2 also opens level 1 of the next location; Finished(true,
			// 1, 2) therefore unlocks location 2 level 1 as well.
			if (lite && locationLevel[i + 1] == 2)
				GlobalSettings.SaveNumberOfLevelsUnlocked(locationLevel[i] + 1, 1);
		}
		// The second Start enters the main menu with these values already saved.
		return game.Start(lite: lite);
	}

	[Fact]
	public void AfterLevelOneIsFinishedLevelTwoOpensFromTheGridAndALockedLevelDoesNothing()
	{
		using (GameRun game = Finished(false, 1, 1)) {
			string grid = game.Do("frames 5", "tap mainMenuPlayButton", "frames 30", "tap GEN_LOCATION_PANEL_1", "frames 60", "show");
			Assert.Contains("scene " + GlobalSettings.SCENE_MENU_B, grid);
			Assert.Contains("levelSelectButtonNumber_MASTER(Clone): 2", grid);
			Assert.DoesNotContain("levelSelectButtonNumber_MASTER(Clone): 3", grid);
			// A locked button must start no scene load.
			Assert.DoesNotContain("Loading scene", game.Do("tap levelSelectButtonLocked_MASTER(Clone)", "frames 60"));
			// Index 1 is the second button, so this plays level 1-2.
			string played = game.Do(Touch("levelSelectButton_MASTER(Clone)", 1), "frames 60", "show");
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_INGAME, played);
			Assert.Contains("LEVEL: 1-2", played);
		}
	}

	[Fact]
	public void LiteGridNumbersAcrossLocationsAndBuyFullOpensItsUrl()
	{
		using (GameRun game = Finished(true, 1, 2)) {
			string grid = game.Do("frames 5", "tap mainMenuPlayButton", "frames 60", "show");
			Assert.Contains("scene " + GlobalSettings.SCENE_MENU_B, grid);
			Assert.Contains("levelSelectButtonNumber_MASTER(Clone): 3", grid);
			Assert.Contains("OpenURL " + GlobalSettings.paidVersionLink, game.Do("tap levelSelectBuyFullVersionLITEButton", "frames 20"));
			// In lite the third button (index 2) is level 1 of location 2, which Finished opened,
			// hence the location number of 2 checked below.
			string played = game.Do(Touch("levelSelectButton_MASTER(Clone)", 2), "frames 60", "show");
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_INGAME, played);
			Assert.Contains("LEVEL 3", played);
			Assert.Equal(2, GlobalSettings.levelSelectCurrentLocationNumber);
		}
	}

	// The glow frames the next level's button: full level 3 of location 1; lite slot 4 (location 2, level 2).
	[Theory]
	[InlineData(false, new[] { 1, 2 }, 2)]
	[InlineData(true, new[] { 1, 2, 2, 1 }, 3)]
	public void NextLevelIsHighlighted(bool lite, int[] finished, int slot)
	{
		using (GameRun game = Finished(lite, finished)) {
			game.Do("frames 5", "tap mainMenuPlayButton", "frames 30");
			// Lite reaches the grid without a location tap, so it only waits.
			game.Do(lite ? "frames 60" : "tap GEN_LOCATION_PANEL_1", "frames 60");
			Vector3 button = EngineHost.ActiveObjects().Where(o => o.name == "levelSelectButton_MASTER(Clone)").ElementAt(slot).transform.position;
			Vector3 glow = EngineHost.ActiveObjects().First(o => o.name == "levelSelectButtonHighlighted").transform.position;
			// The glow sits 0.4 to the left of the button's position, compared to three decimals.
			Assert.Equal(button.x - 0.4f, glow.x, 3);
		}
	}

	[Theory]
	[InlineData("tap levelSelectBackButton")]
	[InlineData("key Escape")]
	[InlineData("tap levelSelectBuyProPackButton")]
	public void BackAndBuyProReturnToTheMainMenuAndTheRefusedPackKeepsPagesLocked(string command)
	{
		using (GameRun game = Finished(false, 1, 1)) {
			string printed = game.Do("frames 5", "tap mainMenuPlayButton", "frames 30", "tap GEN_LOCATION_PANEL_1", "frames 60", command, "frames 60");
			// Searching only after the MENU_B load makes sure MENU_A is loaded after leaving level
			// select, not before it.
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_MENU_A, printed.Substring(printed.IndexOf("Loading scene " + GlobalSettings.SCENE_MENU_B)));
			// Only the pro pack command may print the refused purchase.
			Assert.Equal(command.Contains("BuyPro"), printed.Contains("Alert: Purchase Failed"));
			Assert.False(GlobalSettings.purchasedProPack);
		}
	}
}
