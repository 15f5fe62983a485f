/*
 * Shows a floating number popup. ShowDigitRise spawns digitPrefab at a position, fills two sprite
 * slots from paired down and up arrays, starts its Animator and removes it after one second. It
 * plays a sound only for the bonus kind.
 */
using UnityEngine;
using BelnoRo;

public class digit : MonoBehaviour {
    public GameObject digitPrefab;
    public Sprite[] DigitSPR = new Sprite[12];
    public Sprite[] DigitSPR3 = new Sprite[12];
    public AudioClip numberAudioClip;

    /// <summary>
    /// isBonus true shows a bonus digit with sound; false shows a red penalty digit. n must be 0 to
    /// 9.
    /// </summary>
    public void ShowDigitRise(bool isBonus,byte n, Vector3 v3)
    {
        // Caps the spawn height at y 4; x and z are used as given.
        if (v3.y > 4f)
        {
            v3.y = 4f;
        }

        GameObject prefab = (GameObject)Instantiate(digitPrefab, v3, Quaternion.identity);

        // The first slot takes index 10 for a bonus and 11 otherwise, and the second slot takes n,
        // so both arrays need 12 entries.
        if (isBonus)
        {
            prefab.transform.FindChild("sprite/sprite1_down").GetComponent<SpriteRenderer>().sprite = DigitSPR[10];
            prefab.transform.FindChild("sprite/sprite1_up").GetComponent<SpriteRenderer>().sprite = DigitSPR3[10];

            prefab.transform.FindChild("sprite/sprite2_down").GetComponent<SpriteRenderer>().sprite = DigitSPR[n];
            prefab.transform.FindChild("sprite/sprite2_up").GetComponent<SpriteRenderer>().sprite = DigitSPR3[n];

            // The temporary sound object is placed at the camera and destroyed after the clip
            // length.
            GameObject tmpGObject = new GameObject();
            tmpGObject.transform.position = Camera.main.transform.position;
            AudioSource tmpAS = tmpGObject.AddComponent<AudioSource>();
            tmpAS.volume = GameObject.FindWithTag("GD").GetComponent<GD>().gameVolume;
            tmpAS.clip = numberAudioClip;
            tmpAS.Play();
            Destroy(tmpGObject, tmpAS.clip.length);
        }
        else
        {
            SpriteRenderer tmpSRe = prefab.transform.FindChild("sprite/sprite1_down").GetComponent<SpriteRenderer>();
            tmpSRe.sprite = DigitSPR[11];
            // Only the down sprites are tinted red; the up sprites keep their colour.
            tmpSRe.color = Color.red;
            prefab.transform.FindChild("sprite/sprite1_up").GetComponent<SpriteRenderer>().sprite = DigitSPR3[11];

            tmpSRe = prefab.transform.FindChild("sprite/sprite2_down").GetComponent<SpriteRenderer>();
            tmpSRe.sprite = DigitSPR[n];
            tmpSRe.color = Color.red;
            prefab.transform.FindChild("sprite/sprite2_up").GetComponent<SpriteRenderer>().sprite = DigitSPR3[n];
        }
        prefab.GetComponent<Animator>().enabled = true;
        
        Destroy(prefab, 1f);
    }
	
}
