// The ride (SkaterControl) and its end menus in the in-game scene, location 1 level 1.
using System.Linq;
using System.Reflection;
using Xunit;

public class RideTests
{
	// Waits out the ready banner and the first-ride push tip (Fire1 counts after 1.4 s), then dismisses the tip.
	static readonly string[] DropIn = { "frames 200", "touch 480 320" };

	[Fact]
	public void TricksScoreTheFinishSavesAndNextStartsLevel2()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_INGAME)) {
			game.Do(DropIn);
			string rolling = game.Do("frames 100", "show");
			// The trailing newline pins the score to exactly 0, not a number that starts with 0.
			Assert.Contains("GUI_score3DText: 0\n", rolling);
			Assert.Contains("GUI_tokens3DText: 2/5", rolling);
			// Two touches at the same point, each followed by 30 frames, must leave a nonzero
			// score.
			string tricked = game.Do("touch 800 300", "frames 30", "touch 800 300", "frames 30", "show");
			Assert.DoesNotContain("GUI_score3DText: 0\n", tricked);

			// The boulder past checkpoint 2 slams a rider who does not jump over it.
			string finished = game.Do("frames 840", "touch 800 300", "frames 700", "show");
			// Jumping over the boulder is what earns the no-slams achievement, and every token is
			// collected by the finish.
			Assert.Contains("popupTitle: LEVEL 1-1 COMPLETE!", finished);
			Assert.Contains("GUI_levelInfo: LEVEL 1-1 COMPLETE!", finished);
			Assert.Contains("GUI_tokens3DText: 5/5", finished);
			Assert.Contains("NO SLAMS ACHIEVEMENT!", finished);

			// Next reloads the in-game scene with level 1-2.
			string next = game.Do("tap popupButtonNext", "frames 20", "show");
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_INGAME, next);
			Assert.Contains("GUI_levelInfoSmaller: LEVEL: 1-2", next);

			// Restarting into menu B reads back the saved counts: level 2 unlocked and one level
			// completed.
			game.Start(GlobalSettings.SCENE_MENU_B);
			Assert.Equal(2, GlobalSettings.numberOfLevelsUnlocked[0]);
			Assert.Equal(1, GlobalSettings.numberOfLevelsCompleted[0]);
		}
	}

	[Fact]
	public void SlamCostsALifeAndRespawnsAtTheCheckpointUntilGameOverThenContinue()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_INGAME)) {
			// A rider who never jumps runs into the boulder past checkpoint 2, every time it respawns there.
			game.Do(DropIn);
			// Before the slam lives are still 5, and 30 frames later one is gone.
			Assert.Contains("GUI_lives3DText: 5", game.Do("frames 1000", "show"));
			Assert.Contains("GUI_lives3DText: 4", game.Do("frames 30", "show"));
			// After the respawn delay the skater stands back at the checkpoint's position.
			Assert.Contains("theSkater (357.0, -27.6, -2.0)", game.Do("frames 130", "where theSkater"));
			// Repeated slams at the same boulder use up the remaining lives within 1600 frames.
			string over = game.Do("frames 1600", "show");
			Assert.Contains("popupTitle: GAME OVER", over);
			Assert.Contains("GUI_lives3DText: 0", over);

			// Continue refills lives to 5 and places the skater away from the checkpoint where it
			// kept slamming.
			string continued = game.Do("tap popupButtonContinue", "frames 100", "show", "where theSkater");
			Assert.Contains("GUI_lives3DText: 5", continued);
			Assert.DoesNotContain("theSkater (357.0,", continued);
		}
	}

	[Fact]
	public void ManualControlsTurnASwipeDownIntoABackflip()
	{
		using (GameRun game = new GameRun().Start()) {
			// Tapping settingsControlsPanelAuto toggles the controls setting, which the ride scene
			// started next reads.
			game.Do("tap mainMenuOptionsButton", "frames 20", "tap settingsControlsPanelAuto", "frames 20");
			game.Start(GlobalSettings.SCENE_INGAME);
			game.Do(DropIn);
			Assert.Contains("GUI_tricks3DText:  + Backflip", game.Do("frames 30", "swipe 700 500 700 200", "frames 5", "show"));
		}
	}

	[Fact]
	public void EveryVehiclesAnimatedTricksHaveAComboFrameBeforeAGrindMayLink()
	{
		using (GameRun game = new GameRun()) {
			SkaterControl skater = LevelTests.Ride(game, 1);
			game.Do("frames 2");
			// Reads the private per-trick tables by reflection; every trick with a frame list must
			// have a nonzero combo frame.
			int[][] frames = (int[][])typeof(SkaterControl).GetField("trickFrameIndexes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(skater);
			int[] comboFrames = (int[])typeof(SkaterControl).GetField("trickComboFrames", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(skater);
			// Tricks with a null frame list have no animation and are exempt.
			Assert.DoesNotContain(Enumerable.Range(0, frames.Length), trick => frames[trick] != null && comboFrames[trick] == 0);
		}
	}

	[Theory]
	[InlineData("key Escape")]
	[InlineData("touch 920 600")]
	public void PauseHoldsTheRideAndResumeGoesOn(string pause)
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_INGAME)) {
			game.Do(DropIn);
			// Both Escape and a touch at 920,600 must open the pause menu.
			game.Do("frames 60", pause);
			string paused = game.Do("frames 60", "show", "where theSkater");
			Assert.Contains("popupTitle: GAME PAUSED", paused);
			// While paused, the skater's position line stays identical through 60 more frames.
			Assert.Equal(paused.Split('\n').Last(l => l.StartsWith("theSkater")), game.Do("frames 60", "where theSkater").Trim());

			// Tapping the sound button while paused turns sound off.
			game.Do("tap popupButtonSoundOn", "frames 20");
			Assert.False(GlobalSettings.soundEnabled);
			string resumed = game.Do("tap popupButtonResume", "frames 60", "where theSkater");
			// After resume the skater has moved away from the paused position.
			Assert.DoesNotContain(paused.Split('\n').Last(l => l.StartsWith("theSkater")), resumed);
		}
	}
}
