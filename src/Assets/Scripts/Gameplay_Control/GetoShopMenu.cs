/*
 * Panel that hides its own GameObject when Close is called.
 */
using UnityEngine;

public class GetoShopMenu : MonoBehaviour
{
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
