/*
 * During play, when myPublic.start is clear, spends a charge (two by default) to set that lock and
 * start FA; the last charge greys the button.
 */
using UnityEngine;

public class FaBtn : MonoBehaviour {
	#region public 
	public int nFaLeft = 2;
	public void OnFaC(){
		if (GeG.currentGuiState == GeG.init_Play) {
			myPublic tmyPublic = Camera.main.GetComponentInChildren<myPublic> ();
			if ( !tmyPublic.start && nFaLeft > 0 ){
				--nFaLeft;
				tmyPublic.start = true;
				Camera.main.GetComponentInChildren<FA>().xW = true;
				if (nFaLeft == 0) {
					transform.GetComponent<UIButton>().defaultColor = new Color(0.5f,0.5f,0.5f,1.0f);
					transform.GetComponent<UIButton>().UpdateColor(true,true);
				}
			}
		}
	}
	#endregion
}
