/*
 * Drives an enemy that spawns at y 2, runs toward the player, pauses, then dives at where the
 * player stood. It is destroyed on reaching that point or on touching the player. DoUpdate steers
 * the run, and in the attack state it moves toward TargetPos and checks a box overlap each frame.
 * Idle, CallAnimAttack and OnRun form the pause-and-dive cycle. Both death paths go through Des1,
 * which returns the body to the pool and leaves a destruction effect.
 */
using UnityEngine;
using PathologicalGames;

public class E5Control : EnemyBase
{

    /// <summary>
    /// Seconds spent idle before CallAnimAttack decides whether to dive.
    /// </summary>
    public float DelayAttack;
    /// <summary>
    /// Inside this x gap the enemy stops turning, so it can pass the player.
    /// </summary>
    public float MinDistanceAttack;
    public float speed;
    /// <summary>
    /// When facing the player closer than this, but at least MinDistanceAttack away, the run ends
    /// in Idle.
    /// </summary>
    public float MaxDistanceCallAttack;
    /// <summary>
    /// Its center and size define the box used to detect the player during a dive.
    /// </summary>
    public BoxCollider _box;
    #region implemented abstract members of EnemyBase
    /// <summary>
    /// Dive target, captured once when the attack starts, so the dive does not follow later player
    /// movement.
    /// </summary>
    Vector3 TargetPos;
    public override void Init(float Pos, int l)
    {
        base.Init(Pos, l);
        // Places the enemy at the spawn x, with y fixed at 2 and z at 0.
        transform.position = new Vector3(Pos, 2f, 0);
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        if(enemyState == EnemyState.run)
        {
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) >= MinDistanceAttack)
            {
                // Positive when the enemy faces the player: with y rotation 0, right.x is 1 and
                // the player lies to the left.
                if ((transform.position.x - PlayerControl.Instance.transform.position.x) * transform.right.x > 0)
                {
                    if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < MaxDistanceCallAttack)
                    {
                        Idle();
                        return;
                    }
                }

                if (transform.position.x > PlayerControl.Instance.transform.position.x)
                {
                    transform.eulerAngles = Vector3.zero;
                }
                else if (transform.position.x < PlayerControl.Instance.transform.position.x)
                {
                    transform.eulerAngles = new Vector3(0f, 180f, 0f);
                }
            }
           
                // Runs at half speed in the facing direction. Within MinDistanceAttack the facing
                // is not updated, so the enemy keeps going past the player.
                transform.position += new Vector3(-transform.right.x * speed * 0.5f * Time.smoothDeltaTime, 0f, 0f);
        }
        else if(enemyState == EnemyState.attack)
        {
            transform.position = Vector3.MoveTowards(transform.position, TargetPos, speed * Time.deltaTime);
            // MoveTowards stops exactly on TargetPos, so reaching it makes the distance 0 and ends
            // the dive through die.
            if(Vector3.Distance(transform.position, TargetPos) < speed * Time.deltaTime)
            {
                die();
                return;
            }

            // Box centred on the body at _box.center.y height, with half extents from _box.size,
            // checking only layer 8.
            Collider[] hits = Physics.OverlapBox(new Vector3(transform.position.x, transform.position.y + _box.center.y, transform.position.z), _box.size / 2f,Quaternion.identity, 1 << 8);
            if (hits.Length > 0)
            {
                for (int i = 0; i < hits.Length; i++)
                {
                    Collider col = hits[i].GetComponent<Collider>();
                    // The first Player-tagged collider takes the damage, and die returns at once
                    // so no further hits land.
                    if (col.gameObject.tag == "Player")
                    {
                        PlayerControl.Instance.hit(damage);
                        die();
                        return;
                    }
                }

            }

        }
    }

	void Idle()
	{
		if (enemyState == EnemyState.die)
			return;
		animator.Play("Idle", 0, 0.0f);
		enemyState = EnemyState.idle;
		Invoke("CallAnimAttack",DelayAttack);
	}

	void OnRun()
	{
		if (enemyState == EnemyState.die)
			return;
		enemyState = EnemyState.run;
		animator.Play("Run", 0, 0.0f);

    }

    void CallAnimAttack()
    {
        if (enemyState == EnemyState.die)
            return;
        // Dives only if still facing the player; otherwise OnRun resumes the chase.
        if (Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x) == transform.right.x)
        {
            animator.Play("Skill1", 0, 0.0f);
            enemyState = EnemyState.attack;
            // Aims 0.7 above the player's position, on the enemy's own z plane.
            TargetPos = new Vector3(PlayerControl.Instance.transform.position.x, PlayerControl.Instance.transform.position.y + 0.7f, transform.position.z);
        }
        else
        {
            OnRun();
        }

    }

    void Des1()
    {
        // The active check keeps a second death call from despawning an object that is already
        // back in the pool.
        if (gameObject.activeInHierarchy)
        {
            PoolManager.Pools["enemy"].Despawn(transform);
            PoolManager.Pools["effect"].Spawn("EffDesE5").position = transform.position;
        }
    }
    /// <summary>
    /// Hits only spawn the effect and check for death; there is no stagger or knockback.
    /// </summary>
    public override void hit(float value, bool isFall, bool isCreat)
    {
        base.hit(value, isFall, isCreat);
        Transform eff = PoolManager.Pools["effect"].Spawn("EffHit");
        eff.position = transform.position + new Vector3(0f, 0.4f, 0f) + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f));
        eff.right = new Vector3(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x), 0f, 0f);
        if (hp <= 0)
        {
            die();
            return;
        }
    }

    public override void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        base.hit(value, PosAttack, isCreat);
        Transform eff = PoolManager.Pools["effect"].Spawn("EffHit");
        eff.position = transform.position + new Vector3(0f, 0.4f, 0f) + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f));
        eff.right = new Vector3(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x), 0f, 0f);
        if (hp <= 0)
        {
            die();
            return;
        }
    }

    public override void die()
    {


        base.die();
        gameObject.layer = LayerMask.NameToLayer("edie");
        CancelInvoke();
        Des1();
    }

    public override void DieCall()
    {
        base.DieCall();
        gameObject.layer = LayerMask.NameToLayer("edie");
        CancelInvoke();
        Des1();
    }
    #endregion
}
