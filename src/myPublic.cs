using UnityEngine;

/// <summary>
/// Shared state on the main camera: the lock that every special attack holds while it runs, and the
/// round's counters.
/// </summary>
public class myPublic : MonoBehaviour {
	public static int objectTotal;		//被砍的動物數
	public static int UnHitFruitNum;	//漏掉的水果數
	public static int PlayerTapScreen;	//砍到的水果數

	public bool start;					//特殊攻擊進行中

	/// <summary>
	/// Sets the volume of the camera's own AudioSource.
	/// </summary>
	public void SetVolume (float volume) {
		GetComponent<AudioSource>().volume = volume;
	}
}
