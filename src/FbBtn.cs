/*
 * During play, when myPublic.start is clear, spends a charge (one by default) to set that lock and
 * start FB; the last charge greys the button.
 */
using UnityEngine;

public class FbBtn : MonoBehaviour {
	#region public 
	public int nFbLeft = 1;
	public void OnFbC(){
		if (GeG.currentGuiState == GeG.init_Play) {
			myPublic tmyPublic = Camera.main.GetComponentInChildren<myPublic> ();
			if ( !tmyPublic.start && nFbLeft > 0 ){
				--nFbLeft;
				tmyPublic.start = true;
				Camera.main.GetComponentInChildren<FB>().xW = true;
				if (nFbLeft == 0) {
					transform.GetComponent<UIButton>().defaultColor = new Color(0.5f,0.5f,0.5f,1.0f);
					transform.GetComponent<UIButton>().UpdateColor(true,true);
				}
			}
		}
	}
	#endregion
}
