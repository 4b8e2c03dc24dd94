/*
 * Runs the in-game HUD for a stage. When the scene starts it fills the skill icons, level and name
 * from PlayerPrefs, then each frame it moves an on-screen joystick knob with the pointer and
 * forwards HUD button presses to PlayerControl or GameManager. Awake publishes the component
 * through the static Instance, so other gameplay code can call its text updaters and the
 * end-of-stage handlers WinCall and LoseCall. Those two handlers pay out gold, save stats and
 * progress to PlayerPrefs, open result, level-up, tutorial and offer popups under this transform,
 * and report to Firebase. Replay and next-stage work in two steps: RePlay or Next opens a
 * selection popup and records the choice, and Fight later acts on it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InitUIPlayerControl : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake; if several instances exist, the one whose Awake ran last is
    /// the one other code reaches.
    /// </summary>
    public static InitUIPlayerControl Instance;

    [SerializeField]
    public Text _lvText;
    [SerializeField]
    public Text _nameText;
    [SerializeField]
    public Text _TimeText;
    [SerializeField]
    public Text _TitleMapText;
    [SerializeField]
    public Text _StageText;
    [SerializeField]
    public Text _MissionText;
    public Image[] SkillImg;
    public Image[] PassiveSkillImg;
    /// <summary>
    /// Start uses index 0 as the sprite for a locked skill and indexes 1 to 3 as the three skill
    /// icons, so at least four sprites are needed, and SkillImg and PassiveSkillImg need at least
    /// three entries each.
    /// </summary>
    public Sprite[] SkillSpr;
    public GrayUISkillControl[] GraySkill;
    public winUiControl win;
    public LoseUiControl lose;
    public GameObject Black;
    public GameObject CircleMove;
    public HitTextControl hitTextControl;
    public TextEndControl textAnim;
    public PausePopUp pausePopUp;
    /// <summary>
    /// Screen-space x of CircleMove, captured once in Start; Update measures the pointer's
    /// horizontal offset from this value, so it is not refreshed if the layout moves later.
    /// </summary>
    private float PosOriCircle;
    public OutOffGoldControl outof;
    public notiEnless notisl;
    public LevelUpControl lvUp;
    public BootButton[] bootBt;
    public Animator mauAnimator;
    public GameObject AutoPlayBt;

    private void Awake()
    {
        // Unity runs every Awake in the scene before any Start, so Instance is already set when
        // this class's Start and other objects' Start methods run.
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // In endless and pvp modes each active skill shows its own icon only when its "ulskill"
        // key (1 to 3) is above zero, and the locked sprite otherwise; in every other mode all
        // three icons show as unlocked. Example: ulskill2 = 0 puts SkillSpr[0] into SkillImg[1].
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.endless || GameStatesControl.Instance.gameType == GameStatesControl.GameType.pvp)
        {
            for (int i = 1; i < 4; i++)
            {
                if (PlayerPrefs.GetInt("ulskill" + i) > 0)
                {
                    SkillImg[i - 1].sprite = SkillSpr[i];
                }
                else
                {
                    SkillImg[i - 1].sprite = SkillSpr[0];
                }
            }
        }
        else
        {
            for (int i = 1; i < 4; i++)
            {
                SkillImg[i - 1].sprite = SkillSpr[i];
            }
        }
        // Passive skill icons are shown or hidden, not swapped, using the keys "ulPassiveskill1"
        // to "ulPassiveskill3".
        for (int i = 1; i < 4; i++)
        {
            if (PlayerPrefs.GetInt("ulPassiveskill" + i) > 0)
            {
                PassiveSkillImg[i - 1].gameObject.SetActive(true);
            }
            else
            {
                PassiveSkillImg[i - 1].gameObject.SetActive(false);
            }
        }
        _lvText.text = PlayerPrefs.GetInt("levelnv") + "";
        _nameText.text = PlayerPrefs.GetString("name").ToUpper();
        // Relies on Camera.main, so a main-tagged camera must exist when Start runs.
        PosOriCircle = Camera.main.WorldToScreenPoint(CircleMove.transform.position).x;

        hitTextControl.EndHit();
        // Boost buttons are initialised only in pvp and endless; in other modes this method never
        // calls their Init.
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.pvp || GameStatesControl.Instance.gameType == GameStatesControl.GameType.endless)
        {
            for (int i = 0; i < bootBt.Length; i++)
            {
                bootBt[i].Init();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape opens the pause popup while playing and resumes from pause; in any other game
        // state the key is ignored.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing)
            {
                pausePopUp.ActiveObject();
            }
            else if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.pause)
            {
                pausePopUp.Resume();
            }
        }
        if (PlayerControl.Instance != null)
        {
            // While a left or right move is held, the knob's local x follows the pointer offset
            // from PosOriCircle, but only while that offset lies in [-92, 92); outside that window
            // the knob keeps its last position. Example: origin 400 and pointer 450 give x = 50,
            // while pointer 500 gives 100, so the knob stays put.
            if (PlayerControl.Instance.isLeft || PlayerControl.Instance.isRight)
            {
                if (Input.mousePosition.x - PosOriCircle >= -92 && Input.mousePosition.x - PosOriCircle < 92)
                    CircleMove.transform.localPosition = new Vector3(Input.mousePosition.x - PosOriCircle, CircleMove.transform.localPosition.y, CircleMove.transform.localPosition.z);
            }
            else
            {
                // With no direction held, or no player at all, the knob snaps back to the local
                // origin every frame, and its y and z are reset as well.
                CircleMove.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            CircleMove.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    private void OnApplicationPause(bool isPause)
    {
        // Reacts only when the app is being paused (isPause true) during play; when the app
        // resumes, nothing here closes the pause popup, so the player must close it.
        if (isPause && GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing)
            if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.tutorial || GameStatesControl.Instance.gameType == GameStatesControl.GameType.trymode)
            {
                pausePopUp.ActiveObject();
            }
    }

    public void ChangeTitleMap(string value)
    {
        _TitleMapText.text = value;
    }
    /// <summary>
    /// idE 1000 selects the "Kill All Enemies" wording, and any other idE is printed as a number. "
    /// Complete!" is appended only when the counts are exactly equal, so a current count above the
    /// target shows no completion mark. Example: (5, 3, 5) gives "Kill 5 Enemies: 3/5 ".
    /// </summary>
    public void ChangeMissionText(int idE, int currentCountMission, int countmission)
    {
        if (idE == 1000)
        {
            _MissionText.text = "Kill All Enemies: " + currentCountMission + "/" + countmission
            + (currentCountMission == countmission ? " Complete!" : " ");
        }
        else
        {
            _MissionText.text = "Kill " + idE + " Enemies: " + currentCountMission + "/" + countmission
            + (currentCountMission == countmission ? " Complete!" : " ");
        }

    }

    /// <summary>
    /// Shows the wave counter as given, for example (2, 5) gives "Wave 2/5".
    /// </summary>
    public void ChangeStageText(int currentStage, int stage)
    {
        _StageText.text = "Wave " + currentStage + "/" + stage;
    }
    /// <summary>
    /// Formats a count of seconds as two-digit minutes and seconds using integer division and
    /// remainder. Example: 125 gives "02:05", and 3600 gives "60:00" because minutes are not
    /// wrapped into hours.
    /// </summary>
    public void ChangeTextTime(int value)
    {
        _TimeText.text = (value / 60).ToString("00") + ":" + (value % 60).ToString("00");
    }

    #region ButtonEvent
    /// <summary>
    /// Each button handler passes false to the matching PlayerControl method, and
    /// PlayerControl.Instance must be set when the button is pressed, otherwise the call throws a
    /// NullReferenceException.
    /// </summary>
    public void OnSkill1()
    {
        PlayerControl.Instance.OnSkill1(false);
    }
    public void OnSkill2()
    {
        PlayerControl.Instance.OnSkill2(false);
    }
    public void OnSkill3()
    {
        PlayerControl.Instance.OnSkill3(false);
    }
    public void OnAttackBt()
    {
        PlayerControl.Instance.OnAttackBt(false);
    }
    public void OutAttack()
    {
        PlayerControl.Instance.OutAttackBt(false);
    }
    public void JumpBt()
    {
        PlayerControl.Instance.OnJumpBt(false);
    }
    public void DashBt()
    {
        PlayerControl.Instance.DashBt(false);
    }

    /// <summary>
    /// The four movement handlers are virtual and can be overridden; Update separately reads isLeft
    /// and isRight on PlayerControl to drive the knob.
    /// </summary>
    public virtual void OnLeftBt()
    {
        PlayerControl.Instance.OnLeftBt(false);
    }
    public virtual void OutLeftBt()
    {
        PlayerControl.Instance.OutLeftBt(false);
    }
    public virtual void OnRightBt()
    {
        PlayerControl.Instance.OnRightBt(false);
    }
    public virtual void OutRightBt()
    {
        PlayerControl.Instance.OutRightBt(false);
    }
    /// <summary>
    /// Holds the screen name from the latest Home or RePlay call; Fight passes it to
    /// GameManager.RePlay.
    /// </summary>
    string screenOn;
    public void Home(string screenOn)
    {
        // Home, Fight, Upgrade, Skill and Inventory all do nothing while
        // GameManager.Instance.LevelUp is true; RePlay and Next have no such check.
        if (!GameManager.Instance.LevelUp)
        {
            MenuControl.slm = false;
            this.screenOn = screenOn;
            LoadingControl.Instance.CallNext();
            GameStatesControl.Instance.gameState = GameStatesControl.GameState.menu;
            PlayerPrefs.SetString("nextscenes", "Menu");

            GAControl.Instance.CheckEventScreenAction(screenOn, "Home Button", string.Empty, 0);
        }
    }
    public PopUpSlLevelControl popUpnext;
    /// <summary>
    /// Set to true by RePlay and false by Next, so a later Fight either restarts the same map or
    /// advances. It starts false, so a Fight before either call goes to Next.
    /// </summary>
    public bool isreplay = false;
    public void RePlay(string screenOn)
    {
        // Opens the stage-select popup on the current map index and mode; nothing restarts until
        // Fight is pressed.
        popUpnext.activeObj(WaveInfo.Instace.indexMap, WaveInfo.Instace.modeMap);
        isreplay = true;
        this.screenOn = screenOn;
    }
    public void Next()
    {
        // Opens the same popup one index ahead; screenOn is left unchanged here.
        popUpnext.activeObj(WaveInfo.Instace.indexMap + 1, WaveInfo.Instace.modeMap);
        isreplay = false;
    }
    public void Fight()
    {
        if (isreplay)
        {
            if (!GameManager.Instance.LevelUp)
            {
                GameManager.Instance.RePlay(screenOn);
            }
        }
        else
        {
            if (!GameManager.Instance.LevelUp)
            {
                GameManager.Instance.Next();
            }
        }
    }
    /// <summary>
    /// Upgrade, Skill and Inventory each call the GameManager method of the same name and then log
    /// one analytics event with the same screen and action strings.
    /// </summary>
    public void Upgrade()
    {
        if (!GameManager.Instance.LevelUp)
        {
            GameManager.Instance.Upgrade();

            GAControl.Instance.CheckEventScreenAction("GameOver Screen Action", "Upgrade Button", string.Empty, 0);
        }
    }
    public void Skill()
    {
        if (!GameManager.Instance.LevelUp)
        {
            GameManager.Instance.Skill();
            GAControl.Instance.CheckEventScreenAction("GameOver Screen Action", "Upgrade Button", string.Empty, 0);
        }
    }
    public void Inventory()
    {
        if (!GameManager.Instance.LevelUp)
        {
            GameManager.Instance.Inventory();

            GAControl.Instance.CheckEventScreenAction("GameOver Screen Action", "Upgrade Button", string.Empty, 0);
        }
    }
    public void WinCall()
    {
        Black.SetActive(true);
        AdsControl.Instance.ShowAdUnit();
        // Counts consecutive wins on the same map name. A win on the stored name increments
        // "CountLastLevel", while a win on a different map, or the first win ever, restarts it at
        // 1. Losses do not touch these keys. Example: three wins on one map give 3, and a win
        // elsewhere resets it to 1.
        if (PlayerPrefs.HasKey("LastLevelFB"))
        {
            if (PlayerPrefs.GetString("LastLevelFB").Equals(WaveInfo.Instace.mapName))
            {
                PlayerPrefs.SetInt("CountLastLevel", PlayerPrefs.GetInt("CountLastLevel") + 1);
            }
            else
            {
                PlayerPrefs.SetString("LastLevelFB", WaveInfo.Instace.mapName);
                PlayerPrefs.SetInt("CountLastLevel", 1);
            }
        }
        else
        {
            PlayerPrefs.SetString("LastLevelFB", WaveInfo.Instace.mapName);
            PlayerPrefs.SetInt("CountLastLevel", 1);
        }
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.win;
        // achi holds the three star results for the result screen. Star 1 is granted on every win
        // and saved under the "-1" suffix of the per-mode, per-index key.
        bool[] achi = new bool[3];
        achi[0] = true;
        PlayerPrefs.SetInt("countStarmap" + WaveInfo.Instace.modeMap + (WaveInfo.Instace.indexMap) + "-1", 1);
        int countStar = 1;
        // && binds tighter than ||, so star 2 is granted when at least 60 remains on timeCountDown
        // and the star was not yet saved, or whenever an earlier win already saved it. Once earned
        // it keeps counting. Example: timeCountDown 40 with the key already 1 still gives achi[1]
        // = true.
        if (WaveManager.Instance.timeCountDown >= 60 && PlayerPrefs.GetInt("countStarmap" + WaveInfo.Instace.modeMap + (WaveInfo.Instace.indexMap) + "-2") == 0 || (PlayerPrefs.GetInt("countStarmap" + WaveInfo.Instace.modeMap + (WaveInfo.Instace.indexMap) + "-2") == 1))
        {
            achi[1] = true;
            PlayerPrefs.SetInt("countStarmap" + WaveInfo.Instace.modeMap + (WaveInfo.Instace.indexMap) + "-2", 1);
            countStar++;
        }
        // Same pattern for star 3, using PlayerControl.DamageTaken being at least 0 and the "-3"
        // suffix.
        if (PlayerControl.Instance.DamageTaken >= 0 && PlayerPrefs.GetInt("countStarmap" + WaveInfo.Instace.modeMap + (WaveInfo.Instace.indexMap) + "-3") == 0 || (PlayerPrefs.GetInt("countStarmap" + WaveInfo.Instace.modeMap + (WaveInfo.Instace.indexMap) + "-3") == 1))
        {
            achi[2] = true;
            PlayerPrefs.SetInt("countStarmap" + WaveInfo.Instace.modeMap + (WaveInfo.Instace.indexMap) + "-3", 1);
            countStar++;
        }

        // The map's star total, from 1 to 3, is overwritten on each win from the saved per-star
        // flags.
        PlayerPrefs.SetInt("countStar" + WaveInfo.Instace.modeMap + (WaveInfo.Instace.indexMap), countStar);
        // The result screen shows goldLevel scaled by the passive and equipment gold percentages.
        // The stored gold on the next line also adds the VIP percentage and a flat 100 + 10 *
        // indexMap, so the saved amount can exceed the one shown. Example: goldLevel 200,
        // Passiveskill1value 10, rtValue.Gold 5, increaseGold 5 and indexMap 3 show 230 and add
        // 200 * 1.2 + 130 = 370.
        win.Init(achi, (int)GameManager.Instance.exp, (int)((GameManager.Instance.goldLevel) * (1 + ((PlayerPrefs.GetFloat("Passiveskill1value") + PlayerControl.Instance.rtValue.Gold) / 100))), 180 - WaveManager.Instance.timeCountDown);
        PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") + GameManager.Instance.goldLevel * (1 + ((PlayerPrefs.GetFloat("Passiveskill1value") + PlayerControl.Instance.rtValue.Gold + GameStatesControl.Instance.vipCur.increaseGold) / 100)) + (100 + 10 * WaveInfo.Instace.indexMap));
        // Win experience grows with the square of the map index: index 3 gives 100 + 5 * 9 = 145.
        GameManager.Instance.ChangeExp(100 + 5 * WaveInfo.Instace.indexMap * WaveInfo.Instace.indexMap, true);
        // Read after ChangeExp; the level-up panel opens below when "levelnv" now exceeds this
        // value.
        int oldLevel = PlayerControl.Instance.oldLevel;
        PlayerPrefs.SetFloat("timeplayed", PlayerPrefs.GetFloat("timeplayed") + Time.timeSinceLevelLoad);
        PlayerPrefs.SetFloat("enemykilled", PlayerPrefs.GetFloat("enemykilled") + GameManager.Instance.countEDie);
        // When "ftur" is 1 the tutorial prefab opens instead, and the level-up panel is skipped
        // for this win even if the level rose.
        if (PlayerPrefs.GetInt("ftur") == 1)
        {
            GameObject objtut = (GameObject)GameObject.Instantiate(Resources.Load("tutorial"), transform);
            objtut.GetComponent<TutorialMenu>().Init(false);
        }
        else if (PlayerPrefs.GetInt("levelnv") > oldLevel)
        {
            int newLevel = PlayerPrefs.GetInt("levelnv");
            // The bar's starting fill is expLevel divided by CalculatorExp for the new level; the
            // three stat pairs compare base values at the old and new level.
            float oldExpBar = (GameManager.Instance.expLevel) / CalculatorExp(newLevel);

            float oldDamge = PlayerControl.Instance.CalculatorBaseDamage(oldLevel);
            float newDamge = PlayerControl.Instance.CalculatorBaseDamage(newLevel);

            float oldDef = PlayerControl.Instance.CalculatorBaseDef(oldLevel);
            float newDef = PlayerControl.Instance.CalculatorBaseDef(newLevel);

            float oldHP = PlayerControl.Instance.CalculatorBaseHp(oldLevel);
            float newHP = PlayerControl.Instance.CalculatorBaseHp(newLevel);


            lvUp.Init(newLevel, oldExpBar, oldDamge, newDamge, oldDef, newDef, oldHP, newHP);
        }
        // From map index 30 on, a normal win selects the first hard map and a hard win the first
        // god map. The harder mode unlocks only when this index equals the mode's stored
        // "unlocklevel". Any other mode at 30 or above changes neither key.
        if (WaveInfo.Instace.indexMap >= 30)
        {
            switch (WaveInfo.Instace.modeMap)
            {
                case "normal":
                    PlayerPrefs.SetString("selectmap", "maphard1");
                    if (PlayerPrefs.GetInt("unlocklevelhard") == 0)
                    {
                        if (WaveInfo.Instace.indexMap == PlayerPrefs.GetInt("unlocklevel" + WaveInfo.Instace.modeMap))
                        {
                            PlayerPrefs.SetInt("unlocklevelhard", 1);
                            FireBaseControl.Instance.SetUserProperties("currenthard", "1");
                        }
                    }
                    break;
                case "hard":
                    PlayerPrefs.SetString("selectmap", "mapgod1");
                    if (PlayerPrefs.GetInt("unlocklevelgod") == 0)
                    {
                        if (WaveInfo.Instace.indexMap == PlayerPrefs.GetInt("unlocklevel" + WaveInfo.Instace.modeMap))
                        {
                            PlayerPrefs.SetInt("unlocklevelgod", 1);
                            FireBaseControl.Instance.SetUserProperties("currentgod", "1");
                        }
                    }
                    break;
            }
        }
        else
        {
            // Below index 30 the next map in the same mode is selected, but the unlock counter
            // advances only when this is the furthest unlocked map, so replaying an earlier map
            // leaves it alone. Example: unlocklevelnormal 5 and index 5 set it to 6, while index 3
            // leaves it at 5.
            PlayerPrefs.SetString("selectmap", "map" + WaveInfo.Instace.modeMap + (WaveInfo.Instace.indexMap + 1));
            if (WaveInfo.Instace.indexMap == PlayerPrefs.GetInt("unlocklevel" + WaveInfo.Instace.modeMap))
            {
                PlayerPrefs.SetInt("unlocklevel" + WaveInfo.Instace.modeMap, (WaveInfo.Instace.indexMap + 1));
                FireBaseControl.Instance.SetUserProperties("current" + WaveInfo.Instace.modeMap, (WaveInfo.Instace.indexMap + 1) + "");
            }
        }

        // A gear offer is tried only while countDownGear is 0. When CheckDo returns an id pair,
        // the sale popup opens with idGear[1] then idGear[0], countDownGear becomes 1, and this
        // win does not count toward wincount.
        if (GameStatesControl.Instance.countDownGear == 0)
        {
            int[] idGear = PlayerControl.Instance.CheckDo();
            if (idGear != null)
            {
                GameObject ObjControl =
                    (GameObject)GameObject.Instantiate(Resources.Load("SaleIventoryGameplay"), transform);
                ObjControl.transform.localPosition =
                    new Vector3(0, 0, (-463));
                ObjControl.GetComponent<SaleInventoryIngame>().Init(idGear[1], idGear[0]);
                GameStatesControl.Instance.countDownGear = 1;
            }
            else
            {
                // MenuControl.wincount is a static count of wins since a notice last opened. From
                // 5 on, each win tries up to three notices in order, each on its own random roll,
                // and only a shown notice resets the count. Notice 0 needs countDash at most 10
                // and a 1 in 4 roll, notice 1 needs a 1 in 3 roll plus level over the average of
                // four stored stats at least 1.25, and notice 2 needs a 1 in 4 roll.
                MenuControl.wincount++;
                if (MenuControl.wincount >= 5)
                {
                    if (PlayerControl.Instance.countDash <= 10 && UnityEngine.Random.Range(0, 4) == 0)
                    {
                        GameObject ObjControl =
                            (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                        ObjControl.GetComponent<notiEndgame>().Init(0);
                        MenuControl.wincount = 0;
                    }
                    else if (PlayerPrefs.GetInt("levelnv") / ((PlayerPrefs.GetFloat("attacks") + PlayerPrefs.GetFloat("shields") + PlayerPrefs.GetFloat("healths") +
                           PlayerPrefs.GetFloat("critdamage")) / 4) >= 1.25f && UnityEngine.Random.Range(0, 3) == 0)
                    {
                        GameObject ObjControl =
                            (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                        ObjControl.GetComponent<notiEndgame>().Init(1);
                        MenuControl.wincount = 0;
                    }
                    else if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                        GameObject ObjControl =
                            (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                        ObjControl.GetComponent<notiEndgame>().Init(2);
                        MenuControl.wincount = 0;
                    }
                }
            }
        }
        else
        {
            // While countDownGear is not 0 no gear offer is tried, and every win counts toward
            // wincount. Nothing in this method sets countDownGear back to 0. The level ratio is
            // float division, so an average of 0 with a positive level gives infinity and passes;
            // level 10 with average 8 gives exactly 1.25 and qualifies.
            MenuControl.wincount++;
            if (MenuControl.wincount >= 5)
            {
                if (PlayerControl.Instance.countDash <= 10 && UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(0);
                    MenuControl.wincount = 0;
                }
                else if (PlayerPrefs.GetInt("levelnv") / ((PlayerPrefs.GetFloat("attacks") + PlayerPrefs.GetFloat("shields") + PlayerPrefs.GetFloat("healths") +
                      PlayerPrefs.GetFloat("critdamage")) / 4) >= 1.25f && UnityEngine.Random.Range(0, 3) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(1);
                    MenuControl.wincount = 0;
                }
                else if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(2);
                    MenuControl.wincount = 0;
                }
            }
        }

        // Firebase user properties mirror the streak keys updated at the start of the method. The
        // win event name is "Win" plus mode plus "_" plus index, e.g. "Winnormal_3".
        FireBaseControl.Instance.SetUserProperties("LastLevel", PlayerPrefs.GetString("LastLevelFB"));
        FireBaseControl.Instance.SetUserProperties("CountLastLevel", "" + PlayerPrefs.GetInt("CountLastLevel"));

        FireBaseControl.Instance.LogEvent("Win" + WaveInfo.Instace.modeMap + "_" + WaveInfo.Instace.indexMap);
    }
    public void LoseCall()
    {
        Black.SetActive(true);
        // Uses the same shown and stored gold formulas as WinCall but without the flat map bonus,
        // and awards no experience or stars.
        lose.Init((int)GameManager.Instance.exp, (int)((GameManager.Instance.goldLevel) * (1 + ((PlayerPrefs.GetFloat("Passiveskill1value") + PlayerControl.Instance.rtValue.Gold) / 100))), 180 - WaveManager.Instance.timeCountDown);
        PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") + GameManager.Instance.goldLevel * (1 + ((PlayerPrefs.GetFloat("Passiveskill1value") + PlayerControl.Instance.rtValue.Gold + GameStatesControl.Instance.vipCur.increaseGold) / 100)));
        // A loss clears the static win counter used for end-of-stage notices.
        MenuControl.wincount = 0;

        AdsControl.Instance.ShowAdUnit();
        int oldLevel = PlayerControl.Instance.oldLevel;
        PlayerPrefs.SetFloat("timeplayed", PlayerPrefs.GetFloat("timeplayed") + Time.timeSinceLevelLoad);
        PlayerPrefs.SetFloat("enemykilled", PlayerPrefs.GetFloat("enemykilled") + GameManager.Instance.countEDie);
        // The lose tutorial opens only on the very first loss, tracked by "firstlose". Unlike in
        // WinCall, the level-up panel below can still open alongside it.
        if (PlayerPrefs.GetInt("firstlose") == 0)
        {
            PlayerPrefs.SetInt("firstlose", 1);
            GameObject objtut = (GameObject)GameObject.Instantiate(Resources.Load("tutorial"), transform);
            objtut.GetComponent<TutorialMenu>().Init();
        }
        // Same level-up comparison as in WinCall, using the oldLevel read above.
        if (PlayerPrefs.GetInt("levelnv") > oldLevel)
        {
            int newLevel = PlayerPrefs.GetInt("levelnv");
            float oldExpBar = (GameManager.Instance.expLevel) / CalculatorExp(newLevel);

            float oldDamge = PlayerControl.Instance.CalculatorBaseDamage(oldLevel);
            float newDamge = PlayerControl.Instance.CalculatorBaseDamage(newLevel);

            float oldDef = PlayerControl.Instance.CalculatorBaseDef(oldLevel);
            float newDef = PlayerControl.Instance.CalculatorBaseDef(newLevel);

            float oldHP = PlayerControl.Instance.CalculatorBaseHp(oldLevel);
            float newHP = PlayerControl.Instance.CalculatorBaseHp(newLevel);


            lvUp.Init(newLevel, oldExpBar, oldDamge, newDamge, oldDef, newDef, oldHP, newHP);
        }
        // Tries a gear offer first, as in WinCall. Otherwise, with "countlose" at 3 or more, four
        // notices are tried in order on separate rolls, adding notice 3 on a 1 in 3 roll, and none
        // of them resets a counter. "countlose" is read here but not changed.
        if (GameStatesControl.Instance.countDownGear == 0)
        {
            int[] idGear = PlayerControl.Instance.CheckDo();
            if (idGear != null)
            {
                GameObject ObjControl =
                    (GameObject)GameObject.Instantiate(Resources.Load("SaleIventoryGameplay"), transform);
                ObjControl.transform.localPosition =
                    new Vector3(0, 0, (-463));
                ObjControl.GetComponent<SaleInventoryIngame>().Init(idGear[1], idGear[0]);
                GameStatesControl.Instance.countDownGear = 1;
            }
            else if (PlayerPrefs.GetInt("countlose") >= 3)
            {
                if (PlayerControl.Instance.countDash <= 10 && UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(0);
                }
                else if (PlayerPrefs.GetInt("levelnv") / ((PlayerPrefs.GetFloat("attacks") + PlayerPrefs.GetFloat("shields") + PlayerPrefs.GetFloat("healths") +
                          PlayerPrefs.GetFloat("critdamage")) / 4) >= 1.25f && UnityEngine.Random.Range(0, 3) == 0)
                {
                    float sumupValue = (PlayerPrefs.GetFloat("attacks") + PlayerPrefs.GetFloat("shields") + PlayerPrefs.GetFloat("healths") +
                              PlayerPrefs.GetFloat("critdamage")) / 4;
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(1);
                }
                else if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(2);
                }
                else if (UnityEngine.Random.Range(0, 3) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(3);
                }
            }
            else if (MenuControl.wincount >= 5)
            {
                if (PlayerControl.Instance.countDash <= 10 && UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(0);
                    MenuControl.wincount = 0;
                }
                else if (PlayerPrefs.GetInt("levelnv") / ((PlayerPrefs.GetFloat("attacks") + PlayerPrefs.GetFloat("shields") + PlayerPrefs.GetFloat("healths") +
                      PlayerPrefs.GetFloat("critdamage")) / 4) >= 1.25f && UnityEngine.Random.Range(0, 3) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(1);
                    MenuControl.wincount = 0;
                }
                else if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(2);
                    MenuControl.wincount = 0;
                }
            }
        }
        else
        {
            // While countDownGear is not 0 no gear offer is tried, and the "countlose" and
            // wincount notice rules apply directly.
            if (PlayerPrefs.GetInt("countlose") >= 3)
            {
                if (PlayerControl.Instance.countDash <= 10 && UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(0);
                }
                else if (PlayerPrefs.GetInt("levelnv") / ((PlayerPrefs.GetFloat("attacks") + PlayerPrefs.GetFloat("shields") + PlayerPrefs.GetFloat("healths") +
                          PlayerPrefs.GetFloat("critdamage")) / 4) >= 1.25f && UnityEngine.Random.Range(0, 3) == 0)
                {
                    float sumupValue = (PlayerPrefs.GetFloat("attacks") + PlayerPrefs.GetFloat("shields") + PlayerPrefs.GetFloat("healths") +
                              PlayerPrefs.GetFloat("critdamage")) / 4;
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(1);
                }
                else if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(2);
                }
                else if (UnityEngine.Random.Range(0, 3) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(3);
                }
            }
            else if (MenuControl.wincount >= 5)
            {
                if (PlayerControl.Instance.countDash <= 10 && UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(0);
                    MenuControl.wincount = 0;
                }
                else if (PlayerPrefs.GetInt("levelnv") / ((PlayerPrefs.GetFloat("attacks") + PlayerPrefs.GetFloat("shields") + PlayerPrefs.GetFloat("healths") +
                      PlayerPrefs.GetFloat("critdamage")) / 4) >= 1.25f && UnityEngine.Random.Range(0, 3) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(1);
                    MenuControl.wincount = 0;
                }
                else if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    GameObject ObjControl =
                        (GameObject)GameObject.Instantiate(Resources.Load("noti"), transform);
                    ObjControl.GetComponent<notiEndgame>().Init(2);
                    MenuControl.wincount = 0;
                }
            }
        }
        // The loss event puts an underscore after "Lose", e.g. "Lose_normal_3", unlike the win
        // event name.
        FireBaseControl.Instance.LogEvent("Lose_" + WaveInfo.Instace.modeMap + "_" + WaveInfo.Instace.indexMap);
    }
    #endregion
    /// <summary>
    /// Experience needed at a level: 4 * ((level + 1)^4.4 + 5) / 5, rounded to the nearest whole
    /// number. Example: level 1 gives 2^4.4 ≈ 21.11, then (21.11 + 5) / 5 ≈ 5.22, and times 4 ≈
    /// 20.9, so 21.
    /// </summary>
    private float CalculatorExp(int level)
    {
        return Mathf.Round(4 * ((Mathf.Pow((level + 1), 4.4f) + 5) / 5));
    }
}
