/*
 * Drives a loading overlay that survives scene loads. It freezes game time while shown, stores the
 * next scene name in the "nextscenes" preference, and loads that scene in OnChaneLevel. OutLoading
 * restores time and hides the overlay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LoadingControl : MonoBehaviour {
    public static LoadingControl Instance;
    public Animator             anim;
    public Text                 txt;
    public string[]             ListTip;
    private void Awake () {
        Instance = this;
        // The object is kept across scene loads, so the same overlay and Instance serve every
        // transition.
        DontDestroyOnLoad (gameObject);
    }

    void Start () {
        Time.timeScale = 0;
        anim.Play ("LoadingIdle", 0, 0f);
        // The tutorial is chosen only while the "tur" flag is unset and the saved level is at most
        // 1. Setting "tur" to 1 makes this route happen once.
        if (PlayerPrefs.GetInt ("tur") == 0 && PlayerPrefs.GetInt("levelnv") <= 1)
        {
            PlayerPrefs.SetString ("nextscenes", "GamePlayTur");
            GameStatesControl.Instance.gameType = GameStatesControl.GameType.tutorial;
            PlayerPrefs.SetInt("tur", 1);
        }
        else
        {
            PlayerPrefs.SetString ("nextscenes", "Menu");
            GameStatesControl.Instance.gameType = GameStatesControl.GameType.campaign;
        }
    }
    public void CallNext () {
        gameObject.SetActive (true);
        anim.Play ("LoadingIdle", 0, 0f);
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
        txt.text = "TIP: "+ListTip[Random.Range(0, ListTip.Length)];
        Time.timeScale = 0;
    }
    void ChangeTimeScale (int value) {
        Time.timeScale = value;
    }
    void OnChaneLevel () {
        anim.Play ("New Animation", 0, 0f);
       SceneManager.LoadScene (PlayerPrefs.GetString ("nextscenes"));
    }
    void OutLoading () {
        Time.timeScale = 1;
        gameObject.SetActive (false);
    }
}
