/*
 * Shows a panel by playing the OnUi animation; DeActive only plays OutUi, and EndOut is what
 * deactivates the object.
 */
using UnityEngine;
public class UIMenuControl : MonoBehaviour{
    public Animator animator;

    public void Active()
    {
        gameObject.SetActive(true);
        animator.Play("OnUi", 0,0f);
    }

    public void DeActive()
    {
        animator.Play("OutUi", 0, 0f);
    }

    void EndOut()
    {
        gameObject.SetActive(false);
    }
}
