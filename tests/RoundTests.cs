/*
 * Tests a round in the Game scene, opened from the menu with OnMS after fields on World.Gd are
 * set. Round passes a seed to World.Boot and sets the stage count and stage time. After its two
 * frames, the splash banner is up and play has not begun. Tests then move time with World.Seconds
 * or Frames, or set static state on GeG and SU, to drive the round to a pass, a time-out, a pause
 * or a loss. They check HUD labels, knife colours, playing clips, spawned clones and the return to
 * Start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The round, played in the example's Game scene opened from the menu.
public class RoundTests
{
	/// <summary>
	/// The field is named Time_ because a member named Time would hide UnityEngine.Time, which
	/// these tests read.
	/// </summary>
	const string Banner = "/BgUI/Frame/Center/ShowPassScore", Score = "/BgUI/Frame/TopLeft/Score", Time_ = "/BgUI/Frame/TopLeft/Time";

	/// <summary>Boots, sets GD as given, opens the round from the menu; the splash is up.</summary>
	static GD Round(int seed = 1, int stage = 1, int time = 60)
	{
		World.Boot(null, null, seed);
		GD gd = World.Gd;
		gd.pluginStageCount = stage;
		gd.stageTime = time;
		World.Send("/BgUI", "OnMS");
		World.Frames(2);
		return gd;
	}

	static bool Shown(string path) { return World.Find(path).activeInHierarchy; }
	static string Text(string path) { return World.Get<UILabel>(path).text; }
	static Color Knife(int i) { return World.Get<UISprite>("/BgUI/Frame/TopRight/Knife" + i).color; }
	static GameObject Clone(string name) { return Host.Objects.FirstOrDefault(g => g.name == name + "(Clone)"); }
	/// <summary>
	/// Any object counts whose AudioSource has a clip of that name and is playing, whichever object
	/// it sits on.
	/// </summary>
	static bool Playing(string clip) { return Host.Objects.Any(g => g.GetComponent<AudioSource>() != null && g.GetComponent<AudioSource>().clip != null && g.GetComponent<AudioSource>().clip.name == clip && g.GetComponent<AudioSource>().isPlaying); }
	/// <summary>
	/// The key is only handled in a frame, so one frame is played after it.
	/// </summary>
	static void Escape() { Host.Key(KeyCode.Escape); World.Frames(1); }

	[Fact]
	public void RoundOpensOnTheSplashThenPlays()
	{
		World.Boot();
		GD gd = World.Gd;
		gd.nowSwordIndex = 2;
		gd.gameVolume = 0.5f;
		gd.bossStage = 7;
		gd.pluginStageCount = 3;
		World.Send("/BgUI", "OnMS");
		World.Frames(2);
		Assert.Equal(GeG.init_Start, GeG.currentGuiState);
		Assert.Equal(5, GeG.knivesLeft);
		Assert.True(Shown(Banner));
		Assert.Equal("60分过关!", Text(Banner));
		// The star label shows bossStage 7.
		Assert.Equal("7", Text(Score + "/StarLevel"));
		Assert.True(Playing("bgm2"));
		Assert.Equal(0.5f, gd.ads.volume);
		// nowSwordIndex 2 is expected to show as haveSwords 2.
		Assert.Equal(2, Camera.main.GetComponent<weapon>().haveSwords);
		SpriteRenderer bg = World.Get<SpriteRenderer>("/background");
		// pluginStageCount 3 selects background3.
		Assert.Equal("background3", bg.sprite.name);
		// The background's world bounds, projected to the screen, have to span its width and
		// height to two decimals, so it fills the view at any size.
		Vector3 size = Camera.main.WorldToScreenPoint(bg.bounds.max) - Camera.main.WorldToScreenPoint(bg.bounds.min);
		Assert.Equal(Screen.width, size.x, 2);
		Assert.Equal(Screen.height, size.y, 2);
		// The splash lasts 2 s: the round is still in init_Start at 1.9 s and in init_Play at 2.1
		// s.
		World.Seconds(1.9f);
		Assert.Equal(GeG.init_Start, GeG.currentGuiState);
		World.Seconds(0.2f);
		Assert.Equal(GeG.init_Play, GeG.currentGuiState);
		Assert.False(Shown(Banner));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CombosGiveBonusesAndAKnifeAndTheTargetPasses()
	{
		GD gd = Round(time: 12);
		World.Seconds(2.1f);
		while (GeG.knivesLeft == 5) World.Frames(1);
		// The count after the first lost knife is kept, so the knife the combo gives back can be
		// checked.
		int left = GeG.knivesLeft;
		SU.combos = true;
		World.Seconds(1.5f);
		// The combo stays on while soCntSpe is 0. Setting it to 6 lets the combo end.
		Assert.True(SU.combos);
		SU.soCntSpe = 6;
		while (SU.combos) World.Frames(1);
		World.Frames(1);
		Assert.Equal("8", Text(Score));
		Assert.Equal("digit8", Clone("digit").transform.FindChild("sprite/sprite2_down").GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(Playing("number"));
		Assert.Equal(left + 1, GeG.knivesLeft);
		// Knives redden from Knife1 upward, so the one given back is Knife(5 - left); for example,
		// left 4 turns Knife1 white again.
		Assert.Equal(Color.white, Knife(5 - left));
		GameObject knife = GameObject.FindWithTag("flyKnife");
		Assert.True(knife.GetComponent<outOfScreen>().enabled);
		Assert.True(knife.transform.FindChild("TopTrail").GetComponent<SpriteRenderer>().enabled);
		Assert.True(knife.transform.FindChild("ButtomTrail").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Playing("flySword"));
		// Four more cuts reach stageTime.
		SU.soCount += 4;
		// Six frames let the added cuts be counted and the round end.
		World.Frames(6);
		Assert.Equal("12", Text(Score));
		Assert.True(gd.isPass);
		Assert.Equal(GeG.init_Over, GeG.currentGuiState);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TimerCountsDownInPlayTurnsRedAndEndsTheRound()
	{
		// Seed 15: the trial's time-out comes no earlier than the clock's 0.
		GD gd = Round(15, 1, 5);
		// The clock holds 00:10 through the splash and starts counting only once play begins.
		Assert.Equal("00:10", Text(Time_));
		World.Seconds(1.9f);
		Assert.Equal("00:10", Text(Time_));
		Assert.Equal(Color.white, World.Get<UILabel>(Time_).gradientTop);
		World.Seconds(0.2f);
		Assert.Equal("00:09", Text(Time_));
		// The top gradient turns from white to red at the first tick.
		Assert.Equal(Color.red, World.Get<UILabel>(Time_).gradientTop);
		World.Seconds(9f);
		Assert.Equal("00:00", Text(Time_));
		Assert.False(gd.isPass);
		Assert.Equal(GeG.init_Over, GeG.currentGuiState);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseAndTheInGameScreensStopAndResumePlay()
	{
		// The round uses seed 4 at stage 5. After 8.1 s a ghost is on screen, so the pause can be
		// checked against it.
		GD gd = Round(4, 5);
		World.Seconds(8.1f);
		Rigidbody2D ghost = GameObject.FindWithTag("ghost").rigidbody2D;
		// Pausing stops time, music and the ghost, whose velocity and gravityScale both drop to 0.
		World.Send("/BgUI", "OnPUI");
		Assert.True(Shown("/BgUI/PauseGUI"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(gd.ads.isPlaying);
		Assert.Equal(0f, ghost.velocity.y);
		Assert.Equal(0f, ghost.gravityScale);
		Assert.False(Shown("/BgUI/Frame/BottomRight/PauseButton"));
		World.Send("/BgUI", "OnStUI");
		Assert.Equal(dravavex.Gid.strW[0], World.Get<UISprite>("/BgUI/SetGUI/Window/Weapon/WeaponSprite").spriteName);
		Assert.Equal("1/4", Text("/BgUI/SetGUI/Window/Weapon/ID"));
		Assert.Equal(1f, World.Get<UISlider>("/BgUI/SetGUI/Window/Volume/Horizontal Slider").value);
		// The volume set while paused reaches the main camera's AudioSource once back is pressed.
		Program.Run(new[] { "set", "/BgUI/SetGUI/Window/Volume/Horizontal Slider", "0.25" });
		World.Send("/BgUI", "OnBUI");
		Assert.Equal(0.25f, Camera.main.GetComponent<AudioSource>().volume);
		World.Get<UIScrollBar>("/BgUI/HelpGUI/Scroll Bar").value = 0.6f;
		World.Send("/BgUI", "OnHUI");
		Assert.True(Shown("/BgUI/HelpGUI"));
		Assert.Equal(0f, World.Get<UIScrollBar>("/BgUI/HelpGUI/Scroll Bar").value);
		World.Send("/BgUI", "OnBUI");
		Assert.True(Shown("/BgUI/PauseGUI"));
		// Escape from the pause screen resumes play with the time scale at 1 and the music
		// playing.
		Escape();
		Assert.Equal(GeG.init_Play, GeG.currentGuiState);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(gd.ads.isPlaying);
		Assert.True(Shown("/BgUI/Frame/BottomRight/PauseButton"));
		Assert.False(Shown("/BgUI/PauseGUI"));
		// A dialog with Close can be shut by Escape, and play goes on.
		World.Send("/BgUI", "SwDg", "3");
		Assert.True(Shown("/BgUI/DialogGUI/Window/Close"));
		Escape();
		Assert.False(Shown("/BgUI/DialogGUI"));
		Assert.Equal(GeG.init_Play, GeG.currentGuiState);
		World.Send("/BgUI", "SwDg", "1");
		Assert.True(Shown("/BgUI/DialogGUI/Window/T2"));
		// After SwDg 4 the dialog has no Close, so Escape leaves it open and only OnDgO ends it,
		// by quitting.
		World.Send("/BgUI", "SwDg", "4");
		Assert.True(Shown("/BgUI/DialogGUI/Window/T1"));
		Assert.False(Shown("/BgUI/DialogGUI/Window/Close"));
		Escape();
		Assert.True(Shown("/BgUI/DialogGUI"));
		World.Send("/BgUI", "OnDgO");
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AWonRoundPlaysStarsAndOpensPassGui()
	{
		GD gd = Round(time: 8);
		// pluginRestartStage 11 and revivesCount 2 are set so the pass can be seen to raise one to
		// 12 and reset the other to 0.
		gd.pluginRestartStage = 11;
		GD.revivesCount = 2;
		World.Seconds(2.1f);
		// The combo flag and soCntSpe are set right after the splash, so the round passes quickly.
		SU.combos = true;
		SU.soCntSpe = 6;
		while (GeG.currentGuiState != GeG.init_Over) World.Frames(1);
		while (Clone("star") == null) World.Frames(1);
		Assert.True(gd.isPass);
		Assert.True(Playing("passOver"));
		Assert.False(World.Mg.canMove);
		GameObject first = Clone("star");
		// The first star clone is yellow and plays its own sound.
		Assert.Equal(new Color(1f, 1f, 0f, 1f), first.GetComponent<SpriteRenderer>().color);
		Assert.True(first.audio.isPlaying);
		World.Seconds(1.25f);
		// Unity's == treats a destroyed object as null, so this checks that the star is gone
		// within 1.25 s.
		Assert.True(first == null);
		World.Seconds(2f);
		Assert.Equal("Start", Host.Scene);
		Assert.True(Shown("/BgUI/PassGUI"));
		Assert.Equal(12, gd.pluginRestartStage);
		Assert.Equal(0, GD.revivesCount);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void KnivesReddenOneByOneAndLossesCycleRevivesCount()
	{
		World.Boot();
		// revivesCount is expected to go 1, 2, 3 over three lost rounds and then back to 1.
		foreach (int revives in new[] { 1, 2, 3, 1 })
		{
			World.Send("/BgUI", "OnMS");
			World.Frames(2);
			while (GeG.currentGuiState != GeG.init_Over)
			{
				int left = GeG.knivesLeft;
				World.Frames(1);
				// Colours are checked only on frames where the count stayed the same. For example,
				// left 3 means Knife1 and Knife2 are red and Knife3 to Knife5 are white.
				for (int i = 1; i <= 5 && left == GeG.knivesLeft; i++)
				{
					Assert.Equal(i <= 5 - left ? Color.red : Color.white, Knife(i));
				}
			}
			// The fail clip is checked one frame after init_Over.
			World.Frames(1);
			Assert.False(World.Gd.isPass);
			Assert.True(Playing("failOver"));
			World.Seconds(3.1f);
			Assert.Equal("Start", Host.Scene);
			Assert.True(Shown("/BgUI/FailGUI"));
			Assert.Equal(revives, GD.revivesCount);
		}
		Assert.Empty(Host.Errors);
	}
}
