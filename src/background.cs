/*
 * Picks the background sprite for gd.pluginStageCount and stretches it to fill the screen: each
 * axis scale is screen size over the sprite's on-screen size, e.g. 800 pixels wide on a 1600-pixel
 * screen gives x scale 2.
 */
using UnityEngine;

public class background : MonoBehaviour {
    public Sprite[] backgroundSPR= new Sprite[5];

	void Start () {
        SpriteRenderer tmpSPR = gameObject.GetComponent<SpriteRenderer>();

        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();

        // pluginStageCount counts from 1; it must be 1 to 5 to index the five sprites.
        tmpSPR.sprite = backgroundSPR[gd.pluginStageCount - 1];

        Vector3 v1 = Camera.main.WorldToScreenPoint(tmpSPR.bounds.min);
        Vector3 v2 = Camera.main.WorldToScreenPoint(tmpSPR.bounds.max);
        Vector3 newSize = new Vector3(Screen.width / (v2.x - v1.x), Screen.height / (v2.y - v1.y), 1f);
        transform.localScale = newSize;
    }
}
