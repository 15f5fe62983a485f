/*
 * Runs the round countdown. Awake draws three random thresholds, converts gd.stageTime plus 5 into
 * minute and second, and starts Timerun once per second. Each tick in the play state removes a
 * second and sets each static flag once the last minute's seconds fall below its threshold. It
 * then redraws the label and, at 0:00, ends the round as not passed.
 */
using UnityEngine;
using BelnoRo;

public class TimeUI : MonoBehaviour {
    public static bool isTwoSeconds;
    public static bool is10sBefore;
    public static bool is5sBefore;
    public static int minute;
    public static int second;
    private int tmpSecond;
    private int tmIinuta;
    private int _5sBefore;


    void Awake()
    {
        isTwoSeconds = false;
        is10sBefore = false;
        is5sBefore = false;

        // Random.Range with ints excludes the maximum, so the thresholds are 40 to 49, 10 to 44
        // and 0 to 19; a draw of 0 leaves is5sBefore false, since second never goes below 0.
        tmIinuta = Random.Range(40, 50);
        tmpSecond = Random.Range(10, 45);
        _5sBefore = Random.Range(0, 20);

        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();

        // Time allowed equals stageTime plus 5 seconds, split into minutes; e.g. 125 gives
        // 2:10. Exactly 60 stays as 0:60.
        second = gd.stageTime + 5;
        minute = 0;
        while(second > 60)
        {
            second -= 60;
            minute++;
        }

        UpdateTimeUI();

        InvokeRepeating("Timerun", 0.1f, 1f);

    }

    void UpdateTimeUI()
    {
        string strMinute;
        string strSecond;
        if (minute < 10)
        {
            // Pads to two digits, e.g. minute 2 and second 5 give 02:05.
            strMinute = '0' + minute.ToString();
        }
        else
        {
            strMinute = minute.ToString();
        }

        if (second < 10)
        {
            strSecond = '0' + second.ToString();
        }
        else
        {
            strSecond = second.ToString();
        }

        //update
        UILabel tmUILabel = GetComponent<UILabel>();
        tmUILabel.text = strMinute + ":" + strSecond;

        // Nothing in this class sets the colors back, so the label stays red for the rest of the
        // round.
        if (minute == 0 && second < 10)
        {
            tmUILabel.gradientTop = Color.red;
            tmUILabel.gradientBottom = Color.red;
        }
    }

    void Timerun()
    {
        if (GeG.currentGuiState == GeG.init_Play)
        {
            if (second > 0)
            {
                second--;
            }
            else if (minute > 0)
            {
                // Borrows a minute: 1:00 becomes 0:59.
                minute--;
                second = 59;
            }

            if (minute == 0)
            {
                if (!is10sBefore && second < tmIinuta)
                {
                    is10sBefore = true;
                }

                if (!isTwoSeconds && second < tmpSecond)
                {
                    isTwoSeconds = true;
                }

                if (!is5sBefore && second < _5sBefore)
                {
                    is5sBefore = true;
                }

                if (second == 0)
                {
                    GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
                    gd.isPass = false;
                    GeG.currentGuiState = GeG.init_Over;
                }
            }

            UpdateTimeUI();
        }


    }
}
