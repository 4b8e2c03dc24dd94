/*
 * Boss projectile with no movement code of its own. Init starts its particles and animation and
 * gives the owning enemy to its DamageEnemyControl. Des stops the particles and plays the
 * deactivate clip.
 */
using UnityEngine;
using PathologicalGames;
public class BulletBoss2Control : MonoBehaviour {
	public Animator ani;
	public ParticleSystem _partucle;
	public DamageEnemyControl d;
	public  void Init(EnemyBase e){
		_partucle.Play ();
		ani.Play ("BulletBoss2", 0, 0);
		d.EBase = e;
	}
	public void Des(){
		if (this.gameObject.activeInHierarchy) {
			_partucle.Stop ();
			ani.Play ("bulletBoss2Deactive");
		}
	}
	/// <summary>
	/// Returns the object to the "enemy" pool. The active check stops a second call from despawning
	/// it twice.
	/// </summary>
	void deactive(){
		if (this.gameObject.activeInHierarchy) {
			PoolManager.Pools ["enemy"].Despawn (this.transform);		}

	}
}
