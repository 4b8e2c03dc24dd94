/*
 * Runs the gear screen: four equipped-slot icons with level badges, a tab bar, a grid of GearObjUI
 * cells, a stats readout, and sell-all and auto-equip actions. Each Open*PopUp call sets
 * curentType, recomputes PriceSellAll for that list and re-inits every grid cell. SellAll then
 * relies on both values from the most recently opened tab. Equip changes go through AddGearControl
 * and PlayerControl's wp, hm, am and rg fields, after which ChangeImge and ChangeTextInfo refresh
 * the icons and numbers. OnEnable resets the screen to the weapon tab each time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GearUIControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so grid cells and other code can reach this panel; a later Awake on another
    /// instance replaces it.
    /// </summary>
    public static GearUIControl Instance;

    /// <summary>
    /// Grid cells; cell i is bound to entry i of the current list, so entries beyond
    /// GearObjList.Length are never displayed.
    /// </summary>
    public GearObjUI[] GearObjList;

    /// <summary>
    /// inforGear shows an entry picked from the grid; inforInChar shows an item that is already
    /// equipped.
    /// </summary>
    public InfoGearUIControl inforGear;
    public InfoGearUIControl inforInChar;

    /// <summary>
    /// Tab last opened: 0 weapon, 1 helmet, 2 body, 3 ring. SellAll branches on it.
    /// </summary>
    int curentType;

    public Text SlotText;

    public Image weaponImg;
    public Image helmetImg;
    public Image armorImg;
    public Image ringImg;

    /// <summary>
    /// Placeholder sprites shown in the equipped slots when nothing is equipped there.
    /// </summary>
    public Sprite weaponSpr;
    public Sprite helmetSpr;
    public Sprite armorSpr;
    public Sprite ringSpr;

    public Text wpLv;
    public Text hmLv;
    public Text amLv;
    public Text rgLv;

    /// <summary>
    /// Gold total for selling every entry of the current tab that is neither selected nor locked.
    /// Each Open*PopUp recomputes it and SellAll pays it out.
    /// </summary>
    float PriceSellAll;
    /// <summary>
    /// Tab buttons, indexed like the gear types, styled by ChangeBtTop.
    /// </summary>
    public Image[] imgTopBt;

    public Text atk;
    public Text amor;
    public Text health;
    public Text crits;
    public Text critdam;
    public Text damskill;
    public Text healing;
    public Text damageafskill;
    public Text damageafatk;
    public Text damageboss;
    public Text colddown;
    public Text gold;
    public Text exp;
    public Text time;

    public Text atkText;
    public Text armorText;
    public Text healthText;

    public Animator animator;
    /// <summary>
    /// Marker hidden when OnEnable consumes the "newgear" flag.
    /// </summary>
    public GameObject imgRed;

    /// <summary>
    /// Empty-state object, visible only when the current tab shows no cells.
    /// </summary>
    public GameObject nullObj;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Runs each time the screen becomes active. It refreshes the four slot icons, opens the weapon
    /// tab (which re-inits every cell), closes both info panels, restarts the idle animation and
    /// rebuilds the stats.
    /// </summary>
    private void OnEnable()
    {
        // Each slot is refreshed from its equipped item; a null item shows the placeholder sprite.
        ChangeImge(PlayerControl.Instance.wp, 0);
        ChangeImge(PlayerControl.Instance.hm, 1);
        ChangeImge(PlayerControl.Instance.am, 2);
        ChangeImge(PlayerControl.Instance.rg, 3);

        OpenWeaponPopUp();
        inforGear.Close();
        inforInChar.Close();
        // Plays the idle state on layer 0 from normalized time 0, so the animator starts over from
        // idle each time the screen opens.
        animator.Play("idle",0,0);
        ChangeTextInfo();
        
        // A stored value of 1 is consumed here: it is written back as 0 and the red marker is
        // hidden.
        if(PlayerPrefs.GetInt("newgear") == 1)
        {
            PlayerPrefs.SetInt("newgear",0);
            imgRed.SetActive(false);
        }
    }
   
    /// <summary>
    /// Highlights the tab button at index by scaling it to 1.1 at full opacity, and dims every
    /// other button to 0.9 scale at 60% alpha. An index outside the array dims them all.
    /// </summary>
    void ChangeBtTop(int index)
    {
        for (int i = 0; i < imgTopBt.Length; i++)
        {
            if (i == index)
            {
                imgTopBt[i].transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                imgTopBt[i].color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                imgTopBt[i].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                imgTopBt[i].color = new Color(1f, 1f, 1f, 0.6f);
            }
        }
    }
    /// <summary>
    /// Plays the named state on layer 0 from its start, with the button sound.
    /// </summary>
    public void show(string nameAnim)
    {
        animator.Play(nameAnim,0, 0);
        AudioControl.Instance.OnButton(0);
    }
    public void ChangeTextInfo()
    {
        // Without a player, every stat shows a zero placeholder.
        if (PlayerControl.Instance != null)
        {
            // GetInforPlayer runs before any stat is read, so the readout uses the values it
            // updates.
            PlayerControl.Instance.GetInforPlayer();
            atk.text = GetString(PlayerControl.Instance.OriDamage);
            amor.text = GetString(PlayerControl.Instance.shield);
            health.text = GetString(PlayerControl.Instance.hp);
            atkText.text = GetString(PlayerControl.Instance.OriDamage);
            armorText.text = GetString(PlayerControl.Instance.shield);
            healthText.text = GetString(PlayerControl.Instance.hp);
            // Crit rate is shown as PerScreat plus a flat 5; for example, 10 becomes "15%".
            crits.text = GetString(PlayerControl.Instance.PerScreat + 5) + "%";
            // Crit damage is OriDamage × (2 + CreateDamageSacle) plus the flat DamageCritD; for
            // example, 100 × (2 + 0.5) + 20 = 270.
            critdam.text = GetString(PlayerControl.Instance.OriDamage * (2 + PlayerControl.Instance.CreateDamageSacle) + PlayerControl.Instance.rtValue.DamageCritD);
            damskill.text = GetString(PlayerControl.Instance.rtValue.DamageSkill) + "%";
            healing.text = GetString(PlayerControl.Instance.rtValue.Healing);
            damageafskill.text = GetString(PlayerControl.Instance.rtValue.DamageAfterSkill )+ "%";
            damageafatk.text = GetString(PlayerControl.Instance.rtValue.DamageCombo) + "%";
            damageboss.text = GetString(PlayerControl.Instance.rtValue.DamageBoss) + "%";
            colddown.text = GetString(PlayerControl.Instance.rtValue.CoolDown) + "%";
            gold.text = GetString(PlayerControl.Instance.rtValue.Gold) + "%";
            exp.text = GetString(PlayerControl.Instance.rtValue.Exp) + "%";
            time.text =GetString(PlayerControl.Instance.rtValue.TimeBonus) + " s";
        }
        else
        {
            atk.text = "0";
            amor.text = "0";
            health.text = "0";
            crits.text = "0";
            critdam.text = "0";
            damskill.text = "0%";
            healing.text = "0";
            damageafskill.text = " 0%";
            damageafatk.text =  "0% ";
            damageboss.text = "0%";
            colddown.text = "0%";
            gold.text = "0%";
            exp.text =  "0%";
            time.text = "0s";
        }
    }
    /// <summary>
    /// Opens the equipped-item panel for the weapon, or MenuControl's notice 2 when the slot is
    /// empty; the sound plays either way. ShowHelmet, ShowBody and ShowRing do the same for hm, am
    /// and rg.
    /// </summary>
    public void ShowWeapon()
    {
        if (PlayerControl.Instance.wp != null)
        {
            inforInChar.Init(PlayerControl.Instance.wp,null,true);
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(2);
        }
        AudioControl.Instance.OnFxSound(1);

    }
    public void ShowHelmet()
    {
        if (PlayerControl.Instance.hm != null)
        {
            inforInChar.Init(PlayerControl.Instance.hm,null,true);
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(2);
        }
        AudioControl.Instance.OnFxSound(1);
    }
    public void ShowBody()
    {
        if (PlayerControl.Instance.am != null)
        {
            inforInChar.Init(PlayerControl.Instance.am,null,true);
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(2);
        }
        AudioControl.Instance.OnFxSound(1);
    }
    public void ShowRing()
    {
        if (PlayerControl.Instance.rg != null)
        {
            inforInChar.Init(PlayerControl.Instance.rg,null,true);
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(2);
        }
        AudioControl.Instance.OnFxSound(1);
    }
    /// <summary>
    /// Sets the badge of the equipped slot that matches gbase.TypeGear: shown with the level when
    /// it is 1 or more, hidden otherwise. TypeGear is read first, so gbase must not be null;
    /// ChangeImge only calls this with a non-null gear.
    /// </summary>
    public void ChangeLvText(GearBase gbase)
    {
        switch (gbase.TypeGear)
        {
            case 0:
                if (gbase == null)
                {
                    wpLv.gameObject.SetActive(false);
                }
                else if (gbase.levelGear >= 1)
                {
                    wpLv.gameObject.SetActive(true);
                    wpLv.text = "" + gbase.levelGear;
                }
                else
                {
                    wpLv.gameObject.SetActive(false);
                }
                break;
            case 1:
                if (gbase == null)
                {
                    hmLv.gameObject.SetActive(false);
                }
                else if (gbase.levelGear >= 1)
                {
                    hmLv.gameObject.SetActive(true);
                    hmLv.text = "" + gbase.levelGear;
                }
                else
                {
                    hmLv.gameObject.SetActive(false);
                }
                break;
            case 2:
                if (gbase == null)
                {
                    amLv.gameObject.SetActive(false);
                }
                else if (gbase.levelGear >= 1)
                {
                    amLv.gameObject.SetActive(true);
                    amLv.text = "" + gbase.levelGear;
                }
                else
                {
                    amLv.gameObject.SetActive(false);
                }
                break;
            case 3:
                if (gbase == null)
                {
                    rgLv.gameObject.SetActive(false);
                }
                else if (gbase.levelGear >= 1)
                {
                    rgLv.gameObject.SetActive(true);
                    rgLv.text = "" + gbase.levelGear;
                }
                else
                {
                    rgLv.gameObject.SetActive(false);
                }
                break;
        }
    }
    /// <summary>
    /// Hands control back to the character menu before hiding this screen.
    /// </summary>
    public void Close()
    {
        MenuControl.Instance.ShowCharMenu();
        gameObject.SetActive(false);
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Updates one equipped slot. indexGear picks the slot icon, while the badge is chosen from
    /// g.TypeGear, so the two should agree. A null g restores the placeholder sprite and hides that
    /// slot's badge.
    /// </summary>
    public void ChangeImge(GearBase g, int indexGear)
    {
        if (g != null)
        {
            ChangeLvText(g);
        }

        switch (indexGear)
        {
            case 0:
                if (g == null)
                {
                    weaponImg.sprite = weaponSpr;
                    wpLv.gameObject.SetActive(false);

                }
                else
                {
                    // indexImage must be a valid index into ListImgWeapon; the other slots read
                    // the helmet, body and ring sprite lists the same way.
                    weaponImg.sprite = CreateGearControl.Instance.ListImgWeapon[g.indexImage];
                }

                break;
            case 1:
                if (g == null)
                {
                    helmetImg.sprite = helmetSpr;
                    hmLv.gameObject.SetActive(false);
                }
                else
                {
                    helmetImg.sprite = CreateGearControl.Instance.ListImgHelmet[g.indexImage];
                }
                break;
            case 2:
                if (g == null)
                {
                    armorImg.sprite = armorSpr;
                    amLv.gameObject.SetActive(false);
                }
                else
                {
                    armorImg.sprite = CreateGearControl.Instance.ListImgBody[g.indexImage];
                }
                break;
            case 3:
                if (g == null)
                {
                    ringImg.sprite = ringSpr;
                    rgLv.gameObject.SetActive(false);
                }
                else
                {
                    ringImg.sprite = CreateGearControl.Instance.ListImgRing[g.indexImage];
                }
                break;
        }
    }
    /// <summary>
    /// Shows the count out of a fixed 15 using Text color markup; for example, 7 gives "Slots: 7/15
    /// " in green. The 15 does not follow GearObjList.Length.
    /// </summary>
    public void ChangeTextSlots(int value)
    {
        SlotText.text = "Slots: <color=green>" + value + "/15 </color>";
    }
    /// <summary>
    /// Switches to the weapon tab. The first loop prices every entry that is neither selected nor
    /// locked, at base 4 for weapons (other tabs use 3.2). The second loop re-inits each cell with
    /// its own index and type 0, and counts the cells that show.
    /// </summary>
    public void OpenWeaponPopUp()
    {
        curentType = 0;
        PriceSellAll = 0;
        for (int i = 0; i < AddGearControl.listweapon.listweapon.Count; i++)
        {
            if (!AddGearControl.listweapon.listweapon[i].isSelect &&
                !AddGearControl.listweapon.listweapon[i].isLock)
            {
                PriceSellAll += ReturnPriceSell(4f, AddGearControl.listweapon.listweapon[i]);
            }
        }
        int valueindex = 0;
        for (int i = 0; i < GearObjList.Length; i++)
        {
            // Init also hides cells past the end of the list, so cells left over from a longer
            // list or another tab are cleared.
            if (GearObjList[i].Init(i, 0))
            {
                valueindex++;
            }
        }
        // Highlights tab button 0 to match curentType.
        ChangeBtTop(0);
        AudioControl.Instance.OnFxSound(1);
        // The count of shown cells feeds both the slot text and the empty-state object below.
        ChangeTextSlots(valueindex);
        
        if(valueindex == 0){
            if(!nullObj.activeInHierarchy)
            nullObj.SetActive(true);
        }
        else{
            if(nullObj.activeInHierarchy)
            nullObj.SetActive(false);
        }
    }

    /// <summary>
    /// Same steps as OpenWeaponPopUp for helmets (type 1, price base 3.2). OpenArmorPopUp and
    /// OpenRingopUp do the same for body (2) and ring (3).
    /// </summary>
    public void OpenHelmetPopUp()
    {
        curentType = 1;
        int valueindex = 0;
        PriceSellAll = 0;
        for (int i = 0; i < AddGearControl.listhelmet.listhelmet.Count; i++)
        {
            if (!AddGearControl.listhelmet.listhelmet[i].isSelect
                && !AddGearControl.listhelmet.listhelmet[i].isLock)
            {
                PriceSellAll += ReturnPriceSell(3.2f, AddGearControl.listhelmet.listhelmet[i]);
            }
        }
        for (int i = 0; i < GearObjList.Length; i++)
        {
            if (GearObjList[i].Init(i, 1))
            {
                valueindex++;
            }
        }
        ChangeBtTop(1);
        AudioControl.Instance.OnFxSound(1);
        ChangeTextSlots(valueindex);
        if(valueindex == 0){
            if(!nullObj.activeInHierarchy)
            nullObj.SetActive(true);
        }
        else{
            if(nullObj.activeInHierarchy)
            nullObj.SetActive(false);
        }
    }
    public void OpenArmorPopUp()
    {
        curentType = 2; int valueindex = 0;
        PriceSellAll = 0;
        for (int i = 0; i < AddGearControl.listbody.listbody.Count; i++)
        {
            if (!AddGearControl.listbody.listbody[i].isSelect 
                && !AddGearControl.listbody.listbody[i].isLock)
            {
                PriceSellAll += ReturnPriceSell(3.2f , AddGearControl.listbody.listbody[i]);
            }
        }
        for (int i = 0; i < GearObjList.Length; i++)
        {
            if (GearObjList[i].Init(i, 2))
            {
                valueindex++;
            }
        }
        ChangeBtTop(2);
        AudioControl.Instance.OnFxSound(1);
        ChangeTextSlots(valueindex);
        if(valueindex == 0){
            if(!nullObj.activeInHierarchy)
            nullObj.SetActive(true);
        }
        else{
            if(nullObj.activeInHierarchy)
            nullObj.SetActive(false);
        }
    }

    public void OpenRingopUp()
    {
        curentType = 3;  int valueindex = 0;
        PriceSellAll = 0;
        for (int i = 0; i < AddGearControl.listring.listring.Count; i++)
        {
            if (!AddGearControl.listring.listring[i].isSelect
                && !AddGearControl.listring.listring[i].isLock)
            {
                PriceSellAll += ReturnPriceSell(3.2f, AddGearControl.listring.listring[i]);
            }
        }
        for (int i = 0; i < GearObjList.Length; i++)
        {
            if (GearObjList[i].Init(i, 3))
            {
                valueindex++;
            }
        }
        ChangeBtTop(3);
        AudioControl.Instance.OnFxSound(1);
        ChangeTextSlots(valueindex);
        if(valueindex == 0){
            if(!nullObj.activeInHierarchy)
            nullObj.SetActive(true);
        }
        else{
            if(nullObj.activeInHierarchy)
            nullObj.SetActive(false);
        }
    }
    /// <summary>
    /// Pays out PriceSellAll from the last Open*PopUp call, so it depends on that call having been
    /// for the tab in curentType. Gold becomes the value stored under "gold" in PlayerPrefs plus
    /// that total.
    /// </summary>
    public void SellAll()
    {
        MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + PriceSellAll;
        switch (curentType)
        {
            case 0:
                // Every entry is passed to RemoveGear whatever its flags. Walking from the end
                // keeps the remaining indices valid if RemoveGear removes from this same list.
                for (int i = AddGearControl.listweapon.listweapon.Count - 1; i >= 0; i--)
                {
                    AddGearControl.RemoveGear(AddGearControl.listweapon.listweapon[i]);
                }
                // Reopening the tab recomputes PriceSellAll and rebuilds the grid from the list as
                // RemoveGear left it.
                OpenWeaponPopUp();
                break;
            case 1:
                for (int i = AddGearControl.listhelmet.listhelmet.Count - 1; i >= 0; i--)
                {
                    AddGearControl.RemoveGear(AddGearControl.listhelmet.listhelmet[i]);
                }
                OpenHelmetPopUp();
                break;
            case 2:
                for (int i = AddGearControl.listbody.listbody.Count - 1; i >= 0; i--)
                {
                    AddGearControl.RemoveGear(AddGearControl.listbody.listbody[i]);
                }
                OpenArmorPopUp();
                break;
            case 3:
                for (int i = AddGearControl.listring.listring.Count - 1; i >= 0; i--)
                {
                    AddGearControl.RemoveGear(AddGearControl.listring.listring[i]);
                }
                OpenRingopUp();
                break;
        }
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Sell price for one gear. With k = indexImage, the rare, epic and legend prices are basev ×
    /// ((3k + r)² + 5) / 5 for r = 1, 2 and 3. TypeRate rounded to 76, 20 or 4 picks one of them,
    /// and any other rate gives 0. For example, a weapon with base 4, k = 1 and TypeRate 20 gives
    /// (5² + 5) / 5 = 6, times 4 is 24. Mathf.Round sends a .5 result to the even whole number.
    /// </summary>
    float ReturnPriceSell(float basev, GearBase _g)
    {
        float rarePrice = basev*((Mathf.Pow(3*(_g.indexImage)+1,2) + 5f)/5f);
        float epicPrice = basev * ((Mathf.Pow(3 *(_g.indexImage)+ 2, 2) + 5f) / 5f);
        float legendPrice = basev * ((Mathf.Pow(3 *(_g.indexImage)+ 3, 2) + 5f) / 5f);
        switch (Mathf.RoundToInt(_g.TypeRate))
        {
            case 76:
                return Mathf.Round(rarePrice);
            case 20:
                return Mathf.Round(epicPrice);
            case 4:
                return Mathf.Round(legendPrice);
        }
        return 0;
    }

    /// <summary>
    /// Fills or upgrades each slot from the first entry of the matching list. An empty slot takes
    /// entry 0 if the list has one. An occupied slot switches to entry 0 only when its OriValue +
    /// valueUpgrade total is strictly higher than the equipped one's; no other entries are
    /// compared.
    /// </summary>
    public void AutoEquid()
    {
        if (PlayerControl.Instance.wp == null)
        {
            if (AddGearControl.listweapon.listweapon.Count > 0)
            {
                // EquidWeapon is called before PlayerControl.wp is reassigned, so its second
                // argument is the previously equipped weapon, null in this branch.
                AddGearControl.EquidWeapon(AddGearControl.listweapon.listweapon[0], PlayerControl.Instance.wp);
                PlayerControl.Instance.wp = AddGearControl.listweapon.listweapon[0];
                GearUIControl.Instance.ChangeImge(AddGearControl.listweapon.listweapon[0], 0);
            }
        }
        else if (AddGearControl.listweapon.listweapon[0].OriValue + AddGearControl.listweapon.listweapon[0].valueUpgrade - (PlayerControl.Instance.wp.OriValue + PlayerControl.Instance.wp.valueUpgrade) > 0)
        {
            // Here the second argument is the weapon being replaced, read before wp is
            // overwritten.
            AddGearControl.EquidWeapon(AddGearControl.listweapon.listweapon[0], PlayerControl.Instance.wp);
            PlayerControl.Instance.wp = AddGearControl.listweapon.listweapon[0];
            GearUIControl.Instance.ChangeImge(AddGearControl.listweapon.listweapon[0], 0);
        }

        // Helmet, body and ring follow the same rule, using EquidHelmet, EquidBody and EquidRing.
        if (PlayerControl.Instance.hm == null)
        {
            if (AddGearControl.listhelmet.listhelmet.Count > 0)
            {
                AddGearControl.EquidHelmet(AddGearControl.listhelmet.listhelmet[0], PlayerControl.Instance.hm);
                PlayerControl.Instance.hm = AddGearControl.listhelmet.listhelmet[0];
                GearUIControl.Instance.ChangeImge(AddGearControl.listhelmet.listhelmet[0], 1);
            }
        }
        else if (AddGearControl.listhelmet.listhelmet[0].OriValue + AddGearControl.listhelmet.listhelmet[0].valueUpgrade - (PlayerControl.Instance.hm.OriValue + PlayerControl.Instance.hm.valueUpgrade) > 0)
        {
            AddGearControl.EquidHelmet(AddGearControl.listhelmet.listhelmet[0], PlayerControl.Instance.hm);
            PlayerControl.Instance.hm = AddGearControl.listhelmet.listhelmet[0];
            GearUIControl.Instance.ChangeImge(AddGearControl.listhelmet.listhelmet[0], 1);
        }
        if (PlayerControl.Instance.am == null)
        {
            if (AddGearControl.listbody.listbody.Count > 0)
            {
                AddGearControl.EquidBody(AddGearControl.listbody.listbody[0], PlayerControl.Instance.am);
                PlayerControl.Instance.am = AddGearControl.listbody.listbody[0];
                GearUIControl.Instance.ChangeImge(AddGearControl.listbody.listbody[0], 2);
            }
        }
        else if (AddGearControl.listbody.listbody[0].OriValue + AddGearControl.listbody.listbody[0].valueUpgrade - (PlayerControl.Instance.am.OriValue + PlayerControl.Instance.am.valueUpgrade) > 0)
        {
            AddGearControl.EquidBody(AddGearControl.listbody.listbody[0], PlayerControl.Instance.am);
            PlayerControl.Instance.am = AddGearControl.listbody.listbody[0];
            GearUIControl.Instance.ChangeImge(AddGearControl.listbody.listbody[0], 2);
        }

        if (PlayerControl.Instance.rg == null)
        {
            if (AddGearControl.listring.listring.Count > 0)
            {
                AddGearControl.EquidRing(AddGearControl.listring.listring[0], PlayerControl.Instance.rg);
                PlayerControl.Instance.rg = AddGearControl.listring.listring[0];
                GearUIControl.Instance.ChangeImge(AddGearControl.listring.listring[0], 3);
            }
        }
        else if (AddGearControl.listring.listring[0].OriValue + AddGearControl.listring.listring[0].valueUpgrade - (PlayerControl.Instance.rg.OriValue + PlayerControl.Instance.rg.valueUpgrade) > 0)
        {
            AddGearControl.EquidRing(AddGearControl.listring.listring[0], PlayerControl.Instance.rg);
            PlayerControl.Instance.rg = AddGearControl.listring.listring[0];
            GearUIControl.Instance.ChangeImge(AddGearControl.listring.listring[0], 3);
        }
        // Afterwards both info panels close, the grid returns to the weapon tab, and the stats
        // readout is rebuilt.
        inforGear.Close();inforInChar.Close();
        OpenWeaponPopUp();
        AudioControl.Instance.OnButton(0);
        ChangeTextInfo();
    }
    /// <summary>
    /// Formats a number for display. Below 10000 it is rounded to at most two decimals (1234.567
    /// gives "1234.57"). Larger values are divided down, printed with one decimal and given K, M, B
    /// or T; for example, 25300 gives "25.3K" and 1500000000 gives "1.5B". Negative values take the
    /// first branch, and the separator follows the current culture.
    /// </summary>
    string GetString(float value)
    {
        if (value < 10000)
        {
            return System.Math.Round(value, 2).ToString();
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
        }
        else if (value < 1000000000000)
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
