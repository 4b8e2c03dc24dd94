/*
 * Pooled enemy projectile that copies the spawner's facing and position and plays its run clip.
 * Touching the player calls the player's hit with the owner's damage, true and the bullet's
 * position. DisableObj removes it from the owner's ListBl2, spawns a destroy effect at each active
 * child marker, resets the animation, and then despawns it through Despawm.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class Bullet2E8Control : MonoBehaviour {
	private E8Control E;
	public Animator anim;
	public GameObject[] PosBlChil;
	public  void Init (Transform trs, E8Control e) {
		transform.right = trs.right;
		transform.position = trs.position;
		E = e;
		anim.Play ("bullet2E8Run",0,0);
	}
	/// <summary>
	/// The bullet leaves the owner's ListBl2 before any effect spawns, so the list only holds live
	/// bullets. The activeInHierarchy check turns a repeat call into a no-op.
	/// </summary>
	public void DisableObj(){
		if (this.gameObject.activeInHierarchy) {
			E.ListBl2.Remove (this);
			for (int i = 0; i < PosBlChil.Length; i++) {
				if (PosBlChil [i].activeInHierarchy) {
					Transform trs = PoolManager.Pools ["effect"].Spawn ("EffBl2DesE8");
					trs.position = PosBlChil [i].transform.position;
				}
			}
			anim.Play ("bullet2E8Idle",0,0);
			Despawm ();
		}
	}
	/// <summary>
	/// Pending invokes are cancelled before the object goes back to the "enemy" pool, so none
	/// carries over to its next spawn.
	/// </summary>
	public void Despawm(){
		if (this.gameObject.activeInHierarchy) {
			base.CancelInvoke ();
			PoolManager.Pools ["enemy"].Despawn (this.transform);
		}
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			PlayerControl.Instance.hit (E.damage, true, transform.position);
		}
	}
}
