/*
 * Asset of an enemy's base numbers: hp, damage and exp, each paired with v and scale values.
 * GamePlay.Enemy fills one of these for each enemy prefab.
 */
using UnityEngine;

[CreateAssetMenu]
public class BaseEnemy : ScriptableObject
{
    public float hp;
    public float vH;
    public float scaleH;
    public float damage;
    public float vA;
    public float scaleA;
    public float exp;
    public float vE;
    public float scaleE;
}
