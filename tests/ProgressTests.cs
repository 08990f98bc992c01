/*
 * Checks that level progress and a pro pack purchase survive a restart of the game run. Each test
 * changes saved GlobalSettings state, calls game.Start() again to relaunch, and reads the result
 * back from the shown panel texts and from GlobalSettings. Finish writes the same records a
 * finished level writes, in the same save order, so progress can be built without riding.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void PaidProPackGivesThirtyLevelsAfterARestart()
	{
		using (GameRun game = new GameRun().Start()) {
			game.Do("frames 10");
			// As SkaterControl's finish of location 4 level 5 offers the pro pack.
			GlobalSettings.showProPackBuyNowFullScreen = true;
			Application.LoadLevel(GlobalSettings.SCENE_MENU_A);
			try {
				// The purchase is answered as paid only inside the try, and the finally clears the
				// flag so a failed assertion cannot leave it set for the tests that follow.
				Billing.AnswerPaid = true;
				Assert.Contains("Loading scene " + GlobalSettings.SCENE_MENU_B, game.Do("frames 10", "tap buyNowProPackGetItHere", "frames 20"));
			} finally {
				Billing.AnswerPaid = false;
			}
			// Starting again relaunches the run, so the 0/30 and the 16 below must come from what
			// the purchase saved.
			game.Start();
			Assert.Contains("locationMenuPanelLevelsUnlocked2: 0/30", game.Do("frames 10", "show"));
			Assert.Equal(16, GlobalSettings.numberOfLevelsUnlocked[1]);
		}
	}

	[Fact]
	public void ProgressSurvivesARestartAndAReplayNeverLowersIt()
	{
		using (GameRun game = new GameRun().Start()) {
			game.Do("frames 10");
			// The first launch opened location 1 level 1, and only that.
			Assert.Equal(new[] { 1, 0, 0, 0 }, GlobalSettings.numberOfLevelsUnlocked);
			// What SkaterControl's OnReachedFinish and MoveNextLevel save for levels 1-5 of location 1,
			// the first with every achievement, then a weaker replay of level 1.
			for (int level = 1; level <= 5; level++)
				Finish(level, 3000, level == 1);
			// A replay of level 1 scoring 100 leaves the 3000 high score, because Finish writes
			// only a higher score, but AddLevelScore still runs.
			Finish(1, 100, false);
			game.Start();
			string shown = game.Do("frames 10", "show");
			Assert.Contains("locationMenuPanelLevelsUnlocked1: 5/15", shown);
			Assert.Contains("locationMenuPanelAchievements1: 6%", shown);
			// Five levels at 3000 each give 15000, so the replay's 100 must not raise the total.
			Assert.Contains("TOTAL SCORE:15000", shown);
			// The unlocked count names the next level to open, so finishing level 5 saved 6.
			Assert.Equal(6, GlobalSettings.numberOfLevelsUnlocked[0]);
			Assert.Equal(3000, GlobalSettings.GetHighScoreForLocationAndLevel(1, 1));
			Assert.True(GlobalSettings.HasAchievement(1, 1, GlobalSettings.ACHIEVE_TYPE_TOKENS));
			Assert.False(GlobalSettings.HasAchievement(1, 2, GlobalSettings.ACHIEVE_TYPE_TOKENS));
		}
	}

	static void Finish(int level, int score, bool allAchievements)
	{
		// Only a better score replaces the stored high score, which keeps a replay from lowering
		// it.
		if (score > GlobalSettings.GetHighScoreForLocationAndLevel(1, level))
			GlobalSettings.SetHighScoreForLocationAndLevel(1, level, score);
		if (allAchievements)
			for (int type = GlobalSettings.ACHIEVE_TYPE_LIVES; type <= GlobalSettings.ACHIEVE_TYPE_TOKENS; type++)
				GlobalSettings.AddLevelAchievement(1, level, type);
		GlobalSettings.AddLevelScore(1, level, score);
		GlobalSettings.SaveAchievements();
		GlobalSettings.SaveLevelScores();
		GlobalSettings.SaveNumberOfLevelsCompleted(1, level);
		// Unlocks the following level by saving level + 1 as the unlocked count.
		GlobalSettings.SaveNumberOfLevelsUnlocked(1, level + 1);
	}
}
