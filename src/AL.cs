using UnityEngine;

/// <summary>
/// Animal spawned by CA. objState selects the per-tick behaviour: 0 flying, 1 cut by weapon, 2
/// flying knife, 3 pinned by arrow, 4 thrown by explosion. Only a state-0 object reacts to a new
/// trigger, so the first hit wins.
/// </summary>
public class AL : MonoBehaviour {

	//弓套物件
    public GameObject arrow;		
		//弓套物件圖檔(有套弓)
	public Sprite aImage;	
		//弓套物件圖檔(沒套弓)
	public Sprite aImage2;	
		//記分文字物件
	public GameObject digitText;	
		//砍到水果產生的物件
	public GameObject hitObj;	
		//小動物叫聲
	public AudioClip animalSound;
		//這個程式在產生時，被賦予的方向種類
	public int fallKind;
		//物件狀態種類
	public int objState;

		//螢幕右上角的世界坐標
	private Vector3 screenCorner;
		//是否二次判定
	private bool hitTwice;

	//產生完後呼叫初始化靜態參數
	private void Start () {
		// CA sets fallKind right after Instantiate, before Start runs, and Start keeps it.
		hitTwice = false;
		objState = 0;

		// ScreenToWorldPoint of the top-right screen corner; with a camera centred on the origin,
		// x and y give the half-width and half-height of the visible area, and the code mirrors
		// them with a minus sign for the left and bottom edges.
			//抓出螢幕的大小
		screenCorner = Camera.main.ScreenToWorldPoint ( new Vector3(Screen.width, Screen.height, 0));

			//每隔0.07秒，呼叫一次 ALrun 函式
		InvokeRepeating ("ALrun", 0.1f, 0.07f);
	}

		//執行
	private void ALrun () {

			//遊戲玩時
		if (GeG.currentGuiState == GeG.init_Play) {
				//物件正常的狀態
			if(objState == 0) {
				// Runs every 0.07 s and only in play (GeG.init_Play), so a paused game freezes
				// these checks but not the physics.
				UnHit();
			}
				//拉弓擊中
			else if (objState == 1) {
				// Only a weapon cut costs points; knife hits (state 2) run AfterHit without the
				// penalty.
				LosePoints();
				AfterHit();
			}
				//飛刀擊中
			else if (objState == 2) {
				AfterHit();
			}
				//砍中飛鏢
			else if (objState == 3) {
				// States 3 and 4 are never reset, so ArrowHit or BombHit runs every tick until the
				// object leaves the screen.
				ArrowHit();
			}
				//炸彈擊中
			else if (objState == 4) {
				BombHit();
			}
		}
			//遊戲結束
		if (GeG.currentGuiState == GeG.init_Over) {
				//刪除這個程式產生的物件
			Destroy (this.gameObject);
		}
	}

		//觸發碰撞偵測
		//此物件為 觸發Collider，亦即使用 Collider.isTrigger 功能，即兩個碰撞物會知道對方的類別及tag值，但是不會彈開
	void OnTriggerEnter2D (Collider2D other) {
			//正常的狀態時
		if (objState == 0) {
				//被 砍到物件
			if (other.tag == "weapon") {
				// Each branch tests a different tag, so a collider with an untagged or unknown tag
				// leaves the object in state 0.
				objState = 1;
			}
			else if (other.tag == "flyKnife") {
				objState = 2;
			}
			else if (other.tag == "arrow") {
				// The hinge ties this body to the arrow's Rigidbody2D, so the animal is dragged
				// along with the arrow until ArrowHit detaches it off screen.
				objState = 3;
					//如果這個程式所管理的物件，被flying箭碰到時，就會黏住箭
					//新增一個關節到物件中
				HingeJoint2D h = this.gameObject.AddComponent<HingeJoint2D>();
					//設定關節要和飛箭(就是碰撞到的這個物件otber)的 "剛體" 連起來
				h.connectedBody = other.rigidbody2D;
			}
			else if (other.tag == "explosion") {
				objState = 4;
					//物件的離原點的方向
				Vector3 v_distance = (this.transform.position - other.transform.position);
					//使v_distance為單位向量
				v_distance.Normalize ();
				// Unit direction away from the blast centre times 5, so every animal gets the same
				// impulse strength whatever its distance.
				this.gameObject.rigidbody2D.AddForce(new Vector2(v_distance.x, v_distance.y) * 5, ForceMode2D.Impulse);
			}
		}
	}
		//扣分函式
	void LosePoints() {
			//抓取物件目前的分數
		GD subGD = GameObject.FindWithTag("GD").GetComponent<GD>();
			//剩餘飛刀數(GeG.knivesLeft)大於0時
		if (GeG.knivesLeft > 0) {
				//假如目前的pluginStageCount為5
			if (subGD.pluginStageCount == 5) {
				// At pluginStageCount 5 GeG.knivesLeft drops by 2 per cut and is clamped at 0; at
				// other values it drops by 1 and cannot pass 0 because it is only touched while
				// above 0.
				GeG.knivesLeft -= 2;	
					//不可低於0
				if(GeG.knivesLeft < 0)
					GeG.knivesLeft = 0;
			}
			else {
				GeG.knivesLeft--;	
			}
		}
			//扣掉等級的分數
		SU.soCount -= subGD.pluginStageCount;	
			//強制不能為負分
		if(SU.soCount < 0)
			SU.soCount = 0;
			//呼叫數字跳動的函式
		Camera.main.GetComponentInChildren <digit>().ShowDigitRise(false, (byte)subGD.pluginStageCount, transform.position);
			//記分物件的位置
		Vector3 pos = new Vector3 (0f, 0f, -9f);
			//目前產生的記分贴圖的大小
		Vector3 spriteSize = digitText.GetComponent<SpriteRenderer> ().bounds.size;
			//假如目前"AL"物件的x位置，超出容許的右X坐標值
		if (this.transform.position.x >= screenCorner.x) {
			// The score popup is clamped to stay inside the screen: with a half-width of 8 and a
			// 2-unit sprite, an animal at x = 9 puts the popup at x = 7.
			pos.x = screenCorner.x - spriteSize.x/2;
		}
			//假如目前"AL"物件的x位置，超出容許的左X坐標值
		else if (this.transform.position.x <= -screenCorner.x) {
			pos.x = -screenCorner.x + spriteSize.x/2;
		}
		else {
				//假如這個物件的位置，沒有超出容許的X坐標值
			pos.x = this.transform.position.x;
		}
		// The popup always sits on the bottom edge, raised by half its height so it is fully
		// visible.
		pos.y = -screenCorner.y + spriteSize.y/2;
			//產生記分物件
		GameObject scoreMark = (GameObject)Instantiate (digitText, pos, Quaternion.identity);
			//1秒後把記分物件銷毀
		Destroy (scoreMark, 1.0f);
	}

		//正常狀態的函式
	void UnHit() {
			//假如 "AL" 物件的左X，和右X貼邊了
		if (this.gameObject.transform.position.x < -screenCorner.x && fallKind != CA.leftSide) {
			// Edge pushes keep an animal on screen, except that one launched from the left (2) is
			// not pushed back at the left edge and one from the right (3) not at the right edge,
			// so it can enter.
			this.gameObject.rigidbody2D.AddForce(Vector2.right * 0.5f, ForceMode2D.Impulse);
		}
		else if (this.gameObject.transform.position.x > screenCorner.x && fallKind != CA.rightSide) {
			this.gameObject.rigidbody2D.AddForce(-Vector2.right * 0.5f, ForceMode2D.Impulse);
		}
		else if(this.gameObject.transform.position.y > screenCorner.y) {
			// Only reached when not pushed sideways this tick; a light downward nudge pulls it
			// back below the top edge.
			this.gameObject.rigidbody2D.AddForce(-Vector2.up * 0.1f, ForceMode2D.Impulse);
		}
			//物件是否有超過Y坐標(也就是到底部時)
		if (this.gameObject.transform.position.y < -screenCorner.y - 2) {
				//減少已產生的物件數
			Camera.main.GetComponent<CA>().createObjectTotal--;
				//銷毀這個物件
			Destroy(this.gameObject);
		}
	}

		//被拉弓/飛鏢射到後執行的程式
	void AfterHit() {
			//總使用者被砍的物件機數(單一使用者)
		myPublic.objectTotal ++;	
			//新增一個"弓套"物件到原始位置
		GameObject ArrowObj = (GameObject)Instantiate (arrow,this.transform.position, Quaternion.identity);
			//"弓套"物件顯示旋轉0和360之間任意數值
		ArrowObj.transform.eulerAngles = new Vector3 (0, 0, UnityEngine.Random.Range (0f, 360));	
			//把這個欄位開啟
		ArrowObj.SetActive(true);	
			//弓套1秒後消滅		
		Destroy (ArrowObj, 1);			
			//產生被砍到的物件
		GameObject hitObjcn = (GameObject)Instantiate (hitObj, this.transform.position, Quaternion.identity);
			//把產生的物件，設定和原物件的大小
		hitObjcn.transform.localScale = this.transform.localScale;
			//複製的物件改為 "得弓套了" 的圖片
		SpriteRenderer copyImage = hitObjcn.GetComponent<SpriteRenderer>();
			//設定複製物件的圖片為"得弓套了"
		copyImage.sprite = aImage;
			//再次複製一個，且位置完全重疊到原物件上
		GameObject hitObjcn2 = (GameObject)Instantiate (hitObjcn, this.transform.position, Quaternion.identity);
			//顯示第一個物件的圖片
		copyImage.enabled = true;	
			//把第二個複製的物件，改為 "不得弓套" 的圖片
		copyImage = hitObjcn2.GetComponent<SpriteRenderer>();
			//設定複製出來的圖片為 "不得弓套" 的圖片
		copyImage.sprite = aImage2;	
			//設定圖片為可影響狀態
		copyImage.enabled = true;	
			//隨機的方向爆炸
		float random1 = UnityEngine.Random.Range (7f, 15f);
			//隨機的外力
		float random2 = UnityEngine.Random.Range (-7f, 20f);
			//設定受力的坐標向量
		Vector2 forceV2 = new Vector2(random1, random1);
			//假如目前產生時的方向是左方
		if (fallKind == CA.leftSide) {
				//設定第二個複製出來的物件，"私有類別判別函式"為tag
			hitObjcn2.GetComponent<fallScreen> ().isLeft=true;
				//設定第一個複製出來的物件，"私有類別判別函式"為一般物件
			hitObjcn.GetComponent<fallScreen> ().isLeft=false;	
				//給第一個複製的物件施力
			hitObjcn.rigidbody2D.velocity = forceV2;
				//把剛剛施的力改成負數
			forceV2.x = -forceV2.x;
				//設定Y力為外隨機力的施力
			forceV2.y = random2;
				//第二個複製的物件也施力
			hitObjcn2.rigidbody2D.velocity = forceV2;
		}
			//目前方向是其他方向
		else {
				//設定第一個複製出來的物件，"私有類別判別函式"為tag
			hitObjcn.GetComponent<fallScreen> ().isLeft=true;
				//設定第二個複製出來的物件，"私有類別判別函式"為一般物件
			hitObjcn2.GetComponent<fallScreen> ().isLeft=false;
				//第二個物件的施力風向
			hitObjcn2.rigidbody2D.velocity = forceV2;
			// The two halves fly apart mirrored in x; the second gets a random vertical speed in
			// -7..20 instead of the shared random1.
			forceV2.x = -forceV2.x;	//把剛剛施的力改成負數
				//設定Y力為外隨機力的施力
			forceV2.y = random2;	
				//第一個複製的物件也施力
			hitObjcn.rigidbody2D.velocity = forceV2;
		}
			//重設重力向量
		forceV2.x = 0;
		// Resets global gravity to (0, -20), the value CF sets at start, so every Rigidbody2D in
		// the scene is affected.
		forceV2.y = -20;
			//重力設定為外力向量
		Physics2D.gravity = forceV2;
			//播放小動物的叫聲
		PlayAnimalSound();		
			//減少已產生的物件數
		Camera.main.GetComponent<CA>().createObjectTotal--;
			//銷毀此物件
		Destroy (this.gameObject);
		}

		//射到箭的函式
	void ArrowHit() {
			//第二次偵測為真時
		if (hitTwice) {
				//抓出螢幕的大小
				Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);
				//把物件的座標轉成螢幕的座標
				Vector3 v = Camera.main.WorldToScreenPoint(transform.position);
				//只要v這個物件不在螢幕位置內時
				if (screenRect.Contains(v) == false)
				{
					//關閉箭與到的物件連结
					this.gameObject.GetComponent<HingeJoint2D>().connectedBody = null;
					//銷毀這物件
					Destroy (this.gameObject);
				}
		}
			//第一次偵測時
		else {
				//播放小動物叫聲
			PlayAnimalSound ();
				//減少已產生的物件數
			Camera.main.GetComponent<CA>().createObjectTotal--;
				//關閉"Animator"程式
			this.gameObject.GetComponent<Animator>().enabled = false;
				//把此物件的重力變數變成0
			this.gameObject.rigidbody2D.gravityScale = 0;
				//把第二次偵測設定成真
			hitTwice = true;
				//設定這個物件的轉向
			Vector3 newRotation = transform.eulerAngles;
				//X坐標為0
			newRotation.x = 0;
				//Y坐標也為0
			newRotation.y = 0;	
				//把設定好的歐拉參數設到這個物件
			transform.eulerAngles = newRotation;
		}
	}
		//被炸彈擊到的函式
	void BombHit() {
			//第二次偵測為真時
		if (hitTwice) {
				//轉向為原來的角度，再加15度
			this.transform.Rotate(0f, 0f, 15f);
				//抓出螢幕的大小
			Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);
				//把物件的座標轉成螢幕的座標
			Vector3 v = Camera.main.WorldToScreenPoint(transform.position);
				//只要v這個物件不在螢幕位置內時
			if (screenRect.Contains(v) == false)
			{
					//銷毀這個物件
				Destroy (this.gameObject);
			}
		}
			//第一次偵測到碰撞時
		else {
				//播放小動物叫聲
			PlayAnimalSound ();
				//減少已產生的物件數
			Camera.main.GetComponent<CA>().createObjectTotal--;
				//關閉"Animator"程式
			this.gameObject.GetComponent<Animator>().enabled = false;
				//把第二次偵測設定成真
			hitTwice = true;
		}
	}

		//播放小動物的叫聲
	void PlayAnimalSound() {
			//建立一個新的物件並命名
		GameObject soundObj = new GameObject("animalSoundObject");
			//設定這個物件的位置為攝影機的位置
		soundObj.transform.position = Camera.main.transform.position; 
			//把音效的audioSource功能新增到音效物件上
		AudioSource audio = soundObj.AddComponent<AudioSource>();
			//設定音效的大小，讀取GD的音效環境變數來作設定
		audio.volume = GameObject.FindWithTag ("GD").GetComponent<GD>().gameVolume;
			//設定音效檔為小動物叫聲
		audio.clip = animalSound;
			//播放音效
		audio.Play();
			//完畢後刪除音效物件
		Destroy (soundObj, audio.clip.length);
	}
}
