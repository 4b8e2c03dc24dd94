/*
 * Trigger that hits the player with e's damage each time the player's collider enters it.
 */
using UnityEngine;

public class ColliderBullet2E8Control : MonoBehaviour {
	public EnemyBase e;
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			col.GetComponent<PlayerControl> ().hit (e.damage);
		}
	}
}
