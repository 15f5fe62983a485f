// Stand-in for the Unity engine: Application, Time, Screen and Input. The host sets the screen
// size and the input (Host.Key, Host.Mouse) and reads the quit flag (Host.QuitRequested).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The setting PERSISTENT_DATA_PATH, else a folder of the user's own.</summary>
		public static string persistentDataPath
		{
			get
			{
				return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game-data");
			}
		}

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Host.RequestLoad(name);
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
		}
	}

	public static class Time
	{
		/// <summary>Game time in seconds; it stands still while timeScale is 0.</summary>
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static Vector3 mousePos;
		internal static bool held;

		public static Vector3 mousePosition { get { return mousePos; } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && held; }

		internal static void Clear()
		{
			keysDown.Clear();
			mousePos = Vector3.zero;
			held = false;
		}
	}
}
