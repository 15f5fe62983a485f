/*
 * Removes an explosion effect when its Animator's base layer reaches the state named over during
 * play, or at once when the round is over.
 */
using UnityEngine;
using BelnoRo;

public class explosion : MonoBehaviour {
	
    void Update()
    {
        if (GeG.currentGuiState == GeG.init_Play)
        {
            if (transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.over"))
            {
                Destroy(gameObject);
            }
        }

        if (GeG.currentGuiState == GeG.init_Over)
        {
            Destroy(gameObject);
        }
	}
}
