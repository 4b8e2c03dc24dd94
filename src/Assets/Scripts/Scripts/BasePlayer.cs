/*
 * Asset of player tuning floats that the editor's Create menu can make through CreateAssetMenu; it
 * holds plain numbers and no logic.
 */
using UnityEngine;

[CreateAssetMenu]
public class BasePlayer : ScriptableObject
{
    public float ScaleDA1;
    public float ScaleDA2;
    public float ScaleDA3;
    public float ScaleDJA1;
    public float ScaleDJA2;
    public float ScaleDDA1;
    public float ScaleDS1;
    public float ScaleDS2;
    public float ScaleDS3;
    public float baseA;
    public float vA;
    public float scaleA;
    public float baseD;
    public float vD;
    public float scaleD;
    public float baseH;
    public float vH;
    public float scaleH;
    public float countDownDash;
}
