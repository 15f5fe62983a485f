// Stand-in for the Unity engine: the Android bridge. "com.unity3d.player.UnityPlayer".currentActivity
// is a stand-in activity that answers the game's calls on the next frame by SendMessage to the
// scene object named GameConnector, each answer taken from this machine.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public virtual void Call(string methodName, params object[] args)
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName) where T : class
		{
			return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new StandInActivity() as T : null;
		}
	}

	/// <summary>
	/// Answers LycUNtS with the network state ("1" when a network interface is up), LycUCVC with
	/// this machine's name, OS version and the process id as the port, LycUCAS with a new token and
	/// LycUCid with the machine id.
	/// </summary>
	class StandInActivity : AndroidJavaObject
	{
		public override void Call(string methodName, params object[] args)
		{
			switch (methodName)
			{
			case "LycUNtS":
				Answer("LycANtS", NetworkInterface.GetIsNetworkAvailable() ? "1" : "0");
				break;
			case "LycUCVC":
				Answer("LycAcvc", Environment.MachineName + "," + Environment.OSVersion.VersionString + "," + (ushort)Environment.ProcessId);
				break;
			case "LycUCAS":
				Answer("LycACAS", Guid.NewGuid().ToString("N"));
				break;
			case "LycUCid":
				Answer("LycAid", File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName);
				break;
			}
		}

		static void Answer(string method, string value)
		{
			Host.Later(() =>
			{
				GameObject go = GameObject.Find("GameConnector");
				if (go != null)
				{
					go.SendMessage(method, value);
				}
			});
		}
	}
}
