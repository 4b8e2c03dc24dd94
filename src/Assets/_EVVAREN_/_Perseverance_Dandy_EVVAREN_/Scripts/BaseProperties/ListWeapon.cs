/*
 * Serializable wrapper so JsonUtility can store the weapon gear list.
 */
using System.Collections.Generic;

[System.Serializable]
public class ListWeapon {
	public List<GearBase> listweapon = new List<GearBase> ();
}
