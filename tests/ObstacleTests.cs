// Each location's obstacles move or animate, slam the rider on a hit, and reset when the rider respawns.
using System.Collections;
using UnityEngine;
using Xunit;

public class ObstacleTests
{
	// After a respawn: wait out the ready time, push six times, then jump (auto controls) jumpAt frames later.
	static string[] PushAndJump(int jumpAt)
	{
		return new[] { "frames 60", "touch 200 300", "frames 9", "touch 200 300", "frames 9", "touch 200 300", "frames 9", "touch 200 300",
			"frames 9", "touch 200 300", "frames 9", "touch 200 300", "frames 9", "frames " + (jumpAt + 1), "touch 800 300" };
	}

	// The ride resumes at a saved checkpoint 2, which the location's hazard follows. A rider who does not jump is slammed
	// and respawns there; one who pushes and jumps in time clears it and finishes.
	[Theory]
	[InlineData(1, 357f, -27.6f, 8)] // a boulder, which rolls after a rider that has passed it (and bursts)
	[InlineData(2, 357f, -27.6f, 12)] // a spinning saw
	[InlineData(3, 285.6f, -17.4f, 6)] // a whale leaping from its pit
	[InlineData(4, 357f, -27.6f, 5)] // a police car, which drives after a rider that has passed it
	public void ObstacleSlamsARiderWhoDoesNotJumpResetsOnRespawnAndMovesAsItIsCleared(int location, float checkpointX, float checkpointY, int jumpAt)
	{
		using (GameRun game = new GameRun()) {
			SkaterControl skater = LevelTests.Ride(game, location, checkpointX, checkpointY);
			game.Do("frames 2");
			ArrayList list = location == 2 ? GlobalSettings.sawList : location == 3 ? GlobalSettings.whaleJumpList : GlobalSettings.boulderList;
			Transform obstacle = (Transform)list[0];
			Vector3 start = obstacle.position;
			game.Do("frames 200", "touch 480 320");
			for (int i = 0; i < 600 && GlobalSettings.levelSelectNumberOfLives == 5; i++)
				game.Do("frames 1");
			Assert.Equal(4, GlobalSettings.levelSelectNumberOfLives);
			for (int i = 0; i < 300 && skater.theSkater.position.x != checkpointX; i++)
				game.Do("frames 1");
			Assert.Equal(checkpointX, skater.theSkater.position.x);
			Assert.Equal(checkpointY, skater.theSkater.position.y, 3);
			Assert.Equal(start, obstacle.position);
			Assert.Equal(0f, obstacle.eulerAngles.z);

			game.Do(PushAndJump(jumpAt));
			bool moved = false;
			string shown = "";
			for (int i = 0; i < 600 && !shown.Contains("COMPLETE!"); i++) {
				shown = game.Do("frames 1", "show");
				moved |= obstacle.position != start || obstacle.eulerAngles.z != 0f;
			}
			Assert.True(moved);
			Assert.Contains("popupTitle: LEVEL " + location + "-1 COMPLETE!", game.Do("frames 150", "show"));
		}
	}

	[Fact]
	public void CliffHangerScoresOnceAndFallsAndWhaleSpoutAnimatesWhenPassed()
	{
		using (GameRun game = new GameRun()) {
			SkaterControl skater = LevelTests.Ride(game, 3);
			game.Do("frames 2");
			Transform cliff = (Transform)GlobalSettings.cliffHangerList[0], spout = (Transform)GlobalSettings.whaleSpoutList[0];
			float cliffY = cliff.position.y;
			Vector2 spoutFrame = spout.renderer.material.mainTextureOffset;
			game.Do("frames 200", "touch 480 320");
			while (skater.theSkater.position.x < 95f)
				game.Do("frames 1");
			Assert.Contains("GUI_score3DText: 1000", game.Do("show"));
			Assert.True(cliff.position.y < cliffY - 5f);
			Assert.Equal(spoutFrame, spout.renderer.material.mainTextureOffset);
			// Past the whale's pit (slammed once, then cleared from checkpoint 2) to the spout.
			for (int i = 0; i < 1500 && GlobalSettings.levelSelectNumberOfLives == 5; i++)
				game.Do("frames 1");
			for (int i = 0; i < 300 && skater.theSkater.position.x != 285.6f; i++)
				game.Do("frames 1");
			game.Do(PushAndJump(6));
			for (int i = 0; i < 600 && skater.theSkater.position.x < spout.position.x + 5f; i++)
				game.Do("frames 1");
			game.Do("frames 10");
			Assert.NotEqual(spoutFrame, spout.renderer.material.mainTextureOffset);
		}
	}
}
