/*
 * Horizontal projectile that turns back. Init places it, sets the sign of speed from the spawn
 * facing, resets its state, adds itself to the owner's ListBl, and arms isChange after 0.8 s.
 * Update then eases direction from 1 to -1. Disable removes it from the list and despawns it.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class BulletE9Control : MonoBehaviour {
	private E9Control _par;
	public float speed;
	private float direction;
	private bool isChange;
	public void Init(Transform trs , E9Control e){
	
		transform.position = trs.position;
		transform.right = trs.right;
		_par = e;
		// The sign of speed follows spawn facing. If right.x is exactly 0, the sign from the last
		// use is kept.
		if (trs.right.x > 0) {
			speed = Mathf.Abs (speed);
		} else if (trs.right.x < 0) {
			speed = -Mathf.Abs (speed);
		}
		base.CancelInvoke ();
		direction = 1;
		isChange = false;
		_par.ListBl.Add (this);
		Invoke ("ChangeIsChagne", 0.8f);
	}
	void Update(){
		if (isChange) {
			// direction moves by 5 per second, so the turn takes 0.4 s. For example, 0.2 s after
			// isChange is set, direction is 0 and the bullet stands still.
			direction = Mathf.MoveTowards (direction, -1, 5 * Time.deltaTime);
		}
		// Motion is along -x scaled by speed. So a positive speed (spawner facing +x) first moves
		// the bullet left, then right once direction is negative.
		transform.position += new Vector3 (-1, 0, 0) * speed * direction* Time.smoothDeltaTime;
	}
	void ChangeIsChagne(){
		isChange = true;
	}
	public void Disable(){
		if (this.gameObject.activeInHierarchy) {
			_par.ListBl.Remove (this);
			base.CancelInvoke ();
			PoolManager.Pools ["enemy"].Despawn (this.transform);
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			col.GetComponent<PlayerControl> ().hit (_par.damage);
		}
	}

}
