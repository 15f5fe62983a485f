// The start: loads "Start" as Unity loads its first scene, then runs the game from typed commands,
// one a line, and prints after each what the player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.Reset(1);
		Host.Start("Start");
		Host.Frame();
		Console.WriteLine(Status());
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				string said = Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
				if (said.Length > 0)
				{
					Console.WriteLine(said);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("cannot do that: " + e.Message);
			}
			Console.WriteLine(Status());
		}
		if (Host.QuitRequested)
		{
			Console.WriteLine("the game quit (Application.Quit)");
		}
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command and returns what it prints besides the status line.</summary>
	public static string Run(string[] a)
	{
		switch (a.Length > 0 ? a[0] : "")
		{
		case "frames":
			Frames(int.Parse(a[1]));
			return "";
		case "send":
			Find(a[1], true).SendMessage(a[2], a.Length > 3 ? a[3] : null);
			return "";
		case "key":
			Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
			Frames(1);
			return "";
		case "drag":
			Drag(new Vector3(Num(a[1]), Num(a[2]), 0f), new Vector3(Num(a[3]), Num(a[4]), 0f), int.Parse(a[5]));
			return "";
		case "set":
			GameObject slider = Find(string.Join(" ", a, 1, a.Length - 2), true);
			UIScrollBar bar = slider.GetComponent<UIScrollBar>();
			if (bar != null)
			{
				bar.value = Num(a[a.Length - 1]);
				return "";
			}
			slider.GetComponent<UISlider>().value = Num(a[a.Length - 1]);
			if (Scenes.OnChange.ContainsKey(slider))
			{
				Scenes.OnChange[slider].Key.SendMessage(Scenes.OnChange[slider].Value);
			}
			return "";
		case "show":
			return Show(Find(string.Join(" ", a, 1, a.Length - 1), false));
		case "list":
			return string.Join("\n", Host.Objects.Where(go => go.GetComponent<Rigidbody2D>() != null).Select(go => go.name + " " + go.transform.position));
		default:
			return "unknown command: " + string.Join(" ", a);
		}
	}

	/// <summary>Runs frames until the count is done or a script quits.</summary>
	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Host.QuitRequested; i++)
		{
			Host.Frame();
		}
	}

	/// <summary>Holds the mouse button and moves it over n frames from one screen point to another, then lets go.</summary>
	public static void Drag(Vector3 from, Vector3 to, int n)
	{
		for (int i = 1; i <= n; i++)
		{
			Host.Mouse(from + (to - from) * ((float)i / n), true);
			Frames(1);
		}
		Host.Mouse(to, false);
		Frames(1);
	}

	/// <summary>The object at a path from a root ("/BgUI/SetGUI"); a button press needs it active.</summary>
	public static GameObject Find(string path, bool active)
	{
		string[] parts = path.TrimStart('/').Split(new char[] { '/' }, 2);
		GameObject root = Host.Objects.FirstOrDefault(go => go.transform.parent == null && go.name == parts[0]);
		Transform t = root == null ? null : parts.Length > 1 ? root.transform.FindChild(parts[1]) : root.transform;
		if (t == null || active && !t.gameObject.activeInHierarchy)
		{
			throw new ArgumentException("no " + (active ? "active " : "") + "object at " + path);
		}
		return t.gameObject;
	}

	static string Show(GameObject go)
	{
		string s = go.name + (go.activeInHierarchy ? " shown" : " hidden");
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UISlider slider = go.GetComponent<UISlider>();
		if (label != null)
		{
			s += " text \"" + label.text + "\" colour " + label.gradientTop;
		}
		if (sprite != null)
		{
			s += " sprite \"" + sprite.spriteName + "\" colour " + sprite.color;
		}
		if (slider != null)
		{
			s += " slider " + slider.value.ToString(CultureInfo.InvariantCulture);
		}
		UIScrollBar scroll = go.GetComponent<UIScrollBar>();
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
		AudioSource audio = go.GetComponent<AudioSource>();
		if (scroll != null)
		{
			s += " scroll " + scroll.value.ToString(CultureInfo.InvariantCulture);
		}
		if (renderer != null)
		{
			s += " sprite \"" + (renderer.sprite == null ? "" : renderer.sprite.name) + "\"";
		}
		if (audio != null)
		{
			s += " sound \"" + (audio.clip == null ? "" : audio.clip.name) + "\"" + (audio.isPlaying ? " playing" : " stopped");
			s += " volume " + audio.volume.ToString(CultureInfo.InvariantCulture);
		}
		return s;
	}

	/// <summary>The scene, the time, GeG's state and knives, and the score and time labels.</summary>
	public static string Status()
	{
		string s = "[" + Host.Scene + "] t=" + Time.time.ToString("F2", CultureInfo.InvariantCulture);
		if (GameObject.FindWithTag("BgUI") != null && GameObject.FindWithTag("BgUI").GetComponent<GeG>() != null)
		{
			s += " state=" + GeG.currentGuiState + " knives=" + GeG.knivesLeft;
			s += " score=" + Find("/BgUI/Frame/TopLeft/Score", false).GetComponent<UILabel>().text;
			s += " time=" + Find("/BgUI/Frame/TopLeft/Time", false).GetComponent<UILabel>().text;
		}
		return s;
	}
}
