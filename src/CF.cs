/*
 * Spawns fruit, golden apples and ghosts from the bottom, left or right screen edge on two
 * repeating timers. CFrun runs each second and CFrun2 each half second, and both act only while
 * GeG.currentGuiState is init_Play. Each spawn first calls CreatePosition, which writes the shared
 * randPos (start point) and randPos1 (impulse); a Create method then instantiates a prefab from
 * hitObj and applies that impulse. CFrun rotates the side, queues bonus bursts in bonusCount,
 * spawns golden apples and ghosts and compares the score with the target; CFrun2 spends bonusCount
 * by shortening fruitInterval. CA on the same GameObject calls CreateAddFruits and is read so the
 * two spawners avoid sharing a side edge.
 */
using UnityEngine;

public class CF : MonoBehaviour {

		//金蘋果編號
	public const int goldAppleKind = 8;
		//鬼編號
	public const int ghostKind = 9;
		//產生方向：下方
	public const int downSide = 1;
		//產生方向：左方
	public const int leftSide = 2;
		//產生方向：右方
	public const int rightSide = 3;

		//已經生成出來的水果數量
	public int createFruitTotal;
		//已經生成出來的鬼數量
	public int createGhostTotal;
		//已經生成出來的金蘋果數量
	public int createGoldAppleTotal;
		//產生水果的方向
	public int createReferee;

		//金蘋果和鬼同時存在的最多數量
	private int maxGoldAppleAndGhost;
		//額外產生水果的次數
	private int bonusCount;
		//換方向的計數器
	private int createCount;
		//產生水果的計數器
	private int createCount2;
		//產生金蘋果的計數器
	private int goldAppleCounter;
		//產生鬼的計數器
	private int ghostCounter;
		//檢查分數的計數器
	private int scoreCheckCounter;
		//產生水果的間隔
	private int fruitInterval;
		//11減去目前的等級
	private int fruitSpeed;
		//個別的產生生成水果的位置
	private Vector3 randPos, randPos1;
		//目標分數
	private int targetScore;
		//剛開始遊戲時的秒數
	private int totalPlayingSec;
		//是否要輪流換方向
    private bool changeSide;
		//是否已經檢查過分數
    private bool scoreChecked;
		//開始時的分數紀錄
	private string records;

		//創造者的宣告地
	public GameObject[] hitObj= new GameObject[10];


		//起始
	void Start () {
		// stageTime is used as the target score by CheckAddFruit, which treats the clock as
		// counting down from totalPlayingSec.
		GD subGD = GameObject.FindWithTag("GD").GetComponent<GD>();
			//目標分數
		targetScore = subGD.stageTime;
			//剛開始遊戲時的秒數
		totalPlayingSec = TimeUI.minute * 60 + TimeUI.second;
			//創造物件數值初始化
		createFruitTotal = 0;
		createGhostTotal = 0;
		createGoldAppleTotal = 0;
		createReferee = downSide;
		bonusCount = 0;
		scoreChecked = false;
		
		// The cap is checked separately against createGoldAppleTotal and createGhostTotal, so
		// stage 5 allows two of each.
		if (subGD.pluginStageCount == 5) {
		    maxGoldAppleAndGhost = 2;
		} else {
            maxGoldAppleAndGhost = 1;
		}

		// fruitSpeed = 11 - pluginStageCount, so 11 - fruitSpeed recovers pluginStageCount: 5 gives 6 and a
		// ghost every 7 s, a golden apple every 8 s.
		fruitSpeed = 11 - subGD.pluginStageCount;
			//產生水果的間隔
        fruitInterval = UnityEngine.Random.Range(1, 3);
			//假如pluginStageCount高於4時要換方向
		if (subGD.pluginStageCount > 4) {
			changeSide = true;
		} else if (subGD.pluginStageCount > 2) {
				//假如judgeRandom比2小時
			if (fruitInterval < 2) {
				// Random.Range(1, 3) on ints gives 1 or 2, so stages 3 and 4 rotate sides only
				// when the first fruit interval is 1, about half the time.
				changeSide = true;
			}
				//其他就不換
			else {
				changeSide = false;
			}
		}
			//pluginStageCount為1或2時不換方向
		else {
			changeSide = false;
		}

		// This sets the global Physics2D gravity, which affects every 2D body in the scene, not
		// just spawned objects.
		UnityEngine.Physics2D.gravity = new Vector2 (0.0f, -20.0f);
        // Drag is written on the hitObj prefabs, so objects instantiated afterwards copy these
        // values.
        ChangeDrag(subGD.pluginStageCount);

			//開始時的分數紀錄
		records =  GameObject.FindWithTag ("Mg").GetComponent<Mg>().roundScore;

			//計數器初始化
        createCount = 0;
		createCount2 = 0;
		goldAppleCounter = 0;
		ghostCounter = 0;
		scoreCheckCounter = 0;

			//每隔1秒
        InvokeRepeating("CFrun", 0.05f, 1);
			//每隔0.5秒創造水果
        InvokeRepeating("CFrun2", 0.05f, 0.5f);
	}

		//每秒執行
	void CFrun () {
        if (GeG.currentGuiState == GeG.init_Play)
        {
				//換方向的計數器
            createCount++;

				// Every fruitSpeed + 4 seconds the side may change, and a burst of 4 bonus fruit
				// (pluginStageCount 1-2) or 5 is always queued.
				if (createCount > fruitSpeed + 3) {
					createCount = 0;

                    if (changeSide)	
                    {
                        // Steps 1→2→3→1 and steps again only when the new side is left or right
                        // and equals CA's side; e.g. CF at 1 with CA at 2 skips to 3. The bottom
                        // can be shared.
                        do
                        {
							//方向值自動累加，每次加1
                            createReferee++;
							//強制方向值不可超過3
                            if (createReferee > rightSide)
                            {
								//回到第一個方向
                                createReferee = downSide;
                            }
                        }
							//假如方向和"CA"的方向一樣就再換
                        while (createReferee != downSide && createReferee == gameObject.GetComponent<CA>().createReferee);
                    }
						if (11 - fruitSpeed < 3) {
							bonusCount = 4;
						} else {
							bonusCount = 5;
						}
            }

				//產生金蘋果的計數器
            goldAppleCounter++;
				//金蘋果數小於最大數量且計數器超過間隔時
            if (createGoldAppleTotal < maxGoldAppleAndGhost && goldAppleCounter > fruitSpeed + 2)
            {
                // The golden apple counter keeps rising while the cap is reached, so a spawn
                // follows on the first tick the total is below the cap and the counter has
                // exceeded fruitSpeed + 2.
                goldAppleCounter = 0;
                CreatePosition();
                CreateGoldApple();
            }

			//產生鬼的計數器
            ghostCounter++;
				//鬼數小於最大數量且計數器超過間隔時
            if (createGhostTotal < maxGoldAppleAndGhost && ghostCounter > fruitSpeed)
            {
                // After the ghost, the same start point is reused for an extra fruit with chance
                // (11 - fruitSpeed)/15, i.e. pluginStageCount in 15, and only while
                // GD.revivesCount is below 3.
                ghostCounter = 0;
                CreatePosition();
                CreateGhost();
	
                if (GD.revivesCount < 3)
                {
                    if (UnityEngine.Random.Range(0, 15) < 11 - fruitSpeed)
                    {
					//再創造一個水果
                        CreateAddFruits(randPos, randPos1, createReferee);
                    }

                }
            }
				//檢查分數的間隔
            scoreCheckCounter++;
            if (scoreCheckCounter > 7 && bonusCount < 1)
            {
                // Runs after 8 ticks. While a bonus burst is still pending the counter keeps
                // growing, so the check runs on the first tick after the burst is spent.
                scoreCheckCounter = 0;
                CheckAddFruit();
            }

			Scba();
		}

	}

        //依等級設定物件的阻力
    private void ChangeDrag(int level)
    {
		//阻力
        float drag = 0.1f * (5 - level);
		//角度阻力
		float angularDrag = 0.01f * (8 - level);
		// Stage 1 gives drag 0.4 and angular drag 0.07; stage 5 gives 0 and 0.03. Each hitObj
		// entry needs a Rigidbody2D, since GetComponent returns null otherwise.
		Rigidbody2D body;
			//每一個可產生的物件
		foreach (GameObject f in hitObj)
		{
				//取得物件的 "Rigidbody2D"
			body = f.GetComponent<Rigidbody2D>();
				//設定阻力
			body.drag = drag;
				//設定角度阻力
			body.angularDrag = angularDrag;
		}

	}

	//檢查顯示的分數
	void Scba() {
		// Runs once, after TimeUI.isTwoSeconds; if the score label no longer shows the text saved at
		// start, the game quits through Exit.
		if (!scoreChecked && TimeUI.isTwoSeconds)
		{
			scoreChecked = true;
			// If the label path is not found, the comparison is skipped, and scoreChecked stays
			// true, so the check never repeats.
			Transform label = GameObject.FindWithTag("BgUI").transform.FindChild("Frame/TopLeft/Score/L3");
			if (label != null && !label.GetComponent<UILabel>().text.Equals(records))
			{
				GameObject.FindWithTag("GD").GetComponent<GD>().Exit();
			}
		}
	}

        //產生水果題目(2)
    void CFrun2()
    {
        if (GeG.currentGuiState == GeG.init_Play)
        {
            createCount2++;
            // Fruit appear only while createFruitTotal is below 8. The wait is counted in
            // half-second ticks.
            if (createCount2 >= fruitInterval && createFruitTotal < 8)
            {
				createCount2 = 0;
				CreatePosition();
				CreateFruits();
				// During a burst, each fruit uses up one bonusCount and the next fruit follows
				// after 1 tick (0.5 s) from the bottom or 2 ticks from a side. Otherwise the wait
				// is Random.Range(1, 8), i.e. 1 to 7 ticks, below stage 4, and 1 to 6 ticks at
				// stages 4 and 5.
				if (bonusCount > 0) {
					bonusCount--;
					if (createReferee == downSide) {
						fruitInterval = 1;
					} else {
						fruitInterval = 2;
					}
				} else if (11 - fruitSpeed < 4) {
					fruitInterval = UnityEngine.Random.Range(1, 8);
				} else {
					fruitInterval = UnityEngine.Random.Range(1, 7);
				}
			}
        }
    }

		//分數落後時增加額外水果
	void CheckAddFruit() {
		// Under 10 seconds left, 5 bonus fruit are queued if the score is more than 10 below
		// target.
		int nowSec = TimeUI.minute * 60 + TimeUI.second;
		if (nowSec < 10) {
			if (SU.soCount < targetScore - 10) {
				bonusCount = 5;
			}
		} else {
			// Casting the difference to float before dividing avoids integer division. For
			// example, with 60 s at start, 30 s left and target 40, the expected score is 20, so a
			// score below 12 queues 4 bonus fruit.
			float expectScore = (float)(totalPlayingSec - nowSec) / totalPlayingSec * targetScore;
			if (SU.soCount < expectScore - 8f) {
				bonusCount = 4;
			}
		}
	}

        //產生鬼
        void CreateGhost()
    {
		// Ghost count is only incremented here, so once maxGoldAppleAndGhost ghosts exist no more
		// spawn.
		GameObject obj = (GameObject)Instantiate ( hitObj[ghostKind], randPos, Quaternion.identity);
			//已產生的鬼數量
		createGhostTotal ++;

			//目前的向量
		Vector3 put = Vector3.zero;
		// The integer Range yields -120 to 119 degrees, and the sign of the angle picks
		// ghostHead.right; ghostKind receives the spawn side.
		put.z = UnityEngine.Random.Range (-120, 120);
		obj.transform.localEulerAngles = put;
			//給物件的剛體施力
		obj.rigidbody2D.AddForce(new Vector2(randPos1.x, randPos1.y), ForceMode2D.Impulse);
		obj.GetComponent<ghostHead>().ghostKind = createReferee;

		if (put.z >= 0) {
			obj.GetComponent<ghostHead>().right = true;
		} else {
			obj.GetComponent<ghostHead>().right = false;
		}
    }
	
		//創造更多水果(2)
	public void CreateAddFruits( Vector3 newPosition, Vector3 newPosition1, int nowR)
    {
			//把螢幕轉成x、y坐標
		Vector3 point = new Vector3 (Screen.width, Screen.height, 0.0f);
        // Half the visible world width and height, used to scale the nudges below.
        Vector3 wPos = UnityEngine.Camera.main.ScreenToWorldPoint(point);
			//從下方產生時
		if (nowR == downSide) {
				//假如新位置的x坐標超過0
			if (newPosition.x > 0) {
				// From the bottom, the impulse moves 5% of the half-width further in x, its sign
				// following the start x, so the extra fruit drifts apart from the one it follows.
				// For example, with wPos.x 5 and start x 2, impulse x gains 0.25.
				newPosition1.x += wPos.x * 0.05f;
			} else {
				newPosition1.x -= wPos.x * 0.05f;
			}
			newPosition1.y += wPos.y * 0.02f;
		} else if (nowR == leftSide) {
			newPosition1.x += wPos.x * 0.025f;
			newPosition1.y += wPos.y * 0.05f;
		} else if(nowR == rightSide){
			newPosition1.x -= wPos.x * 0.025f;
			newPosition1.y += wPos.y * 0.05f;
		}
		// The shared fields are overwritten, and CreateFruits checks no cap, so extra fruit are
		// added even when createFruitTotal is already 8.
		randPos = newPosition;
		randPos1 = newPosition1;
			//再創造(傳過去)
		CreateFruits();
	}

        //設定產生位置和施力(1)
    void CreatePosition()
    { 	//把螢幕轉成x、y坐標
		// randPos is a point on the chosen edge at z -9; randPos1 is the impulse. For the bottom,
		// the impulse x points back toward the centre by up to 15% of the half-width, opposite to
		// the start x. For the sides, the start lies between -wPos.y and -0.65 wPos.y, with an
		// inward x impulse of 12 to 20% of the half-width. A createReferee outside 1 to 3 leaves
		// both fields unchanged.
		Vector3 point = new Vector3 (Screen.width, Screen.height, 0.0f);
        Vector3 wPos = UnityEngine.Camera.main.ScreenToWorldPoint(point);
			//從下方產生
		if (createReferee == downSide) {
				//設定x
         point.x = UnityEngine.Random.Range(-wPos.x * 0.8f, wPos.x * 0.8f);
				//設定y
         point.y = -wPos.y;	
			point.z = -9.0f;
				//新物件位置
			randPos = point;
				//新物件的X坐標
			if (randPos.x > 0) {
				point.x = UnityEngine.Random.Range(-wPos.x * 0.15f, 0f);
			}
			else {
				point.x = UnityEngine.Random.Range(0f, wPos.x * 0.15f);
			}
				//施力的Y
         point.y = UnityEngine.Random.Range(wPos.y * 0.65f, wPos.y * 0.75f);
				//施力的Z
			point.z = 0;
				//新物件的施力
			randPos1 = point;
		}
			//如果創造者為左側時
		else if (createReferee == leftSide) {
				//新物件的X坐標
			point.x = -wPos.x;
				//新物件的Y坐標
			point.y = UnityEngine.Random.Range(-wPos.y, -wPos.y * 0.65f);
				//新物件的Z坐標
			point.z = -9;
				//新物件位置
			randPos = point;
				//施力的X
			point.x = UnityEngine.Random.Range(wPos.x * 0.12f, wPos.x * 0.2f);
				//施力的Y
			point.y = UnityEngine.Random.Range(wPos.y * 0.5f, wPos.y * 0.75f);
				//施力的Z
			point.z = 0;
				//新物件的施力
			randPos1 = point;
		}
			//如果創造者為右側時
		else if (createReferee == rightSide) {
				//新物件的X坐標
			point.x = wPos.x;
				//新物件的Y坐標
			point.y = UnityEngine.Random.Range(-wPos.y, -wPos.y * 0.65f); 
				//新物件的Z坐標
			point.z = -9;
				//新物件位置
			randPos = point;
				//施力的X
			point.x = UnityEngine.Random.Range(-wPos.x * 0.12f, -wPos.x * 0.2f);
				//施力的Y
			point.y = UnityEngine.Random.Range(wPos.y * 0.5f, wPos.y * 0.75f);
				//施力的Z
			point.z = 0;
				//新物件的施力
			randPos1 = point;

		}
	}


        //生成(3)水果
    void CreateFruits()
    {

			//隨機選一種水果
		int source = UnityEngine.Random.Range(0, 8);
			//產生水果
		GameObject obj = (GameObject)Instantiate ( hitObj[source], randPos, Quaternion.identity);
			//已產生的水果數量
		createFruitTotal ++;

			//目前的向量
		Vector3 put = Vector3.zero;
		// Same angle rule as ghosts: a non-negative angle sets fruit.isLeft, and isFly receives
		// the spawn side. Only indices 0 to 7 are chosen, leaving 8 and 9 for the golden apple and
		// ghost.
		put.z = UnityEngine.Random.Range (-120, 120);
		obj.transform.localEulerAngles = put;
			//給物件的剛體施力
		obj.rigidbody2D.AddForce(randPos1, ForceMode2D.Impulse);
		obj.GetComponent<fruit>().isFly = createReferee;
		if (put.z >= 0) {
			obj.GetComponent<fruit>().isLeft = true;
		} else {
			obj.GetComponent<fruit>().isLeft = false;
		}
    }


        //生成(4)金蘋果
    void CreateGoldApple()
    {
        // Mirrors CreateGhost, with goldApple00.fruitKind receiving the side and the angle sign
        // setting right.
        GameObject obj = (GameObject)Instantiate(hitObj[goldAppleKind], randPos, Quaternion.identity);
        createGoldAppleTotal++;

        Vector3 put = Vector3.zero;
        put.z = UnityEngine.Random.Range(-120, 120);
        obj.transform.localEulerAngles = put;
        obj.rigidbody2D.AddForce(new Vector2(randPos1.x, randPos1.y), ForceMode2D.Impulse);
        obj.GetComponent<goldApple00>().fruitKind = createReferee;

        if (put.z >= 0)
        {
            obj.GetComponent<goldApple00>().right = true;
        }
        else
        {
            obj.GetComponent<goldApple00>().right = false;
        }
    }
  
}
