/*
 * Shows a shortage message for gold, gems or stamina and plays a button sound on open and close.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutOffGoldControl : MonoBehaviour
{
    public Text t;

    public void InitGameObj(int index)
    {
        gameObject.SetActive(true);
        // Indexes other than 1 to 3 keep the previous text.
        switch (index)
        {
            case 1:
                t.text = "Not enough gold!";
                break;
            case 2:
                t.text = "Not enough gems!";
                break;
            case 3:
                t.text = "Not enough stamina!";
                break;
        }
        AudioControl.Instance.OnButton(0);
    }

    public void NotNow()
    {
        gameObject.SetActive(false);
        AudioControl.Instance.OnButton(0);
    }
}
