/*
 * Shows boss health as bar fill of hp over oriHp and as text, with negative hp shown as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHpControl : MonoBehaviour
{
    public Text t;
    public Image bar;

    public void Change(float hp, float oriHp)
    {
        bar.fillAmount = hp / oriHp;
        t.text = "BOSS: " + (hp < 0 ? 0 : (int)hp) + "/" + (int)oriHp;
    }
}
