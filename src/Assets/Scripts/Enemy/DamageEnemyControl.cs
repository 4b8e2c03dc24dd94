/*
 * Holds the enemy whose damage applies; BulletBoss2Control.Init assigns it on every launch.
 */
using UnityEngine;

public class DamageEnemyControl : MonoBehaviour {
	public EnemyBase EBase;
}
