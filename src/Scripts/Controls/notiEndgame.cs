/*
 * End-game notice that shows only the entry at index among ListNoti; Close destroys the whole
 * object.
 */
using UnityEngine;

public class notiEndgame : MonoBehaviour
{
    public GameObject[] ListNoti;

    public void Init(int index)
    {
        for (int i = 0; i < ListNoti.Length; i++)
        {
            ListNoti[i].SetActive(i == index);
        }
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
