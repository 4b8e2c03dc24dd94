/*
 * Change writes the PlayerPrefs float stored under the key named in value to txt, abbreviated by
 * GetString.
 */
using UnityEngine;
using UnityEngine.UI;

public class textControl : MonoBehaviour {
    public Text txt;
    public string value;

    public void Change() {
        txt.text=GetString(PlayerPrefs.GetFloat(value));
    }

    /// <summary>
    /// The parameter shadows the value field; below 10000 a truncated integer is printed, otherwise
    /// one decimal with K, M, B or T.
    /// </summary>
    string GetString(float value) {
        if (value < 10000) {
            return ((int)value).ToString();
        } else if (value < 1000000) {
            value /=1000;
            return value.ToString("F1") + "K";
        } else if (value < 1000000000) {
            value /=1000000;
            return value.ToString("F1") + "M";
        } else if (value < 1000000000000) {
            value /=1000000000;
            return value.ToString("F1") + "B";
        }else {
            value /=1000000000000;
            return value.ToString("F1") + "T";
        }
    }
}
