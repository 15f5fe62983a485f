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
				File.AppendAllText(file, "<");
			}
			World.Boot(dir);
			Assert.True(0 == World.Gd.bossStage, broken);
			Assert.Equal(broken == "xml" ? "1" : "3", Saved(dir, "ecItem").GetAttribute("ec"));
			Assert.Equal(broken != "xml", World.Gd.manyLaunches);
			Assert.Equal(6, Saved(dir, "List1").ChildNodes.Count);
		}
	}
}
