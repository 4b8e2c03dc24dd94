/*
 * Controls a melee enemy that runs at the player, strikes with a single attack when close, then
 * either backs away or idles until isAttack allows another strike. enemyState drives everything.
 * DoUpdate moves the body in run and moveback, and the Out* methods decide the next state using
 * isAttack and the distances rolled from the Clamp arrays. Facing is a Y rotation of 0 or 180,
 * which turns transform.right.x into the sign of each step. Hits, knockdowns and death call
 * CancelInvoke, so a pending ChangeIsAttack cannot fire later.
 */
using UnityEngine;

public class E1Control : EnemyBase
{
    /// <summary>
    /// Horizontal speed in units per second. For example, a speed of 4 over a 0.02 s frame moves
    /// 0.08 units.
    /// </summary>
    public float speed;
    /// <summary>
    /// The attack only starts when the player is within this horizontal gap. It is rerolled on each
    /// Init and CallRun.
    /// </summary>
    float distanceAttack;
    /// <summary>
    /// The back-off target gap, rolled on each MoveBack.
    /// </summary>
    float distanceBack;
    /// <summary>
    /// Min at index 0 and max at index 1. Each array must hold at least two values, or the roll
    /// throws.
    /// </summary>
    public float[] ClampDistanceAttack;
    public float[] ClampDistanceBack;
    public float[] ClampTimeAttack;

    public override void Init(float Pos, int l)
    {
        base.Init(Pos, l);
        Transform Ell = PathologicalGames.PoolManager.Pools["effect"].Spawn("EffInit");
        Ell.localScale = ScaleInit;
        Ell.position = transform.position;
        distanceAttack = Random.Range(ClampDistanceAttack[0], ClampDistanceAttack[1]);
    }

    /// <summary>
    /// Unlike the other overload, this one spawns no EffInit effect and only rolls the attack
    /// range.
    /// </summary>
    public override void Init(Vector3 Pos, Vector3 Force, int l)
    {
        base.Init(Pos, Force, l);
        distanceAttack = Random.Range(ClampDistanceAttack[0], ClampDistanceAttack[1]);
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (enemyState == EnemyState.run)
        {
            // A Y rotation of 0 gives right.x = 1 and a step toward -x, while 180 gives a step
            // toward +x. Since facing follows the player, this closes the gap.
            transform.position += new Vector3(-1f, 0f, 0f) * speed * transform.right.x * Time.smoothDeltaTime;
        }
        else if (enemyState == EnemyState.moveback)
        {
            //Move back
            if (transform.position.x < PlayerControl.Instance.transform.position.x)
            {
                transform.eulerAngles = new Vector2(0f, 180f);
            }
            else if (transform.position.x > PlayerControl.Instance.transform.position.x)
            {
                transform.eulerAngles = new Vector2(0f, 0f);
            }
            // The sign is opposite to the run step, so the enemy walks backward away from the
            // player it faces.
            transform.position += new Vector3(1f, 0f, 0f) * speed * transform.right.x * Time.smoothDeltaTime;
        }
    }

    void OutRun()
    {
        if (enemyState == EnemyState.run)
        {
            //Check angle
            if (transform.position.x < PlayerControl.Instance.transform.position.x)
            {
                transform.eulerAngles = new Vector2(0f, 180f);
            }
            else if (transform.position.x > PlayerControl.Instance.transform.position.x)
            {
                transform.eulerAngles = new Vector2(0f, 0f);
            }
            // Check Attack
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
            {
                CallAttack();
            }
        }
        else if (enemyState == EnemyState.moveback)
        {
            //Check Ouditstance Attack or movein outwall
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) >= distanceBack || transform.position.x >= CameraControl.Instance.MaxX + 8.4f || transform.position.x <= CameraControl.Instance.minX - 8.4f)
            {
                if (Random.Range(0, 2) == 0)
                {
                    Idle();
                }
                else
                {
                    CallRun();
                }
            }
        }
    }

    void CallRun()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        enemyState = EnemyState.run;
        animator.Play("Run", 0, 0f);
        // Each new run rerolls the range, so the enemy stops at varying distances.
        distanceAttack = Random.Range(ClampDistanceAttack[0], ClampDistanceAttack[1]);
        //Check Angle
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0f, 180f);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0f, 0f);
        }


    }

    void OutAttack()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // A 1 in 3 chance to back off after attacking, and idle otherwise.
        if (Random.Range(0, 3) == 0)
        {
            MoveBack();
        }
        else
        {
            Idle();
        }

    }

    void MoveBack()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        distanceBack = Random.Range(ClampDistanceBack[0], ClampDistanceBack[1]);
        enemyState = EnemyState.moveback;
        animator.Play("Run", 0, 0f);
        //Check Angle
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0f, 180f);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0f, 0f);
        }


    }
    void Idle()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        //Check Angle
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0f, 180f);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0f, 0f);
        }
        enemyState = EnemyState.idle;
        animator.Play("Idle", 0, 0f);
        // Schedules ChangeIsAttack by name after a random delay in the ClampTimeAttack range. It
        // is cancelled by hits and death.
        Invoke("ChangeIsAttack", Random.Range(ClampTimeAttack[0], ClampTimeAttack[1]));
    }

    void OutIdle()
    {
        // Stays idle until isAttack is set.
        if (isAttack)
        {
            CallAttack();
        }
    }
    void CallAttack()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // Out of range, the enemy falls back to CallRun and chases. isAttack stays set, so the
        // next OutIdle or OutHit tries again.
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
        {
            enemyState = EnemyState.attack;
            animator.Play("Skill1", 0, 0f);
            // Cleared so that another attack from idle needs isAttack to be set anew.
            isAttack = false;
        }
        else
        {
            CallRun();
        }
    }
    public override void hit(float value, bool isFall, bool isCreat)
    {
        base.hit(value, isFall, isCreat);
        //Hit eff
        Transform eff_hit =
PathologicalGames.PoolManager.Pools["effect"].Spawn("EffHit");
        // The hit effect sits 0.35 units above the origin, with up to ±0.15 of random offset on x
        // and y.
        eff_hit.position = this.transform.position + new Vector3(0f, 0.35f, 0f)
            + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f), UnityEngine.Random.Range(-0.15f, 0.15f));
        // Points the effect away from the player by the sign of the x difference.
        eff_hit.right = new Vector3(Mathf.Sign(transform.position.x -
PlayerControl.Instance.transform.position.x), 0f, 0f);
        if (hp <= 0f)
        {
            die();
        }
        else
        {
            // A knockdown halts motion and cancels the pending ChangeIsAttack. This happens only
            // while hp remains.
            if (isFall && enemyState != EnemyState.die)
            {
                enemyState = EnemyState.fall;
                animator.Play("Knockdown", 0, 0f);
                rbody.velocity = Vector3.zero;
                CancelInvoke();
            }
        }
    }

    public override void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        base.hit(value, PosAttack, isCreat);
        //Hit eff
        Transform eff_hit = PathologicalGames.PoolManager.Pools["effect"].Spawn("EffHit");
        eff_hit.position = this.transform.position + new Vector3(0f, 0.35f, 0f)
            + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f), UnityEngine.Random.Range(-0.15f, 0.15f));
        // This overload spins the hit effect to a random angle around z instead of aiming it away
        // from the player.
        eff_hit.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(0, 360));
        if (hp <= 0f)
        {
            die();
        }
        else
        {
            // Only moveback, run and idle are interrupted. Attacks and knockdowns play on.
            if (enemyState == EnemyState.moveback || enemyState == EnemyState.run || enemyState == EnemyState.idle)
            {
                enemyState = EnemyState.hit;
                animator.Play("Behit", 0, 0f);
                // Pushes the enemy away from the hit point. For example, with the enemy at x 1 and
                // the hit at x -3, the velocity is +7.
                rbody.velocity = new Vector3(Mathf.Sign(transform.position.x - PosAttack.x) * 7f, 0f, 0f);
                CancelInvoke();
            }
        }
    }

    public override void die()
    {
        base.die();
        // The int range 0..1 picks "Die0" or "Die1".
        animator.Play("Die" + UnityEngine.Random.Range(0, 2), 0, 0f);
        // Once the state is die, every guarded method in this class returns early.
        enemyState = EnemyState.die;
        CancelInvoke();
    }

    public override void DieCall()
    {
        base.DieCall();
        animator.Play("Die" + UnityEngine.Random.Range(0, 2), 0, 0f);
        enemyState = EnemyState.die;
        CancelInvoke();
    }

    void OutHit()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // Removes the knockback velocity before choosing the next state.
        rbody.velocity = Vector3.zero;
        // A ready attack is tried first. Otherwise the enemy waits in idle when close, or runs
        // when the player is beyond distanceAttack.
        if (isAttack)
        {
            CallAttack();
        }
        else if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
        {
            Idle();
        }
        else
        {
            CallRun();
        }
    }
}
