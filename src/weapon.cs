using UnityEngine;

/// <summary>
/// The blade: a collider tagged weapon that follows the pointer while the mouse button is held, so
/// that a swipe reaches the OnTriggerEnter2D of fruit and animals.
/// </summary>
public class weapon : MonoBehaviour {
	public int haveSwords;		//目前使用的武士刀

	private GameObject blade;

	void Awake () {
		blade = new GameObject("blade");
		blade.tag = "weapon";
		blade.AddComponent<CircleCollider2D>();
		blade.SetActive(false);
	}

	void Update () {
		bool held = Input.GetMouseButton(0);
		if (held) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.z = -9f;
			blade.transform.position = pos;
		}
		blade.SetActive(held);
	}
}
