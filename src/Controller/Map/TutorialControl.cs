/*
 * Shows the tutorial's text and moves the game state along it. Start puts the game into the
 * tutorial state and shows the first entry. Skip8, Skip14 and Skip16 are called from outside and
 * show entries 1 to 3; Skip8 and Skip14 also rebuild the map through WaveManager. Skip19 returns
 * the game to the campaign menu through the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialControl : MonoBehaviour
{
    public static TutorialControl Instance;
    public Text txtTut;
    /// <summary>
    /// Needs at least four entries, because indexes 0 to 3 are read.
    /// </summary>
    public string[] ListTut;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.tuTut;
        txtTut.text = ListTut[0];
    }

    public void Skip8()
    {
        txtTut.text = ListTut[1];
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.playing;
        WaveManager.Instance.CreateMap();
    }

    public void Skip14()
    {
        txtTut.text = ListTut[2];
        WaveManager.Instance.CreateMap();
    }

    public void Skip16()
    {
        txtTut.text = ListTut[3];
        // Leaves the last message up for 3 seconds; Invoke finds Skip19 by its name, so renaming
        // that method silently stops the exit.
        Invoke("Skip19", 3f);
    }

    public void Skip19()
    {
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.menu;
        GameStatesControl.Instance.gameType = GameStatesControl.GameType.campaign;
        PlayerPrefs.SetString("nextscenes", "Menu");
        LoadingControl.Instance.CallNext();
    }
}
