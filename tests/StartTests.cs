/*
 * Starts the main menu, checks its first texts, and checks that its music keeps playing as the
 * same object after the options and info screens open.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void MainMenuStartsShowsItsTextsAndKeepsItsMusicAcrossScenes()
	{
		using (GameRun game = new GameRun().Start()) {
			string shown = game.Do("frames 5", "show");
			Assert.Contains("scene " + GlobalSettings.SCENE_MENU_A, shown);
			Assert.Contains("debugText: TOTAL SCORE:0", shown);
			Assert.Contains("locationMenuPanelLevelsUnlocked1: 0/15", shown);
			GameObject music = GlobalSettings.soundMenuMusic;
			Assert.True(music.GetComponent<AudioSource>().isPlaying);
			game.Do("tap mainMenuOptionsButton", "frames 20", "tap settingsInfoButton", "frames 20", "touch 100 100", "frames 3");
			// Same checks the music object was kept across the scene changes, not created anew.
			Assert.Same(music, GlobalSettings.soundMenuMusic);
			Assert.Contains(music, EngineHost.ActiveObjects());
			Assert.True(music.GetComponent<AudioSource>().isPlaying);
		}
	}
}
