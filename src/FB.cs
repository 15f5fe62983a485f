/*
 * Spawns one flower when xW is set during play and gives it a random target, then after 61 frames
 * clears xW and myPublic.start.
 */
using UnityEngine;

public class FB : MonoBehaviour {
	#region public 
	public 		bool	xW;
	public 		GameObject	flower;
	// Use this for initialization
	void Start () {
		Initial();
	}
	
	// Update is called once per frame
	void Update () {
		PlayFlower();
	}
	#endregion
	
	#region private 
	private void Initial ()
	{
		xW = false;
		nFrame = 0;
	}
	
	void PlayFlower()
	{
		if(	GeG.currentGuiState==GeG.init_Play && xW ){
			if (nFrame == 0){
				Vector3 pos=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height,0));
				// Bounds are 0.4 of the top-right corner's world coordinates; with the camera
				// centred on the origin, that is the middle 80% of each axis.
				float y = Random.Range(-pos.y*0.4f,pos.y*0.4f);
				float x = Random.Range(-pos.x*0.4f,pos.x*0.4f);
				GameObject go1=Instantiate(flower,flower.transform.position,Quaternion.identity) as GameObject;
				go1.GetComponent<BB>().newPosition=new Vector3(x,y,-9.0f);
			}
			nFrame++;
			if (nFrame>60) {
				nFrame = 0;
				xW = false;
				Camera.main.GetComponentInChildren<myPublic>().start = false;
			}
		}
	}
	#endregion
	
	private int nFrame;
}
