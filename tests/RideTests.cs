// The ride (SkaterControl) and its end menus in the in-game scene, location 1 level 1.
using System.Linq;
using UnityEngine;
using Xunit;

public class RideTests
{
	// Waits out the ready banner and the first-ride push tip (Fire1 counts after 1.4 s), then dismisses the tip.
	static readonly string[] DropIn = { "frames 200", "touch 480 320" };

	// The course's hazards all lie past the boost arrow, which throws the rider over them, so a
	// slam is had by rolling the map's boulder into the rider where it stands.
	static void RollBoulderIntoRider()
	{
		SkaterControl ride = EngineHost.ActiveObjects().Select(o => o.GetComponent<SkaterControl>()).First(c => c != null);
		((Transform)GlobalSettings.boulderList[0]).position = ride.theSkater.position + new Vector3(1f, 0f, 1f);
	}

	[Fact]
	public void TricksScoreTheFinishSavesAndNextStartsLevel2()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_INGAME)) {
			game.Do(DropIn);
			string rolling = game.Do("frames 100", "show");
			Assert.Contains("GUI_score3DText: 0\n", rolling);
			Assert.Contains("GUI_tokens3DText: 2/5", rolling);
			string tricked = game.Do("touch 800 300", "frames 30", "touch 800 300", "frames 30", "show");
			Assert.DoesNotContain("GUI_score3DText: 0\n", tricked);

			string finished = game.Do("frames 1400", "show");
			Assert.Contains("popupTitle: LEVEL 1-1 COMPLETE!", finished);
			Assert.Contains("GUI_levelInfo: LEVEL 1-1 COMPLETE!", finished);
			Assert.Contains("GUI_tokens3DText: 5/5", finished);

			string next = game.Do("tap popupButtonNext", "frames 20", "show");
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_INGAME, next);
			Assert.Contains("GUI_levelInfoSmaller: LEVEL: 1-2", next);

			game.Start(GlobalSettings.SCENE_MENU_B);
			Assert.Equal(2, GlobalSettings.numberOfLevelsUnlocked[0]);
			Assert.Equal(1, GlobalSettings.numberOfLevelsCompleted[0]);
		}
	}

	[Fact]
	public void SlamCostsALifeAndRespawnsAtTheCheckpointUntilGameOverThenContinue()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_INGAME)) {
			game.Do(DropIn);
			game.Do("frames 250");
			RollBoulderIntoRider();
			Assert.Contains("GUI_lives3DText: 4", game.Do("frames 1", "show"));
			Assert.Contains("theSkater (61.2, -7.2, -2.0)", game.Do("frames 130", "where theSkater"));
			for (int slam = 2; slam <= 5; slam++) {
				game.Do("frames 80");
				RollBoulderIntoRider();
				game.Do("frames 131");
			}
			string over = game.Do("show");
			Assert.Contains("popupTitle: GAME OVER", over);
			Assert.Contains("GUI_lives3DText: 0", over);

			string continued = game.Do("tap popupButtonContinue", "frames 100", "show", "where theSkater");
			Assert.Contains("GUI_lives3DText: 5", continued);
			Assert.DoesNotContain("theSkater (61.2,", continued);
		}
	}

	[Theory]
	[InlineData("key Escape")]
	[InlineData("touch 920 600")]
	public void PauseHoldsTheRideAndResumeGoesOn(string pause)
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_INGAME)) {
			game.Do(DropIn);
			game.Do("frames 60", pause);
			string paused = game.Do("frames 60", "show", "where theSkater");
			Assert.Contains("popupTitle: GAME PAUSED", paused);
			Assert.Equal(paused.Split('\n').Last(l => l.StartsWith("theSkater")), game.Do("frames 60", "where theSkater").Trim());

			game.Do("tap popupButtonSoundOn", "frames 20");
			Assert.False(GlobalSettings.soundEnabled);
			string resumed = game.Do("tap popupButtonResume", "frames 60", "where theSkater");
			Assert.DoesNotContain(paused.Split('\n').Last(l => l.StartsWith("theSkater")), resumed);
		}
	}
}
