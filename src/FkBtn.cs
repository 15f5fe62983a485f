/*
 * During play, when myPublic.start is clear, spends a charge (three by default) to start FK and
 * set that lock; the last charge greys the button.
 */
using UnityEngine;

public class FkBtn : MonoBehaviour {
	#region public 
	public int nFkLeft = 3;
	public void OnFkC(){
		if( GeG.currentGuiState == GeG.init_Play )
		{
			myPublic tmyPublic = Camera.main.GetComponentInChildren<myPublic>(); 
			if ( !tmyPublic.start && nFkLeft > 0 ){
				--nFkLeft;
				Camera.main.GetComponentInChildren<FK>().xW = true;
				tmyPublic.start = true;
				if (nFkLeft == 0) {
					transform.GetComponent<UIButton>().defaultColor = new Color(0.5f,0.5f,0.5f,1.0f);
					transform.GetComponent<UIButton>().UpdateColor(true,true);
				}
			}
		}
	}
	#endregion
}
