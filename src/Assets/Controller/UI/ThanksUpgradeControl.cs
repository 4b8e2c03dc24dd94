/*
 * Runs one purchasable stat upgrade on a menu. The upgrade's level is read from PlayerPrefs under
 * nameThinks, and GetValue turns it into the current bonus, the next bonus and a gold price, which
 * it shows in four texts. ClickBuyGold spends stored gold to raise the level. checkLevel repeats
 * the price formula against the saved level and gold, so other scripts can ask whether the upgrade
 * is affordable without refreshing the texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThanksUpgradeControl : MonoBehaviour {
    /// <summary>
    /// PlayerPrefs key holding this upgrade's level; checkChange also compares it with "attacks",
    /// "shields" and "healths".
    /// </summary>
    public string nameThinks;
    public  string nameGA;
    public Text currentText;
    public Text targetText;
    public Text  goldText;
    public Text levelText;
    public float Value;
    public float goldPrice;
    public float level;
    public BaseGame baseGame;
    public ParticleSystem p;
    public GameObject AnimEff;

    void Start()
    {
        // A missing key reads as 0, so a new player starts at stored level 0, which is displayed
        // as Lv.1.
        level = PlayerPrefs.GetFloat(nameThinks);
        GetValue(level);
    }

    void GetValue(float index)
    {
        // The bonus is the sum of baseUp + valueUp*k for k = 1..index; e.g. baseUp 10, valueUp 2
        // and index 3 give 30 + 12 = 42.
        Value =  index * baseGame.baseUp + index * (index + 1) * baseGame.valueUp / 2;
        // The price grows with (index+2)(index+1)^3 and is truncated to a whole number; e.g.
        // basePriceUp 100, valuePriceUp 1 and index 0 give 100 + 2 = 102.
        goldPrice =(int)((index + 1) * baseGame.basePriceUp + (index + 2) * (index + 1) * (index + 1) * (index + 1) * baseGame.valuePriceUp);
        currentText.text="+ " + GetString(Mathf.Round(Value));
        // Shows the next level's bonus: with the numbers above, 42 + 10 + 2*4 = 60, which is what
        // GetValue(4) would produce.
        targetText.text="+ " + GetString(Mathf.Round(Value + baseGame.baseUp + baseGame.valueUp * (index + 1)));
        goldText.text= GetString(goldPrice);
        levelText.text="Lv." + (index + 1);
        FireBaseControl.Instance.SetUserProperties("Level_Upgrade_" + nameGA, "" + (index + 1));
    }

    public bool checkLevel()
    {
        // Reloads the level and overwrites goldPrice, so a later ClickBuyGold compares against
        // this price.
        level = PlayerPrefs.GetFloat(nameThinks);
        goldPrice =(int)((level + 1) * baseGame.basePriceUp + (level + 2) * (level + 1) * (level + 1) * (level + 1) * baseGame.valuePriceUp);
        if (goldPrice <= PlayerPrefs.GetFloat("gold"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Values under 10000 print as truncated integers; larger values are divided down and shown
    /// with one decimal and K, M, B or T, e.g. 12345 becomes 12.3K.
    /// </summary>
    string GetString(float value) {
        if (value < 10000) {
            return ((int)value).ToString();
        } else if (value < 1000000) {
            value /=1000;
            return value.ToString("F1") + "K";
        } else if (value < 1000000000) {
            value /=1000000;
            return value.ToString("F1") + "M";
        } else if (value < 1000000000000) {
            value /=1000000000;
            return value.ToString("F1") + "B";
        }else {
            value /=1000000000000;
            return value.ToString("F1") + "T";
        }
    }

    public void ClickBuyGold()
    {
        // Compares against goldPrice as last set by GetValue or checkLevel, not against a fresh
        // calculation.
        if (PlayerPrefs.GetFloat("gold") >= goldPrice)
        {
            MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - goldPrice;
            AudioControl.Instance.OnButton(1);
            // The new level is saved before GetValue runs, so the texts, the price and the
            // analytics property all reflect it.
            level++;
            PlayerPrefs.SetFloat(nameThinks, level);
            GetValue(level);
            PlayerControl.Instance.ChangePush();
            if(!AnimEff.activeInHierarchy)
            {
                AnimEff.SetActive(true);
            }
            GAControl.Instance.CheckEventScreenAction("Upgrade Screen Action", "Upgrade Gold Attack", "Success");
        }
        else
        {
            // Not enough gold: calls outOff.InitGameObj(1) and logs a failed attempt.
            MenuControl.Instance.outOff.InitGameObj(1);
            GAControl.Instance.CheckEventScreenAction("Upgrade Screen Action", "Upgrade Gold Attack", "Fail");
        }
    }

    /// <summary>
    /// At milestones where the stored level plus one equals 5, 15 or 30, sets this stat's weapon,
    /// body or helmet index to 1, 2 or 3 and updates the player; any other level does nothing.
    /// </summary>
    void checkChange(int l)
    {
        l++;
        switch (l)
        {
            case 5:
                if (nameThinks == "attacks")
                {
                    PlayerPrefs.SetInt("indexweapon", 1);
                    PlayerControl.Instance.changeKiem(1);
                }
                else if (nameThinks == "shields")
                {
                    PlayerPrefs.SetInt("indexbody", 1);
                    PlayerControl.Instance.Des();
                    MenuControl.Instance.CreatePlayer(1);
                }
                else if (nameThinks == "healths")
                {
                    PlayerPrefs.SetInt("indexhelmet", 1);
                    PlayerControl.Instance.changeMu(1);
                }
                break;
             case 15:
                if (nameThinks == "attacks")
                {
                    PlayerPrefs.SetInt("indexweapon", 2);
                    PlayerControl.Instance.changeKiem(2);
                }
                else if (nameThinks == "shields")
                {
                    PlayerPrefs.SetInt("indexbody", 2);
                    PlayerControl.Instance.Des();
                    MenuControl.Instance.CreatePlayer(2);
                }
                else if (nameThinks == "healths")
                {
                    PlayerPrefs.SetInt("indexhelmet", 2);
                    PlayerControl.Instance.changeMu(2);
                }
                break;
            case 30:
                if (nameThinks == "attacks")
                {
                    PlayerPrefs.SetInt("indexweapon", 3);
                    PlayerControl.Instance.changeKiem(3);
                }
                else if (nameThinks == "shields")
                {
                    PlayerPrefs.SetInt("indexbody", 3);
                    PlayerControl.Instance.Des();
                    MenuControl.Instance.CreatePlayer(3);
                }
                else if (nameThinks == "healths")
                {
                    PlayerPrefs.SetInt("indexhelmet", 3);
                    PlayerControl.Instance.changeMu(3);
                }
                break;
        }
    }
}
