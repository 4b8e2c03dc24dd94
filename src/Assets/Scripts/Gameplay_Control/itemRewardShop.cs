/*
 * Reward row showing a sprite, a name and the count rounded to a whole number, so 3.7 shows x4.
 */
using UnityEngine;
using UnityEngine.UI;

public class itemRewardShop : MonoBehaviour
{
    public Image img;
    public Text nameText;
    public Text countText;

    public void Init(Sprite s, string name, float count)
    {
        img.sprite = s;
        nameText.text = name;
        countText.text = "x" + Mathf.RoundToInt(count);
    }
}
