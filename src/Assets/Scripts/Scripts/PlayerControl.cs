/*
 * Holds the player's combat stats and shared behaviour as a base class whose Unity callbacks and
 * button handlers forward to virtual methods that subclasses override. Init places the character
 * and loads its level. It then calls GetInforPlayer to build damage, defense and health from level
 * curves, upgrade counts in PlayerPrefs and equipped gear. After that it applies any one-shot
 * power-ups staged as static flags in PowerUpControl and mounts pooled weapon and helmet models.
 * The MathfDame methods turn OriDamage into CurrentDame per attack, scaled by the combo count and
 * a ten-second post-skill bonus. The static Instance is set to this object in the constructor,
 * DoAwake and Init, and cleared by Des.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    public static PlayerControl Instance;
    public Rigidbody rbody;
    public Animator anim;

    public Transform Hand;
    public Transform HandR;
    public Transform Sword;
    public Transform rootPos;
    public Transform headPos;
    public Transform center;
    public Transform shadow;

    /// <summary>
    /// OriDamage is the base attack built by GetInforPlayer; CurrentDame is the per-hit value each
    /// MathfDame method overwrites.
    /// </summary>
    public float OriDamage;
    public float CurrentDame;
    public float hp;
    /// <summary>
    /// _hp is current health and hp the maximum; the health bar is always fed _hp / hp with both
    /// values as integers for the label.
    /// </summary>
    public float _hp;


    public float shield;
    /// <summary>
    /// PerScreat is the Passiveskill3value preference plus gear PerCrit; CreateDamageSacle holds
    /// crit damage as a fraction after dividing by 100.
    /// </summary>
    public float PerScreat;

    public float critalBonus;
    public float CreateDamageSacle;

    protected float TimeSkill1;
    protected float TimeSkill2;
    protected float TimeSkill3;
    protected float TimeDash;

    protected float countDownSkill1;
    protected float countDownSkill2;
    protected float countDownSkill3;

    protected bool unlockSk1;
    protected bool unlockSk2;
    protected bool unlockSk3;

    public int indexKiem, indexMu;

    public int level;
    public int oldLevel;

    /// <summary>
    /// Combo counter used by every MathfDame formula; ChangeCountComboDamage caps it at 15.
    /// </summary>
    public int currentComboDamage;

    public int countDash;

    public bool isLeft, isRight;

    Transform wpon, helmet;

    public BaseGame[] baseGame;
    public BasePlayer basePlayer;

    public float DamageTaken;

    public ReturnValueGearChar rtValue;
    public GearBase wp;
    public GearBase hm;
    public GearBase am;
    public GearBase rg;

    /// <summary>
    /// Set for ten seconds by ChangeBoolAfterSkill; while true, every MathfDame formula adds
    /// rtValue.DamageAfterSkill percent.
    /// </summary>
    protected bool ScaleDamageAfterSkill;

    public enum PlayerState
    {
        spawm, idle, run, jump, jump_down, hit, dash, attack, skill, stun, die
    }

    public PlayerState playerState;

    public bool AutoPlay;
    protected EnemyBase ETarget;
    protected float DistanceAttack;

    public PlayerControl()
    {
        Instance = this;
    }

    /// <summary>
    /// All percentage bonuses are summed first and then applied once. For example, OriDamage 100,
    /// ScaleDA1 1.2, attack1value 10, and DamageCombo 2 with a combo of 5 and no post-skill bonus
    /// give 100 * 1.2 * (1 + 20 / 100) = 144.
    /// </summary>
    public void MathfDameA1()
    {
        CurrentDame = OriDamage * basePlayer.ScaleDA1 * (1f + (PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0f)) / 100f);
    }

    public void MathfDameA2()
    {
        CurrentDame = OriDamage * basePlayer.ScaleDA2 * (1f + (PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0f)) / 100f);
    }
    public void MathfDameA3()
    {
        CurrentDame = OriDamage * basePlayer.ScaleDA3 * (1f + (PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0f)) / 100f);
    }
    public void MathfDameJA1()
    {
        CurrentDame = OriDamage * basePlayer.ScaleDJA1 * (1f + (PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0f)) / 100f);
    }
    public void MathfDameJA2()
    {
        CurrentDame = OriDamage * basePlayer.ScaleDJA2 * (1f + (PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0f)) / 100f);
    }
    public void MathfDameDA1()
    {
        CurrentDame = OriDamage * basePlayer.ScaleDDA1 * (1f + (PlayerPrefs.GetFloat("attack1value") + rtValue.DamageCombo * currentComboDamage + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0f)) / 100f);
    }

    /// <summary>
    /// Skill variants read their own skill value preference and also add the gear DamageSkill
    /// percent, which the plain attack formulas do not.
    /// </summary>
    public void MathfDameS1()
    {
        CurrentDame = OriDamage * basePlayer.ScaleDS1 * (1f + (PlayerPrefs.GetFloat("skill1value") + rtValue.DamageCombo * currentComboDamage + rtValue.DamageSkill + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0f)) / 100f);
    }
    public void MathfDameS2()
    {
        CurrentDame = OriDamage * basePlayer.ScaleDS2 * (1f + (PlayerPrefs.GetFloat("skill2value") + rtValue.DamageCombo * currentComboDamage + rtValue.DamageSkill + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0f)) / 100f);
    }
    public void MathfDameS3()
    {
        CurrentDame = OriDamage * basePlayer.ScaleDS3 * (1f + (PlayerPrefs.GetFloat("skill3value") + rtValue.DamageCombo * currentComboDamage + rtValue.DamageSkill + (ScaleDamageAfterSkill ? rtValue.DamageAfterSkill : 0f)) / 100f);
    }

    void Awake()
    {
        DoAwake();
    }
    void Start()
    {
        DoStart();
    }
    void Update()
    {
        DoUpdate();
    }
    void OnEnable()
    {
        DoEnable();
    }
    void OnDisable()
    {
        DoDisable();
    }

    /// <summary>
    /// Uses the level curve base * (1 + v * l^scale - v). At level 1 the v terms cancel, giving
    /// exactly base. With baseA 10, vA 0.5, scaleA 2 and l 3, this is 10 * (1 + 4.5 - 0.5) = 50
    /// before rounding. The Def and Hp versions have the same shape.
    /// </summary>
    public float CalculatorBaseDamage(int l)
    {
        return Mathf.Round(basePlayer.baseA * (1 + basePlayer.vA * Mathf.Pow(l, basePlayer.scaleA) - basePlayer.vA));
    }

    public float CalculatorBaseDef(int l)
    {
        return Mathf.Round(basePlayer.baseD * (1 + basePlayer.vD * Mathf.Pow(l, basePlayer.scaleD) - basePlayer.vD));
    }

    public float CalculatorBaseHp(int l)
    {
        return Mathf.Round(basePlayer.baseH * (1 + basePlayer.vH * Mathf.Pow(l, basePlayer.scaleH) - basePlayer.vH));
    }

    /// <summary>
    /// Order matters: GetInforPlayer rebuilds OriDamage, shield and hp from scratch, so the
    /// power-up multipliers must come after it, and _hp is filled only once hp is final.
    /// </summary>
    public virtual void Init(int indexW, int indexH, Vector3 Pos, bool isLock = false)
    {
        Instance = this;
        countDash = 0;

        #region SHOW TEXT GOLD
        if (GameManager.Instance != null)
        {
            GameManager.Instance.CreateTextGold(0, new Vector3(-100, 100, 100));
        }
        #endregion

        anim.Play("Spawn", 0, 0);
        playerState = PlayerState.spawm;
        transform.position = Pos;

        if (isLock)
            rbody.constraints = RigidbodyConstraints.FreezeAll;
        #region load level
        level = PlayerPrefs.GetInt("levelnv");
        oldLevel = level;

        #endregion

        #region load stats char

        GetInforPlayer();
        #endregion
        #region auto play 
        // Each PowerUpControl flag is consumed here. It is cleared and its stock in PlayerPrefs is
        // decremented, so a later Init does not apply it again unless the popup sets it anew.
        if (PowerUpControl.AutoPlay)
        {
            AutoPlay = true;
            if (InitUIPlayerControl.Instance != null)
                InitUIPlayerControl.Instance.AutoPlayBt.SetActive(true);
            PowerUpControl.AutoPlay = false;
            PlayerPrefs.SetInt("autoplay", PlayerPrefs.GetInt("autoplay") - 1);
        }

        if (PowerUpControl.powerUpAttack)
        {
            OriDamage *= 1.2f;
            PowerUpControl.powerUpAttack = false;
            PlayerPrefs.SetInt("powerupAttack", PlayerPrefs.GetInt("powerupAttack") - 1);
        }
        if (PowerUpControl.powerUpDefense)
        {
            shield *= 1.3f;
            PowerUpControl.powerUpDefense = false;
            PlayerPrefs.SetInt("powerupDefense", PlayerPrefs.GetInt("powerupDefense") - 1);
        }
        if (PowerUpControl.powerUpHealths)
        {
            hp *= 1.3f;
            PowerUpControl.powerUpHealths = false;
            PlayerPrefs.SetInt("powerupHealths", PlayerPrefs.GetInt("powerupHealths") - 1);
        }
        #endregion

        _hp = hp;
        if (hpPlayerControl.Instance != null)
        {
            hpPlayerControl.Instance.change(_hp / hp, (int)_hp, (int)hp);
        }

        // Weapon and helmet are taken from the pool by name and parented to the sword and head
        // transforms; the helmet uses a fixed local offset and rotation for that bone.
        Transform wpre = PoolPlayer.Instance.CreateWeapon("weapon" + indexW);
        wpre.parent = Sword;
        wpre.localPosition = Vector3.zero;
        wpre.localRotation = Quaternion.identity;
        wpon = wpre;

        Transform hel = PoolPlayer.Instance.CreateHelmet("helmet" + indexH);
        hel.parent = headPos;
        hel.localPosition = new Vector3(0.01738725f, 0.005064867f, 0);
        hel.localEulerAngles = new Vector3(-107.927f, 89.99999f, 0);
        helmet = hel;

        #region skill
        countDownSkill1 = PlayerPrefs.GetFloat("skill1countdown");
        countDownSkill2 = PlayerPrefs.GetFloat("skill2countdown");
        countDownSkill3 = PlayerPrefs.GetFloat("skill3countdown");
        // Endless mode, or the enum's default value, reads the saved unlock flags; every other
        // game type unlocks all three skills.
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.endless || GameStatesControl.Instance.gameType == default(GameStatesControl.GameType))
        {
            if (PlayerPrefs.GetInt("ulskill1") > 0)
            {
                unlockSk1 = true;
            }
            if (PlayerPrefs.GetInt("ulskill2") > 0)
            {
                unlockSk2 = true;
            }
            if (PlayerPrefs.GetInt("ulskill3") > 0)
            {
                unlockSk3 = true;
            }
        }
        else
        {
            unlockSk1 = true;
            unlockSk2 = true;
            unlockSk3 = true;
        }
        #endregion
    }

    /// <summary>
    /// Multiplies all three stats by 1.5 and refills health; a second call compounds on the first.
    /// </summary>
    public void BootPowerup()
    {
        OriDamage *= 1.5f;
        shield *= 1.5f;
        hp *= 1.5f;
        _hp = hp;
        if (hpPlayerControl.Instance != null)
        {
            hpPlayerControl.Instance.change(_hp / hp, (int)_hp, (int)hp);
        }
    }

    public void GetInforPlayer()
    {
        // In trymode the weapon is not fetched here, so wp keeps whatever was assigned before.
        if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.trymode)
            wp = CreateGearControl.Instance.GetWeaponChar();
        hm = CreateGearControl.Instance.GetHelmetChar();
        am = CreateGearControl.Instance.GetBodyChar();
        rg = CreateGearControl.Instance.GetRingChar();

        rtValue = CreateGearControl.Instance.getValueGear(wp, hm, am, rg);

        // Base curve plus upgrades. n purchased upgrades add n * baseUp + n(n+1)/2 * valueUp, an
        // arithmetic series in which the k-th upgrade is worth baseUp + k * valueUp. With n 3,
        // baseUp 5 and valueUp 2, that is 15 + 12 = 27.
        OriDamage = Mathf.Round(basePlayer.baseA * (1 + basePlayer.vA * Mathf.Pow(level, basePlayer.scaleA) - basePlayer.vA)
                    + PlayerPrefs.GetFloat("attacks") * baseGame[0].baseUp
                    + PlayerPrefs.GetFloat("attacks") * (PlayerPrefs.GetFloat("attacks") + 1) * baseGame[0].valueUp/2);
        // Gear adds a flat amount, then a percentage of the pre-gear value plus the VIP boost. For
        // example, 200 + 30 + 200 * 10 / 100 = 250.
        OriDamage = OriDamage + rtValue.Damage + OriDamage * (rtValue.PerDamage+GameStatesControl.Instance.vipCur.boostPower) / 100;

        shield = Mathf.Round(basePlayer.baseD * (1 + basePlayer.vD * Mathf.Pow(level, basePlayer.scaleD) - basePlayer.vD)
                    + PlayerPrefs.GetFloat("shields") * baseGame[1].baseUp
                    + PlayerPrefs.GetFloat("shields") * (PlayerPrefs.GetFloat("shields") + 1) * baseGame[1].valueUp/2);
        shield = shield + rtValue.Amor + shield * (rtValue.PerAmor + GameStatesControl.Instance.vipCur.boostPower) / 100;

        // Health applies the Passiveskill2value percentage to the whole base-plus-upgrade sum
        // before rounding, unlike attack and defense.
        hp = Mathf.Round((basePlayer.baseH * (1 + basePlayer.vH * Mathf.Pow(level, basePlayer.scaleH) - basePlayer.vH)
                    + PlayerPrefs.GetFloat("healths") * baseGame[2].baseUp
                    + PlayerPrefs.GetFloat("healths") * (PlayerPrefs.GetFloat("healths") + 1) * baseGame[2].valueUp / 2)
                    * (1 + PlayerPrefs.GetFloat("Passiveskill2value") / 100));
        hp = hp + rtValue.Heal + hp * (rtValue.PerHealth + GameStatesControl.Instance.vipCur.boostPower) / 100;


        // Crit damage uses baseGame slot 3 with the same series plus gear DamageCrit, stored as a
        // fraction, so 150 becomes 1.5.
        CreateDamageSacle = (PlayerPrefs.GetFloat("critdamage") * baseGame[3].baseUp + rtValue.DamageCrit
                            + PlayerPrefs.GetFloat("critdamage") * (PlayerPrefs.GetFloat("critdamage") + 1) * baseGame[3].valueUp / 2)/ 100;

        // Fixed at 15 percent of max health at load, so hp 2000 gives 300; the later hp
        // multipliers in Init do not update it.
        DamageTaken = hp * 15f / 100f;

        PerScreat = PlayerPrefs.GetFloat("Passiveskill3value") + rtValue.PerCrit;
    }

    /// <summary>
    /// Ignores non-positive amounts and a full bar, and clamps any overflow. With hp 100, _hp 90
    /// and v 30, health becomes 100, though the floating text still shows 30.
    /// </summary>
    public void Healing(float v)
    {
        if ((v > 0) && (_hp < hp))
        {
            _hp += v;

            if (_hp > hp)
            {
                _hp = hp;
            }

            GameManager.Instance.CreateTextBonusHp(v, center.position);

            hpPlayerControl.Instance.change(_hp / hp, (int)_hp, (int)hp);
        }
    }

    public void ChangeCountComboDamage()
    {
        currentComboDamage++;

        if (currentComboDamage > 15)
            currentComboDamage = 15;
    }

    /// <summary>
    /// Overlapping runs share one flag, so the first run to finish clears it even if a later run
    /// started afterwards.
    /// </summary>
    protected IEnumerator ChangeBoolAfterSkill()
    {
        ScaleDamageAfterSkill = true;
        yield return new WaitForSeconds(10);
        ScaleDamageAfterSkill = false;
    }

    /// <summary>
    /// The new pooled weapon copies the old one's parent and local transform. The old one is
    /// returned to the pool only while it is still active; changeMu does the same for the helmet.
    /// </summary>
    public void changeKiem(int index)
    {
        Transform wpre = PoolPlayer.Instance.CreateWeapon("weapon" + index);
        wpre.parent = wpon.parent;
        wpre.localPosition = wpon.localPosition;
        wpre.localScale = wpon.localScale;
        wpre.localRotation = wpon.localRotation;
        if (wpon.gameObject.activeInHierarchy)
            PoolPlayer.Instance.DesObj(wpon);
        wpon = wpre;
    }

    public void changeMu(int index)
    {
        Transform hel = PoolPlayer.Instance.CreateHelmet("helmet" + index);
        hel.parent = helmet.parent;
        hel.localPosition = helmet.localPosition;
        hel.localScale = helmet.localScale;
        hel.localRotation = helmet.localRotation;
        if (helmet.gameObject.activeInHierarchy)
            PoolPlayer.Instance.DesObj(helmet);
        helmet = hel;
    }


    /// <summary>
    /// Only from idle, and only after a win or boss win, this plays the victory animation; the
    /// spawm state then holds until OutPush returns the player to idle.
    /// </summary>
    public void ChangePush()
    {
        if (playerState == PlayerState.idle)
        {
            if ((GameStatesControl.Instance.gameState == GameStatesControl.GameState.win) ||
                (GameStatesControl.Instance.gameState == GameStatesControl.GameState.winboss))
            {
                playerState = PlayerState.spawm;
                anim.Play("Victory", 0, 0);
            }
        }
    }

    /// <summary>
    /// Ends dash and boss-hit states first, stops motion, moves the object to the edie layer and
    /// flags game over; OutDie is a separate call that shows the result.
    /// </summary>
    public void DieCall(int index = 1)
    {
        OutDash();
        OutHitBoss3();
        InitUIPlayerControl.Instance.textAnim.init(index);
        rbody.useGravity = true;
        rbody.velocity = Vector3.zero;
        playerState = PlayerState.die;
        _hp = 0;
        anim.Play("Die", 0, 0);
        gameObject.layer = LayerMask.NameToLayer("edie");

        GameStatesControl.Instance.gameState = GameStatesControl.GameState.gameover;
    }

    /// <summary>
    /// Tutorial runs jump to a tutorial step instead of showing the lose screen.
    /// </summary>
    public void OutDie()
    {
        if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.tutorial)
        {
            InitUIPlayerControl.Instance.LoseCall();
        }
        else
            TutorialControl.Instance.Skip19();
    }

    /// <summary>
    /// Only a plain win opens the win screen; a boss win just returns to idle.
    /// </summary>
    public void OutPush()
    {

        if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.win)
        {
            InitUIPlayerControl.Instance.WinCall();
        }

        anim.Play("Idle", 0, 0);
        playerState = PlayerState.idle;
    }

    /// <summary>
    /// The text animation is skipped for boss wins.
    /// </summary>
    public void TimeScale1()
    {
        Time.timeScale = 1;
		if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.winboss)
            InitUIPlayerControl.Instance.textAnim.init(0);
    }

    // huy player
    public virtual void Des()
    {
        // Clears Instance and releases the object only while it is active, so a repeat call on an
        // already pooled player does nothing.
        if (gameObject.activeInHierarchy)
        {
            Instance = null;
            PoolPlayer.Instance.DesObj(transform);
        }
    }

    public virtual void OutInit()
    {
        anim.Play("Idle", 0, 0);
        playerState = PlayerState.idle;
    }

    protected virtual void DoAwake()
    {
        Instance = this;
    }

    protected virtual void DoStart()
    {
        critalBonus = 0;
    }

    protected virtual void DoUpdate()
    {
        #region shadow
        // Casts down up to 20 units against layer 17 only and drops the shadow to the hit point;
        // with no hit, the shadow sits at the player's own position.
        if (shadow != null)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, Vector3.down, out hit, 20f, (1 << 17)))
            {
                shadow.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
            }
            else
            { shadow.position = new Vector3(transform.position.x, transform.position.y, transform.position.z); }
        }
        #endregion
    }

    protected virtual void DoEnable()
    {
        if ((GameStatesControl.Instance.gameState == GameStatesControl.GameState.winboss) && (shadow != null))
        {
            shadow.gameObject.SetActive(false);
        }
    }

    protected virtual void DoDisable()
    {
    }

    /// <summary>
    /// The base hit overloads only play the screen overlay, using "mau" when enableEff is 0 and
    /// "mauidle" otherwise; any damage handling is left to overrides.
    /// </summary>
    public virtual void hit(float _hpD, bool isFall, Vector3 posAttack)
    {
        if (PlayerPrefs.GetInt("enableEff") == 0)
            InitUIPlayerControl.Instance.mauAnimator.Play("mau", 0, 0);
        else
            InitUIPlayerControl.Instance.mauAnimator.Play("mauidle", 0, 0);
    }

    public virtual void hit(float _hpD)
    {
        if (PlayerPrefs.GetInt("enableEff") == 0)
            InitUIPlayerControl.Instance.mauAnimator.Play("mau", 0, 0);
        else
            InitUIPlayerControl.Instance.mauAnimator.Play("mauidle", 0, 0);
    }

    public virtual void hit(float _hpD, bool isStun)
    {
        if (PlayerPrefs.GetInt("enableEff") == 0)
            InitUIPlayerControl.Instance.mauAnimator.Play("mau", 0, 0);
        else
            InitUIPlayerControl.Instance.mauAnimator.Play("mauidle", 0, 0);
    }

    /// <summary>
    /// Input and state hooks are empty here so that UI buttons can call them on any player type.
    /// </summary>
    public virtual void OnLeftBt(bool isTrue = false) { }
    public virtual void OutLeftBt(bool isTrue = false) { }
    public virtual void OnRightBt(bool isTrue = false) { }
    public virtual void OutRightBt(bool isTrue = false) { }
    public virtual void OnJumpBt(bool isTrue = false) { }
    public virtual void OnSkill1(bool isTrue = false) { }
    public virtual void OutSkill1(bool isTrue = false) { }
    public virtual void OnSkill2(bool isTrue = false) { }
    public virtual void OutSkill2(bool isTrue = false) { }
    public virtual void OnSkill3(bool isTrue = false) { }
    public virtual void OutSkill3(bool isTrue = false) { }
    public virtual void OnAttackBt(bool isTrue = false) { }
    public virtual void OutAttackBt(bool isTrue = false) { }
    public virtual void DashBt(bool isTrue = false) { }
    public virtual void OutDash() { }
    public virtual void OnHitBoss3(Transform pos) { }
    public virtual void OutHitBoss3() { }

    /// <summary>
    /// Creates a VIP shadow from the pool when none is active. VIP id 0 gets none, and the pooled
    /// object's name is built from the id.
    /// </summary>
    public void createshadow()
    {
        if (shadow == null || !(shadow.gameObject.activeInHierarchy))
        {
            if (GameStatesControl.Instance.vipCur.idVip != 0)
            {
                shadow = PoolPlayer.Instance.CreatePlayer("Shadow" + GameStatesControl.Instance.vipCur.idVip);
                shadow.name = "Shadow" + GameStatesControl.Instance.vipCur.idVip;
                shadow.position = transform.position;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        DoCollisionEnter(col);
    }

    void OnCollisionStay(Collision col)
    {
        DoCollisionStay(col);
    }

    void OnTriggerEnter(Collider col)
    {
        DoTriggerEnter(col);
    }

    protected virtual void DoCollisionEnter(Collision col)
    {
    }

    protected virtual void DoCollisionStay(Collision col)
    {
    }

    protected virtual void DoTriggerEnter(Collider col)
    {
        // Handles pickups by tag: gold and gear objects have Des called on them, and the tutorial
        // trigger stops movement and advances the tutorial.
        if (col.gameObject.tag == "gold")
        {
            col.gameObject.GetComponent<goldControl>().Des();
        }
        else if (col.gameObject.tag == "do")
        {
            col.gameObject.GetComponent<GearInGameControl>().Des();
        }
        else if (col.gameObject.tag == "moveTur")
        {
            col.gameObject.SetActive(false);
            OutLeftBt(false);
            OutRightBt(false);
            TutorialControl.Instance.Skip8();
        }
    }

    /// <summary>
    /// Gear images are grouped four per set (indexImage / 4), and 100 marks an empty slot, which
    /// lands in set 25. When exactly two of weapon, helmet and armor share a set, the method
    /// returns {set, code}, where code 2, 1 or 0 names armor, helmet or weapon as the odd piece,
    /// unless the matching CreateGearControl check returns true. For example, weapon 9, helmet 10
    /// and armor 3 give sets 2, 2 and 0 and return {2, 2}. The ring is not considered.
    /// </summary>
    public int[] CheckDo()
    {
        int wpi = 100, hmi = 100, ami = 100;

        if (wp != null)
            wpi = wp.indexImage;
        if (hm != null)
            hmi = hm.indexImage;
        if (am != null)
            ami = am.indexImage;

        if ((wpi != 100) && ((wpi / 4) == (hmi / 4)) && ((wpi / 4) != (ami / 4)))
        {
            if (CreateGearControl.Instance.CheckArmor(wpi / 4))
                return null;

            return new int[2] { wpi / 4, 2 };
        }
        else if ((wpi != 100) && ((wpi / 4) == (ami / 4)) && ((wpi / 4) != (hmi / 4)))
        {
            if (CreateGearControl.Instance.CheckHelmet(wpi / 4))
                return null;

            return new int[2] { (wpi / 4), 1 };

        }
        else if ((hmi != 100) && ((hmi / 4) == (ami / 4)) && ((hmi / 4) != (wpi / 4)))
        {
            if (CreateGearControl.Instance.CheckWeapon(hmi / 4))
                return null;

            return new int[2] { (ami / 4), 0 };

        }

        return null;

    }
}
