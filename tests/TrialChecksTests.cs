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
		GeG.knivesLeft = 99;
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

	// The uncut fruit on the screen.
	static GameObject[] Fruit()
	{
		return Host.Objects.Where(g => g.GetComponent<fruit>() != null && g.GetComponent<fruit>().team == 0 && g.transform.position.y > -4.5f).ToArray();
	}

	static void L3(string path, bool change)
	{
		if (change)
		{
			World.Get<UILabel>(path).text = "changed";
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

	// changed: 0 no label, 1 the score L3 before a combo of 4 (SU.Cbn), 2 after it (CF.Scba), 3 the menu L3 (GCK.Ucbn).
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void AChangedL3QuitsAndAnUntouchedOneGoesOn(int changed)
	{
		World.Boot();
		Mg mg = Round();
		string score = "/BgUI/Frame/TopLeft/Score/L3";
		L3(score, changed == 1);
		// With four fruit up, the flower (one a round) opens a combo and four fruit are cut in it.
		Until(() => Fruit().Length > 3);
		World.Send("/BgUI/Frame/BottomLeft/FbButton", "OnFbC");
		Until(() => SU.combos);
		for (int i = 0; i < 200 && SU.combos; i++)
		{
			GameObject f = SU.soCntSpe < 4 ? Fruit().FirstOrDefault() : null;
			if (f == null)
			{
				World.Frames(1);
			}
			else
			{
				Vector3 p = Camera.main.WorldToScreenPoint(f.transform.position);
				Program.Drag(p, p, 1);
			}
		}
		World.Frames(2);
		Assert.Equal(8, SU.soCount);
		Assert.Equal(changed == 1, Host.QuitRequested);

		L3(score, changed == 2);
		Until(() => TimeUI.isTwoSeconds);
		World.Seconds(1.1f);
		Assert.Equal(changed == 1 || changed == 2, Host.QuitRequested);

		Until(() => Host.Scene == "Start");
		L3("/BgUI/L3", changed == 3);
		World.Seconds(4.1f);
		Assert.Equal(changed > 0, Host.QuitRequested);
		Assert.Equal(changed % 3 == 0, mg.isQGQ);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FlagsTurnTrueOnceUnderTheirThresholdsInTheLastMinute()
	{
		World.Boot();
		Round();
		TimeUI t = World.Get<TimeUI>("/BgUI/Frame/TopLeft/Time");
		int[] limit = new[] { "tmpSecond", "tmIinuta", "_5sBefore" }.Select(n => (int)typeof(TimeUI).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t)).ToArray();
		Assert.InRange(limit[0], 10, 44);
		Assert.InRange(limit[1], 40, 49);
		Assert.InRange(limit[2], 0, 19);
		while (GeG.currentGuiState != GeG.init_Over)
		{
			World.Frames(1);
			Assert.Equal(TimeUI.minute == 0 && TimeUI.second < limit[0], TimeUI.isTwoSeconds);
			Assert.Equal(TimeUI.minute == 0 && TimeUI.second < limit[1], TimeUI.is10sBefore);
			Assert.Equal(TimeUI.minute == 0 && TimeUI.second < limit[2], TimeUI.is5sBefore);
		}
		Assert.True(TimeUI.is5sBefore);
		Assert.Empty(Host.Errors);
	}
}
