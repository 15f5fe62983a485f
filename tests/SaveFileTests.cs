/*
 * Tests the save file at dd/st.xml under the directory World.Boot returns, and the progress values
 * that SetStageCount changes on World.Gd. Saved loads that file and returns one child of its root
 * by name: ecItem carries a count in its ec attribute, and List1 six Item elements. Progress joins
 * seven fields into one string, so each step is checked with a single comparison. Booting again
 * with the same directory shows what was read back.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
	static XmlElement Saved(string dir, string name)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(dir, "dd", "st.xml"));
		return doc.DocumentElement[name];
	}

	static string Progress(GD gd)
	{
		return gd.pluginRestartStage + " " + gd.pluginStageCount + " " + gd.weaponKinds + " " + gd.flushEnemyCounter + " " + gd.upgrade + " " + gd.isMaxStage + " " + gd.stageTime;
	}

	[Fact]
	public void ProgressSavedByExitIsLoadedAfterARestart()
	{
		string dir = World.Boot();
		Assert.Empty(UnityEngine.Host.Errors);
		Assert.True(File.Exists(Path.Combine(dir, "dd", "st.xml")));
		Assert.Equal("0", Saved(dir, "ecItem").GetAttribute("ec"));
		XmlElement list = Saved(dir, "List1");
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal("Item" + i, list.ChildNodes[i].Name);
		}
		GD gd = World.Gd;
		gd.pluginStageCount = 3;
		gd.initForceDirection = 65;
		gd.bossStage = 1234;
		// Seven calls starting from initForceDirection 65 give stageTime 65 + 5 * 7 = 100, along
		// with pluginRestartStage 7.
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
		Assert.Equal(3, gd.pluginStageCount);
		Assert.Equal(1234, gd.bossStage);
		Assert.Equal(65 + 5 * 7, gd.stageTime);
	}

	[Fact]
	public void ABrokenFileKeepsTheDefaultsAndIsWrittenAnewWithTheCountRaised()
	{
		foreach (string broken in new[] { "value", "Item2", "xml" })
		{
			string dir = World.Boot();
			World.Gd.bossStage = 7;
			World.Gd.StorageInfo();
			XmlElement list = Saved(dir, "List1");
			((XmlElement)list.PreviousSibling).SetAttribute("ec", "2");
			if (broken == "value")
			{
				((XmlElement)list.ChildNodes[3]).SetAttribute("v", "bad");
			}
			else if (broken != "xml")
			{
				list.RemoveChild(list[broken]);
			}
			string file = Path.Combine(dir, "dd", "st.xml");
			list.OwnerDocument.Save(file);
			if (broken == "xml")
			{
				// The trailing "<" stops the file from parsing. The count then starts over at 1
				// and manyLaunches stays false.
				File.AppendAllText(file, "<");
			}
			World.Boot(dir);
			// bossStage 7 was stored, but with any of the three breakages the default 0 is
			// expected.
			Assert.True(0 == World.Gd.bossStage, broken);
			Assert.Equal(broken == "xml" ? "1" : "3", Saved(dir, "ecItem").GetAttribute("ec"));
			Assert.Equal(broken != "xml", World.Gd.manyLaunches);
			Assert.Equal(6, Saved(dir, "List1").ChildNodes.Count);
		}
	}

	[Fact]
	public void SetStageCountWrapsAtTwentyAndAddsWeaponsAndEnemiesUpToTheirCaps()
	{
		World.Boot();
		GD gd = World.Gd;
		int[] rounds = { 4, 1, 15, 60, 40 };
		// From the defaults, four calls give stageTime 60 + 4 * 5 = 80. The twentieth call wraps
		// pluginRestartStage to 0, raises pluginStageCount to 2 and resets stageTime to 60.
		string[] after = { "4 1 4 9 False False 80", "5 1 5 9 True False 85", "0 2 6 12 True False 60", "0 5 11 21 True False 60", "0 5 11 24 False True 60" };
		for (int step = 0; step < rounds.Length; step++)
		{
			if (step == 4)
			{
				// With upgrade cleared, the last 40 calls leave it false and set isMaxStage
				// instead.
				gd.upgrade = false;
			}
			for (int i = 0; i < rounds[step]; i++)
			{
				gd.SetStageCount();
			}
			Assert.Equal(after[step], Progress(gd));
		}
	}

	[Fact]
	public void KeptObjectsAreMadeOnceAndSurviveLoadsToTheRoundAndBack()
	{
		World.Boot();
		GD gd = World.Gd;
		Mg mg = World.Mg;
		World.Send("/BgUI", "OnMS");
		foreach (string scene in new[] { "Game", "Start" })
		{
			for (int i = 0; i < 1500 && Host.Scene != scene; i++)
			{
				World.Frames(1);
			}
			World.Frames(1);
			Assert.Equal(scene, Host.Scene);
			Assert.Same(gd, World.Gd);
			Assert.Same(mg, World.Mg);
			// After each load the same two instances remain, each the only object with its tag.
			Assert.Single(GameObject.FindGameObjectsWithTag("GD"));
			Assert.Single(GameObject.FindGameObjectsWithTag("Mg"));
		}
		Assert.Empty(Host.Errors);
	}
}
