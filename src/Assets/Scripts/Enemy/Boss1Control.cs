/*
 * Boss that runs at the player, fires pooled BulletBoss1 shots and feeds the shared boss health
 * bar in GameManager. Its private steps form a cycle. OutRun starts an attack once within
 * distanceAttack, CallAttack plays Skill1, CallBullet spawns a shot at PosAttack and records it in
 * ListBl, and OutAttack redraws the range and picks Idle or OnRun. Idle schedules ChangeIsAttack
 * by name after a random delay, and OutIdle attacks once isAttack is set. Dying cancels pending
 * invokes and disables every tracked bullet.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boss1Control : EnemyBase
{
    public float speed;
    float distanceAttack;
    public float[] LimitDistanceAttack, LimitTimeAttack;
    public Transform PosAttack;
    public List<BulletBoss1Control> ListBl;

    public override void Init(float Pos, int l)
    {
        base.Init(Pos, l);
        // The range is drawn between LimitDistanceAttack[0] and [1], so both entries must exist,
        // and OutAttack draws it again after each attack.
        distanceAttack = Random.Range(LimitDistanceAttack[0], LimitDistanceAttack[1]);
        ListBl = new List<BulletBoss1Control>();
        GameManager.Instance.bosHp.gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (enemyState == EnemyState.run)
        {
            // Moves against the facing x: at rotation 0 transform.right.x is 1, so it walks left;
            // at 180 it walks right, toward a player on that side.
            transform.position += new Vector3(-transform.right.x, 0, 0) * speed * Time.smoothDeltaTime;
        }
    }

    void LookPlayer()
    {
        // Faces the player along x, and when both x values are equal the current facing is kept.
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
    }

    void OutRun()
    {
        LookPlayer();
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
        {
            CallAttack();
        }
    }

    void OnRun()
    {
        LookPlayer();
        enemyState = EnemyState.run;
        animator.Play("Run", 0, 0);
    }

    void Idle()
    {
        LookPlayer();
        enemyState = EnemyState.idle;
        animator.Play("Idle", 0, 0);
        Invoke("ChangeIsAttack", Random.Range(LimitTimeAttack[0], LimitTimeAttack[1]));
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
        LookPlayer();
        enemyState = EnemyState.attack;
        animator.Play("Skill1", 0, 0);
        // Clearing the flag means OutIdle will not attack again until isAttack is set once more.
        isAttack = false;
    }

    void CallBullet()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        Transform t = PathologicalGames.PoolManager.Pools["enemy"].Spawn("BulletBoss1");
        t.GetComponent<BulletBoss1Control>().Init(PosAttack, this);
        ListBl.Add(t.GetComponent<BulletBoss1Control>());
    }

    void OutAttack()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        distanceAttack = Random.Range(LimitDistanceAttack[0], LimitDistanceAttack[1]);
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
        {
            Idle();
        }
        else
        {
            OnRun();
        }
    }

    public override void hit(float value, bool isFall, bool isCreat)
    {
        // Damage grows by DamageBoss percent, so 100 with DamageBoss 25 passes 125 to the base;
        // the state check stops die from running twice.
        base.hit(value * (1 + PlayerControl.Instance.rtValue.DamageBoss / 100), isFall, isCreat);
        GameManager.Instance.bosHp.Change(hp, OriHp);
        if (hp <= 0 && enemyState != EnemyState.die)
        {
            die();
        }
    }

    public override void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        base.hit(value * (1 + PlayerControl.Instance.rtValue.DamageBoss / 100), PosAttack, isCreat);
        GameManager.Instance.bosHp.Change(hp, OriHp);
        if (hp <= 0 && enemyState != EnemyState.die)
        {
            die();
        }
    }

    void DesBullet()
    {
        CancelInvoke();
        // Walks from the end so indexes stay valid if disabling a bullet removes it from ListBl.
        for (int i = ListBl.Count - 1; i >= 0; --i)
        {
            ListBl[i].DisableObj();
        }
        animator.Play("Die", 0, 0);
        enemyState = EnemyState.die;
    }

    public override void die()
    {
        base.die();
        DesBullet();
    }

    public override void DieCall()
    {
        base.DieCall();
        DesBullet();
    }
}
