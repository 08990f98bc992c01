using Xunit;

public class StartTests
{
	[Fact]
	public void MainMenuStartsAndShowsItsTexts()
	{
		using (GameRun game = new GameRun().Start()) {
			string shown = game.Do("frames 5", "show");
			Assert.Contains("scene " + GlobalSettings.SCENE_MENU_A, shown);
		}
	}
}
