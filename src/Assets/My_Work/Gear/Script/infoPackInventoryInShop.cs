/*
 * Shows a small panel with the given text, or hides it, for the shop pack descriptions.
 */
using UnityEngine;
using UnityEngine.UI;

public class infoPackInventoryInShop : MonoBehaviour
{
    public Text t;
    public void Init(string text)
    {
        gameObject.SetActive(true);
        t.text = text;
    }
    public void des()
    {
        gameObject.SetActive(false);
    }

}
