/*
 * Tutorial popup that shows one of four ListText lines and clears its static Instance when closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMenu : MonoBehaviour
{
    public static TutorialMenu Instance;
    public Text t;
    public string[] ListText;
    int step;

    public void Init(bool isFirst)
    {
        Instance = this;
        if (isFirst)
        {
            step = 0;
        }
        else if (PlayerPrefs.GetInt("ftur") == 1)
        {
            step = 1;
        }
        else
        {
            step = 2;
        }
        t.text = ListText[step];
    }

    public void Init()
    {
        Instance = this;
        step = 3;
        t.text = ListText[step];
    }

    public void Close()
    {
        if (step == 1)
        {
            PlayerPrefs.SetInt("ftur", 3);
        }
        Instance = null;
        Destroy(gameObject);
    }
}
