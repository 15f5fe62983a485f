/*
 * Counts the round score and combo bonuses. Awake resets the static fields, takes the score target
 * from gd.stageTime, switches the music to bgm2 and starts SUrun every 0.02 seconds. fruit writes
 * soCount, soCntSpe and posSO into the statics. SUrun, only in the play state, first settles any
 * combo and then shows soCount. Once soCount reaches isLevel it sets gd.isPass and the over state.
 */
using UnityEngine;
using BelnoRo;

public class SU : MonoBehaviour {
    /// <summary>
    /// Read only as 0, 1 or 2: a 1 on either side starts a combo, and a 2 can end one.
    /// </summary>
    public static byte lSO;
    public static byte rSO;
    public static Vector3 posSO;
    public static int soCount;
    /// <summary>
    /// Counts hits made while combos is true and is cleared whenever a combo ends.
    /// </summary>
    public static int soCntSpe;
    public static bool combos;

    public Transform comboObject;
    public int isLevel;
    public GameObject leftControl;
    public GameObject rightControl;

    private int counter;
    private string s3;

    void Awake()
    {
        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
        isLevel = gd.stageTime;
        comboObject.GetComponent<UILabel>().text = isLevel.ToString() + "分过关!";
        comboObject.gameObject.SetActive(true);
        transform.FindChild("StarLevel").GetComponent<UILabel>().text = gd.bossStage.ToString();

        gd.ads.Stop();
        gd.ads.clip = gd.bgm2;
        gd.ads.volume = gd.gameVolume;
        gd.ads.Play();

        lSO = 0;
        rSO = 0;
        posSO = new Vector3(0f, 0f, 0f);
        soCount = 0;
        soCntSpe = 0;
        combos = false;
        s3 = GameObject.FindWithTag("Mg").GetComponent<Mg>().roundScore;
        counter = 0;
        InvokeRepeating("SUrun", 0.1f, 0.02f);
    }

    void SUrun()
    {
        if (GeG.currentGuiState == GeG.init_Play)
        {
            CheckAward();
            UpdateScore();
        }
    }

    void UpdateScore()
    {
        //update
        GetComponent<UILabel>().text = soCount.ToString();

        if (soCount >= isLevel)
        {
            GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
            gd.isPass = true;
            GeG.currentGuiState = GeG.init_Over;
        }

        //判断ＵＩ是否显示正常
        Cbn();
    }
    
    //判断连击
    void CheckAward()
    {
        if (combos)
        {
            counter++;

            // counter rises once per SUrun tick in play, so over 100 ticks is about two seconds;
            // the combo also ends when isComBoOver sees a 2 with the other side at 0 or 2.
            if (counter > 100 || isComBoOver())
            {
                combos = false;
                lSO = 0;
                rSO = 0;
                bool isBonus = false;
                byte bonus = 0;

                // Bonus tiers by hits in the combo: 6 or more add 8, 5 adds 6, 4 adds 4, fewer add
                // nothing; e.g. soCntSpe 5 gives soCount +6 and a rise showing 6.
                if(soCntSpe >= 6)
                {
                    soCount += 8;
                    bonus = 8;
                    isBonus = true;

                    // The flyKnife flag is set only while fewer than 5 knives are left.
                    if (GeG.knivesLeft < 5)
                    {
                        NGUITools.FindInParents<GeG>(gameObject).flyKnife = true;
                    }
                }
                else if (soCntSpe >= 5)
                {
                    soCount += 6;
                    bonus = 6;
                    isBonus = true;
                }
                else if (soCntSpe >= 4)
                {
                    soCount += 4;
                    bonus = 4;
                    isBonus = true;

                    //播放切水果音
                    isCbnNormal = true;
                }
                
                soCntSpe = 0;
                if (isBonus)
                {
                    Camera.main.GetComponentInChildren<digit>().ShowDigitRise(true, bonus, posSO);
                }
            }
        }
        else
        {
            if (isComBoBegin())
            {
                combos = true;
                counter = 0;
            }
            
        }
    }

    /// <summary>
    /// Set only by the 4-hit tier and cleared by Cbn on the same SUrun tick, so the L3 check runs
    /// once per such combo.
    /// </summary>
    private bool isCbnNormal = false;

    void Cbn()
    {
        if (isCbnNormal)
        {
            isCbnNormal = false;

            string tmpStr = transform.FindChild("L3").GetComponent<UILabel>().text;
            // Quits through Exit only when the label L3 differs from the string taken from Mg.
            if (!tmpStr.Equals(s3))
            {
                GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
                gd.Exit();
            }
        }
    }

    bool isComBoBegin()
    {
        if (lSO == 1 || rSO == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// lSO 2 with rSO 1 is not an end, so such a combo waits for the counter limit.
    /// </summary>
    bool isComBoOver()
    {
        if (lSO == 2 && rSO == 0)
        {
            return true;
        }
        if (lSO == 0 && rSO == 2)
        {
            return true;
        }
        if (lSO == 2 && rSO == 2)
        {
            return true;
        }

        return false;
    }
}
