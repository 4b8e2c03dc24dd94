/*
 * Drives one enemy type through run, idle, attack and death states: it chases the player along x,
 * stops at a random range, attacks, and fires bullets from several muzzle points. Init draws a
 * random stopping distance and sets the shield's layer from the map mode, and DoUpdate moves the
 * body only while it is running. The handlers form a loop. Running turns into an attack once
 * within distanceAttack, the attack ends in idle or another run, and idle waits on a delayed
 * ChangeIsAttack before the next attack. Each volley is kept in bl so that death can disable it.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class E7Control : EnemyBase
{
    public float speed;
    public Transform[] PosAttack;
    /// <summary>
    /// Random stopping range drawn from ClampDistanceAttack, which needs at least two entries; Init
    /// and every CallRun draw it again.
    /// </summary>
    private float distanceAttack;
    public GameObject Shield;
    public float[] ClampDistanceAttack;
    public float[] ClampTimeAttack;
    /// <summary>
    /// Holds only the latest volley, because CallBullet clears it before spawning; die and DieCall
    /// disable every entry.
    /// </summary>
    public List<BulletR7Control> bl;

    public override void Init(float Pos, int l)
    {
        base.Init(Pos, l);
        distanceAttack = UnityEngine.Random.Range(ClampDistanceAttack[0], ClampDistanceAttack[1]);
        Transform effect = PoolManager.Pools["effect"].Spawn("EffInit");
        effect.localScale = ScaleInit;
        effect.position = transform.position;
        bl = new List<BulletR7Control>();

        // Easy and normal put the shield on the same layer that a dead enemy gets; hard and any
        // other mode string each choose their own layer.
        if (WaveInfo.Instace.modeMap == "normal" || WaveInfo.Instace.modeMap == "easy")
        {
            Shield.layer = LayerMask.NameToLayer("edie");
        }
        else if (WaveInfo.Instace.modeMap == "hard")
        {
            Shield.layer = LayerMask.NameToLayer("attackPl");
        }
        else
        {
            Shield.layer = LayerMask.NameToLayer("attackPlDash");
        }
    }
    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (enemyState == EnemyState.run)
        {
            // The facing sets the sign of the step. For example, enemy at x 2 and player at x 5
            // gives eulerAngles y 180, so right.x is -1 and the step is +speed·dt, toward the
            // player.
            transform.position += new Vector3(-1, 0, 0) * speed * transform.right.x * Time.smoothDeltaTime;
        }
    }
    void OutRun()
    {
        // Turns to face the player; when both x values are equal the current facing is kept.
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 180);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 0);
        }
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
            CallAttack();
    }
    void Idle()
    {
        if (enemyState == EnemyState.die)
            return;
        enemyState = EnemyState.idle;
        animator.Play("Idle", 0, 0);
        // The next attack is allowed only after a random wait from ClampTimeAttack; OutIdle checks
        // isAttack, and death cancels this pending call.
        Invoke("ChangeIsAttack", UnityEngine.Random.Range(ClampTimeAttack[0], ClampTimeAttack[1]));
    }
    void OutIdle()
    {
        if (isAttack)
            CallAttack();
    }
    void CallRun()
    {
        if (enemyState == EnemyState.die)
            return;
        enemyState = EnemyState.run;
        animator.Play("Run", 0, 0);
        // Redrawing here makes each approach stop at a new range, e.g. anywhere from 2 to 4 when
        // ClampDistanceAttack is {2, 4}.
        distanceAttack = UnityEngine.Random.Range(ClampDistanceAttack[0], ClampDistanceAttack[1]);
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 180);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 0);
        }
    }
    void CallAttack()
    {
        if (enemyState == EnemyState.die)
            return;
        // Clearing the flag means the next attack needs another idle wait to set it again.
        isAttack = false;
        enemyState = EnemyState.attack;
        animator.Play("Skill1", 0, 0);
    }
    void CallBullet()
    {
        if (enemyState == EnemyState.die)
            return;
        // One bullet per muzzle point; the list is cleared first so that it holds only this
        // volley.
        bl.Clear();
        for (int i = 0; i < PosAttack.Length; i++)
        {
            Transform bullet = PoolManager.Pools["enemy"].Spawn("BulletE7");
            bullet.GetComponent<BulletR7Control>().Init(PosAttack[i], this);
            bl.Add(bullet.GetComponent<BulletR7Control>());
        }
    }
    void OutHit()
    {
        if (enemyState == EnemyState.die)
            return;
        rbody.velocity = Vector3.zero;
        CallRun();
    }
    void OutAttack()
    {
        if (enemyState == EnemyState.die)
            return;
        // The product is positive only when the player is in front. For example, facing left
        // (right.x 1) with the enemy at 6 and the player at 4 gives 2·1 > 0. A player behind, or
        // one in front but beyond distanceAttack, leads to CallRun, which turns the enemy around.
        if ((transform.position.x - PlayerControl.Instance.transform.position.x) * Mathf.Sign(transform.right.x) > 0)
        {
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
            {
                Idle();
                return;
            }
        }
        CallRun();
    }
    public override void hit(float value, bool isFall, bool isCreat)
    {
        base.hit(value, isFall, isCreat);
        Transform effect = PoolManager.Pools["effect"].Spawn("EffHit");
        // The flash sits 1.15 above the pivot with up to 0.15 of jitter on x and y. It points away
        // from the player: enemy at 5 and player at 2 gives right (1,0,0).
        effect.position = transform.position + new Vector3(0, 1.15f, 0) + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f));
        effect.right = new Vector3(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x), 0, 0);
        // hp is checked after the base hit call; zero or below kills the enemy.
        if (hp <= 0)
            die();
    }
    public override void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        base.hit(value, PosAttack, isCreat);
        Transform effect = PoolManager.Pools["effect"].Spawn("EffHit");
        effect.position = transform.position + new Vector3(0, 1.15f, 0) + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f));
        effect.right = new Vector3(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x), 0, 0);
        if (hp <= 0)
            die();
    }
    public override void die()
    {
        base.die();
        gameObject.layer = LayerMask.NameToLayer("edie");
        animator.Play("Die", 0, 0);
        if (bl != null && bl.Count > 0)
        {
            for (int i = 0; i < bl.Count; i++)
            {
                bl[i].DisableAll();
            }
        }
        // Cancels the pending ChangeIsAttack so that a dead enemy never gets its attack flag set.
        CancelInvoke();
    }
    /// <summary>
    /// Does the same teardown as die, only after base.DieCall instead of base.die.
    /// </summary>
    public override void DieCall()
    {
        base.DieCall();
        gameObject.layer = LayerMask.NameToLayer("edie");
        animator.Play("Die", 0, 0);
        if (bl != null && bl.Count > 0)
        {
            for (int i = 0; i < bl.Count; i++)
            {
                bl[i].DisableAll();
            }
        }
        CancelInvoke();
    }
}
