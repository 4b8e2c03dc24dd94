/*
 * Shows a detail panel for one piece of gear and carries out what the player can do with it: sell,
 * equip, unequip, upgrade and lock. Init must run first, because it stores the gear in _g, fills
 * every label and computes priceUpgrade and priceSell, which the action methods read later. Each
 * action method changes the stored gear through AddGearControl and updates the matching
 * PlayerControl slot. It then asks GearUIControl to rebuild the list for that kind and closes the
 * panel. The gear's kind comes from TypeGear 0–3, which picks the weapon, helmet, body or ring
 * lists, and its rarity comes from TypeRate rounded to 76, 20 or 4.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoGearUIControl : MonoBehaviour
{
    public Image imgAva;
    public Image lockImg;
    public Text TypeText;
    public Text typeProperties;
    public Text NameGearText;
    public Text levelGearText;
    public Text[] propertiesText;
    public TextMeshProUGUI valueText;
    public TextMeshProUGUI priceUpgradeText;
    public TextMeshProUGUI priceSellText;
    /// <summary>
    /// Gold cost of the next level. Init sets it from the kind's base value, and Upgrade and
    /// UpgradeInchar spend it, so it stays stale until Init runs again.
    /// </summary>
    float priceUpgrade;
    /// <summary>
    /// Gold paid out by Sell, computed in Init for the gear's current level.
    /// </summary>
    float priceSell;
    /// <summary>
    /// Lock icons: index 0 is shown while the gear is locked and index 1 while it is unlocked. Init
    /// and LockG both depend on this order.
    /// </summary>
    public Sprite[] lockSpr;

    /// <summary>
    /// Gear currently shown. Every action method dereferences it, so they work only after Init, and
    /// for Sell only until Sell clears this field.
    /// </summary>
    GearBase _g;

    /// <summary>
    /// Fills the panel for g. gChar is the gear of the same kind the player already wears and is
    /// used only for the comparison next to the value. isInChar true means g is itself the worn
    /// item, so no comparison is shown.
    /// </summary>
    public void Init(GearBase g, GearBase gChar, bool isInChar = false)
    {
        gameObject.SetActive(true);
        // _g must be set before the price helpers run below, because they read its rarity, image
        // index and level.
        _g = g;
        if (g.isLock)
        {
            lockImg.sprite = lockSpr[0];
        }
        else
        {
            lockImg.sprite = lockSpr[1];
        }
        if (!isInChar)
        {
            if (gChar != null)
            {
                // diff = worn total − shown total, and zero or below means g is at least as
                // strong. E.g. worn 50 and shown 65 give diff −15, so the text reads 65.00 with a
                // green (+15.00).
                if (gChar.OriValue + gChar.valueUpgrade - g.OriValue - g.valueUpgrade <= 0)
                {
                    valueText.text = (g.OriValue + g.valueUpgrade).ToString("F") + "   <color=green> (+" + Mathf.Abs(gChar.OriValue + gChar.valueUpgrade - g.OriValue - g.valueUpgrade).ToString("F") + ")<sprite=6></color>";
                }
                else
                {
                    // The worn gear is stronger here: e.g. worn 80 and shown 65 give a red
                    // (-15.00).
                    valueText.text = (g.OriValue + g.valueUpgrade).ToString("F") + "   <color=red> (-" + (gChar.OriValue + gChar.valueUpgrade - g.OriValue - g.valueUpgrade).ToString("F") + ")<sprite=7></color>";
                }
            }
            else
            {
                // Nothing of this kind is worn, so the whole value is shown as the gain.
                valueText.text = (g.OriValue + g.valueUpgrade).ToString("F") + "   <color=green> (+" + (g.OriValue + g.valueUpgrade) + ")<sprite=6></color>";
            }
        }
        else
        {
            valueText.text = (g.OriValue + g.valueUpgrade).ToString("F");
        }
        int i;
        // A TypeGear outside 0–3 sets no sprite, name, properties or rarity, and leaves
        // priceUpgrade and priceSell at their previous values.
        switch (g.TypeGear)
        {
            case 0:
                // indexImage indexes both the sprite list and the name list of the kind, so it
                // must be in range for both.
                imgAva.sprite = CreateGearControl.Instance.ListImgWeapon[g.indexImage];
                NameGearText.text = CreateGearControl.Instance.ListNameWeapon[g.indexImage];
                typeProperties.text = "Attack";
                // Shows one row per entry in indexProperties and hides the rest; toggling the
                // parent hides the row's whole container. If g has more properties than there are
                // text slots, the extra ones are not shown.
                for (i = 0; i < propertiesText.Length; i++)
                {
                    if (i < g.indexProperties.Count)
                    {
                        if (!propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                        {
                            propertiesText[i].transform.parent.gameObject.SetActive(true);
                        }
                        propertiesText[i].text = CreateGearControl.Instance.ShowInfoWeaponProperties(g, i);
                    }
                    else
                    {
                        if (propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                        {
                            propertiesText[i].transform.parent.gameObject.SetActive(false);
                        }
                    }
                }
                // Weapons price from base 4, helmet and body from 3.2, and rings from 2.8.
                priceUpgrade = ReturnPriceUpgrade(4f);
                priceSell = ReturnPriceSell(4f);
                // Rounded TypeRate 76, 20 and 4 give Rare, Epic and Legend, and any other value
                // leaves TypeText as it was. The tier comes from indexImage: 0–3 is I, 4–7 is II,
                // and 8 or more is III.
                switch (Mathf.RoundToInt(g.TypeRate))
                {
                    case 76:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Rare I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Rare II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Rare III</color>";
                        }
                        break;
                    case 20:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Epic I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Epic II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Epic III</color>";
                        }
                        break;
                    case 4:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Legend I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Legend II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Legend III</color>";
                        }
                        break;
                }
                break;
            case 1:
                imgAva.sprite = CreateGearControl.Instance.ListImgHelmet[g.indexImage];
                NameGearText.text = CreateGearControl.Instance.ListNameHelmet[g.indexImage];
                // Same steps as the weapon branch, using the helmet lists and base price 3.2.
                typeProperties.text = "Health";
                for (i = 0; i < propertiesText.Length; i++)
                {
                    if (i < g.indexProperties.Count)
                    {
                        if (!propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                        {
                            propertiesText[i].transform.parent.gameObject.SetActive(true);
                        }
                        propertiesText[i].text = CreateGearControl.Instance.ShowInfoHelmetProperties(g, i);
                    }
                    else
                    {
                        if (propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                        {
                            propertiesText[i].transform.parent.gameObject.SetActive(false);
                        }
                    }
                }
                priceUpgrade = ReturnPriceUpgrade(3.2f);
                priceSell = ReturnPriceSell(3.2f);
                switch (Mathf.RoundToInt(g.TypeRate))
                {
                    case 76:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Rare I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Rare II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Rare III</color>";
                        }
                        break;
                    case 20:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Epic I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Epic II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Epic III</color>";
                        }
                        break;
                    case 4:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Legend I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Legend II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Legend III</color>";
                        }
                        break;
                }
                break;
            case 2:

                imgAva.sprite = CreateGearControl.Instance.ListImgBody[g.indexImage];
                NameGearText.text = CreateGearControl.Instance.ListNameBody[g.indexImage];
                // Same steps again, using the body lists and base price 3.2.
                typeProperties.text = "Armor";

                for (i = 0; i < propertiesText.Length; i++)
                {
                    if (i < g.indexProperties.Count)
                    {
                        if (!propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                        {
                            propertiesText[i].transform.parent.gameObject.SetActive(true);
                        }
                        propertiesText[i].text = CreateGearControl.Instance.ShowInfoBodyProperties(g, i);
                    }
                    else
                    {
                        if (propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                        {
                            propertiesText[i].transform.parent.gameObject.SetActive(false);
                        }
                    }
                }
                priceUpgrade = ReturnPriceUpgrade(3.2f);
                priceSell = ReturnPriceSell(3.2f);
                switch (Mathf.RoundToInt(g.TypeRate))
                {
                    case 76:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Rare I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Rare II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Rare III</color>";
                        }
                        break;
                    case 20:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Epic I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Epic II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Epic III</color>";
                        }
                        break;
                    case 4:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Legend I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Legend II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Legend III</color>";
                        }
                        break;
                }
                break;
            case 3:

                imgAva.sprite = CreateGearControl.Instance.ListImgRing[g.indexImage];
                NameGearText.text = CreateGearControl.Instance.ListNameRing[g.indexImage];
                // Same steps again, using the ring lists and base price 2.8.
                typeProperties.text = "Crit Damage";

                for (i = 0; i < propertiesText.Length; i++)
                {
                    if (i < g.indexProperties.Count)
                    {
                        if (!propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                        {
                            propertiesText[i].transform.parent.gameObject.SetActive(true);
                        }
                        propertiesText[i].text = CreateGearControl.Instance.ShowInfoRingProperties(g, i);
                    }
                    else
                    {
                        if (propertiesText[i].transform.parent.gameObject.activeInHierarchy)
                        {
                            propertiesText[i].transform.parent.gameObject.SetActive(false);
                        }
                    }
                }
                priceUpgrade = ReturnPriceUpgrade(2.8f);
                priceSell = ReturnPriceSell(2.8f);
                switch (Mathf.RoundToInt(g.TypeRate))
                {
                    case 76:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Rare I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Rare II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Rare III</color>";
                        }
                        break;
                    case 20:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Epic I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Epic II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Epic III</color>";
                        }
                        break;
                    case 4:
                        if (g.indexImage < 4)
                        {
                            TypeText.text = "<color=#64bc50>Legend I</color>";
                        }
                        else if (g.indexImage < 8)
                        {
                            TypeText.text = "<color=#b7b144>Legend II</color>";
                        }
                        else
                        {
                            TypeText.text = "<color=#b74444>Legend III</color>";
                        }
                        break;
                }
                break;
        }
        // The level badge and upgrade price are drawn after the switch because both read values it
        // has just set.
        ShowTextLevel();
        ShowUpgradeText();
        // priceSellText is optional, and a panel without a sell label leaves it unassigned.
        if (priceSellText != null)
        {
            priceSellText.text = "(+" + GetString(priceSell) + "<sprite=0>)";
        }
    }
    /// <summary>
    /// Hides the level badge's container at level 0 or below; otherwise shows the number.
    /// </summary>
    private void ShowTextLevel()
    {
        if (_g.levelGear <= 0)
        {
            levelGearText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            levelGearText.transform.parent.gameObject.SetActive(true);
            levelGearText.text = _g.levelGear.ToString();
        }
    }
    private void ShowUpgradeText()
    {
        // Level 20 is the cap, the same one Upgrade and UpgradeInchar check. Below it the cost
        // comes from priceUpgrade, so that must already be computed.
        if (_g.levelGear >= 20)
        {
            priceUpgradeText.text = "(Max)";
        }
        else
        {
            priceUpgradeText.text = "(-" + GetString(priceUpgrade) + "<sprite=0>)";
        }
    }
    /// <summary>
    /// Hides the panel and plays button sound 0. _g stays set, so a later action without a new Init
    /// would still use this gear.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        AudioControl.Instance.OnButton(0);
        
    }
    /// <summary>
    /// Sells the shown gear for priceSell gold. Locked gear is refused without any feedback.
    /// </summary>
    public void Sell()
    {
        if (_g.isLock)
        {
            return;
        }
        // The gear is removed from storage before the list refresh, so the rebuilt list no longer
        // contains it.
        AddGearControl.RemoveGear(_g);
        switch (_g.TypeGear)
        {
            case 0:
                GearUIControl.Instance.OpenWeaponPopUp();
                break;
            case 1:
                GearUIControl.Instance.OpenHelmetPopUp();
                break;
            case 2:
                GearUIControl.Instance.OpenArmorPopUp();
                break;
            case 3:
                GearUIControl.Instance.OpenRingopUp();
                break;
        }
        // With _g cleared, Sell, Equid, Remove, Upgrade and LockG all need a new Init before they
        // can run again.
        _g = null;
        // Adds to the gold read from the "gold" PlayerPrefs key, not to the in-memory MenuControl
        // value.
        MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + priceSell;
        AudioControl.Instance.OnFxSound(2);
        Close();
    }
    /// <summary>
    /// Unequips the item in the slot chosen by _g.TypeGear. The store is given null as the new item
    /// and the current one as the second argument. Then the PlayerControl slot is cleared, the slot
    /// image is emptied and the list is rebuilt.
    /// </summary>
    public void Remove()
    {
        switch (_g.TypeGear)
        {
            case 0:
                // Must run before the slot is set to null, because it receives the item currently
                // worn.
                AddGearControl.EquidWeapon(null, PlayerControl.Instance.wp);
                PlayerControl.Instance.wp = null;
                GearUIControl.Instance.ChangeImge(null, 0);
                GearUIControl.Instance.OpenWeaponPopUp();
                break;
            case 1:
                AddGearControl.EquidHelmet(null, PlayerControl.Instance.hm);
                PlayerControl.Instance.hm = null;
                GearUIControl.Instance.ChangeImge(null, 1);
                GearUIControl.Instance.OpenHelmetPopUp();
                break;
            case 2:
                AddGearControl.EquidBody(null, PlayerControl.Instance.am);
                PlayerControl.Instance.am = null;
                GearUIControl.Instance.ChangeImge(null, 2);
                GearUIControl.Instance.OpenArmorPopUp();
                break;
            case 3:
                AddGearControl.EquidRing(null, PlayerControl.Instance.rg);
                PlayerControl.Instance.rg = null;
                GearUIControl.Instance.ChangeImge(null, 3);
                GearUIControl.Instance.OpenRingopUp();
                break;
        }
        // After any branch the stats text is refreshed, and the inforGear panel closes along with
        // this one.
        GearUIControl.Instance.ChangeTextInfo();

        GearUIControl.Instance.inforGear.Close();
        AudioControl.Instance.OnFxSound(2);
        Close();
    }
    /// <summary>
    /// Puts _g into its slot and passes the previously worn item to AddGearControl as the second
    /// argument. It then updates PlayerControl, the slot image and the list.
    /// </summary>
    public void Equid()
    {
        switch (_g.TypeGear)
        {
            case 0:
                // Called before the slot is overwritten, so the second argument is still the old
                // item.
                AddGearControl.EquidWeapon(_g, PlayerControl.Instance.wp);
                PlayerControl.Instance.wp = _g;
                GearUIControl.Instance.ChangeImge(_g, 0);
                GearUIControl.Instance.OpenWeaponPopUp();
                break;
            case 1:
                AddGearControl.EquidHelmet(_g, PlayerControl.Instance.hm);
                PlayerControl.Instance.hm = _g;
                GearUIControl.Instance.ChangeImge(_g, 1);
                GearUIControl.Instance.OpenHelmetPopUp();
                break;
            case 2:
                AddGearControl.EquidBody(_g, PlayerControl.Instance.am);
                PlayerControl.Instance.am = _g;
                GearUIControl.Instance.ChangeImge(_g, 2);
                GearUIControl.Instance.OpenArmorPopUp();
                break;
            case 3:
                AddGearControl.EquidRing(_g, PlayerControl.Instance.rg);
                PlayerControl.Instance.rg = _g;
                GearUIControl.Instance.ChangeImge(_g, 3);
                GearUIControl.Instance.OpenRingopUp();
                break;
        }

        // Closes the inforInChar panel, then refreshes the stats text.
        GearUIControl.Instance.inforInChar.Close();
        GearUIControl.Instance.ChangeTextInfo();

        AudioControl.Instance.OnFxSound(2);
        Close();
    }
    /// <summary>
    /// Cost = round(basev × 4 × (n^3.3 + 5) / 5), where n = indexImage × 3 + level + 1, 2 or 3 for
    /// Rare, Epic or Legend. E.g. a Rare weapon (basev 4) with indexImage 0 at level 0 has n 1: (1
    /// + 5)/5 = 1.2, 16 × 1.2 = 19.2, cost 19. An unknown rarity returns 0.
    /// </summary>
    private float ReturnPriceUpgrade(float basev)
    {
        switch (Mathf.RoundToInt(_g.TypeRate))
        {
            case 76: return Mathf.Round(basev * 4 * ((Mathf.Pow(_g.indexImage * 3 + 1 + _g.levelGear, 3.3f) + 5) / 5));
            case 20: return Mathf.Round(basev * 4 * ((Mathf.Pow(_g.indexImage * 3 + 2 + _g.levelGear, 3.3f) + 5) / 5));
            case 4: return Mathf.Round(basev * 4 * ((Mathf.Pow(_g.indexImage * 3 + 3 + _g.levelGear, 3.3f) + 5) / 5));
        }
        return 0;
    }
    /// <summary>
    /// Same shape as the upgrade cost but with exponent 2, so the sale value grows more slowly.
    /// E.g. a Rare weapon with indexImage 0 at level 2 has n 3: (9 + 5)/5 = 2.8, 16 × 2.8 = 44.8,
    /// price 45.
    /// </summary>
    private float ReturnPriceSell(float basev)
    {
        switch (Mathf.RoundToInt(_g.TypeRate))
        {
            case 76: return Mathf.Round(basev * 4 * ((Mathf.Pow(_g.indexImage * 3 + 1 + _g.levelGear, 2f) + 5) / 5));
            case 20: return Mathf.Round(basev * 4 * ((Mathf.Pow(_g.indexImage * 3 + 2 + _g.levelGear, 2f) + 5) / 5));
            case 4: return Mathf.Round(basev * 4 * ((Mathf.Pow(_g.indexImage * 3 + 3 + _g.levelGear, 2f) + 5) / 5));
        }
        return 0;
    }
    /// <summary>
    /// Raises the level of gear opened from the list. It does nothing at level 20, and with too
    /// little gold it opens popup 1 instead.
    /// </summary>
    public void Upgrade()
    {

        if (_g.levelGear < 20)
        {
            // Compares against the gold stored in PlayerPrefs, and the deduction below also starts
            // from that value.
            if (priceUpgrade <= PlayerPrefs.GetFloat("gold"))
            {
                MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - priceUpgrade;
                // The level rises before Init, so the redrawn panel and the recomputed prices use
                // the new level.
                _g.levelGear++;
                AddGearControl.UpgradeGear(_g);
                switch (_g.TypeGear)
                {
                    case 0:
                        // Re-runs Init against the worn item of the same slot, so the comparison
                        // shows the gain at the new level.
                        Init(_g, PlayerControl.Instance.wp, false);
                        priceUpgrade = ReturnPriceUpgrade(4f);
                        GearUIControl.Instance.OpenWeaponPopUp();
                        break;
                    case 1:
                        Init(_g, PlayerControl.Instance.hm, false);
                        priceUpgrade = ReturnPriceUpgrade(3.2f);
                        GearUIControl.Instance.OpenHelmetPopUp();
                        break;
                    case 2:
                        Init(_g, PlayerControl.Instance.am, false);
                        priceUpgrade = ReturnPriceUpgrade(3.2f);
                        GearUIControl.Instance.OpenArmorPopUp();
                        break;
                    case 3:
                        Init(_g, PlayerControl.Instance.rg, false);
                        priceUpgrade = ReturnPriceUpgrade(2.8f);
                        GearUIControl.Instance.OpenRingopUp();
                        break;
                }

                AudioControl.Instance.OnButton(1);
                // Button sound 1 plays and the inforInChar panel closes only when the upgrade is
                // paid for.
                GearUIControl.Instance.inforInChar.Close();


            }

            else
            {
                MenuControl.Instance.outOff.InitGameObj(1);
            }
        }


    }
    /// <summary>
    /// Upgrade path for the worn item. Init runs with isInChar true so no comparison is shown, and
    /// the PlayerControl slot is given _g again after the level change.
    /// </summary>
    public void UpgradeInchar()
    {
        if (_g.levelGear < 20)
        {
            if (priceUpgrade <= PlayerPrefs.GetFloat("gold"))
            {
                MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - priceUpgrade;
                _g.levelGear++;
                AddGearControl.UpgradeGear(_g);

                // Init already recomputes priceUpgrade from the new level, and ShowTextLevel and
                // ShowUpgradeText below redraw from that value.
                Init(_g, null, true);
                switch (_g.TypeGear)
                {
                    case 0:
                        priceUpgrade = ReturnPriceUpgrade(4f);
                        PlayerControl.Instance.wp = _g;
                        GearUIControl.Instance.OpenWeaponPopUp();
                        break;
                    case 1:
                        priceUpgrade = ReturnPriceUpgrade(3.2f);
                        PlayerControl.Instance.hm = _g;
                        GearUIControl.Instance.OpenHelmetPopUp();
                        break;
                    case 2:
                        priceUpgrade = ReturnPriceUpgrade(3.2f);
                        PlayerControl.Instance.am = _g;
                        GearUIControl.Instance.OpenArmorPopUp();
                        break;
                    case 3:
                        priceUpgrade = ReturnPriceUpgrade(2.8f);
                        PlayerControl.Instance.rg = _g;
                        GearUIControl.Instance.OpenRingopUp();
                        break;
                }

                ShowTextLevel();
                ShowUpgradeText();
                // ChangeLvText receives the upgraded gear, and the inforGear panel is closed.
                GearUIControl.Instance.ChangeLvText(_g);
                GearUIControl.Instance.inforGear.Close();
            }
            else
            {
                MenuControl.Instance.outOff.InitGameObj(1);
            }
            // The sound and stats refresh run whether or not the upgrade was paid for, but only
            // below the level cap.
            AudioControl.Instance.OnButton(1);
            GearUIControl.Instance.ChangeTextInfo();
        }
    }
    /// <summary>
    /// Toggles the lock that blocks Sell, swaps the icon and saves the new state through
    /// AddGearControl.
    /// </summary>
    public void LockG()
    {
        _g.isLock = !_g.isLock;
        if (_g.isLock)
        {
            lockImg.sprite = lockSpr[0];
        }
        else
        {
            lockImg.sprite = lockSpr[1];
        }
        AddGearControl.LockGear(_g);
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Shortens large amounts. Below 10000 the value is cut to a whole number (9999.9 gives 9999).
    /// Above that it gets one decimal with K, M, B or T, e.g. 25300 gives 25.3K and 4500000 gives
    /// 4.5M. Negative values take the first branch.
    /// </summary>
    string GetString(float value)
    {
        if (value < 10000)
        {
            return ((int)value).ToString();
        }
        if (value < 1000000)
        {
            value /= 1000;
            return (value).ToString("F1") + "K";
        }
        if (value < 1000000000)
        {
            value /= 1000000;
            return (value).ToString("F1") + "M";
        }
        if (value < 1000000000000)
        {
            value /= 1000000000;
            return (value).ToString("F1") + "B";
        }
        value /= 1000000000000;
        return (value).ToString("F1") + "T";
    }
}
