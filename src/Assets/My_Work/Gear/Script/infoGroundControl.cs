/*
 * Shows the player's level, name, experience bar, VIP icon and combat stats, and toggles the panel
 * open or closed with an animation. change reads the profile values from PlayerPrefs and runs on
 * Start, while ChangeText reads the current stats from PlayerControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class infoGroundControl : MonoBehaviour
{
    public Text lvText;
    public Text nameText;
    public Text perText;
    public Text atk;
    public Text def;
    public Text hp;
    public Image bar;
    int level;
    bool isShow = false;
    public Animator animator;
    public Transform trsImg;
    GameObject imgVip;
    private void Start()
    {
        change();
    }

    public void change()
    {
        level = PlayerPrefs.GetInt("levelnv");
        lvText.text = "Lv " + level;
        nameText.text = PlayerPrefs.GetString("name");
        // Exp needed for the next level is round(4 × ((level + 1)^4.4 + 5) / 5). At level 0 that
        // is round(4.8) = 5, so 2 exp fills the bar to 0.4, which shows as 40.00%.
        bar.fillAmount = PlayerPrefs.GetFloat("exp") / Mathf.Round(4 * ((Mathf.Pow((level + 1), 4.4f) + 5) / 5));
        // Unity clamps fillAmount to 0–1, so this percentage never exceeds 100.
        perText.text = (bar.fillAmount * 100f).ToString("F") + "%";
        // isShow is reset without playing an animation, so the next ClickMe plays infoOpen.
        isShow = false;
        // The previous icon is destroyed first, so repeated calls don't stack copies under trsImg.
        if (imgVip != null)
        {
            Destroy(imgVip);
        }
        if (PlayerPrefs.GetInt("currentvip") > 0)
        {
            // Loads the prefab named after the VIP tier, e.g. tier 2 loads Icon_vip2.
            imgVip = Instantiate(Resources.Load("Icon_vip" + PlayerPrefs.GetInt("currentvip")), trsImg) as GameObject;
            imgVip.transform.localPosition = Vector3.zero;
        }
    }
    public void ChangeText()
    {
        if (PlayerControl.Instance != null)
        {
            atk.text = GetString(PlayerControl.Instance.OriDamage);
            def.text = GetString(PlayerControl.Instance.shield);
            hp.text = GetString(PlayerControl.Instance.hp);
        }
        else
        {
            atk.text = string.Empty;
            def.text = string.Empty;
            hp.text = string.Empty;
        }
    }
    public void ClickMe()
    {
        if (!isShow)
        {
            isShow = true;
            animator.Play("infoOpen");
            GAControl.Instance.CheckEventScreenAction("Home Screen Action", "Info Ground", "open", 0);
        }
        else
        {
            isShow = false;
            animator.Play("infoClose");
            GAControl.Instance.CheckEventScreenAction("Home Screen Action", "Info Ground", "close", 0);
        }
    }
    /// <summary>
    /// Unlike the gear panel's version, values below 10000 keep two decimals.
    /// </summary>
    string GetString(float value)
    {
        if (value < 10000)
        {
            return value.ToString("F");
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
