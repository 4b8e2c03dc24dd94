/*
 * Drives the level-select popup. activeObj fills in the level label, rewards and earned stars for
 * a level and difficulty, then clears all four power-up toggles. Each toggle flips its highlight
 * in ImgEff, sets or clears a static flag in PowerUpControl and adds or removes a description line
 * in ListText. ShowList then redraws those lines into the textItemPowerUp slots in list order.
 * Turning a toggle on needs a stock above 0 in PlayerPrefs, otherwise a notice is shown; Close and
 * CanClePopUp clear all four flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopUpSlLevelControl : MonoBehaviour
{

    public Image imgPop;
    public Text txtLevel;
    public Text goldreward;
    public Text expreward;
    public GameObject[] starMission;
    public Text[] textMission;
    public Sprite[] spr;
    public Text[] textItemPowerUp;
    public Text[] textCountItem;
    public GameObject[] ImgEff;
    /// <summary>
    /// Description lines in the order power-ups were switched on; recreated on each activeObj.
    /// </summary>
    List<string> ListText;

    public void activeObj(int index, string mode)
    {
        ListText = new List<string>();
        gameObject.SetActive(true);
        int count = 0;
        switch (mode)
        {
            // Each difficulty shifts the reward formulas by a fixed offset of 0, 30 or 60; an
            // unknown mode keeps 0 and leaves the sprite unchanged.
            case "normal":
                count = 0;
                imgPop.sprite = spr[0];
                break;
            case "hard":
                count = 30;
                imgPop.sprite = spr[1];
                break;
            case "god":
                count = 60;
                imgPop.sprite = spr[2];
                break;
        }

        // Ten levels per chapter, so index 23 shows LEVEL 3-3. With n = offset + index, gold is
        // 100 + 10n and exp is 100 + 5n²; hard level 5 gives n 35, 450 gold and 6225 exp.
        txtLevel.text = "LEVEL " + ((index - 1)/10 + 1) + "-" + ((index - 1) % 10 + 1);
        goldreward.text = "+ " + (100 + 10 * (count + index)) + " GOLD";
        expreward.text = "+ " + (100 + 5 * (count + index) * (count + index)) + " EXP";

        // Stars 1 to 3 come from the keys countStarmap + mode + index + "-" + i; a value of 1
        // shows the star and turns its mission text yellow.
        for (int i = 1; i < 4; i++)
        {
            if (PlayerPrefs.GetInt("countStarmap" + mode + index + "-" + i) == 1)
            {
                starMission[i - 1].SetActive(true);
                textMission[i - 1].color = Color.yellow;
            }
            else
            {
                starMission[i - 1].SetActive(false);
                textMission[i - 1].color = Color.white;
            }
        }

        PowerUpControl.AutoPlay = true;

        ResetItem1();
        ResetItem2();
        ResetItem3();
        ResetItem4();
    }

    public void CanClePopUp()
    {
        ResetItem1();
        ResetItem2();
        ResetItem3();
        ResetItem4();
    }

    public void ClickPowerUpButton()
    {
        GAControl.Instance.CheckEventScreenAction("Select Level PopUp Action", "PowerUp Button", string.Empty, 0);
    }

    void ResetItem1()
    {
        ImgEff[0].SetActive(false);
        // Shows "+" when no stock is left, else the count; the conditional binds looser than
        // concatenation, so a stock of 3 shows "3".
        textCountItem[0].text = PlayerPrefs.GetInt("powerupAttack") == 0 ? "+" : "" + PlayerPrefs.GetInt("powerupAttack");
        removeText("damage");
        PowerUpControl.powerUpAttack = false;
        ShowList();
    }
    void ResetItem2()
    {
        ImgEff[1].SetActive(false);
        textCountItem[1].text = PlayerPrefs.GetInt("powerupDefense") == 0 ? "+" : "" + PlayerPrefs.GetInt("powerupDefense");
        removeText("defense");
        PowerUpControl.powerUpDefense = false;
        ShowList();
    }
    void ResetItem3()
    {
        ImgEff[2].SetActive(false);
        textCountItem[2].text = PlayerPrefs.GetInt("powerupHealths") == 0 ? "+" : "" + PlayerPrefs.GetInt("powerupHealths");
        PowerUpControl.powerUpHealths = false;
        removeText("max");
        ShowList();
    }
    void ResetItem4()
    {
        ImgEff[3].SetActive(false);
        textCountItem[3].text = PlayerPrefs.GetInt("autoplay") == 0 ? "+" : "" + PlayerPrefs.GetInt("autoplay");
        PowerUpControl.AutoPlay = false;
        removeText("Auto");
        ShowList();
    }

    /// <summary>
    /// Toggles off if already highlighted. Otherwise stock is required, and the line and flag are
    /// added only when some text slot is inactive, though the highlight turns on either way.
    /// </summary>
    public void OnPOwerAttack()
    {
        if (ImgEff[0].activeInHierarchy)
        {
            ResetItem1();
        }
        else
        {
            if (PlayerPrefs.GetInt("powerupAttack") > 0)
            {
                ImgEff[0].SetActive(true);

                for (int i = 0; i < textItemPowerUp.Length; i++)
                {
                    if (!textItemPowerUp[i].gameObject.activeInHierarchy)
                    {
                        string str = "* Increase 20% damage.";
                        ListText.Add(str);
                        ShowList();

                        PowerUpControl.powerUpAttack = true;
                        break;
                    }
                }
            }
            else
            {
                // Notice ids 3 to 6 match the four power-ups; the menu's notifier is used when
                // present, else the in-game one.
                if (MenuControl.Instance != null)
                    MenuControl.Instance.notiEndless.Init(3);
                else
                    InitUIPlayerControl.Instance.notisl.Init(3);
            }
        }
    }

    public void OnPOwerDefense()
    {
        if (ImgEff[1].activeInHierarchy)
        {
            ResetItem2();
        }
        else
        {
            if (PlayerPrefs.GetInt("powerupDefense") > 0)
            {
                ImgEff[1].SetActive(true);

                for (int i = 0; i < textItemPowerUp.Length; i++)
                {
                    if (!textItemPowerUp[i].gameObject.activeInHierarchy)
                    {
                        string str = "* Increase 30% defense.";
                        ListText.Add(str);
                        ShowList();

                        PowerUpControl.powerUpDefense = true;
                        break;
                    }
                }
            }
            else
            {
                if (MenuControl.Instance != null)
                    MenuControl.Instance.notiEndless.Init(4);
                else
                    InitUIPlayerControl.Instance.notisl.Init(4);
            }
        }
    }
    public void OnPOwerHealths()
    {
        if (ImgEff[2].activeInHierarchy)
        {
            ResetItem3();
        }
        else
        {
            if (PlayerPrefs.GetInt("powerupHealths") > 0)
            {
                ImgEff[2].SetActive(true);

                for (int i = 0; i < textItemPowerUp.Length; i++)
                {
                    if (!textItemPowerUp[i].gameObject.activeInHierarchy)
                    {
                        PowerUpControl.powerUpHealths = true;
                        string str = "* Increase 30% max Hp.";
                        ListText.Add(str);
                        ShowList();

                        break;
                    }
                }
            }
            else
            {
                if (MenuControl.Instance != null)
                    MenuControl.Instance.notiEndless.Init(5);
                else
                    InitUIPlayerControl.Instance.notisl.Init(5);
            }
        }
    }

    public void OnPOwerAutoplay()
    {
        if (ImgEff[3].activeInHierarchy)
        {
            ResetItem4();
        }
        else
        {
            if (PlayerPrefs.GetInt("autoplay") > 0)
            {
                ImgEff[3].SetActive(true);

                for (int i = 0; i < textItemPowerUp.Length; i++)
                {
                    if (!textItemPowerUp[i].gameObject.activeInHierarchy)
                    {
                        PowerUpControl.AutoPlay = true;
                        string str = "* Auto Attack.";
                        ListText.Add(str);
                        ShowList();

                        break;
                    }
                }
            }
            else
            {
                if (MenuControl.Instance != null)
                    MenuControl.Instance.notiEndless.Init(6);
                else
                    InitUIPlayerControl.Instance.notisl.Init(6);
            }
        }
    }

    /// <summary>
    /// Removes only the first line containing the key word ("damage", "defense", "max" and "Auto"
    /// each match one description) and hides the slot at that index; callers then run ShowList to
    /// re-pack the remaining lines.
    /// </summary>
    public void removeText(string word)
    {
        for (int i = 0; i < ListText.Count; i++)
        {
            if (ListText[i].Contains(word))
            {
                ListText.RemoveAt(i);
                textItemPowerUp[i].gameObject.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Fills slots from the list in order, then hides and blanks the rest.
    /// </summary>
    void ShowList()
    {
        for (int i = 0; i < textItemPowerUp.Length; i++)
        {
            if (i < ListText.Count)
            {
                textItemPowerUp[i].gameObject.SetActive(true);
                textItemPowerUp[i].text = ListText[i];
            }
            else
            {
                textItemPowerUp[i].gameObject.SetActive(false);
                textItemPowerUp[i].text = string.Empty;
            }
        }

    }


    /// <summary>
    /// Cancels every toggle before hiding, so no power-up flag survives a closed popup.
    /// </summary>
    public void Close()
    {
        CanClePopUp();
        gameObject.SetActive(false);
    }
}
