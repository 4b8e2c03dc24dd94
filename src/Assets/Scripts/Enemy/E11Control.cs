/*
 * Simpler EnemyBase chaser. It runs at the player and attacks within a range rolled again on every
 * run. After an attack it either re-engages or idles until an attack timer fires. Beyond the base
 * class handling, its hit overrides only spawn an effect and check for death, and death cancels
 * pending invokes.
 */
using UnityEngine;
using PathologicalGames;
public class E11Control : EnemyBase {
	public float speed;
	private float distanceAttack;
	public float[] ClampDistanceAttack;
	public float[] ClampTimeAttack;
	public override  void Init(float Pos , int l)
	{
		base.Init (Pos, l);
		distanceAttack = Random.Range (ClampDistanceAttack [0], ClampDistanceAttack [1]);
		Transform trs = PoolManager.Pools ["effect"].Spawn ("EffInit");
		trs.localScale = ScaleInit;
		trs.position = transform.position;
	}
	protected override  void DoUpdate(){
		base.DoUpdate ();
		if (enemyState == EnemyState.run) {
			// Movement follows facing: right.x of -1 (180°) moves right and 1 moves left, so the
			// enemy closes on the player it was turned toward.
			transform.position += new Vector3 (-1, 0, 0) * speed * transform.right.x * Time.smoothDeltaTime;
		}
	}
	void OutRun(){
		// OutRun doesn't check the state. It turns toward the player and attacks once within
		// distanceAttack.
		if (transform.position.x < PlayerControl.Instance.transform.position.x) {
			transform.eulerAngles = new Vector2 (0, 180);
		} else if (transform.position.x > PlayerControl.Instance.transform.position.x) {
			transform.eulerAngles = new Vector2 (0, 0);
		}
		if (Mathf.Abs (transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack) {
			CallAttack ();
		}
	}
	void CallRun(){
		if (enemyState == EnemyState.die) {
			return;
		}
		enemyState = EnemyState.run;
		distanceAttack = Random.Range (ClampDistanceAttack [0], ClampDistanceAttack [1]);
		animator.Play ("Run", 0, 0);
		if (transform.position.x < PlayerControl.Instance.transform.position.x) {
			transform.eulerAngles = new Vector2(0, 180);
		} else if (transform.position.x > PlayerControl.Instance.transform.position.x) {
			transform.eulerAngles = new Vector2(0, 0);
		}
	}
	void OutAttack(){
		if (enemyState == EnemyState.die) {
			return;
		}
		// One time in three the enemy tries to re-engage; otherwise it idles.
		if (Random.Range (0, 3) == 0) {
			// The product is positive when the player lies in the enemy's direction of travel. For
			// example, the enemy at 5, the player at 3 and right.x 1 give 2, and only then can it
			// attack straight away. Otherwise it runs, which turns it around.
			if ((transform.position.x - PlayerControl.Instance.transform.position.x) * Mathf.Sign (transform.right.x) > 0) {
				if (Mathf.Abs (transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack) {
					CallAttack ();
				} else {
					CallRun ();
				}
			} else {
				CallRun ();
			}
		} else {
			Idle ();
		}
	}
	void Idle(){
		if (enemyState == EnemyState.die) {
			return;
		}
		if (transform.position.x < PlayerControl.Instance.transform.position.x) {
			transform.eulerAngles = new Vector2(0, 180);
		} else if (transform.position.x > PlayerControl.Instance.transform.position.x) {
			transform.eulerAngles = new Vector2(0, 0);
		}
		enemyState = EnemyState.idle;
		animator.Play ("Idle", 0, 0);
		Invoke ("ChangeIsAttack", Random.Range (ClampTimeAttack [0], ClampTimeAttack [1]));
	}
	void OutIdle(){
		if (isAttack) {
			CallAttack ();
		}
	}
	void CallAttack(){
		if (enemyState == EnemyState.die) {
			return;
		}
			// The distance is checked again: in range it attacks and clears isAttack; otherwise it
			// runs toward the player.
			if (Mathf.Abs (transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack) {
			enemyState = EnemyState.attack;
			animator.Play ("Skill1", 0, 0);
			isAttack = false;
				
		}else {
			CallRun ();
		}
	}
	public	override void hit(float value,bool isFall, bool isCreat){
		base.hit (value,isFall,isCreat);
		Transform trs = PoolManager.Pools ["effect"].Spawn ("EffHit");
		// The effect sits 0.9 units above the pivot, with up to 0.15 random offset on x and y.
		trs.position = transform.position + new Vector3 (0, .9f, 0) + new Vector3 (Random.Range (-0.15f, 0.15f), Random.Range (-0.15f, 0.15f));
		trs.right = new Vector3 (Mathf.Sign ((transform.position.x - PlayerControl.Instance.transform.position.x)), 0, 0);
		if (hp <= 0) {
			die ();
			return;
		} 
	}
	public	override void hit(float value,Vector3 PosAttack, bool isCreat){
		base.hit (value,PosAttack,isCreat);
		Transform trs = PoolManager.Pools ["effect"].Spawn ("EffHit");
		// Same placement as the other overload; death is the only reaction to the hit here.
		trs.position = transform.position + new Vector3 (0, .9f, 0) + new Vector3 (Random.Range (-0.15f, 0.15f), Random.Range (-0.15f, 0.15f));
		trs.right = new Vector3 (Mathf.Sign ((transform.position.x - PlayerControl.Instance.transform.position.x)), 0, 0);
		if (hp <= 0) {
			die ();
			return;
		} 
	}
	public override void die(){
		base.die ();
		gameObject.layer = LayerMask.NameToLayer ("edie");
		// The clip is Die0 or Die1, since 2 is excluded from the int range.
		animator.Play ("Die"+Random.Range(0,2), 0, 0);
		base.CancelInvoke ();
	}
	public override void DieCall(){
		base.DieCall ();
		gameObject.layer = LayerMask.NameToLayer ("edie");
		animator.Play ("Die"+Random.Range(0,2), 0, 0);
		base.CancelInvoke ();
	}
}
