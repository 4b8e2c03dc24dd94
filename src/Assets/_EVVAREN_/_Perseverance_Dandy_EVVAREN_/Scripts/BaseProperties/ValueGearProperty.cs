/// <summary>
/// Serializable holder of one float array, LimitValue, used by ValueGearItem.
/// </summary>
[System.Serializable]
public class ValueGearProperty {
	public float[] LimitValue;
}
