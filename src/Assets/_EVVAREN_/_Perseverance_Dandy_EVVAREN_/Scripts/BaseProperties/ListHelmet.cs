/*
 * Serializable wrapper so JsonUtility can store the helmet gear list.
 */
using System.Collections.Generic;

[System.Serializable]
public class ListHelmet {
	public List<GearBase> listhelmet = new List<GearBase> ();
}
