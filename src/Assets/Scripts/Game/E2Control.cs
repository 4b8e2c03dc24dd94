/*
 * Controls a ranged enemy that patrols back and forth near the camera edges and fires BulletE2
 * projectiles without checking its distance to the player. DoUpdate walks it in run and turns it
 * at the edges. OutRun randomly flips direction or starts the Skill1 attack, and OutAttack returns
 * it to running. CallBullet spawns each projectile and keeps it in ListBl. After a hit, the enemy
 * attacks at once if isAttack is set, and otherwise idles with a ChangeIsAttack call scheduled.
 */
using System.Collections.Generic;
using UnityEngine;
public class E2Control : EnemyBase
{
    public float speed;
    /// <summary>
    /// Min and max of the idle delay before ChangeIsAttack is invoked. The array needs two entries.
    /// </summary>
    public float[] ClampTimeAttack;

    /// <summary>
    /// Bullets spawned by this enemy. Init(float, int) replaces it with an empty list, so a reused
    /// enemy starts with no entries.
    /// </summary>
    public List<BulletE2> ListBl;

    /// <summary>
    /// The transform handed to each bullet's Init.
    /// </summary>
    public Transform PosAttack;
    public override void Init(float Pos, int l)
    {
        base.Init(Pos, l);
        ListBl = new List<BulletE2>();
        Transform Ell = PathologicalGames.PoolManager.Pools["effect"].Spawn("EffInit");
        Ell.localScale = ScaleInit;
        Ell.position = transform.position;
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (enemyState == EnemyState.run)
        {
            // A Y rotation of 0 moves toward -x and 180 toward +x, because transform.right.x flips
            // sign.
            transform.position += new Vector3(-1f, 0f, 0f) * speed * transform.right.x * Time.smoothDeltaTime;
            // Turns around within ScreenWidth of a camera bound, but only when facing that bound,
            // which keeps the flip from repeating every frame. For example, with minX 0 and
            // ScreenWidth 10, an enemy moving left turns at x 10 or less.
            if(transform.position.x <= CameraControl.Instance.minX + GameManager.Instance.ScreenWidth && transform.eulerAngles.y == 0f)
            {
                transform.eulerAngles = new Vector2(0f, 180f);
            }else if(transform.position.x >= CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth && transform.eulerAngles.y == 180f)
            {
                transform.eulerAngles = new Vector2(0f, 0f);
            }

        }
    }

    void OutRun()
    {
        if (enemyState == EnemyState.run)
        {
            // A 1 in 3 chance to reverse direction, and an independent 1 in 4 chance to attack, so
            // both can happen on the same call.
            if(Random.Range(0, 3) == 0)
            {
                if(transform.eulerAngles.y == 0f)
                {
                    transform.eulerAngles = new Vector2(0f, 180f);
                }else
                {
                    transform.eulerAngles = new Vector2(0f, 0f);
                }
            }

            if(Random.Range(0, 4) == 0)
            {
                CallAttack();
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
    }

    void OutAttack()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // After each attack the enemy resumes patrolling rather than idling.
        CallRun();

    }

    void Idle()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        enemyState = EnemyState.idle;
        animator.Play("Idle", 0, 0f);
        Invoke("ChangeIsAttack", Random.Range(ClampTimeAttack[0], ClampTimeAttack[1]));
    }

    void OutIdle()
    {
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
        // No range check is made, so the attack plays wherever the player is.
        enemyState = EnemyState.attack;
        animator.Play("Skill1", 0, 0f);
        isAttack = false;
    }

    public override void hit(float value, bool isFall, bool isCreat)
    {
        base.hit(value, isFall, isCreat);
        //Hit eff
        Transform eff_hit =
PathologicalGames.PoolManager.Pools["effect"].Spawn("EffHit");
        // The hit effect is placed 0.35 units above the origin, with up to ±0.15 of random jitter
        // on x and y.
        eff_hit.position = this.transform.position + new Vector3(0f, 0.35f, 0f)
            + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f), UnityEngine.Random.Range(-0.15f, 0.15f));
        // Aims the effect away from the player by the sign of the x difference.
        eff_hit.right = new Vector3(Mathf.Sign(transform.position.x -
PlayerControl.Instance.transform.position.x), 0f, 0f);
        if (hp <= 0f)
        {
            die();
        }
        else
        {
            // A knockdown stops movement and cancels the pending ChangeIsAttack.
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
        Transform eff_hit =
PathologicalGames.PoolManager.Pools["effect"].Spawn("EffHit");
        eff_hit.position = this.transform.position + new Vector3(0f, 0.35f, 0f)
            + new Vector3(UnityEngine.Random.Range(-0.15f, 0.15f), UnityEngine.Random.Range(-0.15f, 0.15f));
        // This overload rotates the effect randomly around z.
        eff_hit.eulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(0, 360));
        if (hp <= 0f)
        {
            die();
        }
        else
        {
            // Only these states are interrupted by a hit. Attacks and knockdowns continue.
            if (enemyState == EnemyState.moveback || enemyState == EnemyState.run || enemyState == EnemyState.idle)
            {
                enemyState = EnemyState.hit;
                animator.Play("Behit", 0, 0f);
                // Knockback of 7 units per second away from the hit point, with the sign taken
                // from enemy x minus attack x.
                rbody.velocity = new Vector3(Mathf.Sign(transform.position.x - PosAttack.x) * 7f, 0f, 0f);
                CancelInvoke();
            }
        }
    }

    public override void die()
    {
        base.die();
        animator.Play("Die", 0, 0f);
        enemyState = EnemyState.die;
        CancelInvoke();
    }

    public void CallBullet()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // Takes a bullet from the "enemy" pool, starts it from PosAttack with this enemy's damage,
        // records it in ListBl, and puts a muzzle effect at its position.
        Transform bl = PathologicalGames.PoolManager.Pools["enemy"].Spawn("BulletE2");
        bl.GetComponent<BulletE2>().Init(PosAttack, this, damage);
        ListBl.Add(bl.GetComponent<BulletE2>());
        PathologicalGames.PoolManager.Pools["effect"].Spawn("EffFireE2").position = bl.position;
    }

    public override void DieCall()
    {
        base.DieCall();
        animator.Play("Die", 0, 0f);
        enemyState = EnemyState.die;
        CancelInvoke();
    }

    void OutHit()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // Clears the knockback before choosing the next state.
        rbody.velocity = Vector3.zero;
        // A ready attack fires at once. Otherwise the enemy idles until OutIdle finds isAttack
        // set.
        if (isAttack)
        {
            CallAttack();
        }
        else
        {
            Idle();
        }
    }
}
