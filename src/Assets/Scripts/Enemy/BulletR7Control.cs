/*
 * Projectile launched in Init along the spawn transform's right at a random speed. Update turns it
 * to face its velocity. Touching the player deals the owner's damage; touching the player or the
 * ground calls DisableAll. DisableAll spawns an effect, removes the bullet from the owner's bl
 * list and despawns it.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class BulletR7Control : MonoBehaviour {
	List<Transform>trs;
	public E7Control edame;
	public Rigidbody rbody;
	void Awake(){
		trs = new List<Transform> ();


	}
	public void Init (Transform trs, E7Control ebase) {
		transform.right = trs.right;
		transform.position = trs.position;
		// With int arguments, Random.Range returns 8 to 14 because 15 is excluded, so the speed is
		// always a whole number.
		rbody.velocity = transform.right*Random.Range(8,15);
		edame = ebase;

	}
	void Update(){
		transform.right = rbody.velocity;
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			PlayerControl.Instance.hit (edame.damage);
			DisableAll ();
		}
		if (col.gameObject.tag == "ground") {
			DisableAll ();
		}

	}

	public void DisableAll(){
		if (gameObject.activeInHierarchy) {
			Transform trs = PoolManager.Pools ["effect"].Spawn ("effBreakRock");
			trs.position = transform.position;
			edame.bl.Remove (this);
			PoolManager.Pools ["enemy"].Despawn (transform);
		}
	}
}
