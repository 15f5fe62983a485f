using UnityEngine;

/// <summary>
/// Round keeper, kept across scenes by UnD: counts the rounds played and holds the expected texts
/// of the L3 labels.
/// </summary>
public class Mg : MonoBehaviour {
	public string roundScore = string.Empty;	//得分面板L3應有的文字
	public string func_name = string.Empty;		//選單L3應有的文字
	public bool isQGQ;
	public bool canMove;
	public bool isPlay;							//是否已處理過時間到
	public int playerScore;						//已玩的局數

	/// <summary>
	/// Counts one more round played; GeG.Start turns a count past 2 into a quit.
	/// </summary>
	public void CreateNumCount () {
		playerScore++;
	}

	/// <summary>
	/// Ends the round as a loss.
	/// </summary>
	public void PlayFailed () {
		GameObject.FindWithTag("GD").GetComponent<GD>().isPass = false;
		GeG.currentGuiState = GeG.init_Over;
	}

	public void setDispClg () {
		isQGQ = true;
	}

	public void AddVeDream () {
		canMove = false;
	}
}
