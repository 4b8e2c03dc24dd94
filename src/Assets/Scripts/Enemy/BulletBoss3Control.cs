/*
 * Boss projectile aimed by explicit Euler angles and moved along its right every frame. Every exit
 * goes through DisableObj: the delayTime timer, leaving camera view, and touching the player or
 * the ground. DisableObj spawns a destroy effect, removes the bullet from the owner's ListBl and
 * despawns it.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class BulletBoss3Control : MonoBehaviour {
	public float speed;
	public float delayTime;
	private Boss3Control E;
	public void Init (Transform trs, Boss3Control e,Vector3 eu) {
		transform.eulerAngles = eu;
		transform.position = trs.position;
		E = e;
		Invoke ("DisableObj", delayTime);
	}
	void Update(){
		transform.position += transform.right* speed * Time.smoothDeltaTime;

	}
	public void DisableObj(){
		if (this.gameObject.activeInHierarchy) {
			Transform trs = PoolManager.Pools ["effect"].Spawn ("EffDesBulletB3");
			// The effect is placed 0.3 units back along the flight direction.
			trs.position = transform.position - transform.right * 0.3f;
			E.ListBl.Remove (this);
			PoolManager.Pools ["enemy"].Despawn (this.transform);
			base.CancelInvoke ();
		}
	}
	/// <summary>
	/// Unity calls this when no camera renders the object any more, so off-screen bullets are
	/// recycled.
	/// </summary>
	void OnBecameInvisible(){
		DisableObj ();
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			DisableObj ();
			col.gameObject.GetComponent<PlayerControl> ().hit (E.damage, true, transform.position);

		}
		if (col.gameObject.tag == "ground") {
			DisableObj ();
		}
	}
}
