/*
 * Spawns one persistent copy of each of the two prefabs; the static isHave outlives scene loads,
 * so a later Awake skips a slot already copied instead of duplicating it.
 */
using UnityEngine;

public class UnD : MonoBehaviour {
    
    public GameObject[] UnDs = new GameObject[2]; //UnDs

    private GameObject[] copies = new GameObject[2];

    public static bool[] isHave = new bool[2] { false, false };
    
    void Awake()
    {
        for (int i = 0; i < 2; i++)
        {
            if (isHave[i] == false)
            {
                copies[i] = (GameObject)Instantiate(UnDs[i], UnDs[i].transform.position, UnDs[i].transform.rotation);

                DontDestroyOnLoad(copies[i]);

                isHave[i] = true;
            }
        }
    }
	
}
