/*
 * Daily reward popup that pays gold from goldDaily and gems from the current VIP tier, once per
 * local calendar day.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusControl : MonoBehaviour
{
    public float goldDaily;
    public Text goldText;
    public Text gemText;
    public Button collectBt;

    bool isCollected()
    {
        // Counts as claimed when the stored string equals today's short date, so a new date
        // enables collection again.
        return PlayerPrefs.GetString("dailybonus") == DateTime.Now.ToShortDateString();
    }

    public void checkStart()
    {
        if (!isCollected())
        {
            Active();
        }
    }

    public void Active()
    {
        gameObject.SetActive(true);
        goldText.text = "+" + goldDaily;
        gemText.text = "+" + GameStatesControl.Instance.vipCur.countGemDaily;
        collectBt.interactable = !isCollected();
    }

    public void Collect()
    {
        // A repeat press on the same day only closes the panel.
        if (!isCollected())
        {
            PlayerPrefs.SetString("dailybonus", DateTime.Now.ToShortDateString());
            MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + goldDaily;
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") + GameStatesControl.Instance.vipCur.countGemDaily;
            AudioControl.Instance.OnButton(1);
        }
        gameObject.SetActive(false);
    }
}
