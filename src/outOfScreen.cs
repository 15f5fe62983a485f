using UnityEngine;

/// <summary>
/// Removes a missile or a flying knife once it has left the screen.
/// </summary>
public class outOfScreen : MonoBehaviour {

	void Update () {
		Rect screenRect = new Rect(0f, 0f, Screen.width, Screen.height);
		if (!screenRect.Contains(Camera.main.WorldToScreenPoint(transform.position))) {
			Destroy(gameObject);
		}
	}
}
