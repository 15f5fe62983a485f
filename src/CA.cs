using UnityEngine;

/// <summary>
/// Spawns animals from one of three sides. CA and CF sit on the same object, and each refers to the
/// other through GetComponent.
/// </summary>
public class CA : MonoBehaviour {

		//產生方向：下方
	public const int downSide = 1;
		//產生方向：左方
	public const int leftSide = 2;
		//產生方向：右方
	public const int rightSide = 3;

		//已經產生出來的物件數
	public int createObjectTotal;
		//目前產生物件的方向
	public int createReferee;

		//生成時隨機的位置和施力
	private Vector3 randPos, randPos1;

	//每局遊戲可以同時存在的最多生成物件數
	private int maxCreateCount;
		//換方向的計時器
	private int timeCount;
		//產生物件的計數器
	private int judgeCount;
		//產生物件的間隔時間
	private int judgeTime;
		//12減去目前的等級
	private int levelParameter;
		//是否要輪流換方向
    private bool changeSide;
		//是否已經通知過"Mg"
	private bool judgeRing;

		//創造者的宣告地
	public GameObject[] hitObj = new GameObject[3];


	//初始化
	void Start () {
		// Side codes match the constants: 1 bottom, 2 left, 3 right.
		createReferee = downSide;
		judgeRing = false;
			//GD內的子變數，用來判斷目前pluginStageCount(難度層級)
		GD subGD = GameObject.FindWithTag ("GD").GetComponent<GD>();
			//12減去目前難度
		levelParameter = 12 - subGD.pluginStageCount;
			//產生物件的間隔時間
		judgeTime = Random.Range(1, 3);
			//速度模式小於3時
		if (GD.revivesCount < 3) {
				//假如pluginStageCount為5時
			if (subGD.pluginStageCount > 4) {	
					//最多同時存在的物件數
				maxCreateCount = 2;	
					//會換方向
				changeSide = true;
			}
				//pluginStageCount為4時
			else if(subGD.pluginStageCount > 3) {	
				changeSide = true;
				// Random.Range on ints excludes the upper bound, so this gives 1 or 2.
				maxCreateCount = Random.Range(1, 3);
			}
				//假如pluginStageCount為3
			else if(subGD.pluginStageCount > 2) {	
					//最多同時存在的物件數
				maxCreateCount = 1;	
					//假如 judgeTime < 2
				if (judgeTime < 2) {	
						//會換方向
					changeSide = true;
				}
				else {
					changeSide = false;
				}
			}
				//1和2時
			else  {	
					//不換方向
				changeSide = false;
					//最多同時存在的物件數
				maxCreateCount = 1;
			}
		}
			//其他速度模式時
		else  {	
                //產生物件的間隔時間
            judgeTime = Random.Range(8, 15);
                //最多同時存在的物件數
            maxCreateCount = 1;
				//不換方向
            changeSide = false;
		}

			//依等級設定物件的阻力
		ChangeDrag (subGD.pluginStageCount);

			//換方向的計時器初始化
		timeCount = 0;
			//產生物件的計數器初始化
		judgeCount = 0;
			//創造者創造物件數初始化
		createObjectTotal = 0;
			//每隔1秒呼叫一次 "CArun" 函式
		InvokeRepeating("CArun", 0.1f , 1f);
	}

		//每秒執行
	void CArun () {
			//是遊玩狀態時
		if (GeG.currentGuiState == GeG.init_Play) {
				//假如會換方向
			if (changeSide) {
					//換方向的計時器自動累加
				timeCount ++;
					//超過12時
				if (timeCount >= 12) {
						//計時器歸零
					timeCount = 0;
						//方向值自動累加
					do {
						// Steps to the next side in 1→2→3→1 order, skipping the side CF currently
						// uses, except that the bottom (1) may be shared.
						createReferee++;
							//強制方向值不可超過3
						if(createReferee > rightSide) {
							createReferee = downSide;
						}
					}
						//假如方向和"CF"的方向一樣就再換
					while(createReferee != downSide && createReferee == gameObject.GetComponent<CF>().createReferee);
				}
			}


				//產生物件的計數器累加
			judgeCount ++;
				//假如計數器已經到了judgeTime且已經生成出來的物件小於最大生成數
			if (judgeCount >= judgeTime && createObjectTotal < maxCreateCount) {
					//計數器清0
				judgeCount = 0;
					//呼叫"CreatePosition"函式
				CreatePosition ();	
					//呼叫"CreateObject"函式
				CreateObject();
					//速度模式小於3時
				if (GD.revivesCount < 3) {
						//目前的等級
					int level = (12 - levelParameter);
                        //假如等級大於3時
					if (level > 3)
					{
						// Upper bound 12 - pluginStageCount is exclusive: at 5 this gives 1..6 seconds,
						// at 2 it gives 5..9.
						judgeTime = Random.Range(1, levelParameter);
					}
					else {
						judgeTime = Random.Range(5, levelParameter);
					}
						
					// Chance of extra fruit is pluginStageCount/15 per spawn, e.g. 5 of 15 at pluginStageCount 5.
					if(Random.Range(0, 15) < level) {
						gameObject.transform.GetComponent<CF>().CreateAddFruits(randPos, randPos1, createReferee);
					}
				}
				else{
						//產生物件的間隔時間
					judgeTime = Random.Range(8, 15);
				}
			}

			
				//還沒通知過且時間到時
			if(judgeRing == false && TimeUI.is10sBefore) {	
				// Latched so Mg.CreateNumCount is called only once after the timer reports
				// is10sBefore.
				judgeRing = true;
					//呼叫"Mg"的"CreateNumCount"
				GameObject.FindWithTag ("Mg").GetComponent<Mg>().CreateNumCount ();	
			}

		}
	}
		//依等級設定物件的阻力
    private void ChangeDrag(int level)
    {
			//阻力
        float drag = 0.1f * (5 - level);	
			//角度阻力
        float angularDrag = 0.01f * (8 - level);	
        // Drag falls as pluginStageCount rises: 1 gives drag 0.4, angular drag 0.07; 5 gives
        // 0 and 0.03. Values above 5 would give negative drag. This edits the prefabs, so later
        // Instantiate calls inherit it.
        Rigidbody2D body;

			//每一個可產生的物件
        foreach (GameObject g in hitObj)
        {
				//取得物件的 "Rigidbody2D"
            body = g.GetComponent<Rigidbody2D>();
				//阻力
            body.drag = drag;
				//角度阻力
            body.angularDrag = angularDrag;
        }
    }


        //設定產生位置和施力
    private void CreatePosition()
    { 	
            //螢幕大小資料設定給point暫時
		Vector3 point = new Vector3 (Screen.width, Screen.height, 0.0f);
            //把螢幕大小轉成坐標值
        Vector3 wPos = Camera.main.ScreenToWorldPoint(point);
            //從下方產生
		if (createReferee == downSide) {
            //X坐標位置:-wPos.x * 0.8f 為物件的最左坐標值，wPos.x * 0.8f為物件的最右坐標值
         point.x = Random.Range(-wPos.x * 0.8f, wPos.x * 0.8f);
            //-wPos.y代表為螢幕的最底坐標值
         point.y = -wPos.y;	
			// Spawn points sit at z -9; impulse vectors reuse the same Vector3 with z 0 because
			// only x,y are applied.
			point.z = -9.0f;
				//目前的坐標傳遞給randPos
			randPos = point;
			// Horizontal impulse points back toward the centre, so something spawned right of
			// centre is pushed left.
			if (randPos.x > 0) {
					//調整水果不要飛出螢幕範圍
				point.x = Random.Range(-wPos.x * 0.15f, 0f);	
			}
			else {
					//調整水果不要飛出螢幕範圍
				point.x = Random.Range(0f, wPos.x * 0.15f);		
			}
            //設定施力的Y = 螢幕最高值 * 0.65 到 螢幕最高值 * 0.75之間的值
         point.y = Random.Range(wPos.y * 0.65f, wPos.y * 0.75f);
			point.z = 0;
			randPos1 = point;
		}
			//從左方產生
		else if (createReferee == leftSide) {
         // Side spawns start on the screen edge in the lower part (-h..-0.65h) and are thrown
         // inward and upward.
         point.x = -wPos.x;
			point.y = Random.Range(-wPos.y, -wPos.y * 0.65f);
			point.z = -9;
			randPos = point;
         point.x = Random.Range(wPos.x * 0.12f, wPos.x * 0.2f);
         point.y = Random.Range(wPos.y * 0.5f, wPos.y * 0.75f);
			point.z = 0;
			randPos1 = point;
		}
			//從右方產生
		else if (createReferee == rightSide) {
         point.x = wPos.x;
         point.y = Random.Range(-wPos.y, -wPos.y * 0.65f);
			point.z = -9;
			randPos = point;
         // Range bounds are reversed here; Random.Range still returns a value between them.
         point.x = Random.Range(-wPos.x * 0.12f, -wPos.x * 0.2f);
         point.y = Random.Range(wPos.y * 0.5f, wPos.y * 0.75f);
			point.z = 0;
			randPos1 = point;

		}
	}
    //生成物件，Instantiate 生成
	void CreateObject() {
			//亂數來判斷要生出哪一個物件
		int kind = Random.Range(0, 3);
			//生成物件，不需要旋轉角度為Quaternion.identity
		GameObject obj = (GameObject)Instantiate (hitObj[kind], randPos, Quaternion.identity);
			//已產生的物件數量
		createObjectTotal++;
			//給物件的剛體施力
		obj.rigidbody2D.AddForce(new Vector2(randPos1.x, randPos1.y), ForceMode2D.Impulse);
		obj.GetComponent<AL>().fallKind = createReferee;
	}
}
