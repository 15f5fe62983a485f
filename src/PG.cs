/*
 * Runs the end-of-round result dialog. Start plays a sound at gd.gameVolume, shows gd.bossStage
 * and activates one of six message children under Window/Dialog. OnRiseOver and myRiseOver then
 * share a one-shot path guarded by isRiseOver. That path raises bossStage, handles the isMaxStage
 * case and calls gd.StorageInfo. It then swaps the message for the NextLevel, AnewGame and Close
 * buttons, either at once or four seconds later.
 */
using UnityEngine;
using BelnoRo;
using dravavex;

/// <summary>
/// Result dialog: shows the score, picks one message by initForceDirection and award state, and later saves
/// progress.
/// </summary>
public class PG : MonoBehaviour {
    public AudioClip myAudio;
    /// <summary>
    /// Reset in Start and set by the first myRiseOver call, so bossStage rises and StorageInfo runs
    /// at most once per dialog even if both entry points fire.
    /// </summary>
    private bool isRiseOver;

	// Use this for initialization
	void Start () {
        isRiseOver = false;
        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();

        // A separate object carries the AudioSource so the clip is not tied to the dialog's
        // lifetime; it is destroyed once the clip length has passed.
        GameObject soundObj = new GameObject();
        soundObj.transform.position = new Vector3(0f, 0f, -10f);
        AudioSource audioSource = soundObj.AddComponent<AudioSource>();
        audioSource.volume = gd.gameVolume;
        audioSource.clip = myAudio;
        audioSource.Play();
        // 何秒後に削除
        Destroy(soundObj, audioSource.clip.length);

        Transform starLevel = transform.FindChild("Window/Star_1/StarLevel");
        starLevel.GetComponent<UILabel>().text = gd.bossStage.ToString();

        // Above initForceDirection 60 the dialog only chooses between two messages; no weapon award is shown.
        if(gd.initForceDirection > 60)
        {
            if(gd.isMaxStage)
            {
                transform.FindChild("Window/Dialog/T1").gameObject.SetActive(true);
            }
            else
            {
                transform.FindChild("Window/Dialog/T2").gameObject.SetActive(true);
            }
        }
        else
        {
            if (gd.isMaxStage)
            {
                transform.FindChild("Window/Dialog/T3").gameObject.SetActive(true);
            }
            else if(gd.upgrade)
            {
                // Clearing upgrade here consumes the flag, so the award appears on one result
                // dialog only.
                gd.upgrade = false;
                transform.FindChild("Window/Dialog/T4").gameObject.SetActive(true);

                transform.FindChild("Window/Award").gameObject.SetActive(true);
                // weaponKinds counts weapons from 1 while Gid.strW is indexed from 0, so weaponKinds
                // must be at least 1.
                transform.FindChild("Window/Award/WeaponSprite").GetComponent<UISprite>().spriteName = Gid.strW[gd.weaponKinds - 1];
            }
            else
            {
                // Every sixth pluginRestartStage gets a different message, e.g. 6, 12, 18.
                if (gd.pluginRestartStage % 6 == 0)
                {
                    transform.FindChild("Window/Dialog/T5").gameObject.SetActive(true);
                }
                else
                {
                    transform.FindChild("Window/Dialog/T6").gameObject.SetActive(true);
                }
            }
        }





	}

    public void OnRiseOver()
    {
        myRiseOver(false);
    }

    public void myRiseOver(bool isPlayAnima)
    {
        if(isRiseOver == false)
        {
            isRiseOver = true;
            transform.FindChild("Window/Star_1/Add1").gameObject.SetActive(false);

            GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
            // The count stops at 65535; a stage already at that value goes to StorageInfo
            // unchanged.
            if (gd.bossStage < 65535)
            {
                gd.bossStage++;
            }

            // Refreshes the label set in Start so it shows the raised value.
            Transform starLevel = transform.FindChild("Window/Star_1/StarLevel");
            starLevel.GetComponent<UILabel>().text = gd.bossStage.ToString();

            if (gd.isMaxStage)
            {
                gd.isMaxStage = false;
                // Awarded rounds move initForceDirection forward by 5 before SetStageCount and StorageInfo
                // run.
                gd.initForceDirection += 5;
                gd.SetStageCount();
            }

            gd.StorageInfo();

            // OnRiseOver passes false, so the dialog keeps its message for 4 seconds before Invoke
            // calls OnCloseDialog by name; renaming that method breaks the delayed close.
            if (isPlayAnima)
            {
                RiseOver();
            }
            else 
            {
                Invoke("OnCloseDialog", 4f);
            }

        }
    }

    /// <summary>
    /// Award is hidden here whether or not Start showed it.
    /// </summary>
    void RiseOver()
    {
        transform.FindChild("Window/Dialog").gameObject.SetActive(false);

        transform.FindChild("Window/NextLevel").gameObject.SetActive(true);
        transform.FindChild("Window/AnewGame").gameObject.SetActive(true);
        transform.FindChild("Window/Close").gameObject.SetActive(true);

        transform.FindChild("Window/Award").gameObject.SetActive(false);
    }

    void OnCloseDialog()
    {
        RiseOver();
    }

}
