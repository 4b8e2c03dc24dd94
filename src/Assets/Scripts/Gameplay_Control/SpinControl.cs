/*
 * Panel that Init shows and close hides, with nothing more.
 */
using UnityEngine;

public class SpinControl : MonoBehaviour
{
    public void Init()
    {
        gameObject.SetActive(true);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
