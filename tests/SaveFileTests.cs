using System.IO;
using Xunit;

public class SaveFileTests
{
	[Fact]
	public void ProgressSavedByExitIsLoadedAfterARestart()
	{
		string dir = World.Boot();
		Assert.Empty(UnityEngine.Host.Errors);
		Assert.True(File.Exists(Path.Combine(dir, "dd", "st.xml")));
		GD gd = World.Gd;
		for (int i = 0; i < 7; i++)
		{
			gd.SetStageCount();
		}
		gd.Exit();

		World.Boot(dir);
		gd = World.Gd;
		Assert.Equal(7, gd.pluginRestartStage);
		Assert.Equal(5, gd.weaponKinds);
		Assert.Equal(10, gd.flushEnemyCounter);
		Assert.Equal(60 + 5 * 7, gd.stageTime);
	}
}
