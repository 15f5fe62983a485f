/*
 * Checks that OnMS moves from Start to Game, and that after 2.1 seconds the GUI state goes from
 * init_Start to init_Play.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void MenuStartsARoundThatIsInPlayAfterTheSplash()
	{
		World.Boot();
		Assert.Equal("Start", UnityEngine.Host.Scene);
		World.Send("/BgUI", "OnMS");
		World.Frames(2);
		Assert.Equal("Game", UnityEngine.Host.Scene);
		Assert.Equal(GeG.init_Start, GeG.currentGuiState);
		World.Seconds(2.1f);
		Assert.Equal(GeG.init_Play, GeG.currentGuiState);
		Assert.Empty(UnityEngine.Host.Errors);
	}
}
