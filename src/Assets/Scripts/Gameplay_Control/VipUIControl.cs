/*
 * Shows the VIP tier and the stored end-time text, or No VIP when the tier is 0 or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipUIControl : MonoBehaviour
{
    public Text nameText;
    public Text timeText;

    public void Init()
    {
        gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("currentvip") > 0)
        {
            nameText.text = "VIP " + PlayerPrefs.GetInt("currentvip");
            timeText.text = "Ends " + PlayerPrefs.GetString("timeendvip");
        }
        else
        {
            nameText.text = "No VIP";
            timeText.text = string.Empty;
        }
    }
}
