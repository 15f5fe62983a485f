using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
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
		World.Frames(1);
	}

	[Fact]
	public void MainMenuShowsAloneOnItsLayersWithMusic()
	{
		World.Boot();
		Assert.Equal("MainGUI", Shown());
		Camera cam = World.Get<Camera>("/UI Camera");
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
			World.Get<UIScrollBar>("/BgUI/HelpGUI/Scroll Bar").value = 0.7f;
			World.Send("/BgUI", "OnMH");
			Assert.Equal("HelpGUI", Shown());
			Assert.Equal(0f, World.Get<UIScrollBar>("/BgUI/HelpGUI/Scroll Bar").value);
			Assert.Equal(1 << 12, (int)World.Get<UICamera>("/UI Camera").eventReceiverMask);
			Assert.Equal(i < 10 ? "10" : "01", Ons("HelpGUI/Scroll View/Grid/Item2/", "T1", "T2"));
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
		Assert.Equal("sword_01 1/4 1", sword.spriteName + " " + id.text + " " + World.Get<UISlider>(slider).value);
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
		World.Find("/BgUI/DialogGUI/Window/T1").SetActive(true);
		World.Send("/BgUI", "OnBUI");
		Assert.Equal("DialogGUI", Shown());
		Assert.Equal("0011", Ons("DialogGUI/Window/", "T1", "T2", "T3", "Close"));
		Assert.Equal(3, gd.DialogIndex);
		World.Send("/BgUI", "OnBUI");
		Assert.Equal("MainGUI", Shown());
		Escape();
		Assert.Equal("DialogGUI", Shown());
		gd.bossStage = 42;
		World.Send("/BgUI", "OnDgO");
		Assert.True(Host.QuitRequested);
		Assert.False(gd.ads.isPlaying);
		Assert.Empty(Host.Errors);
		World.Boot(dir);
		Assert.Equal(42, World.Gd.bossStage);
	}
}
