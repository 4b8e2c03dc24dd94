/*
 * Fills one gear slot of the end-of-level screen. Init sets the "next" marker, then shows the
 * gear's sprite and name, looked up in CreateGearControl's per-type lists by the gear's
 * indexImage. A null gear leaves an empty slot with the image hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGearEndGame : MonoBehaviour
{
    public Image img;
    public Text Name;
    public GameObject next;

    public void Init(GearBase g, bool isNext)
    {
        // Set before the null check, so an empty slot can still show the marker.
        next.SetActive(isNext);
        if (g == null)
        {
            img.gameObject.SetActive(false);
            Name.text = string.Empty;
            return;
        }
        img.gameObject.SetActive(true);
        // TypeGear 0 to 3 selects the weapon, helmet, body or ring lists. Any other value leaves
        // the sprite and name from the previous Init. indexImage must be in range for both the
        // sprite list and the name list of that type.
        switch (g.TypeGear)
        {
            case 0:
                img.sprite = CreateGearControl.Instance.ListImgWeapon[g.indexImage];
                Name.text = CreateGearControl.Instance.ListNameWeapon[g.indexImage];
                break;
            case 1:
                img.sprite = CreateGearControl.Instance.ListImgHelmet[g.indexImage];
                Name.text = CreateGearControl.Instance.ListNameHelmet[g.indexImage];
                break;
            case 2:
                img.sprite = CreateGearControl.Instance.ListImgBody[g.indexImage];
                Name.text = CreateGearControl.Instance.ListNameBody[g.indexImage];
                break;
            case 3:
                img.sprite = CreateGearControl.Instance.ListImgRing[g.indexImage];
                Name.text = CreateGearControl.Instance.ListNameRing[g.indexImage];
                break;
        }
    }
}
