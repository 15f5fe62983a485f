/*
 * Animates a cut fruit half. Each frame outside pause it wobbles around x and y between -0.5 and
 * 0.5 degrees per frame and spins 12 degrees around z, in a direction chosen by isLeft. It is
 * destroyed once its position leaves the screen.
 */
using UnityEngine;
using BelnoRo;

public class fallScreen : MonoBehaviour {
    public bool isLeft;
    private bool isAdd;
    private float angle;

    /// <summary>
    /// isLeft is set right after Instantiate, by fruit or AL, and Start keeps it.
    /// </summary>
    void Start()
    {
        isAdd = true;
        angle = 0f;
    }

    void Update()
    {
        // Halves keep spinning and drift unless the game is paused.
        if (GeG.currentGuiState != GeG.init_Pause)
        {
            // angle moves 0.01 per frame, so one swing from 0 to 0.5 takes about 50 frames.
            if (isAdd)
            {
                if (angle < 0.5f)
                {
                    angle += 0.01f;
                }
                if (angle >= 0.5f)
                {
                    isAdd = false;
                }
            }
            else
            {
                if (angle > -0.5f)
                {
                    angle -= 0.01f;
                }
                if (angle <= -0.5f)
                {
                    isAdd = true;
                }
            }

            if (isLeft)
            {
                transform.Rotate(angle, angle, 12f);
            }
            else
            {
                transform.Rotate(angle, angle, -12f);
            }

            Rect tmpRect = new Rect(0f, 0f, Screen.width, Screen.height);

            // The test uses the half's centre, so it is removed while partly still visible.
            if (!tmpRect.Contains(Camera.main.WorldToScreenPoint(transform.position)))
            {
                Destroy(gameObject);
            }
        }
    }
}
