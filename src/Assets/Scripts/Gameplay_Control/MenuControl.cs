/*
 * Runs the main menu scene. On start it restores the saved currencies and character, then chooses
 * which panel or popup opens first. It also handles each menu button, the back key and purchase
 * completions. Most panels open the same way: CloseAllPanel hides whatever is showing, then the
 * chosen panel and the dark Black backdrop are switched on. Static flags and sentinel values,
 * which survive scene reloads, tell Start what to reopen, and Start clears each one it uses.
 * Reward screens fill the itemShop slots in order and hide the slots left over.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;
using UnityEngine.Events;

public class MenuControl : MonoBehaviour
{
    public Camera came;
    /// <summary>
    /// Set in Awake, so other scripts can reach the menu through it from their own Start methods
    /// onward.
    /// </summary>
    public static MenuControl Instance;
    public static int wincount;
    /// <summary>
    /// Sentinel 100 means no pending hot-sale offer. Any other value is passed to the HotSaleMenu
    /// popup on the next Start, which then sets it back to 100.
    /// </summary>
    public static int indexGeartry = 100;

    public UIMenuControl UpgradePanel;
    public UIMenuControl SkillPanel;
    public UIMenuControl infoPanel;
    public UIMenuControl storePanel;
    public UIMenuControl settingpanel;
    public StoreControl sto;
    public GameObject sllv;
    public GameObject Black;
    public GameObject UIInventory;
    public Transform pos;
    public Transform bg;
    public GameObject EffXoay;
    public ParticleSystem particleXoay;

    /// <summary>
    /// Sentinel 4 means no shop tab is pending. Any other value makes Start open the store on that
    /// tab and then set it back to 4.
    /// </summary>
    public static int openShop = 4;
    /// <summary>
    /// Static one-shot requests, checked in Start in this order: upgrade, inventory, skill, then
    /// campaign map. Only the first one that is set is acted on and cleared.
    /// </summary>
    public static bool openUpgrade, slm, openskill, openinventory;
    /// <summary>
    /// Static, so it lasts for the whole play session. Once true, Start no longer spawns the random
    /// hot-sale popup on later menu visits.
    /// </summary>
    static bool isFirst;
    public PopUpSlLevelControl popup;
    public SettingMenu settingMenu;
    public OutOffGoldControl outOff;
    public GetoShopMenu getToShop;
    public NotiModeControl notiMode;
    public GameObject quitObj;
    public notiEnless notiEndless;

    public ProfileControl profil;

    public Transform Cv1, Cv2, Cv3;

    public BaseGame[] baseGame;

    public GameObject ratenow, rewaredObj;
    public DailyBonusControl Dailybonus;

    public Sprite[] spriteItem;
    public itemRewardShop[] itemShop;
    public SpinControl spin;
    /// <summary>
    /// Every label in each array is rewritten whenever the matching property is assigned. That
    /// keeps several copies of the same total, such as one on each panel, in step.
    /// </summary>
    public Text[] TextGold;
    public Text[] TextGem;
    public Text[] TextStamina;
    /// <summary>
    /// The setter saves the value under the "gold" key and then refreshes every label. So assigning
    /// Gold is enough to both persist and display a change.
    /// </summary>
    public float Gold
    {
        get { return gold; }
        set
        {
            gold = value;
            PlayerPrefs.SetFloat("gold", gold);
            for (int i = 0; i < TextGold.Length; i++)
            {
                TextGold[i].text = GetString(gold);
            }
        }
    }
    public float Gem
    {
        get { return gem; }
        set
        {
            gem = value;
            PlayerPrefs.SetFloat("gem", gem);
            for (int i = 0; i < TextGem.Length; i++)
            {
                TextGem[i].text = GetString(gem);
            }
        }
    }

    /// <summary>
    /// Unlike Gold and Gem, this setter only refreshes the labels. Start loads the value from the
    /// "stamina" key.
    /// </summary>
    public float Stamina
    {
        get { return stamina; }
        set
        {
            stamina = value;
            for (int i = 0; i < TextStamina.Length; i++)
            {
                TextStamina[i].text = GetString(stamina);
            }
        }
    }
    float gold;
    float gem;
    float stamina;
    /// <summary>
    /// Turns a total into a short label: below 10000 it shows the whole number, and above that it
    /// divides and adds K, M, B or T with one decimal place.
    /// </summary>
    string GetString(float value)
    {
        if (value < 10000)
        {
            // The cast drops the fraction without rounding, so 9999.9 shows as "9999". Negative
            // values also land in this branch.
            return ((int)(value)).ToString();
        }
        else if (value < 1000000)
        {
            // 12345 becomes 12.345, which F1 shows as "12.3K". 999999 would round to "1000.0K"
            // because it is still below the M threshold.
            value /= 1000;
            return value.ToString("F1") + "K";
        }
        else if (value < 1000000000)
        {
            value /= 1000000;
            return value.ToString("F1") + "M";
        }
        else if (value < 1000000000000)
        {
            value /= 1000000000;
            return value.ToString("F1") + "B";
        }
        else
        {
            value /= 1000000000000;
            return value.ToString("F1") + "T";
        }
    }
    public VipUIControl vipUI;
    public infoGroundControl infogroud;
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// The home layout: it shows the Cv1 canvas and the background, and moves the character's
    /// anchor to the left-hand menu spot.
    /// </summary>
    public void ShowCharMenu()
    {
        Cv1.gameObject.SetActive(true);
        // The parent of pos is moved first, so pos.position already reflects the new spot when the
        // player is placed on it.
        pos.parent.localPosition = new Vector3(-4, -1.77f, 1.48f);
        PlayerControl.Instance.transform.position = pos.position;
        bg.gameObject.SetActive(true);

    }
    /// <summary>
    /// The inventory layout: it hides Cv1 and the background and moves the anchor to a spot nearer
    /// the centre.
    /// </summary>
    public void ShowCharInventory()
    {
        Cv1.gameObject.SetActive(false);
        pos.parent.localPosition = new Vector3(-2.7f, -1.77f, 1.48f);
        // This path checks for a missing player, unlike ShowCharMenu, which uses
        // PlayerControl.Instance directly.
        if (PlayerControl.Instance != null)
        {
            PlayerControl.Instance.transform.position = pos.position;
        }
        bg.gameObject.SetActive(false);
    }
    /// <summary>
    /// Resets the per-visit state, loads the saved totals and character, and then picks exactly one
    /// opening action. The order is: first-run tutorial, pending hot sale, pending panel or shop
    /// tab, campaign map, and otherwise the daily bonus with a rating or hot-sale prompt.
    /// </summary>
    void Start()
    {
        isDrag = false;
        Time.timeScale = 1;
        wincount = 0;

        // Multiplication runs before division, so the int screen sizes give a float ratio. A
        // 1080×1920 portrait screen gives 4.444 × 1.778 ≈ 7.90, so taller screens show more world
        // vertically at the same width.
        came.orthographicSize = 4.44444475f * Screen.height / Screen.width;
        Gold = PlayerPrefs.GetFloat("gold");

        Gem = PlayerPrefs.GetFloat("gem");
        Stamina = PlayerPrefs.GetFloat("stamina");

        CreatePlayer(PlayerPrefs.GetInt("indexbody"));

        GameStatesControl.Instance.gameState = GameStatesControl.GameState.menu;
        ShowCharMenu();
        // A "ftur" value of 0 means the tutorial was never started. This branch spawns it under
        // Cv3, sets the starting Gold to 100, and writes "ftur" = 1 so it cannot run again.
        if (PlayerPrefs.GetInt("ftur") == 0)
        {
            GameObject g = Instantiate(Resources.Load("tutorial") as GameObject, Cv3);
            g.GetComponent<TutorialMenu>().Init(true);
            Gold = 100;
            PlayerPrefs.SetInt("ftur", 1);
            PlayerPrefs.SetInt("tur", 2);

            isFirst = true;
        }
        else
        {
            // Only this else branch reads the pending requests. On a first run they stay set until
            // a later Start.
            if (indexGeartry != 100)
            {
                GameObject g = Instantiate(Resources.Load("HotSaleMenu") as GameObject, Cv3);
                g.GetComponent<HotPackMenuControl>().Init(indexGeartry);
                indexGeartry = 100;
            }
            else if (openUpgrade)
            {
                openUpgrade = false;
                UpgreadBt(true);
            }
            else if (openinventory)
            {
                openinventory = false;
                InventoryBt(true);
            }
            else if (openskill)
            {
                openskill = false;
                SkillBt(true);
            }
            else if (openShop != 4)
            {
                OpenShop(openShop);
                openShop = 4;
            }
            else if (slm)
            {
                slm = false;
                Campain(true);
            }
            else
            {
                // The short delay lets the rest of Start and the other objects' setup finish
                // before the daily bonus check runs.
                Invoke("callDailyBonus", 0.1f);
                // The rating prompt needs three things: the game has not been rated, the countdown
                // has reached 0 or below, and at least 10 normal levels are unlocked. After
                // showing it, the countdown is reset to 5.
                if (PlayerPrefs.GetInt("rate") == 0 && PlayerPrefs.GetInt("countrate") <= 0 && PlayerPrefs.GetInt("unlocklevelnormal") >= 10)
                {
                    ratenow.SetActive(true);
                    PlayerPrefs.SetInt("countrate", 5);
                }
                else
                {
                    // Each menu visit that skips the prompt counts down by one. Starting from 5,
                    // the visits take it to 4, 3, 2, 1, 0, and the visit after that can show the
                    // prompt again.
                    PlayerPrefs.SetInt("countrate", PlayerPrefs.GetInt("countrate") - 1);
                    if (PlayerPrefs.GetInt("tur") <= 1)
                    {
                        PlayerPrefs.SetInt("tur", 2);
                        isFirst = true;
                    }
                    else
                    {
                        // Reached only when "tur" is above 1. At most one random hot-sale popup
                        // (offer 0–3) appears per session.
                        if (isFirst == false)
                        {
                            isFirst = true;
                            GameObject g = Instantiate(Resources.Load("HotSaleMenu") as GameObject, Cv3);
                            g.GetComponent<HotPackMenuControl>().Init(UnityEngine.Random.Range(0, 4));
                        }
                    }
                }

            }
        }

        AudioControl.Instance.OpenMusic(0);
        // The else-if chain unlocks at most one skill per Start, and each check runs only after
        // the one before it has been set. For example, at "levelnv" 12 with nothing unlocked,
        // three menu visits unlock ulskill2, then ulPassiveskill1, then ulskill3. Each unlock also
        // reports a user property.
        if (PlayerPrefs.GetInt("ulskill2") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 6)
            {
                PlayerPrefs.SetInt("ulskill2", 1);
                FireBaseControl.Instance.SetUserProperties("Level_EnchantHand_Skill", "1");
            }
        }
        else if (PlayerPrefs.GetInt("ulPassiveskill1") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 10)
            {
                PlayerPrefs.SetInt("ulPassiveskill1", 1);
                FireBaseControl.Instance.SetUserProperties("Level_GoldGain_Skill", "1");
            }
        }
        else if (PlayerPrefs.GetInt("ulskill3") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 12)
            {
                PlayerPrefs.SetInt("ulskill3", 1);
                FireBaseControl.Instance.SetUserProperties("Level_RollingSmash_Skill", "1");
            }
        }
        else if (PlayerPrefs.GetInt("ulPassiveskill2") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 20)
            {
                PlayerPrefs.SetInt("ulPassiveskill2", 1);
                FireBaseControl.Instance.SetUserProperties("Level_MaxHp_Skill", "1");
            }
        }
        else if (PlayerPrefs.GetInt("ulPassiveskill3") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 30)
            {
                PlayerPrefs.SetInt("ulPassiveskill3", 1);
                FireBaseControl.Instance.SetUserProperties("Level_Crit_Skill", "1");
            }
        }
    }
    #region daily
    /// <summary>
    /// Called by name through Invoke, so renaming it would silently stop the daily bonus check.
    /// </summary>
    void callDailyBonus()
    {
        Dailybonus.checkStart();
    }
    public void ActiveDailyBonus()
    {
        AudioControl.Instance.OnButton(0);
        Dailybonus.Active();
    }
    #endregion

    bool isDrag;
    Vector3 LastPos;
    /// <summary>
    /// Turns the preview character while a drag is active. It also handles the back key by closing
    /// the topmost open layer, or toggling the quit prompt when nothing else is open.
    /// </summary>
    private void Update()
    {
        if (isDrag)
        {
            // Rotation around Y follows the horizontal mouse movement since the last frame.
            // Dragging 10 pixels to the right turns the character by −10 degrees.
            PlayerControl.Instance.transform.eulerAngles += new Vector3(0, -Input.mousePosition.x + LastPos.x, 0);
            LastPos = Input.mousePosition;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back key does nothing at all while a tutorial is on screen.
            if (TutorialMenu.Instance != null)
            {
                return;
            }
            if (rewaredObj.activeInHierarchy)
            {
                Collect();
            }
            else if (outOff.gameObject.activeInHierarchy)
            {
                outOff.NotNow();
            }
            else if (notiMode.gameObject.activeInHierarchy)
            {
                notiMode.Deactive();
            }
            else if (Slmap.popUp.activeInHierarchy)
            {
                Slmap.ClosePopUp();
            }
            else if (Slmap.gameObject.activeInHierarchy)
            {
                Slmap.deActive();
            }
            else if (UIInventory.activeInHierarchy)
            {
                CloseAllPanel();
            }
            else if (storePanel.gameObject.activeInHierarchy)
            {
                CloseAllPanel();
            }
            else if (UpgradePanel.gameObject.activeInHierarchy)
            {
                CloseAllPanel();
            }
            else if (SkillPanel.gameObject.activeInHierarchy)
            {
                CloseAllPanel();
            }
            else if (infoPanel.gameObject.activeInHierarchy)
            {
                CloseAllPanel();
            }
            else if (settingpanel.gameObject.activeInHierarchy)
            {
                CloseAllPanel();
            }
            else if (spin.gameObject.activeInHierarchy && spin)
            {
                spin.close();
            }
            else if (vipUI.gameObject.activeInHierarchy)
            {
                vipUI.gameObject.SetActive(false);
            }
            else if (Dailybonus.gameObject.activeInHierarchy)
            {
                Dailybonus.gameObject.SetActive(false);
            }
            else if (getToShop.gameObject.activeInHierarchy)
            {
                getToShop.Close();
            }
            else
            {
                // Any active child of Cv2 or Cv3, for example a spawned popup, blocks the quit
                // prompt. The key press is then ignored.
                for (int i = 0; i < Cv2.childCount; i++)
                {
                    if (Cv2.GetChild(i).gameObject.activeInHierarchy)
                    {
                        return;
                    }
                }
                for (int i = 0; i < Cv3.childCount; i++)
                {
                    if (Cv3.GetChild(i).gameObject.activeInHierarchy)
                    {
                        return;
                    }
                }
                // Pressing back again while the quit prompt is the only open layer hides it.
                quitObj.SetActive(!quitObj.activeInHierarchy);
            }
        }
    }
    /// <summary>
    /// Stores the starting mouse position. Update then uses only the change between frames, so the
    /// character does not jump when a drag begins.
    /// </summary>
    public void OnDragM()
    {
        isDrag = true;

        LastPos = Input.mousePosition;
    }
    public void OutDragM()
    {
        isDrag = false;
    }

    public void notNowQuit()
    {
        quitObj.SetActive(false);
    }
    public void okeQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Builds the menu character from the "Player" plus index pool entry, with the saved weapon and
    /// helmet indexes, and then places it on the pos anchor.
    /// </summary>
    public void CreatePlayer(int index)
    {

        Transform g = PoolPlayer.Instance.CreatePlayer("Player" + index);
        g.GetComponent<PlayerControl>().Init(PlayerPrefs.GetInt("indexweapon"), PlayerPrefs.GetInt("indexhelmet"), pos.position + new Vector3(0, 0, -2), true);
        // The player is detached from its pool parent before it is placed, so the position below
        // is set in world space.
        g.parent = null;
        g.position = pos.position;
        PlayerControl.Instance.createshadow();
    }

    /// <summary>
    /// Does nothing if the panel is already open. When Start restores the panel, isMenu is true and
    /// no analytics event is sent.
    /// </summary>
    public void UpgreadBt(bool isMenu)
    {
        if (!UpgradePanel.gameObject.activeInHierarchy)
        {
            CloseAllPanel();
            UpgradePanel.Active();
            Black.SetActive(true);
            AudioControl.Instance.OnButton(0);
            if (!isMenu)
                GAControl.Instance.CheckEventScreenAction("Home Screen Action", "Upgrade Button", "", 0);
        }
    }
    public void SkillBt(bool isMenu)
    {
        if (!SkillPanel.gameObject.activeInHierarchy)
        {
            CloseAllPanel();
            SkillPanel.Active();
            Black.SetActive(true);
            AudioControl.Instance.OnButton(0);
            if (!isMenu)
                GAControl.Instance.CheckEventScreenAction("Home Screen Action", "Skill Button", "", 0);
        }
    }

    public void storeBt()
    {
        if (!storePanel.gameObject.activeInHierarchy)
        {
            CloseAllPanel();
            storePanel.Active();
            Black.SetActive(true);
            AudioControl.Instance.OnButton(0);
            GAControl.Instance.CheckEventScreenAction("Home Screen Action", "Store Button", "", 0);
        }
    }
    public void infoBt()
    {
        if (!infoPanel.gameObject.activeInHierarchy)
        {
            CloseAllPanel();
            infoPanel.Active();
            Black.SetActive(true);
            AudioControl.Instance.OnButton(0);
            GAControl.Instance.CheckEventScreenAction("Home Screen Action", "Profile Button", "", 0);
        }
    }
    public void settingBt()
    {
        if (!settingpanel.gameObject.activeInHierarchy)
        {
            CloseAllPanel();
            settingpanel.Active();
            Black.SetActive(true);
            AudioControl.Instance.OnButton(0);
            GAControl.Instance.CheckEventScreenAction("Home Screen Action", "Setting Button", "", 0);
        }
    }

    /// <summary>
    /// Unlike the other panel buttons, this one neither calls CloseAllPanel nor shows the Black
    /// backdrop. It moves the character to the inventory layout and shows the inventory UI.
    /// </summary>
    public void InventoryBt(bool isMenu)
    {
        ShowCharInventory();
        UIInventory.SetActive(true);
        // When "ftur" is 3, this starts the inventory part of the tutorial and moves it to 4, so
        // that part runs only once.
        if (PlayerPrefs.GetInt("ftur") == 3)
        {
            GameObject g = Instantiate(Resources.Load("tutorial") as GameObject, Cv3);
            g.GetComponent<TutorialMenu>().Init(false);
            PlayerPrefs.SetInt("ftur", 4);
        }
    }

    /// <summary>
    /// Hides every panel and popup that is open and sends a cancel event for the skill, upgrade,
    /// profile and store panels. It is safe to call when nothing is open, because each step checks
    /// its own state first.
    /// </summary>
    public void CloseAllPanel()
    {
        // The backdrop is always turned off, even when no panel was open.
        Black.SetActive(false);
        if (SkillPanel.gameObject.activeInHierarchy)
        {
            SkillPanel.DeActive();
            GAControl.Instance.CheckEventScreenAction("Skill Screen Action", "Cancel Skill", "", 0);
        }
        if (spin.gameObject.activeInHierarchy)
        {
            spin.close();
        }
        if (rewaredObj.activeInHierarchy)
        {
            rewaredObj.SetActive(false);
        }
        if (Dailybonus.gameObject.activeInHierarchy)
        {
            Dailybonus.gameObject.SetActive(false);
        }
        // Putting the character back in the home layout before hiding the inventory UI means
        // closing the inventory always restores the menu layout.
        if (UIInventory.activeInHierarchy)
        {
            ShowCharMenu();
            UIInventory.SetActive(false);
        }
        if (UpgradePanel.gameObject.activeInHierarchy)
        {
            UpgradePanel.DeActive();
            GAControl.Instance.CheckEventScreenAction("Upgrade Screen Action", "Cancel Upgrade", "", 0);
        }
        if (infoPanel.gameObject.activeInHierarchy)
        {
            infoPanel.DeActive();
            GAControl.Instance.CheckEventScreenAction("Profile Screen Action", "Cancel Profile", "", 0);
        }
        if (storePanel.gameObject.activeInHierarchy)
        {
            storePanel.DeActive();
            GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Cancel Store", "", 0);
        }
        if (settingpanel.gameObject.activeInHierarchy)
        {
            settingpanel.DeActive();
        }
        if (sllv.gameObject.activeInHierarchy)
            sllv.SetActive(false);
    }
    public void OnspinBt()
    {

        spin.Init();
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Closes the other panels, marks the session as campaign mode and shows the level-select
    /// object sllv. When Start reopens it, isMenu is true and no analytics event is sent.
    /// </summary>
    public void Campain(bool isMenu)
    {
        CloseAllPanel();
        GameStatesControl.Instance.gameType = GameStatesControl.GameType.campaign;
        sllv.SetActive(true);
        AudioControl.Instance.OnButton(0);
        if (!isMenu)
            GAControl.Instance.CheckEventScreenAction("Home Screen Action", "Campaign Button", "", 0);
    }
    /// <summary>
    /// Endless mode only shows its notice through notiEndless.Init(0). It does not change gameType
    /// here.
    /// </summary>
    public void EndLessMode()
    {
        notiEndless.Init(0);
        AudioControl.Instance.OnButton(0);
        GAControl.Instance.CheckEventScreenAction("Home Screen Action", "Endless Button", "", 0);
    }
    /// <summary>
    /// When close is true, open panels stay as they are even in campaign mode. This overload only
    /// runs when both arguments are given: a call with one argument picks OpenShop(int), because C#
    /// prefers the overload that needs no default values.
    /// </summary>
    public void OpenShop(int index, bool close = false)
    {
        // Panels are closed first only when gameType is campaign. In other modes the store opens
        // on top of whatever is already showing.
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.campaign && !(close))
        {
            CloseAllPanel();
        }

        if (!storePanel.gameObject.activeInHierarchy)
        {
            storePanel.gameObject.SetActive(true);
            Black.SetActive(true);
        }
        AudioControl.Instance.OnButton(0);
        sto.OpenPanel(index);
    }
    /// <summary>
    /// Used by Start and by any call with one argument. It shows the store directly with SetActive
    /// instead of storePanel.Active(), and sends no analytics event.
    /// </summary>
    public void OpenShop(int index)
    {
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.campaign)
        {
            CloseAllPanel();
        }

        if (!storePanel.gameObject.activeInHierarchy)
        {
            storePanel.gameObject.SetActive(true);
            Black.SetActive(true);
        }
        AudioControl.Instance.OnButton(0);
        sto.OpenPanel(index);
    }
    public void TopButton(string category)
    {
        GAControl.Instance.CheckEventScreenAction("Home Screen Action", category + " Button", "", 0);
    }
    /// <summary>
    /// Spawns the hot-sale popup under Cv3 with a random offer from 0 to 3. The integer
    /// Random.Range leaves out its upper bound.
    /// </summary>
    public void ShowInven()
    {
        GameObject g = Instantiate(Resources.Load("HotSaleMenu") as GameObject, Cv3);
        g.GetComponent<HotPackMenuControl>().Init(UnityEngine.Random.Range(0, 4));
    }

    /// <summary>
    /// Sets "rate" to 1 as soon as the store page is opened. From then on, Start never shows the
    /// rating prompt again.
    /// </summary>
    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        PlayerPrefs.SetInt("rate", 1);
    }

    /// <summary>
    /// Shows a single reward in slot 0. Index 0–9 picks the sprite and label, and indexes 3, 4 and
    /// 5 share the "Boost Item" label. Any other index leaves slot 0 as it was.
    /// </summary>
    public void ShowNormalItemShop(int indexitem, float count)
    {
        rewaredObj.SetActive(true);

        switch (indexitem)
        {
            case 0:
                itemShop[0].Init(spriteItem[0], "Coins", count);
                break;
            case 1:
                itemShop[0].Init(spriteItem[1], "Gems", count);
                break;
            case 2:
                itemShop[0].Init(spriteItem[2], "Stamina", count);
                break;
            case 3:
                itemShop[0].Init(spriteItem[3], "Boost Item", count);
                break;
            case 4:
                itemShop[0].Init(spriteItem[4], "Boost Item", count);
                break;
            case 5:
                itemShop[0].Init(spriteItem[5], "Boost Item", count);
                break;
            case 6:
                itemShop[0].Init(spriteItem[6], "Auto Item", count);
                break;
            case 7:
                itemShop[0].Init(spriteItem[7], "Vip Blue", count);
                break;
            case 8:
                itemShop[0].Init(spriteItem[8], "Vip Yellow", count);
                break;
            case 9:
                itemShop[0].Init(spriteItem[9], "Vip Red", count);
                break;
            default:
                break;
        }
        // Starting at 1 hides every slot except the first, so only this reward is visible.
        for (int i = 1; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }


    }

    /// <summary>
    /// Shows a single gear reward in slot 0. TypeGear 0–3 selects the weapon, helmet, body or ring
    /// image and name lists, and indexImage is the position in that list.
    /// </summary>
    public void showInventory(GearBase g, float count)
    {
        rewaredObj.SetActive(true);

        switch (g.TypeGear)
        {
            case 0:
                itemShop[0].Init(CreateGearControl.Instance.ListImgWeapon[g.indexImage], CreateGearControl.Instance.ListNameWeapon[g.indexImage], count);

                break;
            case 1:
                itemShop[0].Init(CreateGearControl.Instance.ListImgHelmet[g.indexImage], CreateGearControl.Instance.ListNameHelmet[g.indexImage], count);

                break;
            case 2:
                itemShop[0].Init(CreateGearControl.Instance.ListImgBody[g.indexImage], CreateGearControl.Instance.ListNameBody[g.indexImage], count);

                break;
            case 3:
                itemShop[0].Init(CreateGearControl.Instance.ListImgRing[g.indexImage], CreateGearControl.Instance.ListNameRing[g.indexImage], count);

                break;
            default:
                break;
        }

        for (int i = 1; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Fills one slot per entry. countItem must have at least as many entries as indexIte, and
    /// itemShop must have at least as many slots, or the indexing fails.
    /// </summary>
    public void ShowAllNormalItem(int[] indexIte, float[] countItem)
    {
        rewaredObj.SetActive(true);
        int lengh = indexIte.Length;
        for (int i = 0; i < lengh; i++)
        {
            if (!itemShop[i].gameObject.activeInHierarchy) itemShop[i].gameObject.SetActive(true);
            switch (indexIte[i])
            {
                case 0:
                    itemShop[i].Init(spriteItem[0], "Coins", countItem[i]);
                    break;
                case 1:
                    itemShop[i].Init(spriteItem[1], "Gems", countItem[i]);
                    break;
                case 2:
                    itemShop[i].Init(spriteItem[2], "Stamina", countItem[i]);
                    break;
                case 3:
                    itemShop[i].Init(spriteItem[3], "Boost Item", countItem[i]);
                    break;
                case 4:
                    itemShop[i].Init(spriteItem[4], "Boost Item", countItem[i]);
                    break;
                case 5:
                    itemShop[i].Init(spriteItem[5], "Boost Item", countItem[i]);
                    break;
                case 6:
                    itemShop[i].Init(spriteItem[6], "Auto Item", countItem[i]);
                    break;
                case 7:
                    itemShop[i].Init(spriteItem[7], "Vip Blue", countItem[i]);
                    break;
                case 8:
                    itemShop[i].Init(spriteItem[8], "Vip Yellow", countItem[i]);
                    break;
                case 9:
                    itemShop[i].Init(spriteItem[9], "Vip Red", countItem[i]);
                    break;
                default:
                    break;
            }

        }
        // Hides the slots after the last one filled. With 2 items and 5 slots, slots 2–4 are
        // hidden.
        for (int i = lengh; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Same slot filling as ShowAllNormalItem, but for gear. Each entry's TypeGear picks which
    /// CreateGearControl image and name lists to use.
    /// </summary>
    public void ShowAllInventory(GearBase[] g, float[] count)
    {
        rewaredObj.SetActive(true);
        int lengh = g.Length;
        for (int i = 0; i < lengh; i++)
        {
            if (!itemShop[i].gameObject.activeInHierarchy) itemShop[i].gameObject.SetActive(true);

            switch (g[i].TypeGear)
            {
                case 0:
                    itemShop[i].Init(CreateGearControl.Instance.ListImgWeapon[g[i].indexImage], CreateGearControl.Instance.ListNameWeapon[g[i].indexImage], count[i]);

                    break;
                case 1:
                    itemShop[i].Init(CreateGearControl.Instance.ListImgHelmet[g[i].indexImage], CreateGearControl.Instance.ListNameHelmet[g[i].indexImage], count[i]);

                    break;
                case 2:
                    itemShop[i].Init(CreateGearControl.Instance.ListImgBody[g[i].indexImage], CreateGearControl.Instance.ListNameBody[g[i].indexImage], count[i]);

                    break;
                case 3:
                    itemShop[i].Init(CreateGearControl.Instance.ListImgRing[g[i].indexImage], CreateGearControl.Instance.ListNameRing[g[i].indexImage], count[i]);

                    break;
                default:
                    break;
            }
        }
        for (int i = lengh; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Shows normal items first and gear after them in the same row of slots. count joins both
    /// lists: entries 0 to n−1 are for indexIte, and the gear counts follow from n, where n is
    /// indexIte.Length.
    /// </summary>
    public void ShowAll(int[] indexIte, GearBase[] g, float[] count)
    {
        rewaredObj.SetActive(true);
        int lengh = indexIte.Length;
        for (int i = 0; i < lengh; i++)
        {
            if (!itemShop[i].gameObject.activeInHierarchy) itemShop[i].gameObject.SetActive(true);
            switch (indexIte[i])
            {
                case 0:
                    itemShop[i].Init(spriteItem[0], "Coins", count[i]);
                    break;
                case 1:
                    itemShop[i].Init(spriteItem[1], "Gems", count[i]);
                    break;
                case 2:
                    itemShop[i].Init(spriteItem[2], "Stamina", count[i]);
                    break;
                case 3:
                    itemShop[i].Init(spriteItem[3], "Boost Item", count[i]);
                    break;
                case 4:
                    itemShop[i].Init(spriteItem[4], "Boost Item", count[i]);
                    break;
                case 5:
                    itemShop[i].Init(spriteItem[5], "Boost Item", count[i]);
                    break;
                case 6:
                    itemShop[i].Init(spriteItem[6], "Auto Item", count[i]);
                    break;
                case 7:
                    itemShop[i].Init(spriteItem[7], "Vip Blue", count[i]);
                    break;
                case 8:
                    itemShop[i].Init(spriteItem[8], "Vip Yellow", count[i]);
                    break;
                case 9:
                    itemShop[i].Init(spriteItem[9], "Vip Red", count[i]);
                    break;
                default:
                    break;
            }

        }
        // Gear slots and counts are offset by indexIte.Length. With one normal item and one gear,
        // the gear goes in slot 1 and uses count[1].
        for (int i = 0; i < g.Length; i++)
        {
            if (!itemShop[i + indexIte.Length].gameObject.activeInHierarchy) itemShop[i + indexIte.Length].gameObject.SetActive(true);

            switch (g[i].TypeGear)
            {
                case 0:
                    itemShop[i + indexIte.Length].Init(CreateGearControl.Instance.ListImgWeapon[g[i].indexImage], CreateGearControl.Instance.ListNameWeapon[g[i].indexImage], count[i + indexIte.Length]);

                    break;
                case 1:
                    itemShop[i + indexIte.Length].Init(CreateGearControl.Instance.ListImgHelmet[g[i].indexImage], CreateGearControl.Instance.ListNameHelmet[g[i].indexImage], count[i + indexIte.Length]);

                    break;
                case 2:
                    itemShop[i + indexIte.Length].Init(CreateGearControl.Instance.ListImgBody[g[i].indexImage], CreateGearControl.Instance.ListNameBody[g[i].indexImage], count[i + indexIte.Length]);

                    break;
                case 3:
                    itemShop[i + indexIte.Length].Init(CreateGearControl.Instance.ListImgRing[g[i].indexImage], CreateGearControl.Instance.ListNameRing[g[i].indexImage], count[i + indexIte.Length]);

                    break;
                default:
                    break;
            }
        }
        // Everything after the last normal or gear slot is hidden.
        for (int i = g.Length + indexIte.Length; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }

    }



    /// <summary>
    /// Hides the reward screen. The back key in Update also calls this while the reward screen is
    /// showing.
    /// </summary>
    public void Collect()
    {
        rewaredObj.SetActive(false);
    }


    #region end iap
    /// <summary>
    /// Applies VIP tier 1: it saves the tier and expiry, gives one random gear and shows it next to
    /// the VIP item. It then rebuilds the character so the new VIP data takes effect.
    /// </summary>
    public void EndIapVip1()
    {
        PlayerPrefs.SetInt("currentvip", 1);
        // The expiry is saved as a string holding the current local time plus 30 days.
        PlayerPrefs.SetString("timeendvip", (System.DateTime.Now + new System.TimeSpan(30, 0, 0, 0)).ToString());
        vipUI.Init();
        GearBase[] g = new GearBase[1];
        // Integer Random.Range leaves out its upper bound, so the first argument is 0–3 here, 4–7
        // for tier 2 and 8–11 for tier 3. The second argument is 0–3 for every tier.
        g[0] = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(0, 4), UnityEngine.Random.Range(0, 4), 101);
        AddGearControl.AddGear(g[0]);
        ShowAll(new int[] { 7 }, g, new float[] { 1, 1 });
        infogroud.change();
        // The current character is removed before vipCur is replaced, and the character is only
        // rebuilt afterwards. That way the new character is created after the tier-1 VIP data has
        // been loaded.
        PlayerControl.Instance.Des();
        // Loads "Database/vip/vip" plus the tier just saved, so this always loads vip1 in this
        // method.
        GameStatesControl.Instance.vipCur = Resources.Load<VipInfo>("Database/vip/vip" + PlayerPrefs.GetInt("currentvip"));
        CreatePlayer(PlayerPrefs.GetInt("indexbody"));
    }
    public void EndIapVip2()
    {
        PlayerPrefs.SetInt("currentvip", 2);
        PlayerPrefs.SetString("timeendvip", (System.DateTime.Now + new System.TimeSpan(30, 0, 0, 0)).ToString());
        vipUI.Init();
        GearBase[] g = new GearBase[1];
        g[0] = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(4, 8), UnityEngine.Random.Range(0, 4), 101);
        AddGearControl.AddGear(g[0]);
        ShowAll(new int[] { 8 }, g, new float[] { 1, 1 });
        infogroud.change();
        PlayerControl.Instance.Des();
        GameStatesControl.Instance.vipCur = Resources.Load<VipInfo>("Database/vip/vip" + PlayerPrefs.GetInt("currentvip"));
        CreatePlayer(PlayerPrefs.GetInt("indexbody"));
    }
    public void EndIapVip3()
    {
        PlayerPrefs.SetInt("currentvip", 3);

        PlayerPrefs.SetString("timeendvip", (System.DateTime.Now + new System.TimeSpan(30, 0, 0, 0)).ToString());
        vipUI.Init();

        GearBase[] g = new GearBase[1];
        g[0] = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(8, 12), UnityEngine.Random.Range(0, 4), 101);
        AddGearControl.AddGear(g[0]);
        ShowAll(new int[] { 9 }, g, new float[] { 1, 1 });
        infogroud.change();
        PlayerControl.Instance.Des();
        GameStatesControl.Instance.vipCur = Resources.Load<VipInfo>("Database/vip/vip" + PlayerPrefs.GetInt("currentvip"));
        CreatePlayer(PlayerPrefs.GetInt("indexbody"));

    }

    /// <summary>
    /// Starts from the saved "gem" total, which matches the field because the Gem setter always
    /// saves. It then adds 50 and shows a 50-gem reward.
    /// </summary>
    public void EndSaleGem1()
    {
        Gem = PlayerPrefs.GetFloat("gem") + 50;
        ShowNormalItemShop(1, 50);
    }
    #endregion

    public SelectLevelControl Slmap;

    /// <summary>
    /// Starts the try-mode flow: it asks the loading controller to move on, saves "GamePlayTry" as
    /// the next scene name and sets gameType to trymode.
    /// </summary>
    public void Tryopen()
    {
        LoadingControl.Instance.CallNext();
        PlayerPrefs.SetString("nextscenes", "GamePlayTry");
        GameStatesControl.Instance.gameType = GameStatesControl.GameType.trymode;
        AudioControl.Instance.OnButton(0);
    }
}
