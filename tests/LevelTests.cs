// The level maps as LevelSetup reads them, the in-game scene built for each location, and the tile rules.
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// Opens level 1 of a location as MenuScript_B.LoadSelectedLevel does (set the fields, load the scene); a nonzero
	// checkpoint is a ride saved there, which SkaterControl.Start resumes.
	internal static SkaterControl Ride(GameRun game, int location, float checkpointX = 0f, float checkpointY = 0f, bool lite = false)
	{
		game.Start(GlobalSettings.SCENE_INGAME, lite);
		GlobalSettings.levelSelectMode = true;
		GlobalSettings.ResetLevelSelectGame();
		GlobalSettings.levelSelectCurrentLocationNumber = location;
		GlobalSettings.levelSelectCurrentLevelNumber = 1;
		if (checkpointX != 0f) {
			GlobalSettings.levelSelectCurrentCheckpointXPos = checkpointX;
			GlobalSettings.levelSelectCurrentCheckpointYPos = checkpointY;
			GlobalSettings.SaveLevelSelectUserData();
		}
		EngineHost.LoadScene(GlobalSettings.SCENE_INGAME);
		return EngineHost.ActiveObjects().First(o => o.name == "SkaterControl").GetComponent<SkaterControl>();
	}

	[Theory]
	[InlineData(1, false, "1 0 0 0 0 0", 13)]
	[InlineData(2, false, "0 1 0 0 0 0", 213)]
	[InlineData(3, false, "0 0 1 1 1 0", 313)]
	[InlineData(4, false, "1 0 0 0 0 1", 413)]
	[InlineData(3, true, "0 0 1 1 1 0", 313)]
	public void TheSceneBuildsEachLocationsLevel(int location, bool lite, string movingObjects, int railTile)
	{
		using (GameRun game = new GameRun()) {
			SkaterControl skater = Ride(game, location, lite: lite);
			Assert.Contains(lite ? "GUI_levelInfo: LEVEL 5" : "GUI_levelInfoSmaller: LEVEL: " + location + "-1", game.Do("frames 2", "show"));
			LevelSetup level = skater.levelSetupScript;
			Assert.Equal(new[] { 4, 48 }, new[] { level.levelMap.GetLength(0), level.levelMap.GetLength(1) });
			Assert.Equal(new[] { 2, 1, 6 }, new[] { level.checkPoints.Count, level.finishPoints.Count, level.tokenHash.Count });
			Assert.True(EngineHost.ActiveObjects().Count(o => o.GetComponent<MeshFilter>() != null && o.GetComponent<MeshFilter>().mesh != null && o.GetComponent<MeshFilter>().mesh.vertices.Length > 0) >= 4);
			ArrayList[] lists = { GlobalSettings.boulderList, GlobalSettings.sawList, GlobalSettings.cliffHangerList,
				GlobalSettings.whaleSpoutList, GlobalSettings.whaleJumpList, GlobalSettings.flamingBarrelList };
			Assert.Equal(movingObjects, string.Join(" ", lists.Select(l => l.Count)));
			// The location's own art for the rail slot (SkaterControl's Update remaps slots on the first gameplay frame).
			Tile[] tiles = (Tile[])typeof(SkaterControl).GetField("tileMappings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(skater);
			Assert.Equal(railTile, tiles[13].GetTileID());
			Assert.Equal(102, tiles[102].GetTileID() % 1000);
		}
	}

	[Fact]
	public void MapTextSkipsLeadingBlankLinesParsesRowsUntilABlankLineAndPadsShortRows()
	{
		using (GameRun game = new GameRun()) {
			LevelSetup level = Ride(game, 1).levelSetupScript;
			game.Do("frames 2");
			Assert.Equal(94, level.levelMap[3, 39]);
			Assert.Equal(0, level.levelMap[1, 30]);
			GlobalSettings.useCustomLevel = true;
			GlobalSettings.currentCustomLevel = "\r\n0,3,99\r\n1,0\n100\n\n5,5,5";
			int[,] map;
			try {
				map = level.GetLevel(2, 0);
				// A map not split evenly into LoadMap's 4 x 2 parts still has its last column and row built.
				level.LoadMap();
			} finally {
				GlobalSettings.useCustomLevel = false;
			}
			Assert.Equal(new[] { 0, 3, 99, 1, 0, 0, 100, 0, 0 }, map.Cast<int>().ToArray());
			Assert.Equal(3, map.GetLength(0));
			Assert.Equal(1, GlobalSettings.levelSelectCurrentLevelNumber);
			Assert.Equal(new[] { 1, 1 }, new[] { level.finishPoints.Count, level.checkPoints.Count });
		}
	}

	static Transform Point(float x, float y, Transform parent = null)
	{
		Transform t = new GameObject("p").transform;
		t.parent = parent;
		t.position = new Vector3(x, y, 0f);
		return t;
	}

	[Fact]
	public void TileRules()
	{
		using (new GameRun().Start()) {
			Tile down = new Tile3(), up = new Tile7(), flat = new Tile2(), empty = new Tile68(), rail = new Tile13(), wall = new Tile10(), boost = new Tile22();
			// Slope: positive downhill toward +x, flatTileAngle on level ground, 0 where there is no surface.
			Transform at = Point(0f, 0f);
			Assert.True(down.GetSlopeAtCollisionPoint(at) > 0f && up.GetSlopeAtCollisionPoint(at) < 0f);
			Assert.Equal(new[] { Tile.flatTileAngle, 0f }, new[] { flat.GetSlopeAtCollisionPoint(at), empty.GetSlopeAtCollisionPoint(at) });
			// Collision moves the object so its point sits on the surface (mid-height of a flat tile at tilePos 0,0).
			Transform body = Point(1f, 3.5f), foot = Point(1f, 0.5f, body);
			Assert.True(flat.CheckCollision(body, foot, false));
			Assert.Equal(3f, body.position.y, 3);
			body.position = new Vector3(1f, 5f, 0f);
			Assert.False(flat.CheckCollision(body, foot, false));
			Assert.Equal(5f, body.position.y, 3);
			Assert.True(flat.CheckCollision(body, foot, true));
			Assert.Equal(3f, body.position.y, 3);
			// A grind rides grindDepth under the rail's surface.
			Assert.True(rail.CheckCollision(body, foot, true));
			Assert.Equal(-Tile.grindDepth, foot.position.y, 3);
			// A wall slams a point well under its top; a boost strip works on a rider standing on it.
			Assert.Equal(new[] { true, false, false }, new[] { wall.CheckSlam(Point(0f, 0f)), wall.CheckSlam(Point(0f, 4.5f)), flat.CheckSlam(Point(0f, -4f)) });
			Assert.Equal(new[] { true, false }, new[] { boost.CheckBoost(Point(0f, 3f)), boost.CheckBoost(Point(0f, 10f)) });
		}
	}
}
