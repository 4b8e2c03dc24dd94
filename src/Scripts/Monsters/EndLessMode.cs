/*
 * Singleton that holds a list of enemy objects; RemoveEnemy drops one, and removing an object that
 * is not in the list changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndLessMode : MonoBehaviour
{
    public static EndLessMode Instance;
    public List<GameObject> ListEnemy = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public void RemoveEnemy(GameObject e)
    {
        ListEnemy.Remove(e);
    }
}
