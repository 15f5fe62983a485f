/*
 * Runs one round's HUD and overlay screens as a small state machine on currentGuiState: a
 * two-second splash, then play, pause and game over. During play it keeps the five knife icons in
 * step with the static knivesLeft and ends the round when none are left. At game over it plays a
 * pass or fail animation, and once the animator reaches its end state it updates GD and reloads
 * the Start scene. Pause, settings, help and dialog screens are switched with openType and
 * markCloseType, camera culling and event masks, and Time.timeScale.
 */
using UnityEngine;
using System;
using dravavex;

public class GeG : MonoBehaviour
{
	//各种GUI状态
	private const int init_Culling_Mask = 1027;		//主摄像机默认渲染层
	public const int init_Start = 1;					//启动画面状态
	public const int init_Play = 2;						//游戏进行状态
	public const int init_Pause = 3;					//游戏暂停状态
	public const int init_Over = 4;						//游戏结束状态

	/// <summary>
	/// Counts up to 5; the HUD marks knife 1 to 5 - knivesLeft red, and 0 ends the round as a loss.
	/// </summary>
	public static int knivesLeft;							//剩余飞刀数
	/// <summary>
	/// Public static, so code outside this class can read or change the round state; Start resets
	/// it on each scene load.
	/// </summary>
	public static int currentGuiState;					//当前界面状态

	/// <summary>
	/// State to return to when overlays close: PauseGame and a dialog opened from play save it, and
	/// SetNGUIState restores it.
	/// </summary>
	private int savedGuiState;								//临时存储当前界面状态
	/// <summary>
	/// One-shot request read by UpdateKnives, which clears it and restores a knife when fewer than
	/// five remain.
	/// </summary>
	public bool flyKnife;							//是否恢复一把飞刀
	public AudioClip flySwordAudio;					//飞刀的声音
	public GameObject flyKnifeObj;					//飞刀预设体
	public GameObject passOverObj;					//通关预设体
	public GameObject failOverObj;					//失败时预设体
	public GameObject starParObj;					//星星预设体

	private bool playStars;							//是否播放通关星星特效
	private bool isOverStarted;						//是否已开始播放结束动画
	private bool timeOutHandled;					//是否已处理时间到
	private float nowTime;							//当前计时
	/// <summary>
	/// Holds the Time.time of scene start during the splash, and of the last star spawned during
	/// game over.
	/// </summary>
	private float startPlayParTime;					//上次播放特效的时间
	private float playParTimeInterval;				//特效播放间隔
	private int starColorCount;					//设置特效的颜色
	private GameObject playParFrame;				//通关或失败动画的游戏对象
	/// <summary>
	/// openType is the screen now shown. CloseNGUICurrentGUI opens markCloseType after closing it,
	/// giving a single step back.
	/// </summary>
	private byte openType;							//当前打开界面
	private byte markCloseType;						//关闭当前界面后要打开的界面
	private bool canEscape;						//是否可以按取消键关闭界面
	private byte dialogType;							//当前对话类型

	private void Start()								//初始化
	{
		dialogType = 0;
		flyKnife = false;
		playStars = false;
		isOverStarted = false;
		timeOutHandled = false;
		// knivesLeft is static, so it is reset here or a lost count would carry into the next
		// scene.
		knivesLeft = 5;							//飞刀初始数量
		starColorCount = 0;
		nowTime = Time.time;
		startPlayParTime = nowTime;		//设置启动初始计时为当前时间
		savedGuiState = init_Start;
		currentGuiState = init_Start;

		// savedGuiState is init_Start, so this keeps the splash state while resuming time and
		// music and making the pause screen the Escape target.
		SetNGUIState();									//设置GUI初始状态

		Mg temMg = GameObject.FindWithTag ("Mg").GetComponent<Mg>();
		if (temMg != null) 
		{
			temMg.canMove = true;
			// A playerScore above 2 at scene start clears it and quits through GD, which saves
			// progress first.
			if ( temMg.playerScore > 2)
			{
				temMg.playerScore = 0;
				GameObject.FindWithTag("GD").GetComponent<GD>().Exit();
			}
		}
    }
	private void Update()								//游戏主循环
	{
		if(currentGuiState == init_Start) 					//如果开始启动GUI界面显示
		{
			nowTime = Time.time;
			// Time.time is scaled, so these two seconds count from Start and would stall while
			// timeScale is 0.
			if((nowTime - startPlayParTime) >= 2f)		//如果启动画面显示2秒后，进入游戏状态
			{
				canEscape = true;							//可以按取消键关闭界面
				currentGuiState = init_Play;
				Transform showPassScoreT = transform.FindChild("Frame/Center/ShowPassScore");
				showPassScoreT.gameObject.SetActive(false);			//关闭通关提示面板
			}
		}
		else if(currentGuiState == init_Play)					//游戏进行状态
		{
			UpdateKnives();
		}
		else if(currentGuiState == init_Over) 					//游戏结束状态
		{
			canEscape = false;
			ShowGameOver();
		}
		// In play the Escape target set by SetNGUIState is the pause screen, so Escape pauses;
		// inside a screen it steps back one level.
		if(canEscape == true && Input.GetKeyDown(KeyCode.Escape))
		{
            CloseNGUICurrentGUI();
		}
	}
	private void ShowGameOver()												//游戏结束，显示特效
	{
		// Called every frame in the over state: the first call creates the animation, and later
		// calls poll it until a scene load.
		if(isOverStarted == false) 											//第一次进入时播放通关或失败动画
		{
			PlayOverAnimation();
		}
		else																//否则检查动画状态
		{
			CheckOverAnimation();
		}
		if(playStars == true)													//设置通关特效播放分隔时间，使得特效不会连续的播放出来
		{
			nowTime =  Time.time;
			// Stars appear one at a time, each after a new random wait of 0 to 0.5 seconds.
			if ((nowTime - startPlayParTime) > playParTimeInterval)
			{
				startPlayParTime = nowTime;
				playParTimeInterval = UnityEngine.Random.Range(0f, 0.5f);
				// The position is random within the world point of 80% of screen width and height,
				// mirrored on x, with y reaching down only to 60% of that height, at z -9.
				Vector3 starArea = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.8f, Screen.height * 0.8f, 0));		//设置特效随机出现的坐标
				Vector3 tempPos = new Vector3(UnityEngine.Random.Range(-starArea.x, starArea.x), UnityEngine.Random.Range(-starArea.y*0.6f, starArea.y), -9f);	
				GameObject star = Instantiate(starParObj, tempPos, Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0, 360f))) as GameObject;
				// starColorCount runs from 0 to 6 and wraps. Only even counts recolour the star,
				// so odd counts keep the prefab colour, which makes seven stars per cycle.
				if (starColorCount == 0)
				{
					star.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 0f, 1f); //设置特效的颜色                
				}
				else if(starColorCount == 2)
				{
					star.GetComponent<SpriteRenderer>().color = new Color(1f, 0.823f, 0.913f, 1f); //设置特效的颜色   
				}
				else if(starColorCount == 4)
				{
					star.GetComponent<SpriteRenderer>().color = new Color(0.721f, 0.96f, 0.972f, 1f); //设置特效的颜色   
				}
                else if (starColorCount == 6)
                {
                    star.GetComponent<SpriteRenderer>().color = new Color(0.258f, 0.972f, 0.258f, 1f); //设置特效的颜色   
                }
				starColorCount++;
				if(starColorCount > 6)
				{
					starColorCount = 0;
				}
				star.audio.Play();
				Destroy(star, 1.2f);
			}
		}
	}
	private void PlayOverAnimation () 														//播放通关或失败动画
	{
		// Set first so the animation object is created once; CheckOverAnimation then polls its
		// Animator.
		isOverStarted = true;
		GD tem_gd = GameObject.FindWithTag("GD").GetComponent<GD>();
		if(tem_gd.isPass)				//游戏通关
		{
			playStars = true;
			playParFrame = Instantiate(passOverObj, passOverObj.transform.position, Quaternion.identity) as GameObject; 
			playParFrame.audio.volume = tem_gd.gameVolume;
			playParFrame.audio.Play();
			nowTime = Time.time;									//计算控制播放时间
			startPlayParTime = nowTime;
			playParTimeInterval = UnityEngine.Random.Range(0f, 0.5f);
			// pluginRestartStage does not yet include this pass, since SetStageCount runs only in
			// CheckOverAnimation.
			if(tem_gd.pluginRestartStage > 10)
			{
				Mg tempMg = GameObject.FindWithTag("Mg").GetComponent<Mg>();
				tempMg.AddVeDream();
			}
		}
		else
		{
			playParFrame = Instantiate(failOverObj, failOverObj.transform.position, Quaternion.identity) as GameObject; //游戏失败
			playParFrame.audio.volume = tem_gd.gameVolume;
			playParFrame.audio.Play();
		}
	}

	private void CheckOverAnimation()									//结束动画到达对应状态后重新载入开始场景
	{
		AnimatorStateInfo stateInfo = playParFrame.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		// A pass records progress through SetStageCount before the reload, clears the failure
		// streak and sets isContinue.
		if (stateInfo.IsName("Base Layer.PassOver"))
		{
			GD temGd = GameObject.FindWithTag("GD").GetComponent<GD>();
			temGd.SetStageCount();
			temGd.isContinue = true;
			GD.revivesCount = 0;
			Application.LoadLevel("Start");
			System.GC.Collect();
		}
		else if (stateInfo.IsName("Base Layer.FailOver"))
		{
			GameObject.FindWithTag("GD").GetComponent<GD>().isContinue = true;
			// The failure streak cycles 1, 2, 3 and back to 1; from 3 the next failure sets 1,
			// never 4.
			if (GD.revivesCount < 3)
			{
				GD.revivesCount++;
			}
			else
			{
				GD.revivesCount = 1;
			}
			Application.LoadLevel("Start");
			System.GC.Collect();
		}
	}

	private void UpdateKnives()										//更新飞刀状态
	{
		GD temGd = GameObject.FindWithTag("GD").GetComponent<GD>();
		if (flyKnife) 
		{
			flyKnife = false;
			// A restore also launches a flying knife from the HUD icon on layer 5, with both trail
			// sprites shown, pushed along its negative right axis.
			if (knivesLeft < 5)											//设置飞刀
			{
				// The restored knife is the lowest red one: with knivesLeft 3, Knife2 turns white.
				Transform knifeT = transform.FindChild("Frame/TopRight/Knife"+ (5-knivesLeft).ToString());
				knifeT.GetComponent<UISprite>().color = Color.white;
				knivesLeft++;
                //设置飞刀位置
				Vector3 temp = new Vector3(0, 9, 0);
                GameObject plus = Instantiate(flyKnifeObj, temp, Quaternion.AngleAxis(45, Vector3.forward)) as GameObject;
                plus.layer = 5;
                plus.transform.position = knifeT.transform.position;
                temp.x = 0.55f;
                temp.y = 0.55f;
                temp.z = 1f;
                plus.transform.localScale = temp;   //设置飞刀的大小

                Transform child = plus.transform.FindChild("ButtomTrail");
				child.gameObject.layer = 5;
                child.GetComponent<SpriteRenderer>().enabled = true;
                child = plus.transform.FindChild("TopTrail");
				child.gameObject.layer = 5;
                child.GetComponent<SpriteRenderer>().enabled = true;

                plus.rigidbody2D.AddForce(-plus.transform.right * 3, ForceMode2D.Impulse);
				plus.GetComponent<outOfScreen>().enabled = true;

                //飞刀播放声音
				GameObject tempGo = new GameObject("flyKnifeSound");
				tempGo.transform.position = Camera.main.transform.position;
				AudioSource tempAs = tempGo.AddComponent<AudioSource>();
				tempAs.volume = temGd.gameVolume;
				tempAs.clip = flySwordAudio;
				tempAs.Play();
				Destroy(tempGo, tempAs.clip.length);
			}
		}

		// No knives left ends the round as a loss; the over state is handled from the next Update.
		if(knivesLeft == 0)														//飞刀全部失去，游戏失败
		{            
			currentGuiState = init_Over;
			temGd.isPass = false;
		}
		// The lost icons are repainted red every frame, so after a restore the loop paints one
		// fewer. Example: with 4 knives left only Knife1 is red.
		if(knivesLeft < 5)
		{
			int knifeNum = 5 - knivesLeft; 
			for (int i = 0; i < knifeNum; i++)							//失去的飞刀显示红色
			{
				Transform knifeT = transform.FindChild("Frame/TopRight/Knife"+ (i + 1).ToString());
				knifeT.GetComponent<UISprite>().color = Color.red;
			}
		}
		// timeOutHandled limits CheckExitGUI to once per scene, even while the flag stays set.
		if (TimeUI.is5sBefore && !timeOutHandled)										//如果时间到，弹出选择游戏与否
		{
			timeOutHandled = true;
			CheckExitGUI();
		}
	}


    /// <summary>
    /// 打开相应界面
    /// </summary>
    private void OpenNGUIState(byte tagState)
	{
		// A dialog opens again with the last dialog type.
		switch(tagState)
		{
		case Gid.cs_NONE:
			SetNGUIState();
			break; 
		case Gid.cs_PAUSE:
			ShowPauseGui();
			break;
		case Gid.cs_SET_OVER:
			ShowSetGui();
			break;
		case Gid.cs_HELP_OVER:
			ShowHelpGui();
			break;
		case Gid.cs_DIALOG:
			SetNGUIDilogState(dialogType);
			break;
		default:
			break;
		}
	}

	private void CloseNGUIState(byte ctype)
	{
		// Hides the child for the given screen; cs_NONE and unknown codes hide nothing. Closing
		// settings also passes GD.gameVolume to the main camera's myPublic component.
		string sName = string.Empty;
		switch(ctype)
		{
		case Gid.cs_NONE:
			break;
		case Gid.cs_PAUSE:
			sName = "PauseGUI";
			break;
		case Gid.cs_SET_OVER:
			sName = "SetGUI";
			Camera.main.GetComponent<myPublic>().SetVolume(GameObject.FindWithTag("GD").GetComponent<GD>().gameVolume);
			break;
		case Gid.cs_HELP_OVER:
			sName = "HelpGUI";
			break;
		case Gid.cs_DIALOG:
			sName = "DialogGUI";
			break;
		default:
			break;
		}
		if(sName.Length > 0)
		{
			Transform t = transform.FindChild(sName);
			if(t != null)
			{
				t.gameObject.SetActive(false);
			}
		}
	}
	
	public void CloseNGUICurrentGUI ()
	{
		 // Example: from settings (target cs_PAUSE) it returns to the pause screen; from pause
		 // (target cs_NONE) SetNGUIState resumes play.
		 CloseNGUIState(openType);
		 OpenNGUIState(markCloseType);
	}

	public void SetNGUIDilogState (byte targetCall)
	{
	    // Codes below 1 are ignored.
	    if(targetCall < 1)
	    {
	        return;
	    }
	    // Opened from play, the dialog pauses time and music itself but does not pause ghosts as
	    // PauseGame does. Opened over another screen, that screen's pause stays in force.
	    if(openType == Gid.cs_NONE)
	    {
	        savedGuiState = currentGuiState;
	        currentGuiState = init_Pause;	//防止游戏继续进行
	        GameObject.FindWithTag("GD").GetComponent<GD>().ads.Pause();
	        Time.timeScale = 0;			//游戏时间暂停
	        Transform temPauseT = transform.FindChild("Frame/BottomRight/PauseButton");
	        temPauseT.gameObject.SetActive(false);	//隐藏游戏暂停选项
	    }
	    CloseNGUIState(openType);		//关闭当前界面
	    // The replaced screen becomes the close target, so closing the dialog returns there, or to
	    // play if it opened from play.
	    markCloseType = openType;
	    openType = Gid.cs_DIALOG;			//显示对话
	    Camera.main.cullingMask = Gid.c_OPEN_NONE;
	    Camera mGui = NGUITools.FindCameraForLayer(gameObject.layer);
	    mGui.GetComponent<UICamera>().eventReceiverMask = Gid.c_OPEN_DIALOG;	//NGUI交互Camera
	    mGui.cullingMask = Gid.c_OPEN_UI+Gid.c_OPEN_DIALOG;					//NGUI视窗 		
		Transform t = transform.FindChild("DialogGUI");
		t.gameObject.SetActive(true);
		t = t.FindChild("Window");
		GD temGD = GameObject.FindWithTag ("GD").GetComponent<GD> ();
		dialogType = targetCall;
		// Types 3 and 4 show option T1 and type 1 shows T2; only type 3 shows Close and allows
		// Escape. DialogIndex records which T child is visible so it can be hidden next time.
		// Other types show the dialog with its options unchanged.
		switch (dialogType)
		{
		case 3:
			canEscape = true;
			t.FindChild ("T" + temGD.DialogIndex).gameObject.SetActive (false);					// 设置选项隐藏
			temGD.DialogIndex = 1;											// 更改选项
			t.FindChild ("T1").gameObject.SetActive (true);		// 显示当前选项
			t.FindChild("Close" ).gameObject.SetActive(true);		// 设置关闭可见
			break;
		case 4:
			canEscape = false;
			t.FindChild ("T" + temGD.DialogIndex).gameObject.SetActive (false);					// 设置选项隐藏
			temGD.DialogIndex = 1;											// 更改选项
			t.FindChild ("T1").gameObject.SetActive (true);		// 显示当前选项
			t.FindChild("Close" ).gameObject.SetActive(false);		// 设置关闭不可见
			break;	
		case 1:
			canEscape = false;
			t.FindChild ("T" + temGD.DialogIndex).gameObject.SetActive (false);					// 设置选项隐藏
			temGD.DialogIndex = 2;
			t.FindChild ("T2").gameObject.SetActive (true);		// 显示当前选项
			t.FindChild("Close" ).gameObject.SetActive(false);		// 设置关闭不可见
			break;
		default:
			break;
		}
	}
	
	
	public void ConfirmDialog ()
	{
		// Type 3 only closes the dialog; types 4 and 1 quit through GD.Exit, which saves first.
		switch (dialogType)
		{
		case 3:
			CloseNGUICurrentGUI ();
			break;
		case 4:
			GameObject.FindWithTag ("GD").GetComponent<GD> ().Exit ();
			break;
		case 1:
			GameObject.FindWithTag ("GD").GetComponent<GD> ().Exit ();
			break;
		default:
			break;
		}
	}
	
	private void SetNGUIState()
	{
		// Returns to gameplay with no screen open and the pause screen as the Escape target.
		openType = Gid.cs_NONE;
	    markCloseType = Gid.cs_PAUSE;
		Camera.main.cullingMask = init_Culling_Mask ;
		Camera tmg = NGUITools.FindCameraForLayer(gameObject.layer);
		tmg.GetComponent<UICamera> ().eventReceiverMask = Gid.c_OPEN_UI;
		tmg.cullingMask = Gid.c_OPEN_UI;
		// Returns to the state stored on pause; savedGuiState is init_Start, the splash, on scene
		// start.
		currentGuiState = savedGuiState;							//将currentGuiState还原到打开界面前的状态
		if(currentGuiState == init_Play)
		{
			canEscape = true;
		}
		else
		{
			canEscape = false;
		}
		GD temp = GameObject.FindWithTag("GD").GetComponent<GD>();
		// Resumes the source paused by PauseGame or by a dialog.
		temp.ads.Play();
		// Hands the selected weapon index to the weapon component on the main camera.
		Camera.main.GetComponent<weapon>().haveSwords = temp.nowSwordIndex;
		//重启游戏
		Time.timeScale = 1;
		Transform pauseTrans = transform.FindChild("Frame/BottomRight/PauseButton");
		pauseTrans.gameObject.SetActive(true);
	}
	
	public void OnPUI ()	//打开暂停界面
	{
		// Pause opens only during play, so PauseGame's own check also holds.
		if(currentGuiState == init_Play)
		{
			CloseNGUIState(openType);
			ShowPauseGui();
		}
	}
	
	private void PauseGameObject()						//游戏进入暂停状态
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("ghost");
		for (int i = 0; i < gos.Length; i++) 
		{
            gos[i].GetComponent<ghostHead>().SetPause();
		}
	}
	
	private void PauseGame()							//游戏暂停
	{
		if(currentGuiState == init_Play)
		{
			// Reached only from play, so the saved state is init_Play here.
			savedGuiState = currentGuiState;
			currentGuiState = init_Pause;
			GameObject.FindWithTag("GD").GetComponent<GD>().ads.Pause();
			Time.timeScale = 0;
			PauseGameObject();
			Transform temPauseT = transform.FindChild("Frame/BottomRight/PauseButton");
			temPauseT.gameObject.SetActive(false);	//隐藏游戏暂停选项
			System.GC.Collect();						//清理资源
		}
	}
	
	private void ShowPauseGui()							//游戏暂停界面
	{
		// Closing pause leads back to play. The UI camera draws the UI and pause layers and reacts
		// only to the pause layer.
		markCloseType = Gid.cs_NONE;
		openType = Gid.cs_PAUSE;
		canEscape = true;
		Camera.main.cullingMask = Gid.c_OPEN_NONE;
		Camera tmg = NGUITools.FindCameraForLayer(gameObject.layer);
		tmg.GetComponent<UICamera> ().eventReceiverMask = Gid.c_OPEN_PAUSE;
		tmg.cullingMask = Gid.c_OPEN_UI + Gid.c_OPEN_PAUSE;
        Transform t = transform.FindChild("PauseGUI");
        t.gameObject.SetActive(true);
		PauseGame();
	}
	
	public void OnStUI ()
	{
		CloseNGUIState(openType);
		ShowSetGui();
	}
	
	private void ShowSetGui()							//设置界面
	{
		// The main camera mask stays as the pause screen set it; closing returns to pause.
		canEscape = true;
		markCloseType = Gid.cs_PAUSE;
		openType = Gid.cs_SET_OVER;
		Camera tmg = NGUITools.FindCameraForLayer(gameObject.layer);
		tmg.GetComponent<UICamera> ().eventReceiverMask = Gid.d_OPEN_SET;
		tmg.cullingMask = Gid.c_OPEN_UI + Gid.d_OPEN_SET;
		Transform t = transform.FindChild("SetGUI");
		t.gameObject.SetActive(true);
		GD temGD = GameObject.FindWithTag("GD").GetComponent<GD>();
        UISprite spriteSwordT = transform.FindChild("SetGUI/Window/Weapon/WeaponSprite").GetComponent<UISprite>();
		// nowSwordIndex indexes Gid.strW, so it must stay within its eleven entries. Label
		// example: index 0 with 4 weapon kinds shows 1/4.
		spriteSwordT.spriteName = dravavex.Gid.strW[temGD.nowSwordIndex];
        UILabel spriteText = transform.FindChild("SetGUI/Window/Weapon/ID").GetComponent<UILabel>();
		spriteText.text = (temGD.nowSwordIndex+1).ToString() + '/' + temGD.weaponKinds.ToString();
        UISlider volumeUI = transform.FindChild("SetGUI/Window/Volume/Horizontal Slider").GetComponent<UISlider>();
		volumeUI.value = temGD.gameVolume;
	}

	public void OnHUI ()
	{
		CloseNGUIState(openType);
		ShowHelpGui();
	}

	private void ShowHelpGui()						//游戏帮助界面
	{
		canEscape = true;
		markCloseType = Gid.cs_PAUSE;
		openType = Gid.cs_HELP_OVER;
		Camera tmg = NGUITools.FindCameraForLayer(gameObject.layer);
		tmg.GetComponent<UICamera> ().eventReceiverMask = Gid.c_OPEN_HELP;
		tmg.cullingMask = Gid.c_OPEN_UI + Gid.c_OPEN_HELP;
		Transform t = transform.FindChild("HelpGUI");
		if(t != null)
		{
			t.gameObject.SetActive(true);
		}
		Transform sp = t.FindChild("Scroll Bar");
		if(sp != null)
		{
			// The scroll position is reset to 0 on each opening.
			sp.GetComponent<UIScrollBar>().value = 0;
		}
	}

	private void CheckExitGUI()							//检查并弹出退出GUI
	{
		Mg tempMg = GameObject.FindWithTag ("Mg").GetComponent<Mg> ();
		// The first timeout with playerScore at most 2 sets isPlay and calls PlayFailed. A later
		// one, or a score above 2, clears the score and quits.
		if (tempMg.playerScore > 2 || tempMg.isPlay == true ) {
			tempMg.playerScore = 0;
			GameObject.FindWithTag ("GD").GetComponent<GD> ().Exit();//游戏退出
		}
		else
		{
			tempMg.isPlay = true;
			tempMg.PlayFailed();
		}
	}

	/// <summary>
	/// These wrappers only forward to the method called inside, passing on any argument.
	/// </summary>
	private void CkGO()
	{
		ShowGameOver();
	}

	private void Spoa()
	{
		PlayOverAnimation();
	}

	private void Ckoa()
	{
		CheckOverAnimation();
	}

	private void Ckgl()
	{
		UpdateKnives();
	}

	private void SUI(byte tagState)
	{
		OpenNGUIState(tagState);
	}

	private void CUI(byte ctype)
	{
		CloseNGUIState(ctype);
	}

	public void OnBUI()
	{
		CloseNGUICurrentGUI();
	}

	public void SwDg(byte targetCall)
	{
		SetNGUIDilogState(targetCall);
	}

	public void OnDgO()
	{
		ConfirmDialog();
	}

	private void SwFe()
	{
		SetNGUIState();
	}

	private void PeGe()
	{
		PauseGame();
	}

	private void SwPe()
	{
		ShowPauseGui();
	}

	private void SwStUI()
	{
		ShowSetGui();
	}

	private void SwHUI()
	{
		ShowHelpGui();
	}

	private void GCAS()
	{
		CheckExitGUI();
	}
}
