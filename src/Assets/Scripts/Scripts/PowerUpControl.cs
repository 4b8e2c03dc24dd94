/*
 * Static power-up choices set by the level popup and consumed by the player's Init.
 */
using UnityEngine;

public class PowerUpControl : MonoBehaviour
{
    public static bool powerUpAttack = false, powerUpDefense, powerUpHealths, AutoPlay;
}
