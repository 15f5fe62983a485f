// The host's part of the two scenes, "Start" and "Game": the objects, components, children, tags,
// layers, prefabs and public field values that the scripts look up, with blank placeholder art
// (sprites of a size, silent clips of a length). Nothing else.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>Where a slider reports a change, as its onChange does in the editor: the object and method.</summary>
	public static readonly Dictionary<GameObject, KeyValuePair<GameObject, string>> OnChange = new Dictionary<GameObject, KeyValuePair<GameObject, string>>();

	/// <summary>The port of the licence server stand-in that L1 names unless the setting LICENCE_L1 says otherwise.</summary>
	public const int LicencePort = 47031;

	public static void Register()
	{
		Host.Register("Start", BuildStart);
		Host.Register("Game", BuildGame);
	}

	static GameObject Obj(string name, string tag = "Untagged", int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.layer = layer;
		return go;
	}

	/// <summary>The child at the path under root, made (with the root's layer) where missing.</summary>
	static GameObject Child(GameObject root, string path, bool active = true)
	{
		Transform t = root.transform;
		foreach (string part in path.Split('/'))
		{
			Transform next = t.FindChild(part);
			if (next == null)
			{
				GameObject go = Obj(part, "Untagged", root.layer);
				go.transform.parent = t;
				next = go.transform;
			}
			t = next;
		}
		t.gameObject.SetActive(active);
		return t.gameObject;
	}

	static Sprite Art(string name) { return new Sprite(name, 1f, 1f); }
	static AudioClip Sound(string name, float length = 0.5f) { return new AudioClip(name, length); }

	static T With<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	/// <summary>A prefab: a blank sprite, and for a body that flies a Rigidbody2D and a collider.</summary>
	static GameObject Prefab(string name, string tag = "Untagged", float mass = 0f, bool active = true)
	{
		GameObject go = Obj(name, tag);
		With<SpriteRenderer>(go).sprite = Art(name);
		if (mass > 0f)
		{
			With<Rigidbody2D>(go).mass = mass;
			With<CircleCollider2D>(go);
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>Both scenes: the two cameras and UnD with the GD and Mg prefabs.</summary>
	static GameObject Common()
	{
		GameObject cam = Obj("Main Camera", "MainCamera");
		cam.transform.position = new Vector3(0f, 0f, -10f);
		With<Camera>(cam).cullingMask = 1;
		GameObject ui = Obj("UI Camera", "Untagged", 5);
		With<Camera>(ui).cullingMask = 1 << 5;
		With<UICamera>(ui);

		GameObject gd = Obj("GD", "GD");
		With<AudioSource>(gd);
		GD data = With<GD>(gd);
		data.bgm1 = Sound("bgm1", 600f);
		data.bgm2 = Sound("bgm2", 600f);
		GameObject mg = Obj("Mg", "Mg");
		With<Mg>(mg);
		With<UnD>(Obj("UnD")).UnDs = new GameObject[] { Host.Asset(gd), Host.Asset(mg) };
		return cam;
	}

	static GameObject Root()
	{
		return Obj("BgUI", "BgUI", 5);
	}

	/// <summary>SetGUI with SG, its weapon sprite, label and volume slider.</summary>
	static void Settings(GameObject root)
	{
		GameObject set = Child(root, "SetGUI", false);
		set.layer = 13;
		SG sg = With<SG>(set);
		sg.weaponSprite = Child(set, "Window/Weapon/WeaponSprite");
		With<UISprite>(sg.weaponSprite);
		With<UILabel>(Child(set, "Window/Weapon/ID"));
		sg.valume = Child(set, "Window/Volume/Horizontal Slider");
		With<UISlider>(sg.valume);
		OnChange[sg.valume] = new KeyValuePair<GameObject, string>(set, "OnVCe");
	}

	static void Help(GameObject root)
	{
		GameObject help = Child(root, "HelpGUI", false);
		help.layer = 12;
		With<UIScrollBar>(Child(help, "Scroll Bar"));
	}

	static void Dialog(GameObject root)
	{
		GameObject dialog = Child(root, "DialogGUI", false);
		dialog.layer = 15;
		foreach (string name in new string[] { "T1", "T2", "T3", "Close" })
		{
			Child(dialog, "Window/" + name, false);
		}
	}

	static void BuildStart()
	{
		OnChange.Clear();
		Common();
		GameObject root = Root();
		With<GCK>(root);
		Child(root, "MainGUI", false).layer = 11;
		Help(root);
		Child(root, "HelpGUI/Scroll View/Grid/Item2/T1");
		Child(root, "HelpGUI/Scroll View/Grid/Item2/T2", false);
		Settings(root);
		Dialog(root);

		GameObject pass = Child(root, "PassGUI", false);
		pass.layer = 16;
		With<PG>(pass).myAudio = Sound("pass");
		With<UILabel>(Child(pass, "Window/Star_1/StarLevel"));
		Child(pass, "Window/Star_1/Add1");
		for (int i = 1; i <= 6; i++)
		{
			Child(pass, "Window/Dialog/T" + i, false);
		}
		Child(pass, "Window/Award", false);
		With<UISprite>(Child(pass, "Window/Award/WeaponSprite"));
		foreach (string name in new string[] { "NextLevel", "AnewGame", "Close" })
		{
			Child(pass, "Window/" + name, false);
		}

		GameObject fail = Child(root, "FailGUI", false);
		fail.layer = 17;
		Child(fail, "Window/Text1");
		foreach (string name in new string[] { "AnewGame", "ContinueGame", "Close" })
		{
			Child(fail, "Window/" + name, false);
		}
		With<UILabel>(Child(root, "L2"));
		With<UILabel>(Child(root, "L3"));

		GameObject uiRoot = Obj("UI Root", "Untagged", 5);
		With<UILabel>(Child(uiRoot, "Panel/L1")).text = Environment.GetEnvironmentVariable("LICENCE_L1") ?? "127.0.0.1," + LicencePort + ",content";
		With<GameConnector>(Obj("GameConnector"));
	}

	static void BuildGame()
	{
		OnChange.Clear();
		GameObject cam = Common();
		With<AudioSource>(cam);
		With<myPublic>(cam);
		With<weapon>(cam);

		// What flies: eight fruit with their halves, the golden apple and the ghost (CF), three animals (CA).
		GameObject half = Prefab("half", "Untagged", 0.2f);
		half.GetComponent<SpriteRenderer>().enabled = false;
		With<fallScreen>(half);
		Host.Asset(half);
		GameObject boom = Prefab("explosion", "Untagged", 0f, false);
		With<Animator>(boom).Play("Base Layer.over", 0.5f);
		With<explosion>(boom);
		GameObject miss = Prefab("miss");
		CF cf = With<CF>(cam);
		for (int i = 0; i < 8; i++)
		{
			GameObject f = Prefab("fruit" + i, "Untagged", 0.2f);
			fruit fr = With<fruit>(f);
			fr.fruitPrefab = half;
			fr.spriteFirst = Art("fruit" + i + "a");
			fr.spriteSecond = Art("fruit" + i + "b");
			fr.explosion = boom;
			fr.color = new Color(1f, i / 8f, 0f, 1f);
			fr.unHitEffect = miss;
			cf.hitObj[i] = Host.Asset(f);
		}
		Host.Asset(boom);
		Host.Asset(miss);
		GameObject apple = Prefab("goldApple", "Untagged", 0.2f);
		With<goldApple00>(apple);
		cf.hitObj[CF.goldAppleKind] = Host.Asset(apple);
		GameObject ghost = Prefab("ghost", "ghost", 0.2f);
		With<ghostHead>(ghost);
		cf.hitObj[CF.ghostKind] = Host.Asset(ghost);

		CA ca = With<CA>(cam);
		GameObject mark = Prefab("scoreMark");
		GameObject ring = Prefab("ring", "Untagged", 0f, false);
		for (int i = 0; i < 3; i++)
		{
			GameObject a = Prefab("animal" + i, "Untagged", 0.2f);
			With<Animator>(a);
			AL al = With<AL>(a);
			al.arrow = ring;
			al.aImage = Art("animal" + i + "a");
			al.aImage2 = Art("animal" + i + "b");
			al.digitText = mark;
			al.hitObj = half;
			al.animalSound = Sound("animal" + i);
			ca.hitObj[i] = Host.Asset(a);
		}
		Host.Asset(mark);
		Host.Asset(ring);

		// The score popup and its four sprites.
		digit dg = With<digit>(cam);
		GameObject popup = Prefab("digit");
		With<Animator>(popup).enabled = false;
		foreach (string name in new string[] { "sprite1_down", "sprite1_up", "sprite2_down", "sprite2_up" })
		{
			With<SpriteRenderer>(Child(popup, "sprite/" + name));
		}
		dg.digitPrefab = Host.Asset(popup);
		for (int i = 0; i < 12; i++)
		{
			dg.DigitSPR[i] = Art("digit" + i);
			dg.DigitSPR3[i] = Art("digitUp" + i);
		}
		dg.numberAudioClip = Sound("number");

		// The special attacks: the plane and its bombs, the flower, the missiles.
		FA fa = With<FA>(cam);
		fa.airbomb = Prefab("plane");
		With<AudioSource>(fa.airbomb).clip = Sound("plane", 1f);
		Host.Asset(fa.airbomb);
		fa.bomb = Host.Asset(Flier("bomb", "explosion", false));
		FB fb = With<FB>(cam);
		GameObject effect = Prefab("flowerEffect");
		With<Animator>(effect).enabled = false;
		fb.flower = Prefab("flower");
		fb.flower.transform.position = new Vector3(0f, -5f, -9f);
		BB bb = With<BB>(fb.flower);
		bb.mouse_eff = Host.Asset(effect);
		bb.WaitAnsAudio = Sound("wait");
		Host.Asset(fb.flower);
		FK fk = With<FK>(cam);
		fk.missle = Host.Asset(Flier("missile", "arrow", true));
		fk.attackFront = Sound("attackFront");
		fk.attackLaunch = Sound("attackLaunch");

		GameObject back = Obj("background");
		With<SpriteRenderer>(back);
		background bg = With<background>(back);
		for (int i = 0; i < 5; i++)
		{
			bg.backgroundSPR[i] = new Sprite("background" + (i + 1), 10f, 6f);
		}

		GameObject root = Root();
		GeG geg = With<GeG>(root);
		geg.flySwordAudio = Sound("flySword");
		geg.flyKnifeObj = Host.Asset(Flier("flyKnife", "flyKnife", true));
		geg.passOverObj = Host.Asset(Ending("passOver", "Base Layer.PassOver"));
		geg.failOverObj = Host.Asset(Ending("failOver", "Base Layer.FailOver"));
		geg.starParObj = Prefab("star");
		With<AudioSource>(geg.starParObj).clip = Sound("star", 0.3f);
		Host.Asset(geg.starParObj);

		GameObject banner = Child(root, "Frame/Center/ShowPassScore");
		With<UILabel>(banner);
		GameObject score = Child(root, "Frame/TopLeft/Score");
		With<UILabel>(score);
		With<UILabel>(Child(score, "StarLevel"));
		With<UILabel>(Child(score, "L3"));
		With<SU>(score).comboObject = banner.transform;
		GameObject time = Child(root, "Frame/TopLeft/Time");
		With<UILabel>(time);
		With<TimeUI>(time);
		for (int i = 1; i <= 5; i++)
		{
			With<UISprite>(Child(root, "Frame/TopRight/Knife" + i));
		}
		Child(root, "Frame/BottomRight/PauseButton");
		With<FaBtn>(Button(root, "Frame/BottomLeft/FaButton"));
		With<FbBtn>(Button(root, "Frame/BottomLeft/FbButton"));
		With<FkBtn>(Button(root, "Frame/BottomLeft/FkButton"));
		Child(root, "PauseGUI", false).layer = 11;
		Settings(root);
		Help(root);
		Dialog(root);
	}

	static GameObject Button(GameObject root, string path)
	{
		GameObject b = Child(root, path);
		With<UISprite>(b);
		With<UIButton>(b);
		return b;
	}

	/// <summary>A missile, bomb or flying knife: it flies straight with an outOfScreen; a missile or knife has two trails, and its outOfScreen is enabled at launch.</summary>
	static GameObject Flier(string name, string tag, bool trails)
	{
		GameObject go = Prefab(name, tag, 1f);
		go.GetComponent<Rigidbody2D>().gravityScale = 0f;
		if (trails)
		{
			With<SpriteRenderer>(Child(go, "ButtomTrail")).enabled = false;
			With<SpriteRenderer>(Child(go, "TopTrail")).enabled = false;
		}
		With<outOfScreen>(go).enabled = !trails;
		return go;
	}

	/// <summary>The pass or fail animation: it plays a sound and reaches its last state after 3 seconds.</summary>
	static GameObject Ending(string name, string state)
	{
		GameObject go = Obj(name);
		With<AudioSource>(go).clip = Sound(name, 3f);
		With<Animator>(go).Play(state, 3f);
		return go;
	}
}
