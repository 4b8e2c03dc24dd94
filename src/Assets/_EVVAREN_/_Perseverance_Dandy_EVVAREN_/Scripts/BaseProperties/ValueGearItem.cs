/*
 * Serializable entry of two float arrays and a ValueGearProperty list.
 */
using System.Collections.Generic;

[System.Serializable]
public class ValueGearItem {
	public float[] DefaultValue;
	public float[] speedDefault;
	public List<ValueGearProperty> value;
}
