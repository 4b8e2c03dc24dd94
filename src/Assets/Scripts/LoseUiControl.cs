/*
 * Fills the defeat screen with the earned exp, gold and elapsed time, and lays out gear slots from
 * GameManager's gear list. It also offers rewarded ads, and each ad callback grants its stored
 * reward a second time, doubles the shown value and hides that reward button.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoseUiControl : MonoBehaviour {
    public Text[]       t;
    int                 _gold;
    int                 _exp;
    public GameObject   rewardGold;
    public GameObject   rewardExp;
    public UIGearEndGame[] doG;
    public void Init (int exp, int gold, int time) {
        gameObject.SetActive (true);
        t[0].text = GetString(exp);
        t[1].text = GetString(gold);
        _exp = exp;
        _gold = gold;
        // time is in seconds, so 125 is shown as 2:05.
        t[2].text = time / 60 + ":" + (time % 60).ToString("00");
        // Slots below the gear count show gear. The one slot right after the last gear gets
        // Init(null, true), and any later slots get Init(null, false).
        for (int i = 0; i < doG.Length; i++) {
            if (i < GameManager.Instance.gbase.Count) {
                doG[i].Init(GameManager.Instance.gbase[i], false);
            } else if (i == GameManager.Instance.gbase.Count) {
                doG[i].Init(null,true);
            } else {
                doG[i].Init(null, false);
            }
        }

        // The level-up panel opens when the saved level is above the level recorded in
        // PlayerControl.oldLevel.
        if(PlayerPrefs.GetInt("levelnv")>PlayerControl.Instance.oldLevel)
        {
            InitUIPlayerControl.Instance.lvUp.ActiveThis();
        }
    }
    public void showAdGold () {
        AdsControl.Instance.ShowReward (EndAdsGold, null);
    }
    void EndAdsGold () {
        // This adds _gold once more to the saved total, so the doubled figure on screen equals the
        // base amount plus the bonus.
        PlayerPrefs.SetFloat ("gold", PlayerPrefs.GetFloat ("gold") + _gold);
        _gold *= 2;
        t[1].text = "" + GetString(_gold);
        rewardGold.SetActive (false);
    }
    public void showAdExp () {
        AdsControl.Instance.ShowReward (EndAdsExp, null);
    }
    void EndAdsExp () {
        // The stored exp is granted again through GameManager before the displayed value is
        // doubled.
        GameManager.Instance.ChangeExp (_exp, true);
        _exp *= 2;
        t[0].text = "" + GetString(_exp);
        rewardExp.SetActive (false);
    }
    /// <summary>
    /// Values below 10000 print as whole numbers. Larger values are scaled down and printed with
    /// one decimal and a K, M, B or T suffix, so 25300 becomes 25.3K and 4500000 becomes 4.5M.
    /// </summary>
    string GetString(float value)
    {
        
     if(value<10000)
     return ((int)value).ToString();
     
     if(value<1000000)
     {
         value/=1000;
          return value.ToString("F1")+"K";
     }
       
     if(value<1000000000)
     {value/=1000000;
      return value.ToString("F1")+"M";
     }
        
     if(value<1000000000000)
     {value/=1000000000;
      return value.ToString("F1")+"B";
     }
       
     else
     {value/=1000000000000;
      return value.ToString("F1")+"T";
     }
     
    }
}
