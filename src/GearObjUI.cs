/*
 * Drives one cell of the gear grid. Init binds the cell to one entry of the four AddGearControl
 * gear lists, chosen by type 0 to 3, and either fills and shows the cell or hides it. ClickMe
 * later opens the detail panel for that same entry. GearUIControl calls Init on every cell with
 * the cell's own position as the index, so cell i mirrors list entry i. The stored index and type
 * are the only state the two methods share, so ClickMe relies on Init having run against the
 * current list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GearObjUI : MonoBehaviour
{
    /// <summary>
    /// Position in the chosen gear list; Init sets it and ClickMe reads it back.
    /// </summary>
    public int indexGear;
    public Image img;
    public Text Name;
    public Text lvelText;
    /// <summary>
    /// Gear type from the last Init, 0 to 3. ClickMe uses it to pick the same list and the matching
    /// equipped item.
    /// </summary>
    int _typeGear;
    /// <summary>
    /// Holds the stat-gain label; txt below is the object switched on or off to show or hide that
    /// label.
    /// </summary>
    public TextMeshProUGUI txtmesh;
    public GameObject txt;
    /// <summary>
    /// Returns true when the cell ends up showing an entry, and the caller counts these for the
    /// slot total. A type outside 0 to 3 falls through to the final return false without changing
    /// whether the cell is active.
    /// </summary>
    public bool Init(int index, int typeGear)
    {
        indexGear = index;
        _typeGear = typeGear;

        switch (typeGear)
        {
            case 0:
                // Cells past the end of the list, or bound to a selected entry, are hidden
                // instead. Since cell i maps to entry i, a selected entry leaves a hidden gap
                // rather than shifting later entries forward.
                if (index < AddGearControl.listweapon.listweapon.Count 
                    && !AddGearControl.listweapon.listweapon[indexGear].isSelect)
                {
                    // indexImage picks both the name and the sprite from parallel lists in
                    // CreateGearControl, so those lists must share order and hold at least
                    // indexImage + 1 items.
                    Name.text = CreateGearControl.Instance.ListNameWeapon[AddGearControl.listweapon.listweapon[indexGear].indexImage];
                    img.sprite = CreateGearControl.Instance.ListImgWeapon[AddGearControl.listweapon.listweapon[indexGear].indexImage];
                    // A level of zero or less hides the badge's parent object, so gear that has
                    // not been upgraded shows no level at all.
                    if (AddGearControl.listweapon.listweapon[indexGear].levelGear <= 0)
                    {
                        // Toggling the parent hides the badge background together with the text.
                        lvelText.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        lvelText.transform.parent.gameObject.SetActive(true);
                        lvelText.text = AddGearControl.listweapon.listweapon[indexGear].levelGear + string.Empty;
                    }
                    // With a weapon equipped, the label shows how far this entry's total (OriValue
                    // + valueUpgrade) exceeds the equipped weapon's total.
                    if( PlayerControl.Instance.wp != null)
                    {
                        float value = (AddGearControl.listweapon.listweapon[indexGear].OriValue +
                        AddGearControl.listweapon.listweapon[indexGear].valueUpgrade) -
                        (PlayerControl.Instance.wp.OriValue +
                        PlayerControl.Instance.wp.valueUpgrade);
                        // Only a strict gain is shown. For example, entry 12 + 3 = 15 against
                        // equipped 10 + 2 = 12 gives 3, shown as "+3.00" and the sprite tag under
                        // a culture with two default decimals for "F". An equal or lower total
                        // hides the label.
                        if (value > 0)
                        {
                            if(!txt.activeInHierarchy)
                            txt.SetActive(true);
                            // <sprite=6> is a TextMeshPro rich-text tag that inlines sprite 6 of
                            // the text's sprite asset after the number.
                            txtmesh.text = "+"+value.ToString("F")+"<sprite=6>";
                        }
                        else
                        {
                            if(txt.activeSelf)
                            txt.SetActive(false);
                        }
                    }
                    else
                    {
                        // With nothing equipped in this slot, the entry's full total is shown as
                        // the gain.
                        if(!txt.activeInHierarchy)
                            txt.SetActive(true);
                        txtmesh.text = "+" + (AddGearControl.listweapon.listweapon[indexGear].OriValue +
                        AddGearControl.listweapon.listweapon[indexGear].valueUpgrade).ToString("F") + "<sprite=6>";
                    }
                    
                    // These guards skip the SetActive call when the cell is already in the wanted
                    // state.
                    if(! gameObject.activeInHierarchy)
                     gameObject.SetActive(true);
                    return true;
                }
                else
                {
                    if( gameObject.activeInHierarchy)
                     gameObject.SetActive(false);
                    return false;
                }
            // Types 1, 2 and 3 repeat the weapon logic against the helmet, body and ring lists.
            // They compare against the equipped hm, am and rg items respectively.
            case 1:
                if (index < AddGearControl.listhelmet.listhelmet.Count && !AddGearControl.listhelmet.listhelmet[indexGear].isSelect
                )
                {
                    // Helmet names and sprites come from the helmet lists in CreateGearControl,
                    // keyed by indexImage as for weapons.
                    Name.text = CreateGearControl.Instance.ListNameHelmet[AddGearControl.listhelmet.listhelmet[indexGear].indexImage];
                    img.sprite = CreateGearControl.Instance.ListImgHelmet[AddGearControl.listhelmet.listhelmet[indexGear].indexImage];
                    if (AddGearControl.listhelmet.listhelmet[indexGear].levelGear <= 0)
                    {
                        lvelText.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        lvelText.transform.parent.gameObject.SetActive(true);
                        lvelText.text = AddGearControl.listhelmet.listhelmet[indexGear].levelGear + string.Empty;
                    }
                     if( PlayerControl.Instance.hm != null)
                    {
                        float value = (AddGearControl.listhelmet.listhelmet[indexGear].OriValue +
                        AddGearControl.listhelmet.listhelmet[indexGear].valueUpgrade) -
                        (PlayerControl.Instance.hm.OriValue +
                        PlayerControl.Instance.hm.valueUpgrade);
                        if (value > 0)
                        {
                            if(!txt.activeInHierarchy)
                            txt.SetActive(true);
                            txtmesh.text = "+"+value.ToString("F")+"<sprite=6>";
                        }
                        else
                        {
                            if(txt.activeSelf)
                            txt.SetActive(false);
                        }
                    }
                    else
                    {
                         if(!txt.activeInHierarchy)
                            txt.SetActive(true);
                        txtmesh.text = "+" + (AddGearControl.listhelmet.listhelmet[indexGear].OriValue +
                        AddGearControl.listhelmet.listhelmet[indexGear].valueUpgrade).ToString("F") + "<sprite=6>";
                    }
                    if(! gameObject.activeInHierarchy)
                     gameObject.SetActive(true);
                    return true;
                }
                else
                {
                    if(gameObject.activeInHierarchy)
                     gameObject.SetActive(false);
                    return false;
                }
            case 2:
                // Body entries use the listbody list, the body name and sprite lists, and
                // PlayerControl.am for the comparison.
                if (index < AddGearControl.listbody.listbody.Count
                    && !AddGearControl.listbody.listbody[indexGear].isSelect)
                {
                    Name.text = CreateGearControl.Instance.ListNameBody[AddGearControl.listbody.listbody[indexGear].indexImage];
                    img.sprite = CreateGearControl.Instance.ListImgBody[AddGearControl.listbody.listbody[indexGear].indexImage];
                    if (AddGearControl.listbody.listbody[indexGear].levelGear <= 0)
                    {
                        lvelText.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        lvelText.transform.parent.gameObject.SetActive(true);
                        lvelText.text = AddGearControl.listbody.listbody[indexGear].levelGear + string.Empty;
                    }
                     if( PlayerControl.Instance.am != null)
                    {
                        float value = (AddGearControl.listbody.listbody[indexGear].OriValue +
                        AddGearControl.listbody.listbody[indexGear].valueUpgrade) -
                        (PlayerControl.Instance.am.OriValue +
                        PlayerControl.Instance.am.valueUpgrade);
                        if (value > 0)
                        {
                            if(!txt.activeInHierarchy)
                            txt.SetActive(true);
                            txtmesh.text = "+"+value.ToString("F")+"<sprite=6>";
                        }
                        else
                        {
                            if(txt.activeSelf)
                            txt.SetActive(false);
                        }
                    }
                    else
                    {
                         if(!txt.activeInHierarchy)
                            txt.SetActive(true);
                        txtmesh.text = "+" + (AddGearControl.listbody.listbody[indexGear].OriValue +
                        AddGearControl.listbody.listbody[indexGear].valueUpgrade).ToString("F") + "<sprite=6>";
                    }
                    if(! gameObject.activeInHierarchy)
                     gameObject.SetActive(true);
                    return true;
                }
                else
                {
                    if(gameObject.activeInHierarchy)
                    gameObject.SetActive(false);
                    return false;
                }
            case 3:
                // Ring entries use the listring list, the ring name and sprite lists, and
                // PlayerControl.rg for the comparison.
                if (index < AddGearControl.listring.listring.Count
                 && !AddGearControl.listring.listring[indexGear].isSelect)
                {
                    Name.text = CreateGearControl.Instance.ListNameRing[AddGearControl.listring.listring[indexGear].indexImage];
                    img.sprite = CreateGearControl.Instance.ListImgRing[AddGearControl.listring.listring[indexGear].indexImage];
                    if (AddGearControl.listring.listring[indexGear].levelGear <= 0)
                    {
                        lvelText.transform.parent.gameObject.SetActive(false);
                    }
                    else
                    {
                        lvelText.transform.parent.gameObject.SetActive(true);
                        lvelText.text = AddGearControl.listring.listring[indexGear].levelGear + string.Empty;
                    }
                    if( PlayerControl.Instance.rg != null)
                    {
                        float value = (AddGearControl.listring.listring[indexGear].OriValue +
                        AddGearControl.listring.listring[indexGear].valueUpgrade) -
                        (PlayerControl.Instance.rg.OriValue +
                        PlayerControl.Instance.rg.valueUpgrade);
                        if (value > 0)
                        {
                            if(!txt.activeInHierarchy)
                            txt.SetActive(true);
                            txtmesh.text = "+"+value.ToString("F")+"<sprite=6>";
                        }
                        else
                        {
                            if(txt.activeSelf)
                            txt.SetActive(false);
                        }
                    }
                    else
                    {
                        if(!txt.activeInHierarchy)
                            txt.SetActive(true);
                        txtmesh.text = "+" + (AddGearControl.listring.listring[indexGear].OriValue +
                        AddGearControl.listring.listring[indexGear].valueUpgrade).ToString("F") + "<sprite=6>";
                    }
                    if(! gameObject.activeInHierarchy)
                    gameObject.SetActive(true);
                    return true;
                }
                else
                {
                    if(gameObject.activeInHierarchy) 
                    gameObject.SetActive(false);
                    return false;
                }
           
        }
        // Reached only for a type outside 0 to 3.
        return false;
    }
    /// <summary>
    /// Bound to the cell's click. The active check ignores clicks on hidden cells, whose stored
    /// index may lie past the end of the list.
    /// </summary>
    public void ClickMe()
    {
        if (gameObject.activeInHierarchy)
        {
            // Sound 1 plays only when the click is accepted.
            AudioControl.Instance.OnFxSound(1);
            switch (_typeGear)
            {
                case 0:
                    // Passes the chosen entry, the equipped weapon (which may be null) and false
                    // to the grid's info panel. The Show* methods of GearUIControl instead pass
                    // the equipped item, null and true to the other panel.
                    GearUIControl.Instance.inforGear.Init(AddGearControl.listweapon.listweapon[indexGear], PlayerControl.Instance.wp, false);
                    break;
                case 1:
                    GearUIControl.Instance.inforGear.Init(AddGearControl.listhelmet.listhelmet[indexGear], PlayerControl.Instance.hm, false);
                    break;
                case 2:
                    GearUIControl.Instance.inforGear.Init(AddGearControl.listbody.listbody[indexGear], PlayerControl.Instance.am, false);
                    break;
                case 3:
                    GearUIControl.Instance.inforGear.Init(AddGearControl.listring.listring[indexGear], PlayerControl.Instance.rg, false);
                    break;
            }
        }

    }
}
