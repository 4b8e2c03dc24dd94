/*
 * Drives a second boss as a state machine over enemyState, with indexSkill choosing the next skill
 * from 1, 2, 3 or 6. Skills 2 and 3 first move to the band end on the player's half when the
 * player is more than half the band away; nocheck then skips that check on the next call. Skill 1
 * lunges in a straight line at the player and climbs back to y 1.3 in the moveback state. Skill 3
 * dives toward the player until it touches ground or catches the player, after which skill 5
 * carries the player up and releases them. Skill 6 moves the boss far above while a coroutine
 * fires bullets around the player, then respawns it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss3Control : EnemyBase {
    /// <summary>
    /// target is the x that the run state heads for; it starts at the camera's x.
    /// </summary>
    float target;
    int indexSkill;
    public float speed,speedSkill1,speedSkill2,speedSkill5;
    public float[] LimitTimeAttack,LimitPosition;
    /// <summary>
    /// DoUpdate checks the three move flags in this order; firtSkill records that the first
    /// low-health roll (always skill 6) has happened.
    /// </summary>
    bool moveSkill1,moveSkill3,moveskill5,firtSkill;
    Vector3 TargetSkill1,directionSkill3;
    /// <summary>
    /// nocheck is true after a repositioning run, so the following CallAttack attacks without
    /// measuring distance again.
    /// </summary>
    bool nocheck;
    public Transform posAttack;
    public BoxCollider col;
    public List<BulletBoss3Control> ListBl;
   public override void Init(float Pos, int l)
    {
        base.Init(Pos, l);
        indexSkill = 2;
        target = Camera.main.transform.position.x;

        // Insets each band end by a screen width plus 3.
        LimitPosition[0] = CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 3 ;
        LimitPosition[1] = CameraControl.Instance.MaxX -GameManager.Instance.ScreenWidth - 3;

        // y 1.3 is the rest height that every climb back returns to.
        transform.position = new Vector3(LimitPosition[1], 1.3f, 0);
        ListBl = new List<BulletBoss3Control>();
        firtSkill = false;
        Time.timeScale = 0;
        GameManager.Instance.bosHp.gameObject.SetActive(true);
        // A trigger collider is what lets OnTriggerEnter see the ground during a dive; it turns
        // solid only on death.
        col.isTrigger = true;
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0,180,0);
        }
        else if(transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }

    }

    protected override void DoUpdate()
    {
        base.DoUpdate();
        if(enemyState == EnemyState.run)
        {
            if (transform.position.x < target)
            {
                transform.eulerAngles = new Vector2(0, 180);
            }
            else if (transform.position.x > target)
            {
                transform.eulerAngles = new Vector2(0, 0);
            }
            // MoveTowards lands exactly on target, so OutRun's equality check succeeds.
            transform.position = new Vector3(Mathf.MoveTowards(transform.position.x, target, speed * Time.smoothDeltaTime), transform.position.y, transform.position.z);
        }
        else if (enemyState == EnemyState.attack)
        {
            if (moveSkill1)
            {
                // speedSkill1 is distance + 0.8, so the lunge takes just under a second, e.g. 5
                // units at 5.8 units/s takes about 0.86 s.
                transform.position = Vector3.MoveTowards(transform.position, TargetSkill1, speedSkill1 * Time.smoothDeltaTime);
                if (transform.position == TargetSkill1)
                {
                    moveback();
                }
            }
            else if (moveSkill3)
            {
                // The dive has no target and keeps a constant speed until OnTriggerEnter or
                // AttackPlayerSkill3 clears moveSkill3.
                transform.position += Vector3.Normalize(directionSkill3) * speedSkill2 * Time.smoothDeltaTime;
            }
            else if (moveskill5)
            {
                // Climbs at speedSkill5/2, where speedSkill5 is the starting gap to 1.3, so the
                // climb takes 2 s, e.g. from -1.8 the gap 3.1 gives 1.55 units/s.
                transform.position = new Vector3(transform.position.x,Mathf.MoveTowards(transform.position.y, 1.3f, (speedSkill5 / 2) * Time.smoothDeltaTime),transform.position.z);
                if(transform.position.y == 1.3f)
                {
                    RandomIndexSkill();
                    moveskill5 = false;
                    Idle();
                    PlayerControl.Instance.OutHitBoss3();
                }
            }
        }
        else if(enemyState == EnemyState.moveback)
        {
            // Rises at speed until y reaches 1.3, where OutRun switches to Idle.
            transform.position = new Vector3(transform.position.x, Mathf.MoveTowards(transform.position.y, 1.3f, (speed) * Time.smoothDeltaTime), transform.position.z);
        }
    }

    void OutRun()
    {
        if (enemyState == EnemyState.run)
        {
            if (transform.position.x == target)
            {
                CallAttack();
            }
        }
        else if(enemyState == EnemyState.moveback)
        {
            if(transform.position.y == 1.3f)
            {
                Idle();
            }
        }
    }
    void Idle()
    {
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
        // Schedules ChangeIsAttack by name after a random wait; OutIdle attacks only once isAttack
        // is true.
        Invoke("ChangeIsAttack", Random.Range(LimitTimeAttack[0], LimitTimeAttack[1]));
    }
    void OutIdle()
    {
        if (isAttack)
        {
            CallAttack();
        }
    }
    void OnRun()
    {
        if (transform.position.x < target)
        {
            transform.eulerAngles = new Vector2(0, 180);
        }
        else if(transform.position.x > target)
        {
            transform.eulerAngles = new Vector2(0, 0);
        }
        enemyState = EnemyState.run;
        animator.Play("Run", 0, 0);
    }

  
    void CallMoveSkill3()
    {
        moveSkill3 = true;
        // The direction points from the boss to the player at z 0; DoUpdate normalizes it, so only
        // its heading matters.
        directionSkill3 = new Vector3(PlayerControl.Instance.transform.position.x, PlayerControl.Instance.transform.position.y, 0) - transform.position;
    }
    void CallMoveSkill1()
    {
        moveSkill1 = true;
        TargetSkill1 = PlayerControl.Instance.transform.position;
        TargetSkill1.z = 0;
        // Overwrites speedSkill1 with the distance to the player so that every lunge lasts about
        // the same time.
        speedSkill1 = Vector3.Distance(transform.position, PlayerControl.Instance.transform.position) + 0.8f;
    }
    void OutSkill5()
    {
        Idle();
    }
    void releasePlayer()
    {
        PlayerControl.Instance.OutHitBoss3();
    }
    void CallBullet()
    {
        Transform t = PathologicalGames.PoolManager.Pools["enemy"].Spawn("BulletBoss3");
        // Fires three bullets from posAttack at its angle and at +25 and -25 degrees, keeping each
        // in ListBl.
        t.GetComponent<BulletBoss3Control>().Init(posAttack, this,posAttack.eulerAngles);
        ListBl.Add(t.GetComponent<BulletBoss3Control>());
        Transform t2 = PathologicalGames.PoolManager.Pools["enemy"].Spawn("BulletBoss3");
        t2.GetComponent<BulletBoss3Control>().Init(posAttack, this,posAttack.eulerAngles + new Vector3(0,0,25));
        ListBl.Add(t2.GetComponent<BulletBoss3Control>());
        Transform t3 = PathologicalGames.PoolManager.Pools["enemy"].Spawn("BulletBoss3");
        t3.GetComponent<BulletBoss3Control>().Init(posAttack, this, posAttack.eulerAngles + new Vector3(0, 0, -25));
        ListBl.Add(t3.GetComponent<BulletBoss3Control>());
    }
    /// <summary>
    /// Catching the player ends the dive, hands the player to OnHitBoss3 and starts the skill-5
    /// climb whose speed is set here.
    /// </summary>
    public void AttackPlayerSkill3(Transform trs)
    {
        PlayerControl.Instance.OnHitBoss3(trs);
        moveSkill3 = false;
        animator.Play("Skill5", 0, 0f);
        moveskill5 = true;
        speedSkill5 = Mathf.Abs(transform.position.y - 1.3f);
    }

    void CallEndSkill6()
    {
        // y 1000 takes the boss far out of play while the bullets fall.
        transform.position = new Vector3(transform.position.x, 1000, 0);
        StartCoroutine(CallBullet2());
    }
    IEnumerator CallBullet2()
    {
        // Fires 15 bullets, waiting 0.5 s before each, for 7.5 s in total.
        for(int i=0;i<15;i++)
        {
            yield return new WaitForSeconds(0.5f);
            Transform t = PathologicalGames.PoolManager.Pools["enemy"].Spawn("bullet2Boss3");
            // Each bullet starts at a random angle around the player and deals this boss's damage.
            t.GetComponent<Bullet2Boss3Control>().Init(Random.Range(0, 360), damage);
        }
        transform.position = new Vector3(transform.position.x, -1.7f, 0);
        animator.Play("Spawn", 0, 0);
        enemyState = EnemyState.spawn;
        FillPhaseColor = Color.white;
        block.SetColor(fillPhase, FillPhaseColor);
        tintColor = Color.white;
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        // Drops any timers scheduled before the bullets so the respawned boss starts clean.
        CancelInvoke();
        StartCoroutine("ChangeColor");
        isE = true;
        if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = Vector3.zero;
        }
        else if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        isAttack = false;
        // Resets to skill 2 with a trigger collider on the "enemy" layer, as in Init.
        indexSkill = 2;
        col.isTrigger = true;
        gameObject.layer = LayerMask.NameToLayer("enemy");
    }
    void moveback()
    {
        // Rolls the next skill before climbing back, so Idle and OutIdle use the new value.
        RandomIndexSkill();
        animator.Play("Run", 0, 0);
        enemyState = EnemyState.moveback;
        moveSkill1 = false;
        moveSkill3 = false;
    }
    void CallAttack()
    {
        switch (indexSkill)
        {
            case 2:
                // Example with a band from 12 to 28 (half width 8, midpoint 20): the boss is at 28
                // and the player at 15, a gap of 13 > 8, so target becomes 12.
                if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) > (LimitPosition[1] - LimitPosition[0])/2 && !nocheck)
                {
                    if(PlayerControl.Instance.transform.position.x > (LimitPosition[1]+LimitPosition[0])/2)
                    {
                        target = LimitPosition[1];
                    }
                    else
                    {
                        target = LimitPosition[0];
                    }
                       
                    OnRun();
                    // After the run ends exactly at target, OutRun calls back here and the attack
                    // plays without this check.
                    nocheck = true;
                }
                else
                {
                    enemyState = EnemyState.attack;
                    animator.Play("Skill" + indexSkill, 0, 0);
                    nocheck = false;
                    isAttack = false; 
                }
                break;
            case 3:
                if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) > (LimitPosition[1] - LimitPosition[0]) / 2 && !nocheck)
                {
                    if (PlayerControl.Instance.transform.position.x > (LimitPosition[1] + LimitPosition[0]) / 2)
                    {
                        target = LimitPosition[1];
                    }
                    else
                    {
                        target = LimitPosition[0];
                    }
                    OnRun();
                    nocheck = true;
                }
                else
                {
                    if (transform.position.x < PlayerControl.Instance.transform.position.x)
                    {
                        transform.eulerAngles = new Vector2(0, 180);
                    }
                    else if (transform.position.x > PlayerControl.Instance.transform.position.x)
                    {
                        transform.eulerAngles = new Vector2(0, 0);
                    }
                    enemyState = EnemyState.attack;
                    isAttack = false;
                    animator.Play("Skill" + indexSkill, 0, 0);
                    nocheck = false;
                }
                break;
            case 6:
                enemyState = EnemyState.attack;
                animator.Play("Skill" + indexSkill, 0, 0);
                isAttack = false;
                break;
            default:
                enemyState = EnemyState.attack;
                if(indexSkill == 1)
                {
                    // Within 3 units, Skill1 plays without turning or aiming posAttack.
                    if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < 3 )
                    {
                        animator.Play("Skill" + indexSkill, 0, 0);
                        nocheck = false;
                        isAttack = false;
                    }
                    else
                    {
                        animator.Play("Skill" + indexSkill, 0, 0);
                        isAttack = false;
                        if (transform.position.x < PlayerControl.Instance.transform.position.x)
                        {
                            transform.eulerAngles = new Vector2(0, 180);
                        }
                        else if (transform.position.x > PlayerControl.Instance.transform.position.x)
                        {
                            transform.eulerAngles = new Vector2(0, 0);
                        }
                        // Aims posAttack at the player, then limits its local z angle to 210..240
                        // degrees, e.g. 190 becomes 210 and 300 becomes 240.
                        posAttack.right = new Vector3(PlayerControl.Instance.transform.position.x, PlayerControl.Instance.transform.position.y, 0) - posAttack.position;
                        posAttack.localEulerAngles = new Vector3(0, 0, Mathf.Clamp(posAttack.localEulerAngles.z, 210, 240));
                    }
                }
                else
                {
                    animator.Play("Skill" + indexSkill, 0, 0);
                    isAttack = false;
                    if (transform.position.x < PlayerControl.Instance.transform.position.x)
                    {
                        transform.eulerAngles = new Vector2(0, 180);
                    }
                    else if (transform.position.x > PlayerControl.Instance.transform.position.x)
                    {
                        transform.eulerAngles = new Vector2(0, 0);
                    }
                    posAttack.right = new Vector3(PlayerControl.Instance.transform.position.x, PlayerControl.Instance.transform.position.y, 0) - posAttack.position;
                    posAttack.localEulerAngles = new Vector3(0, 0, Mathf.Clamp(posAttack.localEulerAngles.z, 210, 240));
                }
                break;
        }
    }
    void OutAttack()
    {
        RandomIndexSkill();
        Idle();
    }
    void RandomIndexSkill()
    {
        // Above half health the roll is 1..3; at or below half the first roll is 6, and after that
        // Random.Range(1,5) gives 1..4 with 4 mapped to 6.
        if (hp / OriHp > 0.5f)
        {
            indexSkill = Random.Range(1, 4);
        }
        else
        {
            if(!firtSkill)
            {
                firtSkill = true;
                indexSkill = 6;
            }
            else
            {
                indexSkill = Random.Range(1, 5);
                if(indexSkill == 4)
                {
                    indexSkill = 6;
                }
            }
            
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // The parameter col hides the field col inside this method.
        if(col.gameObject.tag == "ground" && moveSkill3)
        {
            moveSkill3 = false;
            // Landing from a dive snaps the boss to y -1.8 and plays Skill4 in the idle state.
            transform.position = new Vector3(transform.position.x, -1.8f, 0);
            animator.Play("Skill4", 0, 0f);
            enemyState = EnemyState.idle;
        }
    }

    public override void hit(float value, bool isFall, bool isCreat)
    {
        // Applies the DamageBoss bonus before the base hit handling, then updates the bar.
        base.hit(value * (1 + PlayerControl.Instance.rtValue.DamageBoss / 100), isFall, isCreat);
        GameManager.Instance.bosHp.Change(hp, OriHp);
        if (hp <= 0)
        {
            animator.Play("Die", 0, 0);
            // A solid collider and gravity let the dead boss drop to the ground.
            col.isTrigger = false;
            rbody.useGravity = true;
            die();
        }
    }
    public override void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        base.hit(value * (1 + PlayerControl.Instance.rtValue.DamageBoss / 100), PosAttack, isCreat);
        GameManager.Instance.bosHp.Change(hp, OriHp);
        if (hp <= 0)
        {
            animator.Play("Die",0,0);
            col.isTrigger = false;
            rbody.useGravity = true;
            die();
        }
    }
    
    
}
