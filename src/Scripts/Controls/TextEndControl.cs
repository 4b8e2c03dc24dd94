/*
 * Shows this object and only the ListText entry at index; an index outside the array hides every
 * entry.
 */
using UnityEngine;

public class TextEndControl : MonoBehaviour
{
    public GameObject[] ListText;

    public void init(int index)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < ListText.Length; i++)
        {
            ListText[i].SetActive(i == index);
        }
    }
}
