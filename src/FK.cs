using UnityEngine;

/// <summary>
/// Missile salvo: lays nMissile missiles out in a fan around an emitter at the bottom centre of the
/// screen, then fires them all together.
/// </summary>
public class FK : MonoBehaviour {
	#region public
	public bool xW;
	public AudioClip attackFront;
	public AudioClip attackLaunch;
	public GameObject missle;
	
	private GameObject emitter;
	/// <summary>
	/// The array holds at most 24 missiles, so flushEnemyCounter from GD must stay at or below 24.
	/// </summary>
	private GameObject[] attacks=new GameObject[24];
	private int nMissile;
	private int nAttack;
	private int j;
	private float angle;
	private float	sp;
	
	// Use this for initialization
	void Start () {
		Initial();
	}
	
	void Initial ()
	{
		xW = false;
		emitter=new GameObject();
		Vector3 pos=Camera.main.ScreenToWorldPoint(new Vector3(0, 0,0));
		pos.x=0;
		pos.z=-9.0f;
		emitter.transform.position=pos;
		j=0;
		nAttack=0;
		nMissile=GameObject.FindWithTag("GD").GetComponent<GD>().flushEnemyCounter;
		if (nMissile<17)
		{
			// Spreads the salvo over a fixed arc; with 2 missiles sp is 166, and a count of 1
			// would divide by zero.
			sp=166.0f/(nMissile-1);
		}
		else
		{
			sp=170.0f/(nMissile-1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( GeG.currentGuiState==GeG.init_Play && xW){
			
			if (nAttack==0){
				this.gameObject.audio.clip = attackFront;
				this.gameObject.audio.Play();
				if (nMissile<17)
				{
					angle=-7.0f;
				}
				else
				{
					angle=-5.0f;
				}
			}
			int i;
			Vector3 zoffset = new Vector3(0, 0.0f, 0);
			Vector3 offset;
			if (nMissile<17){
				// Two missiles are placed per frame for small salvos and three for larger ones, so
				// the fan builds up over several frames.
				i=2;
				offset=new Vector3(-1.2f,0.0f,0.0f);
			}
			else{
				i=3;
				offset=new Vector3(-1.5f,0.0f,0.0f);
			}
			while (nAttack<nMissile && i>0)
			{
				i--;
				zoffset.z=angle;
				Quaternion rotation = Quaternion.Euler(zoffset) * emitter.transform.rotation;
				Vector3 pos = rotation * offset;
				attacks[j]=Instantiate(missle,emitter.transform.position + pos,Quaternion.Euler(zoffset)) as GameObject;
				j++;
				angle-=sp;
				nAttack++;
			}
			// Once every missile is placed, nAttack counts frames instead: launch happens at frame
			// 20 or 28, the trails switch on two frames later, and the attack ends after 60.
			if (nAttack>=nMissile) nAttack++;
			if (nMissile<17) {i=20;} else {i=28;};
			if (nAttack==i)
			{
				j=0;
				while (j<nMissile)
				{
					// Each missile flies along its own negative right axis, so the fan angle sets
					// its direction.
					attacks[j].rigidbody2D.AddForce(-attacks[j].transform.right * 20.0f, ForceMode2D.Impulse);
					j++;
				}
				this.gameObject.audio.clip = attackLaunch;
				this.gameObject.audio.Play();
			}
			else if (nAttack==i+2)
			{
				j=0;
				while (j<nMissile)
				{
					attacks[j].transform.FindChild("ButtomTrail").GetComponent<SpriteRenderer>().enabled=true;
					attacks[j].transform.FindChild("TopTrail").GetComponent<SpriteRenderer>().enabled=true;
					attacks[j].GetComponent<outOfScreen>().enabled=true;
					j++;
				}
			}
			else if (nAttack>60)
			{
				nAttack=0;
				j=0;
				xW= false;
				Camera.main.GetComponentInChildren<myPublic>().start = false;
			}
		}

	}
	#endregion	
}
