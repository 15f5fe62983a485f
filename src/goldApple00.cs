using UnityEngine;

/// <summary>
/// Golden apple spawned by CF: spins like fruit, and lowers CF.createGoldAppleTotal once it falls 2
/// units below the screen.
/// </summary>
public class goldApple00 : MonoBehaviour {
	public int fruitKind;		//產生方向
	public bool right;			//旋轉方向

	private bool isAdd;
	private float angle;
	private float bottom;

	void Start () {
		isAdd = true;
		bottom = -Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f)).y - 2f;
		InvokeRepeating("Rotate", 0.05f, 0.016f);
	}

	void Rotate () {
		if (GeG.currentGuiState == GeG.init_Play) {
			if (isAdd) {
				angle += 0.01f;
				isAdd = angle < 0.5f;
			} else {
				angle -= 0.01f;
				isAdd = angle <= -0.5f;
			}
			transform.Rotate(angle, angle, right ? 8f : -8f);
		}
	}

	void Update () {
		if (transform.position.y < bottom) {
			Camera.main.GetComponent<CF>().createGoldAppleTotal--;
			Destroy(gameObject);
		}
	}
}
