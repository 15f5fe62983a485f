/*
 * Tests the menu screens of the Start scene by sending button messages to /BgUI and its children,
 * and by feeding key and set commands to Program.Run. Shown lists which of the six screens are
 * active, so a single assertion checks that exactly the expected screen is up. Ons turns the
 * active state of several named children into a string of 1s and 0s, in the order given.
 * World.Boot returns a save directory; booting again with that directory is how a test checks what
 * was saved. Tests also require Host.Errors to stay empty.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The order here is the order Shown reports in, so two screens up at once read as, for
	/// example, "MainGUI,DialogGUI".
	/// </summary>
	static readonly string[] Screens = { "MainGUI", "HelpGUI", "SetGUI", "PassGUI", "FailGUI", "DialogGUI" };

	static string Shown() { return string.Join(",", Screens.Where(s => On(s))); }
	static bool On(string path) { return World.Find("/BgUI/" + path).activeSelf; }
	static string Ons(string dir, params string[] names) { return string.Concat(names.Select(n => On(dir + n) ? "1" : "0")); }
	static void Escape() { Program.Run(new[] { "key", "Escape" }); }

	/// <summary>Plays frames until the condition holds (at most 30 s), then one more so Start runs.</summary>
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 1500 && !done(); i++)
		{
			World.Frames(1);
		}
		// This frame runs even when the loop gives up, so a time-out shows as a failed assertion
		// after the call rather than here.
		World.Frames(1);
	}

	[Fact]
	public void MainMenuShowsAloneOnItsLayersWithMusic()
	{
		World.Boot();
		Assert.Equal("MainGUI", Shown());
		Camera cam = World.Get<Camera>("/UI Camera");
		// 1 << 11 is 2048. The UI camera takes events from layer 11 only, while it draws layers 11
		// and 5.
		Assert.Equal(1 << 11, (int)cam.GetComponent<UICamera>().eventReceiverMask);
		Assert.Equal(1 << 11 | 1 << 5, cam.cullingMask);
		GD gd = World.Gd;
		Assert.Same(gd.bgm1, gd.ads.clip);
		Assert.True(gd.ads.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HelpOpensAtTheTopSwapsItsTextFromTheTenthVisitAndGoesBack()
	{
		World.Boot();
		for (int i = 1; i <= 10; i++)
		{
			// The bar is moved off 0 before each visit, so the reset to the top can be seen every
			// time.
			World.Get<UIScrollBar>("/BgUI/HelpGUI/Scroll Bar").value = 0.7f;
			World.Send("/BgUI", "OnMH");
			Assert.Equal("HelpGUI", Shown());
			Assert.Equal(0f, World.Get<UIScrollBar>("/BgUI/HelpGUI/Scroll Bar").value);
			// While help is open, events move to layer 12 (4096).
			Assert.Equal(1 << 12, (int)World.Get<UICamera>("/UI Camera").eventReceiverMask);
			// Item2 shows T1 on visits 1 to 9 and T2 from visit 10 on. For example, i = 10 gives
			// "01".
			Assert.Equal(i < 10 ? "10" : "01", Ons("HelpGUI/Scroll View/Grid/Item2/", "T1", "T2"));
			// Even visits leave by Escape and odd ones by the back button, so both ways back are
			// checked.
			if (i % 2 == 0) Escape(); else World.Send("/BgUI", "OnBUI");
			Assert.Equal("MainGUI", Shown());
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SettingsShowAndStepTheWeaponAndSetTheVolume()
	{
		World.Boot();
		GD gd = World.Gd;
		World.Send("/BgUI", "OnMSt");
		Assert.Equal("SetGUI", Shown());
		UISprite sword = World.Get<UISprite>("/BgUI/SetGUI/Window/Weapon/WeaponSprite");
		UILabel id = World.Get<UILabel>("/BgUI/SetGUI/Window/Weapon/ID");
		const string slider = "/BgUI/SetGUI/Window/Volume/Horizontal Slider";
		// The weapon starts as sword_01, shown as 1/4, with the volume at 1.
		Assert.Equal("sword_01 1/4 1", sword.spriteName + " " + id.text + " " + World.Get<UISlider>(slider).value);
		// Stepping left at the first weapon keeps index 0. Four steps right from index 0 stop at
		// sword_04, index 3, so the right button is expected to stop rather than wrap.
		World.Send("/BgUI/SetGUI", "OnLBn");
		Assert.Equal(0, gd.nowSwordIndex);
		for (int i = 0; i < 4; i++)
		{
			World.Send("/BgUI/SetGUI", "OnRBn");
		}
		Assert.Equal("sword_04 4/4", sword.spriteName + " " + id.text);
		World.Send("/BgUI/SetGUI", "OnLBn");
		Assert.Equal("sword_03 3/4", sword.spriteName + " " + id.text);
		Assert.Equal(2, gd.nowSwordIndex);
		// The slider value has to reach both gameVolume and the playing source.
		Program.Run(new[] { "set", slider, "0.25" });
		Assert.Equal(0.25f, gd.gameVolume);
		Assert.Equal(0.25f, gd.ads.volume);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ExitDialogGoesBackOrSavesAndQuits()
	{
		string dir = World.Boot();
		GD gd = World.Gd;
		// T1 is switched on first, so "0011" shows that opening the dialog turns T1 off and turns
		// T3 and Close on.
		World.Find("/BgUI/DialogGUI/Window/T1").SetActive(true);
		World.Send("/BgUI", "OnBUI");
		Assert.Equal("DialogGUI", Shown());
		Assert.Equal("0011", Ons("DialogGUI/Window/", "T1", "T2", "T3", "Close"));
		Assert.Equal(3, gd.DialogIndex);
		// A second back press closes the dialog, and Escape on the main menu opens it again.
		World.Send("/BgUI", "OnBUI");
		Assert.Equal("MainGUI", Shown());
		Escape();
		Assert.Equal("DialogGUI", Shown());
		// bossStage is changed just before OnDgO, so the reboot from the same directory shows the
		// value was written on quit.
		gd.bossStage = 42;
		World.Send("/BgUI", "OnDgO");
		Assert.True(Host.QuitRequested);
		Assert.False(gd.ads.isPlaying);
		Assert.Empty(Host.Errors);
		World.Boot(dir);
		Assert.Equal(42, World.Gd.bossStage);
	}

	[Fact]
	public void ResultScreenButtonsStartARoundAndAnewGameSavesTheBaseTime()
	{
		// Each button gets its own boot and save directory. Only OnAGe resets initForceDirection
		// to 60 and leaves bossStage 3 on disk; the other two keep 80 and reboot with bossStage 0.
		foreach (string button in new[] { "OnNtLl", "OnCGe", "OnAGe" })
		{
			string dir = World.Boot();
			World.Gd.initForceDirection = 80;
			World.Gd.bossStage = 3;
			World.Send("/BgUI", button);
			// One frame lets the scene change happen.
			World.Frames(1);
			Assert.Equal("Game", Host.Scene);
			Assert.Equal(button == "OnAGe" ? 60 : 80, World.Gd.initForceDirection);
			Assert.Empty(Host.Errors);
			World.Boot(dir);
			Assert.Equal(button == "OnAGe" ? 3 : 0, World.Gd.bossStage);
		}
	}

	[Fact]
	public void PassScreenAfterAWonRoundShowsTheAwardThenSavesOnce()
	{
		string dir = World.Boot();
		GD gd = World.Gd;
		gd.pluginRestartStage = 4;
		gd.bossStage = 6;
		World.Send("/BgUI", "OnMS");
		// The 2.1 s pass the round's splash. A soCount of 999 is then expected to end the round as
		// a pass, and Until waits for the return to Start.
		World.Seconds(2.1f);
		SU.soCount = 999;
		Until(() => Host.Scene == "Start");
		Assert.Equal("PassGUI", Shown());
		// Both flags have to be cleared once the pass screen is up.
		Assert.False(gd.isContinue || gd.isPass);
		UILabel stars = World.Get<UILabel>("/BgUI/PassGUI/Window/Star_1/StarLevel");
		Assert.Equal("6", stars.text);
		// With pluginRestartStage 4, only T4 is on, the line that goes with the award.
		Assert.Equal("000100", Ons("PassGUI/Window/Dialog/", "T1", "T2", "T3", "T4", "T5", "T6"));
		Assert.True(On("PassGUI/Window/Award"));
		Assert.Equal("sword_05", World.Get<UISprite>("/BgUI/PassGUI/Window/Award/WeaponSprite").spriteName);
		Assert.False(gd.upgrade);
		// OnRiseOver raises the star label from 6 to 7, and bossStage to match.
		World.Send("/BgUI/PassGUI", "OnRiseOver");
		Assert.Equal("7", stars.text);
		// For about 4 s only the dialog shows. By 4.1 s it is gone and NextLevel, AnewGame and
		// Close are shown.
		World.Seconds(3.9f);
		Assert.Equal("1000", Ons("PassGUI/Window/", "Dialog", "NextLevel", "AnewGame", "Close"));
		World.Seconds(0.2f);
		Assert.Equal("0111", Ons("PassGUI/Window/", "Dialog", "NextLevel", "AnewGame", "Close"));
		World.Send("/BgUI", "OnBUI");
		Assert.Equal("MainGUI", Shown());
		Assert.Equal(7, gd.bossStage);
		Assert.Empty(Host.Errors);
		World.Boot(dir);
		Assert.Equal(7, World.Gd.bossStage);
		// The award sword_05 is kept on disk as five weapon kinds.
		Assert.Equal(5, World.Gd.weaponKinds);
	}

	[Fact]
	public void FailScreenAfterALostRoundShowsItsButtonsUnlessClosed()
	{
		World.Boot();
		GD gd = World.Gd;
		World.Send("/BgUI", "OnMSt");
		// The volume is set before the rounds, so a lost round has to bring bgm1 back at 0.4.
		Program.Run(new[] { "set", "/BgUI/SetGUI/Window/Volume/Horizontal Slider", "0.4" });
		World.Send("/BgUI", "OnBUI");
		for (int round = 0; round < 2; round++)
		{
			// The first round starts from the main menu and the second from the fail screen's
			// continue button.
			World.Send("/BgUI", round == 0 ? "OnMS" : "OnCGe");
			World.Frames(1);
			Until(() => Host.Scene == "Start");
			Assert.Equal("FailGUI", Shown());
			Assert.False(gd.isContinue || gd.isPass);
			Assert.Equal("bgm1 0.4 True", gd.ads.clip.name + " " + gd.ads.volume + " " + gd.ads.isPlaying);
			if (round == 1)
			{
				World.Send("/BgUI", "OnBUI");
			}
			World.Seconds(3.9f);
			Assert.Equal("1000", Ons("FailGUI/Window/", "Text1", "AnewGame", "ContinueGame", "Close"));
			World.Seconds(0.2f);
			Assert.Equal(round == 0 ? "0111" : "1000", Ons("FailGUI/Window/", "Text1", "AnewGame", "ContinueGame", "Close"));
		}
		Assert.Empty(Host.Errors);
	}

	// PG's message by progress, and OnRiseOver's step of a maxed round; T4 (the award) has its own test above.
	[Theory]
	[InlineData(65, true, 0, "T1")]
	[InlineData(65, false, 0, "T2")]
	[InlineData(60, true, 0, "T3")]
	[InlineData(60, false, 12, "T5")]
	[InlineData(60, false, 7, "T6")]
	public void PassScreenPicksItsMessageByProgress(int force, bool max, int rounds, string shown)
	{
		World.Boot();
		GD gd = World.Gd;
		gd.initForceDirection = force;
		gd.isMaxStage = max;
		gd.pluginRestartStage = rounds;
		gd.isContinue = true;
		gd.isPass = true;
		// isContinue and isPass are both set before Start loads, so the scene opens on the pass
		// screen. Three frames let its start-up run.
		Application.LoadLevel("Start");
		World.Frames(3);
		// The names of the active T lines are joined, so matching one expected name also proves
		// the other five are off.
		Assert.Equal(shown, string.Concat(Enumerable.Range(1, 6).Where(i => On("PassGUI/Window/Dialog/T" + i)).Select(i => "T" + i)));
		World.Send("/BgUI/PassGUI", "OnRiseOver");
		Assert.False(gd.isMaxStage);
		// With isMaxStage set, OnRiseOver clears it, adds 5 to initForceDirection and 1 to
		// pluginRestartStage; for example, 65 and 0 become 70 and 1. Without it, both values stay
		// and the flag stays false.
		Assert.Equal(max ? force + 5 : force, gd.initForceDirection);
		Assert.Equal(max ? rounds + 1 : rounds, gd.pluginRestartStage);
		Assert.Empty(Host.Errors);
	}
}
