/*
 * CreateAssetMenu lets the editor create this asset of four floats.
 */
using UnityEngine;

[CreateAssetMenu]
public class BaseGame : ScriptableObject
{
    public float baseUp;
    public float valueUp;
    public float basePriceUp;
    public float valuePriceUp;
}
