/*
 * One-shot boost button: Init shows it, and a click calls the player's BootPowerup and then hides
 * the button.
 */
using UnityEngine;

public class BootButton : MonoBehaviour
{
    public void Init()
    {
        gameObject.SetActive(true);
    }

    public void ClickMe()
    {
        PlayerControl.Instance.BootPowerup();
        gameObject.SetActive(false);
    }
}
