/*
 * Returns the time scale to 1 and destroys this object when des runs.
 */
using UnityEngine;

public class UIBossnimator : MonoBehaviour {

    void des()
    {
        Time.timeScale = 1;
        Destroy(gameObject);
    }

}
