using UnityEngine;

/// <summary>
/// Ghost spawned by CF: spins like fruit, and lowers CF.createGhostTotal once it falls 2 units below
/// the screen. SetPause holds it still until the game is back in play.
/// </summary>
public class ghostHead : MonoBehaviour {
	public int ghostKind;		//產生方向
	public bool right;			//旋轉方向

	private bool isAdd;
	private float angle;
	private bool isPause;
	private Vector2 pauseVelocity;
	private float pauseGravity;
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
		if (isPause && GeG.currentGuiState == GeG.init_Play) {
			isPause = false;
			rigidbody2D.velocity = pauseVelocity;
			rigidbody2D.gravityScale = pauseGravity;
		}
		if (transform.position.y < bottom) {
			Camera.main.GetComponent<CF>().createGhostTotal--;
			Destroy(gameObject);
		}
	}

	public void SetPause () {
		if (!isPause) {
			isPause = true;
			pauseVelocity = rigidbody2D.velocity;
			pauseGravity = rigidbody2D.gravityScale;
			rigidbody2D.velocity = new Vector2(0f, 0f);
			rigidbody2D.gravityScale = 0f;
		}
	}
}
