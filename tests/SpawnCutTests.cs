/*
 * Tests the objects that fly into a round and what cutting them does. Both the objects found in
 * the scene and counts on the CF and CA components of the main camera are checked. Round makes
 * twenty SetStageCount calls per stage before starting, so later stages can be tested. All finds
 * objects by name prefix. Cut drags the blade vertically through an object's screen point. Play
 * keeps cutting fruit that is clear of animals, so a round runs on while a check is made after
 * each move.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnCutTests
{
	static CF Cf { get { return Camera.main.GetComponent<CF>(); } }
	static CA Ca { get { return Camera.main.GetComponent<CA>(); } }
	static string Score { get { return World.Get<UILabel>("/BgUI/Frame/TopLeft/Score").text; } }

	// A round in play at a stage reached by passing rounds (20 passes a stage).
	static void Round(int stage)
	{
		World.Boot();
		// For example, Round(5) makes 80 calls. The 2.2 s then carry it past the 2 s splash.
		for (int i = 0; i < 20 * (stage - 1); i++) World.Gd.SetStageCount();
		World.Send("/BgUI", "OnMS");
		World.Seconds(2.2f);
	}

	/// <summary>
	/// A name matches if it starts with the prefix and either equals it or ends in ")". So
	/// "fruit3(Clone)" and "fruit" both match "fruit".
	/// </summary>
	static GameObject[] All(string name) { return Host.Objects.Where(g => g.name.StartsWith(name) && (g.name.EndsWith(")") || g.name == name)).ToArray(); }

	static void Until(Func<bool> done) { for (int i = 0; i < 900 && !done(); i++) World.Frames(1); }

	static GameObject Flying(string name)
	{
		// An object counts as flying once it is above y -3, clear of where objects appear below
		// -3.3.
		Until(() => All(name).Any(g => g.transform.position.y > -3f));
		return All(name).First(g => g.transform.position.y > -3f);
	}

	// A short vertical swipe of the blade through the object.
	static void Cut(GameObject g)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
		// The stroke runs from 60 pixels above the object to 60 below it.
		Program.Drag(p + new Vector3(0f, 60f, 0f), p - new Vector3(0f, 60f, 0f), 3);
	}

	// Plays until done, cutting each fruit that is clear of animals; check runs after each move.
	static void Play(Func<bool> done, Action check = null)
	{
		for (int i = 0; i < 900 && !done(); i++)
		{
			// Only fruit within 4 units of the middle, on team 0, and with no animal within 1.2
			// across and 2.5 up or down are cut, so a cut never also hits an animal.
			GameObject f = All("fruit").FirstOrDefault(x => Math.Abs(x.transform.position.y) < 4f && x.GetComponent<fruit>().team == 0
				&& !All("animal").Any(a => Math.Abs(a.transform.position.x - x.transform.position.x) < 1.2f && Math.Abs(a.transform.position.y - x.transform.position.y) < 2.5f));
			if (f != null) Cut(f); else World.Frames(1);
			if (check != null) check();
		}
	}

	[Fact]
	public void FruitGhostsAndGoldenApplesFlyInFromTheSidesWithinTheirLimits()
	{
		Round(5);
		var seen = new System.Collections.Generic.HashSet<GameObject>();
		Play(() => Time.time > 13.7f, () =>
		{
			GameObject[] fruit = All("fruit"), ghosts = All("ghost"), apples = All("goldApple");
			Assert.Equal(fruit.Length, Cf.createFruitTotal);
			Assert.InRange(fruit.Length, 0, 8);
			Assert.Equal(ghosts.Length, Cf.createGhostTotal);
			Assert.Equal(apples.Length, Cf.createGoldAppleTotal);
			Assert.InRange(ghosts.Length, 0, 2);
			Assert.InRange(apples.Length, 0, 2);
			// seen.Add passes an object only the first time it is met, so its start position and
			// speed are checked once, as it appears.
			foreach (GameObject g in fruit.Concat(ghosts).Concat(apples).Where(seen.Add))
			{
				Vector3 p = g.transform.position;
				// Each object has to appear below y -3.3 or beyond 8.2 to either side, and rise
				// faster than 10.
				Assert.True(p.y < -3.3f || Math.Abs(p.x) > 8.2f, g.name + p);
				Assert.True(g.rigidbody2D.velocity.y > 10f);
				Assert.Equal(0.03f, g.rigidbody2D.angularDrag, 4);
			}
		});
		Assert.All(seen.Where(g => g.GetComponent<fruit>() != null), g => Assert.Matches("^fruit[0-7]\\(Clone\\)$", g.name));
		Assert.Contains(seen, g => g.name == "ghost(Clone)");
		Assert.Contains(seen, g => g.name == "goldApple(Clone)");
		Assert.Equal(CF.leftSide, Cf.createReferee);
		Assert.Equal(CA.rightSide, Ca.createReferee);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BombBladeAndMissScoreOrCostOnceEach()
	{
		Round(1);
		Flying("animal");
		World.Send("/BgUI/Frame/BottomLeft/FaButton", "OnFaC");
		World.Seconds(1f);
		Assert.Equal("1", Score);
		Assert.Empty(All("fruit"));
		// The colour is read before the cut, to be matched against the explosion's tint.
		Color c = Flying("fruit").GetComponent<fruit>().color;
		Cut(Flying("fruit"));
		Assert.Equal("2", Score);
		Assert.Equal(c, All("explosion")[0].GetComponent<SpriteRenderer>().color);
		GameObject[] halves = All("half");
		Assert.Equal(2, halves.Length);
		// Each half's isLeft has to agree with it moving left.
		Assert.All(halves, h => Assert.Equal(h.GetComponent<fallScreen>().isLeft, h.rigidbody2D.velocity.x < 0f));
		World.Seconds(1.5f);
		Assert.Empty(All("explosion").Concat(All("half")));
		GameObject f = Flying("fruit");
		// Unity's conversion of a destroyed object to bool gives false, so this waits until the
		// uncut fruit is gone.
		Until(() => !f);
		World.Frames(1);
		Assert.Equal(1, myPublic.UnHitFruitNum);
		Assert.Equal(4, GeG.knivesLeft);
		Assert.Equal(Color.red, World.Get<UISprite>("/BgUI/Frame/TopRight/Knife1").color);
		// The miss costs one knife, reddens Knife1, counts once in UnHitFruitNum, and leaves a
		// miss mark at y -4.5.
		Assert.Equal(-4.5f, All("miss")[0].transform.position.y, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AnimalsArePinnedOrCutAtACostOrFallAway()
	{
		Round(1);
		World.Send("/BgUI/Frame/BottomLeft/FkButton", "OnFkC");
		GameObject a = Flying("animal");
		// The pinned animal gains a hinge whose connected body is tagged arrow. It scores 1 and
		// leaves CA's createObjectTotal at 0.
		Until(() => a.GetComponent<HingeJoint2D>() != null);
		World.Frames(4);
		Assert.Equal("1", Score);
		Assert.Equal("arrow", a.GetComponent<HingeJoint2D>().connectedBody.tag);
		Assert.Single(All("animalSoundObject"));
		Assert.Equal(0, Ca.createObjectTotal);
		Until(() => !a);
		// Play goes on until an animal rises above 0.5, which is expected to have fallKind
		// downSide.
		Play(() => All("animal").Any(g => g.transform.position.y > 0.5f));
		a = All("animal")[0];
		Assert.Equal(CA.downSide, a.GetComponent<AL>().fallKind);
		AudioClip sound = a.GetComponent<AL>().animalSound;
		int score = SU.soCount;
		Cut(a);
		World.Frames(3);
		// Cutting an animal costs a point; a score of 5, for example, shows 4. It also costs a
		// knife.
		Assert.Equal((score - 1).ToString(), Score);
		Assert.Equal(4, GeG.knivesLeft);
		Assert.Equal(Color.red, All("digit")[0].transform.FindChild("sprite/sprite2_down").GetComponent<SpriteRenderer>().color);
		Assert.Equal(-4.5f, All("scoreMark")[0].transform.position.y, 3);
		Assert.Equal(new[] { "animal0a", "animal0b" }, All("half").Select(h => h.GetComponent<SpriteRenderer>().sprite.name));
		Assert.Equal(sound, All("animalSoundObject")[0].GetComponent<AudioSource>().clip);
		// The next animal is left uncut to fall away, after which CA's createObjectTotal is back
		// to 0.
		Play(() => All("animal").Any());
		a = All("animal")[0];
		Play(() => !a);
		Assert.Equal(0, Ca.createObjectTotal);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SidesSkipTheAnimalsSidePenaltiesStopAtZeroEdgesPushInward()
	{
		Round(5);
		Play(() => Time.time > 10.7f);
		// With the animals' side set to left, the next side chosen for fruit is expected to be the
		// right.
		Ca.createReferee = CA.leftSide;
		Play(() => Time.time > 12.2f);
		Assert.Equal(CF.rightSide, Cf.createReferee);

		Round(5);
		foreach (int side in new[] { CF.downSide, CF.leftSide })
		{
			GameObject f = (GameObject)UnityEngine.Object.Instantiate(Cf.hitObj[0], new Vector3(-9.5f, 0f, -9f), Quaternion.identity);
			GameObject a = (GameObject)UnityEngine.Object.Instantiate(Ca.hitObj[0], new Vector3(-9.5f, 2f, -9f), Quaternion.identity);
			// The chained assignment gives the fruit and the animal the same side.
			f.GetComponent<fruit>().isFly = a.GetComponent<AL>().fallKind = side;
			World.Frames(8);
			// Both objects sit beyond the left edge at x -9.5. With downSide they are pushed
			// right, back toward the middle; with leftSide they are not.
			Assert.Equal(side == CF.downSide, f.rigidbody2D.velocity.x > 0f);
			Assert.Equal(side == CF.downSide, a.rigidbody2D.velocity.x > 0f);
			UnityEngine.Object.Destroy(f);
			UnityEngine.Object.Destroy(a);
		}
		// With one knife left, cutting an animal takes knives to 0 and the score is expected to
		// stay at 0.
		GeG.knivesLeft = 1;
		Cut(Flying("animal2"));
		Assert.Equal(0, GeG.knivesLeft);
		Assert.Equal(0, SU.soCount);
	}
}
