using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The trial and integrity checks, in rounds opened from the menu. The knives are made to outlast
// the round so that it runs to its time-out; the checks themselves are left as they are.
public class TrialChecksTests
{
	static Mg Round()
	{
		World.Send("/BgUI", "OnMS");
		World.Frames(2);
		GeG.order = 99;
		return World.Mg;
	}

	// Plays until the condition holds, the game quits or a round's time has passed.
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 4000 && !done() && !Host.QuitRequested; i++)
		{
			World.Frames(1);
		}
	}

	[Fact]
	public void RoundsAreCountedOnceAndAStartPastTwoQuits()
	{
		string dir = World.Boot();
		Mg mg = Round();
		Until(() => TimeUI.is10sBefore);
		Assert.Equal(0, mg.playerScore);
		World.Seconds(10f);
		Assert.Equal(1, mg.playerScore);

		World.Boot(dir);
		World.Gd.SetStageCount();
		World.Mg.playerScore = 3;
		mg = Round();
		Assert.True(Host.QuitRequested);
		Assert.Equal(0, mg.playerScore);
		World.Boot(dir);
		Assert.Equal(1, World.Gd.pluginRestartStage);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FirstTimeOutFailsTheRoundAndTheNextQuits()
	{
		World.Boot();
		Mg mg = Round();
		Until(() => TimeUI.is5sBefore);
		World.Frames(2);
		Assert.True(mg.isPlay);
		Assert.Equal(GeG.init_Over, GeG.currentGuiState);
		Assert.Contains(Host.Objects, g => g.name == "failOver(Clone)");
		World.Seconds(3.1f);
		Assert.Equal("Start", Host.Scene);
		Assert.True(World.Find("/BgUI/FailGUI").activeSelf);
		Assert.False(Host.QuitRequested);

		Round();
		Until(() => Host.QuitRequested);
		Assert.True(TimeUI.is5sBefore);
		Assert.Equal(0, mg.playerScore);
		Assert.Empty(Host.Errors);
	}
}
