/*
 * Level-up panel: Init writes the new level and the old-to-new stats, then opens the panel. While
 * it is open, GameManager.LevelUp is true; Close sets it back to false.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpControl : MonoBehaviour
{
    public Text lvText;
    public Image expBar;
    public Text damageText;
    public Text defText;
    public Text hpText;

    public void Init(int newLevel, float oldExpBar, float oldDamage, float newDamage, float oldDef, float newDef, float oldHp, float newHp)
    {
        lvText.text = "LEVEL " + newLevel;
        expBar.fillAmount = oldExpBar;
        // The casts truncate, so an old damage of 12.7 and a new damage of 15.2 show as "Damage:
        // 12 > 15".
        damageText.text = "Damage: " + (int)oldDamage + " > " + (int)newDamage;
        defText.text = "Defense: " + (int)oldDef + " > " + (int)newDef;
        hpText.text = "HP: " + (int)oldHp + " > " + (int)newHp;
        ActiveThis();
    }

    public void ActiveThis()
    {
        gameObject.SetActive(true);
        GameManager.Instance.LevelUp = true;
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GameManager.Instance.LevelUp = false;
    }
}
