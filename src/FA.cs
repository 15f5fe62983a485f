/*
 * Runs a one-shot bomber attack once xW is set during play: a plane rises from the bottom centre,
 * sweeps its heading from 85 to -85 degrees and back while firing a fan of nBomb bombs every third
 * frame, then the attack ends by clearing xW and myPublic.start.
 */
using UnityEngine;

public class FA : MonoBehaviour {
	#region public 
	public bool xW;
	public GameObject airbomb;
	public GameObject bomb;

	// Use this for initialization
	void Start () {
		Initial();
	}
	
	// Update is called once per frame
	void Update () {
		PlaneFly();
	}
	
	void MyStart()
	{
		Initial();
	}
	
	void MyUpdate()
	{
		PlaneFly();
	}
	#endregion
	
	#region private 
	private void Initial ()
	{
		xW = false;
		count = 0;
		nFly = 0;
		nBomb = GameObject.FindWithTag("GD").GetComponent<GD>().pluginStageCount;
		if (nBomb > 1)
			basex = -10 * (nBomb - 1) / 2;
		angleSp = (170.0f / 9.0f);
	}
	
	void PlaneFly()
	{
		if(	GeG.currentGuiState==GeG.init_Play && xW )
		{
			nFly++;
			// nFly is the phase: 1 spawns the plane, 2 tilts and recoils, 3 restores, and 4 fires
			// and resets nFly to 1, so volleys repeat through 2, 3, 4.
			switch(nFly)
			{
			case	1:
				Vector3 pos=Camera.main.ScreenToWorldPoint(new Vector3(0, 0,0));
				pos.x=0;
				pos.y+=0.5f;
				pos.z=-9;
				planefly=Instantiate(airbomb,pos,airbomb.transform.rotation) as GameObject;
				count=0;
				angle=85.0f;
				break;
			case	2:
				planefly.transform.eulerAngles=new Vector3(0,0,angle);
				planefly.transform.Translate(0,-0.3f,0);
				break;
			case	3:
				planefly.transform.Translate(0,0.3f,0);
				break;
			case	4:
				Vector3 pos1=planefly.transform.position + planefly.transform.up;
					for (int i=0;i<nBomb;i++)
					{
						GameObject go1=Instantiate(bomb, pos1, planefly.transform.rotation) as GameObject;
						if (nBomb > 1)
							go1.transform.Rotate(0, 0, basex  + i * 10);
						go1.rigidbody2D.AddForce(go1.transform.up*20.0f, ForceMode2D.Impulse);
					}
				if (!planefly.audio.isPlaying) {
					AudioSource.PlayClipAtPoint(planefly.audio.clip,Camera.main.transform.position);
				}
				count++;
				// Nineteen volleys: nine steps of 170/9 degrees take 85 to -85, and nine bring it
				// back; after that nFly counts on from 4 to 61 before the attack ends.
				if (count>=19){
					count=0;
					Destroy(planefly);
					planefly=null;
				}
				else{
					nFly=1;
					if (count<10){
						angle-=angleSp;
					}
					else{
						angle+=angleSp;
					}
				}
				break;
			default:
				break;
			}
			if (nFly>60) {
				nFly = 0;
				xW = false;
				Camera.main.GetComponentInChildren<myPublic>().start = false;
			}
		}
		if(	GeG.currentGuiState==GeG.init_Over){
			count = 0;
			nFly = 0;
			xW = false;
			Camera.main.GetComponentInChildren<myPublic>().start =false;
			if (planefly!=null){
				Destroy(planefly);
			}
		}
	}
	#endregion
	
	#region All valuables 
		private GameObject	planefly;
		private float		angle;
		private float		angleSp;
		private float		basex;
		private int			count;
		private int			nBomb;
		private int			nFly;
	#endregion
}
