/*
 * Shows one level-select button as locked or unlocked by comparing index with the saved
 * "unlocklevel"+modeMap value. An unlocked button gets a chapter-level label and three star images
 * set from per-level star flags. The four Init overloads run the same body and differ only in
 * whether they first assign modeMap, index, or both. ClickMe acts only for an unlocked level: it
 * records the chosen map and target scene in preferences, moves the menu's spinning effect onto
 * this button, opens the level popup and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelControl : MonoBehaviour {
    public Text        t;
    public GameObject  star;
    public GameObject  lockImg;
    public Image[]     StarImg;
    public Sprite[]    StarSpr;
    /// <summary>
    /// index is the level number; ClickMe maps 1 to 30 onto three gameplay scenes.
    /// </summary>
    public int         index;
    public string      modeMap;
    public void Init () {
        // The level is locked when the saved unlock value is below index. A missing key reads as
        // 0, so any index of 1 or more stays locked until that key is set.
        if (PlayerPrefs.GetInt ("unlocklevel" + modeMap) < index) {
            t.gameObject.SetActive (false);
            star.SetActive (false);
            lockImg.SetActive (true);
        } else {
            t.gameObject.SetActive (true);
            star.SetActive (true);
            lockImg.SetActive (false);
            // Levels group in tens and cycle through three chapters. Index 10 shows "1-10", 20
            // shows "2-10" and 30 shows "3-10", because 3 mod 3 is 0 and is printed as 3.
            if (index % 10 == 0) {
                t.text = (index / 10 % 3 == 0 ? "3" : ((index / 10 % 3)).ToString ()) + "-10";
            } else {
                // For other indexes the chapter is (index/10+1) mod 3, with 0 printed as 3. Index
                // 14 shows "2-4" and index 25 shows "3-5".
                t.text = (((index / 10 + 1) % 3) == 0 ? "3" : (((index / 10 + 1) % 3)).ToString ()) + "-" + index % 10;
            }
            int a = 0;
            // This counts star flags 1 to 3 for this level, adding one star for each key that
            // holds 1. For mode "A" and index 7, the second key is "countStarmapA7-2".
            for (int i = 1; i < 4; i++) {
                if (PlayerPrefs.GetInt ("countStarmap" + modeMap + index + "-" + i) == 1) {
                    a++;
                }
            }
            // The first a images get StarSpr[0] and the rest get StarSpr[1]. With a = 2, images 0
            // and 1 use StarSpr[0] and image 2 uses StarSpr[1].
            for (int i = 0; i < 3; i++) {
                if (i < a) {
                    StarImg[i].sprite = StarSpr[0];
                } else {
                    StarImg[i].sprite = StarSpr[1];
                }
            }
        }
    }

    public void Init (string _modemap) {
        // modeMap is assigned before the shared body, so the lock check and the star keys use the
        // new mode.
        modeMap = _modemap;
        if (PlayerPrefs.GetInt ("unlocklevel" + modeMap) < index) {
            t.gameObject.SetActive (false);
            star.SetActive (false);
            lockImg.SetActive (true);
        } else {
            t.gameObject.SetActive (true);
            star.SetActive (true);
            lockImg.SetActive (false);
            if (index % 10 == 0) {
                t.text = (index / 10 % 3 == 0 ? "3" : ((index / 10 % 3)).ToString ()) + "-10";
            } else {
                t.text = (((index / 10 + 1) % 3) == 0 ? "3" : (((index / 10 + 1) % 3)).ToString ()) + "-" + index % 10;
            }
            int a = 0;
            for (int i = 1; i < 4; i++) {
                if (PlayerPrefs.GetInt ("countStarmap" + modeMap + index + "-" + i) == 1) {
                    a++;
                }
            }
            for (int i = 0; i < 3; i++) {
                if (i < a) {
                    StarImg[i].sprite = StarSpr[0];
                } else {
                    StarImg[i].sprite = StarSpr[1];
                }
            }
        }
    }
    public void Init (int _index) {
        // index is assigned before the shared body, so the label, lock state and stars follow the
        // new level number.
        index = _index;
        if (PlayerPrefs.GetInt ("unlocklevel" + modeMap) < index) {
            t.gameObject.SetActive (false);
            star.SetActive (false);
            lockImg.SetActive (true);
        } else {
            t.gameObject.SetActive (true);
            star.SetActive (true);
            lockImg.SetActive (false);
            if (index % 10 == 0) {
                t.text = (index / 10 % 3 == 0 ? "3" : ((index / 10 % 3)).ToString ()) + "-10";
            } else {
                t.text = (((index / 10 + 1) % 3) == 0 ? "3" : (((index / 10 + 1) % 3)).ToString ()) + "-" + index % 10;
            }
            int a = 0;
            for (int i = 1; i < 4; i++) {
                if (PlayerPrefs.GetInt ("countStarmap" + modeMap + index + "-" + i) == 1) {
                    a++;
                }
            }
            for (int i = 0; i < 3; i++) {
                if (i < a) {
                    StarImg[i].sprite = StarSpr[0];
                } else {
                    StarImg[i].sprite = StarSpr[1];
                }
            }
        }
    }
    public void Init (string _modemap, int _index) {
        // Both keys are assigned first, so every lookup below uses the new mode and level.
        modeMap = _modemap;
        index = _index;

        
        if (PlayerPrefs.GetInt ("unlocklevel" + modeMap) < index) {
            t.gameObject.SetActive (false);
            star.SetActive (false);
            lockImg.SetActive (true);
        } else {
            t.gameObject.SetActive (true);
            star.SetActive (true);
            lockImg.SetActive (false);
            if (index % 10 == 0) {
                t.text = (index / 10 % 3 == 0 ? "3" : ((index / 10 % 3)).ToString ()) + "-10";
            } else {
                t.text = (((index / 10 + 1) % 3) == 0 ? "3" : (((index / 10 + 1) % 3)).ToString ()) + "-" + index % 10;
            }
            int a = 0;
            for (int i = 1; i < 4; i++) {
                if (PlayerPrefs.GetInt ("countStarmap" + modeMap + index + "-" + i) == 1) {
                    a++;
                }
            }
            for (int i = 0; i < 3; i++) {
                if (i < a) {
                    StarImg[i].sprite = StarSpr[0];
                } else {
                    StarImg[i].sprite = StarSpr[1];
                }
            }
        }
    }
    public void ClickMe () {
        // This is the same unlock test as Init, so clicking a locked button does nothing.
        if (PlayerPrefs.GetInt ("unlocklevel" + modeMap) >= index) {
            AudioControl.Instance.OnButton (0);
            GameStatesControl.Instance.gameState = GameStatesControl.GameState.playing;
            // The map key is "map", then modeMap, then index; for example "mapA12" for mode "A"
            // and index 12.
            PlayerPrefs.SetString ("selectmap", "map" + modeMap + index);

            // The shared effect is reparented to this button and its local position is zeroed so
            // it sits on the button. The particle system is restarted before the effect object is
            // deactivated.
            MenuControl.Instance.EffXoay.transform.parent = transform;
            MenuControl.Instance.particleXoay.Stop ();
            MenuControl.Instance.EffXoay.transform.localPosition = Vector3.zero;
            MenuControl.Instance.particleXoay.Play ();
            MenuControl.Instance.popup.activeObj (index, modeMap);
            MenuControl.Instance.EffXoay.SetActive (false);

            // Indexes 1 to 10, 11 to 20 and 21 to 30 select three gameplay scenes. Any other index
            // leaves "nextscenes" holding whatever value it had before.
            if (index >= 1 && index <= 10) {
                PlayerPrefs.SetString ("nextscenes", "GamePlay");
            } else if (index >= 11 && index <= 20) {
                PlayerPrefs.SetString ("nextscenes", "GamePlay 1");
            } else if (index >= 21 && index <= 30) {
                PlayerPrefs.SetString ("nextscenes", "GamePlay 2");
            }
            GAControl.Instance.CheckEventScreenAction ("Select Level Screen Action", "Select Level", string.Empty, 0L);
        }
    }
}
