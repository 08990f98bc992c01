// Job 9: each location's obstacles move or animate, slam the rider on a hit, and reset when the rider respawns.
using System.Collections;
using UnityEngine;
using Xunit;

public class ObstacleTests
{
	// The ride resumes at a saved checkpoint on row 2 just past the boost arrow, so the rider meets the obstacle.
	[Theory]
	[InlineData(1, 236f)] // a boulder the rider has passed rolls after it
	[InlineData(2, 214f)] // a spinning saw
	[InlineData(3, 214f)] // a leaping whale
	[InlineData(4, 244f)] // a police car the rider has passed drives after it
	public void ObstacleMovesSlamsTheRiderAndResetsOnRespawn(int location, float checkpointX)
	{
		using (GameRun game = new GameRun()) {
			SkaterControl skater = LevelTests.Ride(game, location, checkpointX);
			game.Do("frames 2");
			ArrayList list = location == 2 ? GlobalSettings.sawList : location == 3 ? GlobalSettings.whaleJumpList : GlobalSettings.boulderList;
			Transform obstacle = (Transform)list[0];
			Vector3 start = obstacle.position;
			float startAngle = obstacle.eulerAngles.z;
			game.Do("frames 200", "touch 480 320");
			bool moved = false;
			for (int i = 0; i < 600 && GlobalSettings.levelSelectNumberOfLives == 5; i++) {
				game.Do("frames 1");
				moved |= obstacle.position != start || obstacle.eulerAngles.z != startAngle;
			}
			Assert.True(moved);
			Assert.Equal(4, GlobalSettings.levelSelectNumberOfLives);
			for (int i = 0; i < 300 && skater.theSkater.position.x != checkpointX; i++)
				game.Do("frames 1");
			Assert.Equal(checkpointX, skater.theSkater.position.x);
			Assert.Equal(start, obstacle.position);
			Assert.Equal(0f, obstacle.eulerAngles.z);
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
			for (int i = 0; i < 1500 && skater.theSkater.position.x < spout.position.x + 5f; i++)
				game.Do("frames 1");
			game.Do("frames 10");
			Assert.NotEqual(spoutFrame, spout.renderer.material.mainTextureOffset);
		}
	}
}
