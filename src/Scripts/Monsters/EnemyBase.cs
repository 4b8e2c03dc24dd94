/*
 * Drives a pooled enemy through spawn, run, hit and death, and turns death into rewards and wave
 * or endless-mode bookkeeping. One of the two Init overloads must run on each reuse: it resets the
 * state, the level-scaled stats and the white flash, then starts ChangeColor, which fades the
 * shader colours toward the target colours and moves a spawning enemy into run. hit lowers hp and
 * restarts the same fade. die or DieCall set the die state and pay out. Update keeps an off-screen
 * marker placed while the enemy is alive and calls the DoUpdate hook, as OnEnable and Start call
 * DoEnable and DoStart.
 */
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
    public Animator animator;//Animator component
    public EnemyState enemyState;//Enemy state
    public Transform PosHp;//Reference position create text hp
    public Transform ObjHiden;//Reference object to hide ouside camera
    /// <summary>
    /// Full hp for the current level, recomputed by Init when baseEnemy is set; hp is reset to it
    /// on each Init.
    /// </summary>
    public float OriHp;
    public float hp;
    /// <summary>
    /// Used both as a percentage cut and as the width of the random spread in hit, so a shield of
    /// 10 removes 10% and adds between -10 and 10.
    /// </summary>
    public float shield;//Defense
    public float damage;//Damage attack
    protected Renderer _mat;// Renderer component
    protected MaterialPropertyBlock block;// Material component
    /// <summary>
    /// Shader property ID cached in Awake; it and _color are only written through the property
    /// block.
    /// </summary>
    protected int fillPhase;
    protected int _color;
    protected int level;//Level in wave
    public int idE;//Id enemy
    protected Color FillPhaseColor;//Color _fillPhase evolve
    protected Color tintColor;//Color _color evolve
    public Color _FillPhaseColor;//Tartget value _fillPhase
    public Color _tintColor;//Tartget value _Tintcolor
    /// <summary>
    /// Set true by the position Init and false by the force Init; die and DieCall spawn the soul
    /// and gold, and die also grants exp, only when it is true.
    /// </summary>
    protected bool isE;
    protected bool isAttack;
    public Rigidbody rbody;
    public float expValue;
    public BaseEnemy baseEnemy;// Reference ScriptableObject
    public Vector3 ScaleInit;


    public enum EnemyState
    {
        spawn,//hiden and ready animation after when creat 
        idle,//stand yet when spawn or before aciton
        run,//run extra run or mover to original position[-6]
        moveback,//run to run to original position[-6]
        attack,// attack animation
        hit,//hit animation
        fall,//fall animation
        die//dei animation
    }

    void Awake()
    {
        _mat = GetComponent<Renderer>();
        block = new MaterialPropertyBlock();
        // IDs are looked up once here so later SetColor calls avoid string lookups; Init and hit
        // depend on block and _mat being set before they run.
        fillPhase = Shader.PropertyToID("_Black");
        _color = Shader.PropertyToID("_Color");
    }
    void OnEnable()
    {
        DoEnable();
    }
    /// <summary>
    /// Init enemy location spawn
    /// </summary>
    /// <param name="Pos">location x</param>
    /// <param name="l">level in waves</param>
    public virtual void Init(float Pos,int l)
    {
        // The y is fixed at -1.7, so only x comes from the caller.
        transform.position = new Vector3(Pos, -1.7f, 0);
        animator.Play("Spawn", 0, 0f);
        enemyState = EnemyState.spawn;
        level = l;
        FillPhaseColor = Color.white;
        block.SetColor(fillPhase, FillPhaseColor);
        tintColor = Color.white;
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        // Drops any pending Invoke calls left from the object's previous use in the pool before it
        // starts over.
        CancelInvoke();
        // Started by name so that hit and die can stop it with StopCoroutine("ChangeColor").
        StartCoroutine("ChangeColor");
        isE = true;
        // Faces the player: rotation zero when right of the player, 180 degrees about y when left,
        // unchanged when level with it.
        if (transform.position.x > PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles=Vector3.zero;
        }else if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = new Vector3(0,180,0);
        }
        isAttack = false;
        gameObject.layer = LayerMask.NameToLayer("enemy");
        if (baseEnemy != null)
        {
            // The factor is 1 at level 1, so the base value is kept there; for example hp 100, vH
            // 0.5, scaleH 2 at level 3 gives 100 * (1 + 0.5*9 - 0.5) = 500.
            OriHp = Mathf.Round(baseEnemy.hp *
                (1 + baseEnemy.vH * Mathf.Pow(level, baseEnemy.scaleH)
                    - baseEnemy.vH));
            damage = Mathf.Round(baseEnemy.damage *
                (1 + baseEnemy.vA * Mathf.Pow(level, baseEnemy.scaleA)
                    - baseEnemy.vA));
            // Exp grows with level as (level+2)^2.55, unlike the force Init, which scales exp the
            // same way as hp and damage.
            expValue = Mathf.Round(baseEnemy.exp * ((Mathf.Pow(level + 2, 2.55f) + 3) / 5));
        }
        hp = OriHp;
    }
    /// <summary>
    /// Init enemy fall when hit
    /// </summary>
    /// <param name="Pos">position fall</param>
    /// <param name="Force">Force after die</param>
    /// <param name="l">danger level</param>
    public virtual void Init(Vector3 Pos,Vector3 Force, int l)
    {
        transform.position = Pos;
        animator.Play("Spawn", 0, 0f);
        enemyState = EnemyState.spawn;
        level = l;
        if (ObjHiden != null)
        {
            // Hides the off-screen marker at once; Update shows it again if the renderer is not
            // visible.
            ObjHiden.gameObject.SetActive(false);
        }
        FillPhaseColor = Color.white;
        block.SetColor(fillPhase, FillPhaseColor);
        tintColor = Color.white;
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        CancelInvoke();
        StartCoroutine("ChangeColor");
        isE = false;
        if (rbody != null)
        {
            rbody.velocity = Force;
        }
        // Points the enemy against the horizontal force; Mathf.Sign returns 1 for zero, so a zero
        // force faces left.
        transform.right = new Vector2(-Mathf.Sign(Force.x), 0);
        gameObject.layer = LayerMask.NameToLayer("enemy");
        if (baseEnemy != null)
        {
            OriHp = Mathf.Round(baseEnemy.hp *
                (1 + baseEnemy.vH * Mathf.Pow(level, baseEnemy.scaleH)
                    - baseEnemy.vH));
            damage = Mathf.Round(baseEnemy.damage *
                (1 + baseEnemy.vA * Mathf.Pow(level, baseEnemy.scaleA)
                    - baseEnemy.vA));
            expValue = Mathf.Round(baseEnemy.exp *
                (1+baseEnemy.vE * Mathf.Pow(level, baseEnemy.scaleE)
                    - baseEnemy.vE));
        }
        hp = OriHp;
    }
    protected void ChangeIsAttack()
    {
        isAttack = true;
    }
    /// <summary>
    /// Method colour animation
    /// </summary>
    protected virtual IEnumerator ChangeColor()
    {
        // Each call moves every channel at most 0.06 toward its target, with fill alpha 0 and tint
        // alpha 1.
        FillPhaseColor =new Color( Mathf.MoveTowards(FillPhaseColor.r,_FillPhaseColor.r,0.06f), Mathf.MoveTowards(FillPhaseColor.g, _FillPhaseColor.g, 0.06f), Mathf.MoveTowards(FillPhaseColor.b, _FillPhaseColor.b, 0.06f),0f);
        block.SetColor(fillPhase, FillPhaseColor);
        tintColor = new Color( Mathf.MoveTowards(tintColor.r, _tintColor.r, 0.06f), Mathf.MoveTowards(tintColor.g, _tintColor.g, 0.06f), Mathf.MoveTowards(tintColor.b, _tintColor.b, 0.06f),1f);
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        // With a 0.02 s wait per step, going from white (1) to a channel target of 0 takes about
        // 17 steps, roughly a third of a second.
        yield return new WaitForSeconds(0.02f);
        // Only the red channel is checked; once it reaches the target both colours snap to their
        // targets exactly, so an unequal green or blue is settled here.
        if (FillPhaseColor.r == _FillPhaseColor.r)
        {
            FillPhaseColor = _FillPhaseColor;
            tintColor = _tintColor;
            block.SetColor(fillPhase, FillPhaseColor);
            block.SetColor(_color, tintColor);
            _mat.SetPropertyBlock(block);
            // The end of the first fade after Init is what moves a spawning enemy into run and
            // turns it toward the player.
            if(enemyState==EnemyState.spawn)
            {
                animator.Play("Run", 0, 0f);
                enemyState = EnemyState.run;
                if (transform.position.x < PlayerControl.Instance.transform.position.x)
                {
                    transform.eulerAngles = new Vector2(0, 180);
                }else if(transform.position.x >PlayerControl.Instance.transform.position.x)
                {
                    transform.eulerAngles = new Vector2(0, 0);
                }
            }
        }
        else
        {
            // Loops by starting a new copy of itself instead of a while loop, so each step is a
            // separate coroutine started by name.
            StartCoroutine("ChangeColor");
        }
    }
    void Start()
    {
        DoStart();
    }
    void Update()
    {
        // A dead enemy only hides the marker once it is visible again and skips DoUpdate.
        if(enemyState==EnemyState.die)
        {
            if (ObjHiden != null)
            {
                if (_mat.isVisible)
                {
                    if (ObjHiden.gameObject.activeInHierarchy)
                    {
                        ObjHiden.gameObject.SetActive(false);
                    }
                }
            }
            return;
        }
        if (ObjHiden != null)
        {
            if (_mat.isVisible)
            {
                if (ObjHiden.gameObject.activeInHierarchy)
                {
                    ObjHiden.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!_mat.isVisible)
                {
                    if (!ObjHiden.gameObject.activeInHierarchy)
                    {
                        ObjHiden.gameObject.SetActive(true);
                    }
                    // The marker sits one ScreenWidth from the camera, to the left when the enemy
                    // is right of the camera and to the right otherwise; its height rises with
                    // distance, e.g. distance 6 and ScreenWidth 6 give -1.41 + 12/12*4.2 = 2.79,
                    // clamped to -1.41..2.8.
                    ObjHiden.position = new Vector3(Camera.main.transform.position.x + Mathf.Sign(transform.position.x - Camera.main.transform.position.x) * -GameManager.Instance.ScreenWidth,
                            Mathf.Clamp(-1.41f + (Mathf.Abs(transform.position.x - Camera.main.transform.position.x) + GameManager.Instance.ScreenWidth) / 12 * 4.2f,-1.41f,2.8f), 0);
                }
            }
        }
        DoUpdate();
    }



    /// <summary>
    /// Enemy recieve take damage from player
    /// </summary>
    public virtual void hit(float value, Vector3 PosAttack, bool isCreat)
    {
        if(enemyState==EnemyState.die)
        {
            return;
        }
        // Example: value 50 and shield 10 give 45 plus a random amount between -10 and 10,
        // truncated to an integer.
        value = (int)(value * (100 - shield) / 100 + Random.Range(-shield, shield));
        if (value > 0)
        {
            // A zero or negative result leaves hp unchanged, but the text below still shows that
            // number.
            hp -= value;
        }
        AudioControl.Instance.OpenEnemyHit();
        GameManager.Instance.CreateTextHp(PosHp, value,isCreat,false);
        // No flash during spawn, so the spawn fade and its switch to run are not restarted.
        if (enemyState!=EnemyState.spawn)
        {
            FillPhaseColor = Color.white;
            block.SetColor(fillPhase, FillPhaseColor);
            tintColor = Color.white;
            block.SetColor(_color, tintColor);
            _mat.SetPropertyBlock(block);
            // Stopping first keeps only one fade chain running from the new white start.
            StopCoroutine("ChangeColor");
            StartCoroutine("ChangeColor");
        }
    }
    /// <summary>
    /// Rewrite method have effect change color wben hit
    /// </summary>
    public virtual void hit(float value, bool isFall, bool isCreat)
    {
        if (enemyState == EnemyState.die)
        {
            return;
        }
        value = (int)(value * (100 - shield) / 100 + Random.Range(-shield, shield));
        if (value > 0)
        {
            hp -= value;
        }
        AudioControl.Instance.OpenEnemyHit();
        GameManager.Instance.CreateTextHp(PosHp, value,isCreat,false);
        // Unlike the other overload, a hit that brings hp to zero or below does not flash.
        if (enemyState != EnemyState.spawn&&hp>0)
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
    /// <summary>
    /// Enemy die methon enymythonf HP less then 0
    /// </summary>
    public virtual void die()
    {
        // Returns early only when the enemy is already dead and the game is not in the playing
        // state.
        if (enemyState == EnemyState.die&&GameStatesControl.Instance.gameState!=GameStatesControl.GameState.playing)
        {
            return;
        }
        enemyState = EnemyState.die;
        FillPhaseColor = Color.white;
        block.SetColor(fillPhase, FillPhaseColor);
        AudioControl.Instance.OpenEnemyDie();
        tintColor = Color.white;
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        gameObject.layer = LayerMask.NameToLayer("edie");
        StopCoroutine("ChangeColor");
        // StartCoroutine cannot run on an inactive object, so the death fade starts only when
        // active.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("ChangeColor");
        }
        switch (GameStatesControl.Instance.gameType)
        {
            case GameStatesControl.GameType.trymode:
                WaveManager.Instance.CheckEnemyTry();
                break;
            case GameStatesControl.GameType.tutorial:
                // Both the tutorial and campaign branches read baseEnemy.exp, so baseEnemy must be
                // set for them.
                WaveManager.Instance.CheckEnemyTuTorial((int)baseEnemy.exp);
                break;
            case GameStatesControl.GameType.campaign:
                WaveManager.Instance.CheckEnemy(idE, isE, this, (int)baseEnemy.exp);
                if (!PlayerPrefs.HasKey("enemykilled"))
                {
                    // The first-gear drop happens only on the first kill of the session when the
                    // saved key is absent, checked before countEDie is increased.
                    if (GameManager.Instance.countEDie == 0)
                    {
                        Transform item = PoolManager.Pools["item"].Spawn("do");
                        item.GetComponent<GearInGameControl>().Init(PosHp.position, CreateGearControl.Instance.CreateFirstGear());
                    }
                }
                GameManager.Instance.countEDie++;
                if (isE)
                {
                    Transform Soul = PoolManager.Pools["effect"].Spawn("soul");
                    Soul.GetComponent<soulControl>().Init(transform);
                    GameManager.Instance.ChangeExp(expValue, false);
                    GameManager.Instance.CreateDo(PosHp.position);
                    // Gold is 20% of expValue; above 3 it is split into 1 to 3 pieces, since the
                    // int Random.Range excludes 4. For example expValue 50 gives 10, and two
                    // pieces of 5 each.
                    if (expValue * 0.2f > 3)
                    {
                        int frame = Random.Range(1, 4);
                        for (int i = 0; i < frame; i++)
                        {
                            Transform gold = PoolManager.Pools["item"].Spawn("gold");
                            gold.GetComponent<goldControl>().Init(expValue * 0.2f / frame, PosHp.position);
                        }
                    }
                    else
                    {
                        Transform gold = PoolManager.Pools["item"].Spawn("gold");
                        gold.GetComponent<goldControl>().Init(expValue * 0.2f, PosHp.position);
                    }
                }
                break;
            case GameStatesControl.GameType.endless:
                // Endless mode removes the enemy from its list before counting the kill and paying
                // rewards.
                EndLessMode.Instance.RemoveEnemy(gameObject);
                GameManager.Instance.countEDie++;
                if (isE)
                {
                    Transform Soul = PoolManager.Pools["effect"].Spawn("soul");
                    Soul.GetComponent<soulControl>().Init(transform);
                    GameManager.Instance.ChangeExp(expValue, false);
                    GameManager.Instance.CreateDo(PosHp.position);
                    if (expValue * 0.2f > 3)
                    {
                        int frame = Random.Range(1, 4);
                        for (int i = 0; i < frame; i++)
                        {
                            Transform gold = PoolManager.Pools["item"].Spawn("gold");
                            gold.GetComponent<goldControl>().Init(expValue * 0.2f / frame, PosHp.position);
                        }
                    }
                    else
                    {
                        Transform gold = PoolManager.Pools["item"].Spawn("gold");
                        gold.GetComponent<goldControl>().Init(expValue * 0.2f, PosHp.position);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Same death state and fade as die, but only trymode and endless give rewards here; it grants
    /// exp whatever isE is, without a wave check, a kill count or CreateDo.
    /// </summary>
    public virtual void DieCall()
    {
        if (enemyState == EnemyState.die && GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing)
        {
            return;
        }
        AudioControl.Instance.OpenEnemyDie();
        enemyState = EnemyState.die;
        FillPhaseColor = Color.white;
        block.SetColor(fillPhase, FillPhaseColor);
        tintColor = Color.white;
        block.SetColor(_color, tintColor);
        _mat.SetPropertyBlock(block);
        gameObject.layer = LayerMask.NameToLayer("edie");
        StopCoroutine("ChangeColor");
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("ChangeColor");
        }
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.trymode || GameStatesControl.Instance.gameType == GameStatesControl.GameType.endless)
        {
            GameManager.Instance.ChangeExp(expValue, false);
            if (isE)
            {
                Transform Soul = PoolManager.Pools["effect"].Spawn("soul");
                Soul.GetComponent<soulControl>().Init(transform);
                if (expValue * 0.2f > 3)
                {
                    int frame = Random.Range(1, 4);
                    for (int i = 0; i < frame; i++)
                    {
                        Transform gold = PoolManager.Pools["item"].Spawn("gold");
                        gold.GetComponent<goldControl>().Init(expValue * 0.2f / frame, PosHp.position);
                    }
                }
                else
                {
                    Transform gold = PoolManager.Pools["item"].Spawn("gold");
                    gold.GetComponent<goldControl>().Init(expValue * 0.2f, PosHp.position);
                }
            }
        }
    }



    //Protected method, change enemy Run like className.Run
    protected virtual void DoEnable()
    {

    }
    protected virtual void DoStart()
    {

    }
    protected virtual void DoUpdate()
    {

    }
    //Protected method usd for AnimationEvent in unity editor
    protected virtual void Des()
    {
        // Returns the object to the "enemy" pool only while it is active, so an already inactive
        // object is not despawned again.
        if(gameObject.activeInHierarchy)
        {
            PoolManager.Pools["enemy"].Despawn(transform);
        }
    }
}
