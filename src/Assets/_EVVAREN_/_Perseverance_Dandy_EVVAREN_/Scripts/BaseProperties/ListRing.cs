/*
 * Serializable wrapper so JsonUtility can store the ring gear list.
 */
using System.Collections.Generic;

[System.Serializable]
public class ListRing {
	public List<GearBase> listring = new List<GearBase> ();
}
