/*
 * Serializable gear record kept in AddGearControl lists, sorted by OriValue plus valueUpgrade;
 * isSelect and isLock block removal.
 */
using System.Collections.Generic;

[System.Serializable]
public class GearBase {
	public int TypeGear;
	public int indexImage;
	public float TypeRate;
	public int levelGear;
	public float OriValue;
	public float valueUpgrade;
	public float speedUpgrade;
	public float defaultScale;
	public List<int> indexProperties = new List<int> ();
	public List<float> valueProperties = new List<float> ();
	public bool isSelect;
	public bool isLock;
}
