using PathologicalGames;
using System.Collections;
using UnityEngine;

public class E12Control : EnemyBase
{
    [Header("Property E10")]
    public float speed;
    /// <summary>
    /// Horizontal gap to the player at which the approach stops. It is redrawn from
    /// ClampDistanceAttack on Init and on every CallRun, so each approach can stop at a different
    /// range.
    /// </summary>
    float distanceAttack;
    /// <summary>
    /// Read as [min, max] by Random.Range, so it needs at least two entries; ClampTimeAttack below
    /// is read the same way.
    /// </summary>
    public float[] ClampDistanceAttack;
    public float[] ClampTimeAttack;
    /// <summary>
    /// Set by OutForce after the drop and cleared by OutAttack; DoUpdate raises the enemy only
    /// while this flag is set and the state is attack.
    /// </summary>
    bool isComback;
    public GameObject EffFire;
    public override void Init(float Pos, int l)
    {
        base.Init(Pos, l);

        distanceAttack = Random.Range(ClampDistanceAttack[0], ClampDistanceAttack[1]);
        // The y given is ignored: the enemy always starts at height 1.45 and hovers there because
        // gravity is off until AddForceSkill.
        transform.position = new Vector3(Pos, 1.45f,0);
        isComback = false;
        rbody.useGravity = false;
        rbody.velocity = Vector3.zero;
        EffFire.SetActive(false);
    }
    protected override void DoUpdate()
    {
        base.DoUpdate();
        if (enemyState == EnemyState.run)
        {
            // Facing sets the sign. With y rotation 180 (player to the right), transform.right.x
            // is -1, so (-1) * speed * (-1) moves +x toward the player; with rotation 0 it moves
            // -x.
            transform.position += new Vector3(-1, 0) * speed * transform.right.x * Time.smoothDeltaTime;
        }
        if (enemyState == EnemyState.attack && isComback)
        {
            // Lifts at 7 units per second; this stops only when OutAttack clears isComback or the
            // state leaves attack.
            transform.position += new Vector3(0, 1) * 7 * Time.smoothDeltaTime;
        }
    }

    
    void OutRun()
    {
        // Faces the player: y 180 when the player is to the right, 0 when to the left, and no
        // change when both x values are equal.
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 180);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 0);
        }

        // Ends the approach once within distanceAttack; the die check keeps a dead enemy from
        // being sent to Idle.
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack && enemyState != EnemyState.die)
        {
            Idle();
        }
    }
    void CallRun()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }

        enemyState = EnemyState.run;
        distanceAttack = Random.Range(ClampDistanceAttack[0], ClampDistanceAttack[1]);
        animator.Play("Run", 0, 0);
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 180);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 0);
        }
    }

    void OutAttack()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        isComback = false;
        // Positive only when the enemy faces the player. Example: enemy x 5, player x 2, facing 0
        // (right.x 1) gives 3 * 1 = 3 > 0; if the player has moved behind it, the product is
        // negative and CallRun turns it around.
        if ((transform.position.x - PlayerControl.Instance.transform.position.x) * Mathf.Sign(transform.right.x) > 0)
        {
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
            {
                Idle();
            }
            else
            {
                CallRun();
            }
        }
        else
        {
            CallRun();
        }

    }

    void Idle()
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 180);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector2(0, 0);
        }
        enemyState = EnemyState.idle;
        animator.Play("Idle", 0, 0);
        // Calls ChangeIsAttack by name after a random delay; OutIdle attacks only once isAttack is
        // true, and CancelInvoke in die drops a call still pending.
        Invoke("ChangeIsAttack", Random.Range(ClampTimeAttack[0], ClampTimeAttack[1]));
        // The fire effect stays on from the wait through the drop until OutForce hides it.
        EffFire.SetActive(true);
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

        // Clearing isAttack makes the next Idle wait for a fresh ChangeIsAttack before OutIdle can
        // attack again.
        isAttack = false;
        enemyState = EnemyState.attack;
        animator.Play("Skill1", 0, 0);

    }

    void AddForceSkill()
    {
        rbody.useGravity = true;
        // Gravity plus a -15 starting speed drops the enemy until it meets the ground, where
        // OnCollisionEnter deals the area damage.
        rbody.velocity = new Vector3(0, -15, 0);
    }

    void OutForce()
    {

        // Stops the fall so the enemy hovers again; isComback then makes DoUpdate lift it while
        // the attack state lasts.
        rbody.useGravity = false;
        rbody.velocity = Vector3.zero;

        isComback = true;
        EffFire.SetActive(false);
    }

    IEnumerator HpBonusValue()
    {
        // Heals a sixteenth of OriHp per tick, rounded. Example: OriHp 800 gives 50 every 0.5 s,
        // capped at OriHp, though the bonus text still shows the full 50.
        float vlaue = Mathf.Round(OriHp / 16f);

        hp += vlaue;
        if (hp > OriHp)
        {
            hp = OriHp;
        }
        GameManager.Instance.CreateTextBonusHp(vlaue, PosHp.position);
        yield return new WaitForSeconds(0.5f);
        // Restarts itself by name, so StopCoroutine("HpBonusValue") in StopBuffHp or die ends the
        // loop.
        StartCoroutine("HpBonusValue");
    }

    void StartBuffHp()
    {
        StartCoroutine("HpBonusValue");
    }

    void StopBuffHp()
    {
        StopCoroutine("HpBonusValue");
    }

    public override void hit(float value, bool isFall, bool isCreat)
    {
        if (enemyState != EnemyState.attack)
        {
            // Shield cuts a percentage and adds a random swing, then the result is truncated to an
            // int. Example: value 100, shield 10 gives 90 plus about -10 to 10, so roughly 80 to
            // 100.
            value = (int)((value * (100 - shield) / 100f) + Random.Range(-shield, shield));
        }
        else
        {
            // While attacking, every hit becomes -1, and the value > 0 check below then leaves hp
            // unchanged; the -1 is still passed to CreateTextHp.
            value = -1;
        }
  

        if (value > 0)
        {
            hp -= value;
        }


        AudioControl.Instance.OpenEnemyHit();
        if (enemyState != EnemyState.die)
        {
            FillPhaseColor = Color.white;
            block.SetColor(fillPhase, FillPhaseColor);

            tintColor = Color.white;
            block.SetColor(_color, tintColor);
            _mat.SetPropertyBlock(block);

            // Stopping before starting keeps only one ChangeColor running after the white flash,
            // even when hits come quickly.
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
        GameManager.Instance.CreateTextHp(PosHp, value);

        Transform eff = PoolManager.Pools["effect"].Spawn("EffHit");
        eff.position = transform.position + new Vector3(0, 0.9f, 0) + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f));

        // The hit effect points away from the player: +x when the enemy is to the player's right.
        eff.right = new Vector3(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x), 0, 0);

        if (hp <= 0)
        {
            die();
        }
    }

    public override void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        if (enemyState != EnemyState.attack)
        {
            // Same damage rule as the other overload; PosAttack is not used in this method.
            value = (int)((value * (100 - shield) / 100f) + Random.Range(-shield, shield));
        }
        else
        {
            value = -1;
        }

        if (value > 0)
        {
            hp -= value;
        }



        AudioControl.Instance.OpenEnemyHit();
        GameManager.Instance.CreateTextHp(PosHp, value);
        if (enemyState != EnemyState.die)
        {
            FillPhaseColor = Color.white;
            block.SetColor(fillPhase, FillPhaseColor);

            tintColor = Color.white;
            block.SetColor(_color, tintColor);
            _mat.SetPropertyBlock(block);

            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }

        Transform eff = PoolManager.Pools["effect"].Spawn("EffHit");
        eff.position = transform.position + new Vector3(0, 0.9f, 0) + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.15f, 0.15f));

        eff.right = new Vector3(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x), 0, 0);

        if (hp <= 0)
        {
            die();
        }
    }


    public override void die()
    {
        base.die();
        // Moves the body to the "edie" layer.
        gameObject.layer = LayerMask.NameToLayer("edie");
        Des();
        PoolManager.Pools["effect"].Spawn("EffDesE2").position=transform.position+ new Vector3(0, 1f, 0);

        StopCoroutine("HpBonusValue");
        // Cancels any pending ChangeIsAttack so a dead enemy schedules no attack.
        CancelInvoke();
    }

    public override void DieCall()
    {
        base.DieCall();
        gameObject.layer = LayerMask.NameToLayer("edie");
        Des();
        PoolManager.Pools["effect"].Spawn("EffDesE2").position = transform.position + new Vector3(0, 1f, 0);

        StopCoroutine("HpBonusValue");
        CancelInvoke();
    }

    void OnCollisionEnter(Collision col)
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        // Any contact with a ground-tagged object while alive spawns the slam effect and checks
        // for players nearby.
        if (col.gameObject.tag == "ground")
        {

            PoolManager.Pools["effect"].Spawn("EffSkillE12").position = transform.position + new Vector3(0, 0.2f, 0);
            // Radius 1.5 around a point 0.2 above the feet, limited to layers 8, 9 and 10; only
            // colliders tagged Player take damage.
            Collider[] cols = Physics.OverlapSphere(transform.position + new Vector3(0, 0.2f, 0), 1.5f, 1 << 8 | 1 << 9 | 1 << 10);
            if (cols.Length > 0)
            {
                for (int i = 0; i < cols.Length; i++)
                {
                    if (cols[i].gameObject.tag == "Player")
                    {
                        // Passes the enemy position so the player's hit can tell which side the
                        // blow came from.
                        cols[i].gameObject.GetComponent<PlayerControl>().hit(damage, true, transform.position);
                    }
                }
            }
        }
    }
}
