/*
 * Shows the player's exp as a fill bar and an "EXP: current/max" label, with large numbers
 * shortened; Awake stores the last created instance as Instance.
 */
using UnityEngine.UI;
using UnityEngine;

public class ExpPlayerControl : MonoBehaviour
{
    public static ExpPlayerControl Instance;
    public Text t;
    public Image bar;

    private void Awake()
    {
        Instance = this;
    }
    public void change(float value,float cur,float Ori)
    {
        // Value is used directly as the fill fraction, so the caller passes a 0 to 1 ratio.
        bar.fillAmount = value;
        t.text = "EXP: "+GetString(cur)+"/"+GetString(Ori);
    }
    /// <summary>
    /// Under 10000 the number is shown truncated to a whole number; above that it is divided and
    /// shown with one decimal and a suffix, e.g. 12345 gives "12.3K" and 2500000 gives "2.5M".
    /// </summary>
    string GetString(float value)
    {
        if(value<10000)
        {
            return ((int)value).ToString();
        }else if(value<1000000)
        {
            value /= 1000;
            return value.ToString("F1") + "K";
        }else if(value<1000000000)
        {
            value /= 1000000;
            return value.ToString("F1") + "M";
        }else if(value<1000000000000)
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
