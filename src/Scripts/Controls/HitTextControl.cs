/*
 * Counts a hit combo. Each Hit adds to the total, shows "N HIT" and restarts the timer, so EndHit
 * resets only after timeHit seconds without a new hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitTextControl : MonoBehaviour
{
    public Text t;
    public float timeHit = 1.5f;
    int countHit;

    public void Hit(int count)
    {
        countHit += count;
        t.text = countHit + " HIT";
        t.gameObject.SetActive(true);
        // Drops the pending EndHit so the combo survives this hit.
        CancelInvoke();
        Invoke("EndHit", timeHit);
    }

    public void EndHit()
    {
        countHit = 0;
        t.gameObject.SetActive(false);
    }
}
