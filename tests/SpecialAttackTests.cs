/*
 * Tests for the special attacks, which work by sending button messages through World, stepping
 * frames, and then inspecting Host.Objects by name or tag. The tests check transforms, velocities,
 * audio, button colours and the Locked flag. Play boots a fresh world for each run, so game state
 * from one run cannot carry into the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialAttackTests
{
	const string B = "/BgUI/Frame/BottomLeft/";
	static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f, 1f);
	/// <summary>
	/// Read anew on each access, so an assertion sees the flag as of the last stepped frame.
	/// </summary>
	static bool Locked { get { return Camera.main.GetComponent<myPublic>().start; } }
	/// <summary>
	/// A snapshot of Host.Objects at the call; objects matching by either name or tag are returned.
	/// </summary>
	static GameObject[] All(string name) { return Host.Objects.Where(g => g.name == name || g.tag == name).ToArray(); }
	static float Dist(Vector3 a, Vector3 b) { return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z)); }
	/// <summary>
	/// A tolerance of 0.01 absorbs float rounding in positions and velocities.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b) { return Dist(a, b) < 0.01f; }

	/// <summary>
	/// Waiting 2.1 seconds after the two frames moves the GUI state from init_Start to init_Play,
	/// as StartTests checks; without it, attack buttons do nothing.
	/// </summary>
	static void Play(int level = 1)
	{
		World.Boot();
		World.Gd.pluginStageCount = level;
		World.Send("/BgUI", "OnMS");
		World.Frames(2);
		World.Seconds(2.1f);
	}

	[Fact]
	public void AirStrikeSweepsNineteenBombFansAndStopsAtGameOver()
	{
		Play(3);
		World.Send(B + "FaButton", "OnFaC");
		World.Frames(1);
		Transform plane = All("plane(Clone)").Single().transform;
		Assert.True(Near(plane.position, new Vector3(0f, -4.5f, -9f)));
		World.Frames(3);
		Assert.Equal(85f, plane.eulerAngles.z, 2);
		GameObject[] bombs = All("explosion");
		// The three bombs of a fan sit at the plane's 85 degrees and 10 degrees to either side of
		// it.
		Assert.Equal(new[] { 75.0, 85, 95 }, bombs.Select(b => System.Math.Round(b.transform.eulerAngles.z)).OrderBy(z => z));
		// Velocity divided by 20 equals the bomb's up vector, so it flies at speed 20 along its
		// facing.
		Assert.All(bombs, b => Assert.True(Near((Vector3)b.rigidbody2D.velocity / 20f, b.transform.up)));
		Assert.All(bombs, b => Assert.True(Dist(b.transform.position, plane.position + plane.up) < 0.5f));
		Assert.Contains(Host.Objects, g => g.name == "One shot audio" && g.audio.clip.name == "plane");
		// Explosions can vanish between checks, so each stepped frame adds what it sees; the set
		// counts an explosion seen over several frames only once.
		HashSet<GameObject> laid = new HashSet<GameObject>(bombs);
		System.Action<int> frames = n => { for (int i = 0; i < n; i++) { World.Frames(1); laid.UnionWith(All("explosion")); } };
		frames(25);
		// The plane swings from 85 to 275 degrees in 25 frames, then back in 27.
		Assert.Equal(275f, plane.eulerAngles.z, 2);
		frames(27);
		Assert.Equal(85f, plane.eulerAngles.z, 2);
		frames(2);
		// 57 bombs are 19 fans of 3.
		Assert.Equal(57, laid.Count);
		Assert.Empty(All("plane(Clone)"));
		// The lock holds for 56 frames after the plane is gone and clears on the next frame.
		World.Frames(56);
		Assert.True(Locked);
		World.Frames(1);
		Assert.False(Locked);

		World.Send(B + "FaButton", "OnFaC");
		World.Frames(10);
		World.Mg.PlayFailed();
		World.Frames(1);
		Assert.Empty(All("plane(Clone)"));
		Assert.False(Locked);
		// The spent button stays grey (0.5, 0.5, 0.5) after PlayFailed ends the strike.
		Assert.Equal(Grey, World.Get<UISprite>(B + "FaButton").color);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FlowerOpensAComboWhereItLands()
	{
		// The flower is fired, then PlayFailed is called within three frames, so no flower remains
		// afterwards.
		Play(3);
		World.Send(B + "FbButton", "OnFbC");
		World.Frames(3);
		World.Mg.PlayFailed();
		World.Frames(1);
		Assert.Empty(All("flower(Clone)"));

		Play(3);
		World.Send(B + "FbButton", "OnFbC");
		World.Frames(2);
		Transform flower = All("flower(Clone)").Single().transform;
		Vector3 to = flower.GetComponent<BB>().newPosition;
		// The landing target lies within 3.56 on x and 2 on y.
		Assert.True(System.Math.Abs(to.x) <= 3.56f && System.Math.Abs(to.y) <= 2f);
		Assert.NotEqual(0f, flower.eulerAngles.z);
		World.Frames(18);
		Assert.Empty(All("flower(Clone)"));
		Assert.True(SU.combos);
		GameObject fx = All("flowerEffect(Clone)").Single();
		Assert.True(Near(fx.transform.position, to));
		Assert.True(Near(fx.transform.localScale, new Vector3(3f, 3f, 1f)));
		Assert.True(fx.GetComponent<Animator>().enabled);
		// Not every object has an audio source or clip, hence the null-conditional checks.
		Assert.Contains(Host.Objects, g => g.audio?.clip?.name == "wait" && g.audio.isPlaying);
		World.Frames(40);
		Assert.True(Locked);
		World.Frames(1);
		Assert.False(Locked);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MissileSalvoFansOutFiresAndLeavesTheScreen()
	{
		Play();
		World.Send(B + "FkButton", "OnFkC");
		World.Frames(1);
		Assert.Equal(2, All("arrow").Length);
		Assert.Equal("attackFront", Camera.main.audio.clip.name);
		World.Frames(4);
		GameObject[] m = All("arrow");
		Assert.Equal(9, m.Length);
		// After five frames, all nine missiles sit on a circle of radius 1.2 around (0, -5, -9).
		Assert.All(m, g => Assert.Equal(1.2f, Dist(g.transform.position, new Vector3(0f, -5f, -9f)), 3));
		World.Frames(9);
		Assert.All(m, g => Assert.True(Near(g.rigidbody2D.velocity, Vector3.zero)));
		World.Frames(1);
		// Missiles rest for 9 frames, then move at speed 20 opposite their right vector.
		Assert.All(m, g => Assert.True(Near((Vector3)g.rigidbody2D.velocity / -20f, g.transform.right)));
		Assert.Equal("attackLaunch", Camera.main.audio.clip.name);
		Assert.False(m[0].GetComponent<outOfScreen>().enabled);
		World.Frames(2);
		Assert.All(m, g => Assert.True(g.GetComponent<outOfScreen>().enabled && g.transform.FindChild("TopTrail").GetComponent<SpriteRenderer>().enabled));
		World.Frames(30);
		Assert.Empty(All("arrow"));
		Assert.True(Locked);
		World.Frames(9);
		Assert.False(Locked);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OneAttackAtATimeOnlyInPlayAndSpentButtonsGoGrey()
	{
		World.Boot();
		World.Send("/BgUI", "OnMS");
		World.Frames(2);
		// Before the 2.1 seconds have passed, the button neither locks nor fires.
		World.Send(B + "FkButton", "OnFkC");
		World.Frames(1);
		Assert.False(Locked);
		Assert.Empty(All("arrow"));
		World.Seconds(2.1f);
		World.Send(B + "FkButton", "OnFkC");
		World.Send(B + "FaButton", "OnFaC");
		World.Send(B + "FbButton", "OnFbC");
		World.Frames(1);
		// Of three clicks in one frame, only the missile salvo starts.
		Assert.Equal(2, All("arrow").Length);
		Assert.Empty(All("plane(Clone)"));
		Assert.Empty(All("flower(Clone)"));
		Assert.Equal(Color.white, World.Get<UISprite>(B + "FbButton").color);
		World.Frames(60);
		// While the flower runs, the missile click is ignored.
		World.Send(B + "FbButton", "OnFbC");
		World.Send(B + "FkButton", "OnFkC");
		World.Frames(1);
		Assert.Single(All("flower(Clone)"));
		Assert.Empty(All("arrow"));
		Assert.Equal(Grey, World.Get<UISprite>(B + "FbButton").color);
		World.Frames(60);
		// A second flower click in the same round does nothing.
		World.Send(B + "FbButton", "OnFbC");
		World.Frames(1);
		Assert.False(Locked);
		Assert.Empty(All("flower(Clone)"));
		Assert.Empty(Host.Errors);
	}
}
