/*
 * Asset holding lists of ValueGearItem entries for weapon, helmet, body and ring.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class ListValueGearProperties : ScriptableObject {
	public List<ValueGearItem> weapon;
	public List<ValueGearItem> helmet;
	public List<ValueGearItem> body;
	public List<ValueGearItem> ring;
}
