/*
 * Straight-flying boss projectile. Init faces it opposite to the spawn transform's right and
 * schedules DisableObj after delayTime. Update then moves it along its own right at speed units
 * per second. DisableObj runs on timeout or on touching the player: it spawns an oriented destroy
 * effect, removes the bullet from the owner's ListBl and despawns it.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class BulletBoss1Control : MonoBehaviour {
	public float speed;
	public float delayTime;
	private Boss1Control E;
	public void Init (Transform trs, Boss1Control e) {
		transform.right = -trs.right;
		transform.position = trs.position;
		E = e;
		Invoke ("DisableObj", delayTime);
	}

	void Update(){
		transform.position += transform.right * speed * Time.smoothDeltaTime;
	}
	public void DisableObj(){
		if (this.gameObject.activeInHierarchy) {
			Transform trs = PoolManager.Pools ["effect"].Spawn ("EffDesBulletB1");
			trs.position = transform.position;
			trs.right = transform.right;
			E.ListBl.Remove (this);
			PoolManager.Pools ["enemy"].Despawn (this.transform);
			base.CancelInvoke ();
		}
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			// The bullet is despawned first, and the player is then hit with damage read from the
			// owner reference kept in E.
			DisableObj ();
			col.gameObject.GetComponent<PlayerControl> ().hit (E.damage, true, transform.position);

		}
	}
}
