/*
 * Shows the new-gear marker only when the saved newgear flag is 1; a missing key reads as 0 and
 * hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GearButton : MonoBehaviour {
    public GameObject img;
    // Use this for initialization
    void Start () {
		if (PlayerPrefs.GetInt("newgear") == 1)
        {
            img.SetActive(true);
        }else
        {
            img.SetActive(false);
        }
	}
}
