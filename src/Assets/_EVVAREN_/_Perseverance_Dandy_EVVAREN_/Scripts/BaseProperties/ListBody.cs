/*
 * Serializable wrapper so JsonUtility can store the body gear list.
 */
using System.Collections.Generic;

[System.Serializable]
public class ListBody {
	public List<GearBase> listbody = new List<GearBase> ();
}
