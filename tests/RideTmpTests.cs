using System.Linq;
using UnityEngine;
using Xunit;
public class RideTmpTests
{
	[Fact]
	public void Repro()
	{
		using (GameRun g1 = new GameRun()) { LevelTests.Ride(g1, 4); g1.Do("frames 2"); }
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_INGAME)) {
			System.Console.WriteLine("DBGR " + GlobalSettings.levelSelectCurrentLocationNumber + " " + game.Do("show"));
		}
	}
}
