/*
 * Physics-driven projectile. Init sets its rotation and position, launches the Rigidbody along its
 * right at speed, and stores the damage it was given. Update turns the bullet to face its
 * velocity, so it follows any curve physics gives it. Touching the player or the ground ends it
 * through DisableObj, which also removes it from the owner's ListBl.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class BulletE3Control : MonoBehaviour {
	public float speed;
	private float damage;
	private E3Control E;
	public Rigidbody rb2d;
	public void Init (Transform trs,Vector3 euler, E3Control e, float d) {

		transform.eulerAngles = euler;
		transform.position = trs.position;
		E = e;
		// The rotation is set first, so transform.right here is the new heading.
		rb2d.velocity = transform.right * speed;
		damage = d;
	}
	void Update(){
		transform.right = rb2d.velocity;

	}
	public void DisableObj(){
		if (this.gameObject.activeInHierarchy) {
			Transform trs = PoolManager.Pools ["effect"].Spawn ("EffDesBulletE3");
			trs.position = transform.position - transform.right * 0.3f;
			E.ListBl.Remove (this);
			PoolManager.Pools ["enemy"].Despawn (this.transform);
		}
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			DisableObj ();
			// Damage comes from the value passed to Init, not from the owner.
			col.gameObject.GetComponent<PlayerControl> ().hit (damage);

		}
		if (col.gameObject.tag == "ground") {
			DisableObj ();
		}
	}
}
