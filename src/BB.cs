using UnityEngine;

/// <summary>
/// Object moving toward newPosition while tumbling; on arrival it sets SU.combos, spawns the mouse
/// effect, plays the waiting sound and removes itself.
/// </summary>
public class BB : MonoBehaviour {

	//滑鼠碰到特效物件的標籤
    public GameObject mouse_eff;
		//等待特效的聲音
	public AudioClip WaitAnsAudio;
	
		//新位置的X坐標和Y坐標和Z坐標
    public Vector3 newPosition = Vector3.zero;
	
		//每禎算出來的角度
    private float num;		
		//是否為加號狀態
    private bool NumIsPlus;		

        //初始化
    void Start()
    {
        // Oscillates num between about -0.5 and 0.5 in 0.01 steps per frame, used as a small x/y
        // wobble around a steady 10-degree z spin.
        Initial();
    }

        //初始化副函式
    private void Initial()
    {
            //設為加號狀態
        NumIsPlus = true;	
            //轉角設為0
        num = 0;			
    }
	
	// Update is called once per frame
		//每禎執行命令
	void Update () {
			//靜態參數，如果是遊戲執行時
		if (GeG.currentGuiState == GeG.init_Play) {	
				//如果是 加號狀態時
			if (NumIsPlus) {	
					//轉角小於0.5時
				if (num < 0.5f) {	
						//就加0.01
					num += 0.01f;	
				}
					//假如轉角超出0.5時
				if (num >= 0.5f) {	
						//設定判定為否
					NumIsPlus=false;	
				}
			}
				//不是加號狀態時
			else {	
					//轉角大於-0.5時
				if (num > -0.5f) {	
						//轉角設為原角度-0.01
					num -= 0.01f;	
				}
					//轉角小於-0.5時
				if (num <= -0.5f) {	
						//設定加號判定成真
					NumIsPlus = true;		
				}
			}
				//物件本身的物理轉動角度為local coordinate system
			transform.Rotate (num, num, 10f);
				//到了新位置時
			if ( transform.position == newPosition )
			{
					//設定顯示等待答案的判定
                    SU.combos = true;
					//產生滑鼠特效物件
				GameObject eff_mouseObj = Instantiate(mouse_eff, transform.position, transform.rotation) as GameObject;
					//抓取"GD"這個物件
				GD subGD = GameObject.FindWithTag("GD").GetComponent<GD>();
					//減一個等級的數
				int sub = subGD.pluginStageCount - 1;
					//依等級加大特效的大小
				Vector3 ms_scale = eff_mouseObj.transform.localScale;
				// Effect grows by pluginStageCount - 1 on x and y: at pluginStageCount 3 a scale of 1
				// becomes 3; at pluginStageCount 0 it shrinks by 1.
				ms_scale.x += sub;
				ms_scale.y += sub;
					//設定產生物件的大小，大小會跟著等級變化，而增加
				eff_mouseObj.transform.localScale = ms_scale;
					//開啟物件的Animitor 程式功能
				eff_mouseObj.GetComponent<Animator>().enabled = true;

                    //產生等待答題的音效物件
                GameObject soundObj = new GameObject();

					//聲音的特效來源為螢幕的中間位置
				soundObj.transform.position = Camera.main.transform.position; 
					//把音效的audioSource"功能"新增到音效"物件"上
				AudioSource audio = soundObj.AddComponent<AudioSource>();
					//設定音效的大小，讀取GD的音效環境變數來作設定
				audio.volume = subGD.gameVolume;
					//設定剛剛上一步新增的AudioSource的"clip"特性來當作要播放的音效檔
				audio.clip = WaitAnsAudio;
					//播放音效
				audio.Play();
					//以剛剛播放的音效的長度來計算時間，完畢後，摧毀音效物件
				Destroy (soundObj, audio.clip.length);

					//摧毀此物件
				Destroy(this.gameObject);
			}
			else {
					//朝向新位置，每次移0.5個單位
				transform.position = Vector3.MoveTowards(transform.position, newPosition, 0.5f);	
			}
		}
			//當等回答時遊戲結束，摧毀此物件
		if (GeG.currentGuiState == GeG.init_Over) {
				//摧毀此物件
			Destroy(this.gameObject);
		}
	}
}
