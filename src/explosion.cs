using UnityEngine;
using BelnoRo;

public class explosion : MonoBehaviour {
	
    void Update()
    {
        // Removed once its animation reaches the over state, or immediately when the game ends.
        if (GeG.gameStatus == GameStatus.GS_Play)
        {
            if (transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.over"))
            {
                Destroy(gameObject);
            }
        }

        if (GeG.gameStatus == GameStatus.GS_GameOver)
        {
            Destroy(gameObject);
        }
	}
}
