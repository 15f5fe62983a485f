// Starts the example's scenes in an empty world for each test, as a new start of the program.
// The engine's state is global, as in Unity, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	// The scripts' static fields as the program starts, put back on each Boot.
	static Dictionary<FieldInfo, object> initial;

	/// <summary>Starts "Start" on a save folder (a new one unless given) and runs its first frame.</summary>
	public static string Boot(string dir = null, string l1 = null, int seed = 1)
	{
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GD).Assembly.GetTypes())
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
					{
						initial[f] = f.GetValue(null) is Array ? ((Array)f.GetValue(null)).Clone() : f.GetValue(null);
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> f in initial)
		{
			f.Key.SetValue(null, f.Value is Array ? ((Array)f.Value).Clone() : f.Value);
		}
		dir = dir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
		Environment.SetEnvironmentVariable("LICENCE_L1", l1);
		Host.Reset(seed);
		Scenes.Register();
		Host.Start("Start");
		Host.Frame();
		return dir;
	}

	public static void Frames(int n) { Program.Frames(n); }
	public static void Seconds(float s) { Program.Frames((int)Math.Round(s / Host.Step)); }
	public static GameObject Find(string path) { return Program.Find(path, false); }
	public static T Get<T>(string path) where T : class { return Find(path).GetComponent<T>(); }
	public static void Send(string path, string method, string arg = null) { Program.Run(arg == null ? new[] { "send", path, method } : new[] { "send", path, method, arg }); }
	public static GD Gd { get { return GameObject.FindWithTag("GD").GetComponent<GD>(); } }
	public static Mg Mg { get { return GameObject.FindWithTag("Mg").GetComponent<Mg>(); } }
}
