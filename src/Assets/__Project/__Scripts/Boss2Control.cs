/*
 * Drives a boss as a state machine over enemyState, with currentAttack choosing which "Skill"
 * animation plays next. Init pins the boss to the right end of a band (LimitPosition) that is
 * inset from the camera bounds. DoUpdate then moves it each frame according to its state, while
 * the On/Out methods switch states and roll the next skill. Skills 1 and 2 need the player within
 * distanceAttack, so the boss runs toward the player first. Skills 3 and up start at once and,
 * while isMoveSkill is set, sweep the boss toward PosTarget at one end of the band; below half
 * health skill 5 chains three sweeps, counted in CountAttack3. While a skill 3 or higher is in its
 * attack state, hits deal no damage, and a pooled bullet is kept in Bl so it can be removed on
 * death.
 */
using UnityEngine;
public class Boss2Control : EnemyBase {

    /// <summary>
    /// Exclusive upper bound for the first roll in OutAttack: Random.Range(1, limitSkill) yields 1
    /// to limitSkill-1, which the health rules then trim to 1..3.
    /// </summary>
    public int limitSkill;
    /// <summary>
    /// distanceAttack is the horizontal reach needed for skills 1 and 2, rolled once in Init.
    /// </summary>
    float distanceAttack, posMoveBack;
    /// <summary>
    /// PosTarget is the band end the current sweep heads for; distanceMoveSkill is the skill-3
    /// distance that fixes that sweep's speed.
    /// </summary>
    public float speed, PosTarget, distanceMoveSkill;
    /// <summary>
    /// isMoveSkill gates sweeping in DoUpdate; AddForeSkill3 and AcceptIsMoveSkill set it,
    /// changeIsmoveSkill clears it.
    /// </summary>
    bool isSkill6, isMoveSkill;
    int currentAttack, CountAttack3 = 0;
    /// <summary>
    /// LimitPosition holds [left end, right end] of the band; Init overwrites both entries, so the
    /// array must have at least two.
    /// </summary>
    public float[] LimitDistanceAttack, LimitTimeAttack, LimitPosition;
    public Transform PosAttack;

    BulletBoss2Control Bl;
    public override void Init(float Pos, int l)
    {
        base.Init(Pos, l);
        // Insets each end by a screen width plus 2, e.g. minX 0, MaxX 40, ScreenWidth 10 gives a
        // band from 12 to 28.
        LimitPosition[0] = CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 2;
        LimitPosition[1] = CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth - 2;
        transform.position = new Vector3(LimitPosition[1], transform.position.y, transform.position.z);
        distanceAttack = Random.Range(LimitDistanceAttack[0], LimitDistanceAttack[1]);
        GameManager.Instance.bosHp.gameObject.SetActive(true);
        currentAttack = 1;
        // A time scale of 0 also makes Time.smoothDeltaTime and Invoke timers stand still, so the
        // boss does not move until the scale is raised again.
        Time.timeScale = 0;
        // Facing rule used throughout: y rotation 180 when the player is to the right, 0 when to
        // the left; equal x keeps the current rotation.
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0,180,0);
        }
        else if(transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0,0,0);
        }
        Bl = null;
        
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        if(enemyState == EnemyState.run)
        {
            // At rotation 0 transform.right is (1,0,0), so -right.x moves the boss left; at 180 it
            // moves right, i.e. toward the player it was turned to face.
            transform.position += new Vector3(-transform.right.x, 0, 0) * speed * Time.smoothDeltaTime;
        }
        else if(enemyState == EnemyState.attack)
        {
            if (isMoveSkill)
            {
                if (currentAttack == 3)
                {
                    float temp = transform.position.x;
                    // A speed of distanceMoveSkill/0.5 covers the skill-3 distance in half a
                    // second, e.g. 8 units at 16 units/s; MoveTowards stops exactly on PosTarget.
                    temp = Mathf.MoveTowards(temp, PosTarget, (distanceMoveSkill / 0.5f) * Time.smoothDeltaTime);
                    transform.position = new Vector3(temp, transform.position.y, transform.position.z);
                }
                else if (currentAttack == 5)
                {
                    float temp = transform.position.x;
                    // Skill 5 crosses the whole band in 0.67 s, e.g. a band from 12 to 28 (16
                    // wide) gives about 23.9 units/s.
                    temp = Mathf.MoveTowards(temp, PosTarget, (-LimitPosition[0] + LimitPosition[1])/ (0.5f + 0.05f + 0.12f) * Time.smoothDeltaTime);
                    transform.position = new Vector3(temp, transform.position.y, transform.position.z);
                }
            }
           
        }
    }
    void OutRun()
    {
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        // While running, an attack starts only once the player is within reach, and only for
        // skills 1 and 2.
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
        {
            if (currentAttack == 1 || currentAttack == 2)
            {
                CallAttack();
            }
        }
    }

    void OnIdle()
    {
        enemyState = EnemyState.idle;
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        animator.Play("Idle",0, 0);
        // ChangeIsAttack is invoked by name after a random wait in [LimitTimeAttack[0],
        // LimitTimeAttack[1]]; OutIdle attacks only once isAttack is true.
        Invoke("ChangeIsAttack", Random.Range(LimitTimeAttack[0], LimitTimeAttack[1]));
    }
    void OutIdle()
    {
        if (isAttack)
        {
            CallAttack();
        }
    }
    /// <summary>
    /// Skills 1 and 2 start only within reach, otherwise the boss runs; any other skill starts
    /// immediately. Clearing isAttack makes the next idle-triggered attack wait for isAttack again.
    /// </summary>
    void CallAttack()
    {
        if (currentAttack == 1 || currentAttack == 2)
        {
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
            {
                enemyState = EnemyState.attack;
                animator.Play("Skill" + currentAttack, 0, 0);
                isAttack = false;
            }
            else
            {
                OnRun();
            }
        }
        else
        {
            enemyState = EnemyState.attack;
            animator.Play("Skill" + currentAttack, 0, 0);
            isAttack = false;
        }
    }
    void OnRun()
    {
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        enemyState = EnemyState.run;
        animator.Play("Run", 0, 0);
    }

    void OutAttack()
    {
        // Example with limitSkill 8 and a roll of 6: above half health it is rerolled to 1..3, at
        // or below half it becomes 3.
        currentAttack = Random.Range(1, limitSkill);
        if (hp / OriHp > 0.5f)
        {
            if (currentAttack >= 3)
            {
                currentAttack = Random.Range(1, 4);
            }
        }
        else
        {
            if (currentAttack >= 3)
            {
                currentAttack = 3;
            }
        }
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        if (currentAttack == 1 || currentAttack == 2)
        {
            // True when the boss faces the player: at rotation 0 right.x is 1, and the player must
            // lie to the left, giving a positive difference.
            if (Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x) == Mathf.Sign(transform.right.x))
            {
                if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) <= distanceAttack)
                {
                    OnIdle();
                }
                else
                {
                    OnRun();
                }
            }
            else
            {
                OnRun();
            }
        }
        else
        {
            CallAttack();
        }
    }

    /// <summary>
    /// Chooses the sweep end by facing: rotation 0 targets the right end, any other rotation the
    /// left end, then stores the distance DoUpdate uses for speed.
    /// </summary>
    void OnSkill3()
    {
        if(transform.eulerAngles== Vector3.zero)
        {
            PosTarget = LimitPosition[1];
        }
        else
        {
            PosTarget = LimitPosition[0];
        }
        distanceMoveSkill = Mathf.Abs(transform.position.x - PosTarget);
    }
    void AddForeSkill3()
    {
         // Launches the boss upward at 13 units/s in the same step that turns horizontal sweeping
         // on.
         rbody.velocity = new Vector3(0, 13, 0);
         isMoveSkill = true;
    }
    void AcceptIsMoveSkill()
    {
        isMoveSkill = true;
    }
    void changeIsmoveSkill()
    {
        isMoveSkill = false;
    }
    void OutSkill3()
    {
        // After skill 3 the next skill is 5 above half health, or 4 or 5 below (the int maximum is
        // exclusive). PosTarget flips to the other end so the next sweep goes back.
        if (hp / OriHp > 0.5f)
        {
            currentAttack = 5;
        }
        else
        {
            currentAttack = Random.Range(4, 6);
        }
        if (PosTarget == LimitPosition[0])
        {
            PosTarget = LimitPosition[1];
        }
        else
        {
            PosTarget = LimitPosition[0];
        }
        CallAttack();
    }

    void OutSkill5()
    {
        if(hp / OriHp > 0.5f)
        {
            currentAttack = Random.Range(1, 3);
            OnIdle();
        }
        else
        {
            // Below half health, counts 1 and 2 turn the boss around, flip PosTarget and replay
            // the skill; count 3 resets and idles, giving three sweeps in a row.
            CountAttack3++;
            if (CountAttack3 >= 3)
            {
                currentAttack = Random.Range(1, 3);
                CountAttack3 = 0;
                OnIdle();
            }
            else
            {
                if (transform.eulerAngles == new Vector3(0, 0, 0))
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                }
                else
                {
                    transform.eulerAngles = new Vector3(0, 0, 0);
                }
                if (PosTarget == LimitPosition[0])
                {
                    PosTarget = LimitPosition[1];
                }
                else
                {
                    PosTarget = LimitPosition[0];
                }
                CallAttack();
            }
        }
    }
    void OutSkill7()
    {
        // Skill 7 always returns to skill 1 or 2, facing the player and idling first.
        currentAttack = Random.Range(1, 3);
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        OnIdle();
    }
    void CallBullet2()
    {
        // The spawned bullet is kept in the field Bl (the local of the same name hides it) so
        // StopBullet2, die and DieCall can call Des on it.
        Transform Bl = PathologicalGames.PoolManager.Pools["enemy"].Spawn("BulletBoss2");
        Bl.position = PosAttack.position;
        this.Bl = Bl.GetComponent<BulletBoss2Control>();
        this.Bl.Init(this);
    }
    void StopBullet2()
    {
        if(Bl!= null)
        {
            Bl.Des();
            Bl = null;
        }
    }

    void CallCreateRock()
    {
        CreateRock();
    }
    void CreateRock()
    {
        // Each rock spawns at a random x inside the band at y 0, with level * 3 passed to its
        // Init.
        float x = Random.Range(LimitPosition[0], LimitPosition[1]);
        Transform t = PathologicalGames.PoolManager.Pools["enemy"].Spawn("Rock");
        t.GetComponent<RockControl>().Init(new Vector3(x, 0, 0), Vector3.zero, level * 3);
    }

    public override void hit(float value, bool isFall, bool isCreat)
    {
        // During an attack state with skill 3 or up the boss takes no damage: only a -1 text
        // shows, but the hit effect and death check below still run.
        if (currentAttack >= 3 && enemyState == EnemyState.attack)
        {
            GameManager.Instance.CreateTextHp(PosHp, -1, false, false);
        }
        else
        {
            AudioControl.Instance.OpenEnemyHit();
            // Applies shield as a percentage, a random offset within ±shield and the DamageBoss
            // bonus, then truncates, e.g. value 100, shield 10, offset +3, DamageBoss 0 gives 93.
            value = (int)((value * (100 - shield) / 100 + Random.Range(-shield, shield)) * (1 + PlayerControl.Instance.rtValue.DamageBoss / 100));
            // Only positive results lower hp, so a negative roll never heals.
            if (value > 0)
            {
                hp -= value;
            }
            GameManager.Instance.bosHp.Change(hp, OriHp);
            GameManager.Instance.CreateTextHp(PosHp, value, false, false);
            if (enemyState != EnemyState.die)
            {
                FillPhaseColor = Color.white;
                block.SetColor(fillPhase, FillPhaseColor);
                tintColor = Color.white;
                block.SetColor(_color, tintColor);
                _mat.SetPropertyBlock(block);
                // Stopping before restarting leaves a single ChangeColor coroutine running when
                // hits come quickly.
                StopCoroutine("ChangeColor");
                StartCoroutine("ChangeColor");
            }
        }
        Transform t1 = PathologicalGames.PoolManager.Pools["effect"].Spawn("EffHit");
        t1.position = transform.position + new Vector3(0, 1.8f, 0) + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.2f, 0.2f));
        // Points the hit effect away from the player.
        t1.right = new Vector3(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x), 0, 0);
        if (hp <= 0)
        {
            die();
        }
    }

    /// <summary>
    /// Applies the same damage rule as the other overload; inside it, the PosAttack parameter hides
    /// the field of that name.
    /// </summary>
    public override void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        if (currentAttack >= 3 && enemyState == EnemyState.attack)
        {
            GameManager.Instance.CreateTextHp(PosHp, -1, false, false);
        }
        else
        {
            AudioControl.Instance.OpenEnemyHit();
            value = (int)((value * (100 - shield) / 100 + Random.Range(-shield, shield)) * (1 + PlayerControl.Instance.rtValue.DamageBoss / 100));
            if (value > 0)
            {
                hp -= value;
            }
            GameManager.Instance.bosHp.Change(hp, OriHp);
            GameManager.Instance.CreateTextHp(PosHp, value, false, false);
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
        }
        Transform t1 = PathologicalGames.PoolManager.Pools["effect"].Spawn("EffHit");
        t1.position = transform.position + new Vector3(0, 1.8f, 0) + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.2f, 0.2f));
        t1.right = new Vector3(Mathf.Sign(transform.position.x - PlayerControl.Instance.transform.position.x), 0, 0);
        if (hp <= 0)
        {
            die();
        }
    }
    public override void die()
    {
        base.die();
        // Cancels pending Invoke calls such as ChangeIsAttack so no idle timer fires on the dead
        // boss.
        CancelInvoke();
        if (Bl != null)
        {
            Bl.Des();
            Bl = null;
        }
        animator.Play("Die", 0, 0);
        enemyState = EnemyState.die;
    }
    public override void DieCall()
    {
        // Mirrors die on top of base.DieCall, including removing the held bullet.
        base.DieCall();
        CancelInvoke();
        if (Bl != null)
        {
            Bl.Des();
            Bl = null;
        }
        animator.Play("Die", 0, 0);
        enemyState = EnemyState.die;
    }
}
