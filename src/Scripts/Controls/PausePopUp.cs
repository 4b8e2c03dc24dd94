/*
 * Pause popup: ActiveObject freezes time and sets the pause state; Resume hides the popup and goes
 * back to playing.
 */
using UnityEngine;

public class PausePopUp : MonoBehaviour
{
    float oldTimeScale = 1;

    public void ActiveObject()
    {
        gameObject.SetActive(true);
        // Saves the current scale before zeroing it, so Resume restores a scale such as 2 rather
        // than 1.
        oldTimeScale = Time.timeScale;
        Time.timeScale = 0;
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.pause;
    }

    public void Resume()
    {
        gameObject.SetActive(false);
        Time.timeScale = oldTimeScale;
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.playing;
    }
}
