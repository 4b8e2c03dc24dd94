/*
 * Cooldown overlay for a skill button: CallActive fills the gray image and disables the button,
 * and Update drains the fill each frame until the time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrayUISkillControl : MonoBehaviour
{
    public Image gray;
    public Button button;
    float timeActive;
    float curTime;

    public void CallActive(float time)
    {
        timeActive = time;
        curTime = time;
        gray.fillAmount = 1;
        gray.gameObject.SetActive(true);
        button.interactable = false;
    }

    void Update()
    {
        if (curTime > 0)
        {
            curTime -= Time.deltaTime;
            // Shrinks the fill with the remaining time: for a 4-second cooldown, 1 second in gives
            // 3 / 4 = 0.75.
            gray.fillAmount = curTime / timeActive;
            if (curTime <= 0)
            {
                gray.gameObject.SetActive(false);
                button.interactable = true;
            }
        }
    }
}
