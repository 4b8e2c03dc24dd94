/*
 * Rigidbody projectile. It faces opposite to the spawn transform's right while its velocity runs
 * along that right at speed. DisableObj runs after delayTime or on touching the player or the
 * ground. It spawns an effect, removes the bullet from the owner's ListBl and despawns it.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class BulletE8Control : MonoBehaviour {
	public float speed;
	public float delayTime;
	private E8Control E;
	private float damage;
	public Rigidbody rbody;
	public void Init (Transform trs, E8Control e, float d) {
		transform.right = -trs.right;
		transform.position = trs.position;
		E = e;
		damage = d;
		rbody.velocity = trs.right * speed;
		// Cancelling first stops a timer left from an earlier use of this pooled instance from
		// ending the new flight early.
		base.CancelInvoke ();
		Invoke ("DisableObj", delayTime);
	}
	public void DisableObj(){
		if (this.gameObject.activeInHierarchy) {
			Transform trs = PoolManager.Pools ["effect"].Spawn ("effDesBlE8");
			trs.position = transform.position;
			E.ListBl.Remove (this);
			PoolManager.Pools ["enemy"].Despawn (this.transform);
			base.CancelInvoke ();
		}
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			DisableObj ();
			// Damage is the value stored by Init, applied through the player singleton.
			PlayerControl.Instance.hit (damage);

		}
		if (col.gameObject.tag == "ground") {
			DisableObj ();
		}
	}
}
