/*
 * Runs the win screen. Init shows the time, fills the gear slots and resets the losing streak.
 * ActiveStar marks completed missions and stars, then starts the gold and experience count-up that
 * Update animates. The two ad callbacks add the reward again and double the displayed amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class winUiControl : MonoBehaviour {
    bool[] complMiss;
    public GameObject[] Star;
    public Animator[] mission;
    public Text[] t;
    int _gold;
    int _exp;
    float curGold;
    float curExp;
    public Animator expAnim;
    public Animator goldAnim;
    bool isChangeGold;
    bool isChangeExp;
    public GameObject rewardGold;
    public GameObject rewardExp;
    public UIGearEndGame[] doG;
    public void Init(bool[] completemission, int exp, int gold, int time)
    {
        gameObject.SetActive(true);
        complMiss = completemission;
        // Experience and gold show placeholder text until ChangeIsChange starts the count-up.
        t[0].text = "0000"; 
        t[1].text = "0000";
        // Formats seconds as m:ss, e.g. 125 becomes 2:05.
        t[2].text = time / 60 + ":" + (time % 60).ToString("00");
        _gold = gold;
        _exp = exp;
        curExp = 0;
        curGold = 0;
        isChangeGold = false;
        isChangeExp = false;
        if (PlayerPrefs.GetInt("levelnv") > PlayerControl.Instance.oldLevel)
        {
            InitUIPlayerControl.Instance.lvUp.ActiveThis();
        }
        PlayerPrefs.SetInt("countlose", 0);
        // Slots before gbase.Count show collected gear, the slot right after them gets Init(null,
        // true), and the rest are empty; e.g. 2 items in 5 slots fill slots 0 and 1, flag slot 2,
        // and clear slots 3 and 4.
        for (int i =0; i<doG.Length; ++i)
        {
            if (i < GameManager.Instance.gbase.Count)
            {
                doG[i].Init(GameManager.Instance.gbase[i], false);
            }else if (i == GameManager.Instance.gbase.Count)
            {
                doG[i].Init(null,true);
            }
            else
            {
                doG[i].Init(null, false);
            }
        }
        GAControl.Instance.CheckEventScreenAction("Win Screen Action", "Show Win");
    }

    private void Update()
    {
        if (isChangeGold)
        {
            // Moves halfway to the target each frame; when it equals the target, the text switches
            // to the final value plus the map bonus of 100 + 10*indexMap gold, e.g. +130 on map 3.
            curGold = Mathf.Lerp(curGold, _gold, 0.5f);
            t[1].text = "" + GetString((int)curGold);
            if (curGold == _gold)
            {
                isChangeGold = false;
                t[1].text = "" + GetString(_gold) +"  (+" + GetString(100 + 10 * WaveInfo.Instace.indexMap) + ")";
            }
        }
        if (isChangeExp)
        {
            curExp = Mathf.Lerp(curExp, _exp, 0.5f);
            t[0].text = "" + GetString((int)curExp);
            if (curExp == _exp)
            {
                isChangeExp = false;
                // The experience bonus is 100 + 5*indexMap², e.g. +145 on map 3.
                t[0].text = "" + GetString(_exp) + "  (+" + GetString(100 + 5 * (WaveInfo.Instace.indexMap)*(WaveInfo.Instace.indexMap )) + ")";
            }
        }
    }

    public void ChangeIsChange()
    {
        isChangeGold = true;
        isChangeExp = true;
        expAnim.Play("run", 0, 0f);
        goldAnim.Play("run", 0, 0f);
    }

    void ActiveStar()
    {
        // The count-up starts 0.3 s later; stars are lit according to how many missions were
        // completed, not which ones.
        Invoke("ChangeIsChange", 0.3f);
        int count = 0;
        for (int i = 0; i < complMiss.Length; ++i)
        {
            if (complMiss[i])
            {
                ++count;
                mission[i].Play("MissionComplete", 0, 0f);
            }
        }
        for (int i=0; i< count;++i)
        {
            Star[i].SetActive(true);
        }
    }

    public void showAdGold()
    {
        AdsControl.Instance.ShowReward(OnCompleteAdsGold, null);
    }

    void OnCompleteAdsGold()
    {
        // Adds _gold to saved gold, then doubles the target so the display counts on to twice the
        // amount, e.g. from 500 to 1000.
        PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") + _gold);
        _gold *= 2;
        isChangeGold = true;
        goldAnim.Play("run", 0, 0f);
        rewardGold.SetActive(false);

        GAControl.Instance.CheckEventScreenAction("Win Screen Action", "X2 Coins Button", "Success");
    }


    public void showAdExp()
    {
        AdsControl.Instance.ShowReward(OnCompleteAdsExp, null);
    }

    void OnCompleteAdsExp()
    {
        // Same pattern for experience, granted through ChangeExp before _exp is doubled.
        GameManager.Instance.ChangeExp(_exp, true);
        _exp *= 2;
        isChangeExp = true;
        expAnim.Play("run", 0, 0f);
        rewardExp.SetActive(false);
        GAControl.Instance.CheckEventScreenAction("Win Screen Action", "X2 EXP Button", "Success");
    }

    string GetString(float value)
    {
        if (value < 10000)
        {
            return ((int)value).ToString();
        }
        else if (value < 1000000)
        {
            value /= 1000;
            return value.ToString("F1") + "K";
        }
        else if (value < 1000000000)
        {
            value /= 1000000;
            return value.ToString("F1") + "M";
        }else if (value < 1000000000000)
        {
            value /= 1000000000;
            return value.ToString("F1") + "B";
        }
        else
        {
            value /= 1000000000000;
            return value.ToString("F1") + "T";
        }
    }
}
