/*
 * Notice popup that shows one fixed message chosen by index and plays a button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class notiEnless : MonoBehaviour
{
    public Text t;

    public void Init(int index)
    {
        gameObject.SetActive(true);
        // Only indexes 0, 2 to 6 and 9 have messages, and any other index keeps the previous text.
        switch (index)
        {
            case 0:
                t.text = "Endless mode is coming soon!";
                break;
            case 2:
                t.text = "No gear equipped in this slot.";
                break;
            case 3:
                t.text = "You have no Attack power-up.";
                break;
            case 4:
                t.text = "You have no Defense power-up.";
                break;
            case 5:
                t.text = "You have no Health power-up.";
                break;
            case 6:
                t.text = "You have no Auto-play item.";
                break;
            case 9:
                t.text = "Coming soon!";
                break;
        }
        AudioControl.Instance.OnButton(0);
    }

    public void Deactive()
    {
        gameObject.SetActive(false);
    }
}
