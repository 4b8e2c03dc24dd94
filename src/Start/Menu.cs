/*
 * Register builds the tutorial and hot-sale objects and files them in Resources, and Build
 * assembles the menu scene from the top down. Build wires each component it creates either into
 * the MenuControl on the Canvas or into the panel that owns it. The order inside Build matters:
 * GearData.BaseGames runs before the upgrade loop, and the finished upgrade controls and
 * SkillUIControl are handed to the home buttons built later. BuildSelectLevel and LevelPopUp fill
 * the level-choice screen. MenuShop.Build and PlayerPrefabs.Build run last, after every
 * MenuControl field set here is in place.
 */
using UnityEngine;
using UnityEngine.UI;
using static Builder;

// The "Menu" scene: the objects, components and fields that Unity's scene file would hold (home screen,
// upgrade, skill, profile and setting panels, level choice, stamina, start-up popups, character preview),
// with plain data and blank sprites; and the Resources prefabs "tutorial" and "HotSaleMenu".
public static class Menu
{
    /// <summary>
    /// LevelPopUp reads entries 0 to 2 of this array, one for each mission line, so it must hold at
    /// least three texts.
    /// </summary>
    public static readonly string[] missions = { "Clear the level", "Clear it with 60 s left", "Lose at most 15 % health" };

    public static void Register()
    {
        // Each object is registered under the same string it is named with, so
        // Resources.Load("tutorial") or Resources.Load("HotSaleMenu") returns the object built
        // here.
        GameObject tutorial = Prefab.New("tutorial");
        TutorialMenu tut = tutorial.AddComponent<TutorialMenu>();
        tut.t = Txt("Message", tutorial.transform);
        // Four messages kept on the TutorialMenu; their positions in the array are the only thing
        // that ties each message to a step.
        tut.ListText = new[] {
            "Welcome, hero! Here are 100 gold: open Upgrade to grow stronger, then fight in Campaign.",
            "Victory! The gear you pick up waits in your Inventory: open it from the menu.",
            "Tap an item, then Equip to wear it.",
            "Defeated? Upgrade your stats and skills, then try again."
        };
        Resources.Register("tutorial", tutorial);

        GameObject hotSale = Prefab.New("HotSaleMenu");
        HotPackMenuControl hot = hotSale.AddComponent<HotPackMenuControl>();
        // idPack and namePack are read side by side: entry 0 pairs setdestroyer1 with Destroyer
        // Set, and so on. Keep both arrays the same length and order.
        hot.idPack = new[] { "setdestroyer1", "setpurple1", "setgreen1", "setblue1" };
        hot.namePack = new[] { "Destroyer Set", "Purple Set", "Green Set", "Blue Set" };
        hot.nameText = Txt("PackName", hotSale.transform);
        hot.priceText = Txt("Price", hotSale.transform, "4.99$");
        Resources.Register("HotSaleMenu", hotSale);
    }

    public static void Build()
    {
        // The camera, the stamina object and CharPos are root objects outside the Canvas.
        // MenuControl is given the child pos, not CharPos itself.
        Camera came = new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Stamina").AddComponent<StaminaControl>();
        Transform charPos = new GameObject("CharPos").transform;
        Transform pos = Obj("pos", charPos).transform;

        Transform canvas = new GameObject("Canvas").transform;
        MenuControl menu = canvas.gameObject.AddComponent<MenuControl>();
        menu.came = came;
        menu.pos = pos;
        menu.bg = Obj("Background", canvas).transform;
        // BaseGames returns four new tracks in the order attack, shield, health, crit damage. The
        // upgrade loop indexes this array with the same i as stats, so the two orders must match.
        menu.baseGame = GearData.BaseGames();
        menu.Cv1 = Obj("Home", canvas).transform;
        menu.Black = Obj("Black", canvas, false);
        menu.EffXoay = Obj("EffXoay", canvas, false);
        // particleXoay is the ParticleSystem added on the EffXoay object, so the two fields refer
        // to the same object.
        menu.particleXoay = menu.EffXoay.AddComponent<ParticleSystem>();

        // home is the same transform as menu.Cv1. The gold, gem and stamina fields are arrays
        // holding the single text built under it.
        Transform home = menu.Cv1;
        menu.TextGold = new[] { Txt("GoldText", home) };
        menu.TextGem = new[] { Txt("GemText", home) };
        menu.TextStamina = new[] { Txt("StaminaText", home) };

        // upgrade panel: one ThanksUpgradeControl a stat
        menu.UpgradePanel = Panel("Upgrade", canvas);
        string[] stats = { "attacks", "shields", "healths", "critdamage" };
        string[] statNames = { "Attack", "Shield", "Health", "CritDamage" };
        // Kept local so the same four controls can be handed to UpgradeButton.upgradeItem further
        // down.
        ThanksUpgradeControl[] upgrades = new ThanksUpgradeControl[4];
        for (int i = 0; i < 4; i++)
        {
            // Entry i joins stats[i], statNames[i] and baseGame[i]. For i = 3 that is critdamage,
            // CritDamage and the track Base(1, 0.2, 80, 1.5).
            ThanksUpgradeControl u = Obj(statNames[i], menu.UpgradePanel.transform).AddComponent<ThanksUpgradeControl>();
            u.nameThinks = stats[i];
            u.nameGA = statNames[i];
            u.baseGame = menu.baseGame[i];
            u.levelText = Txt("Level", u.transform);
            u.currentText = Txt("Current", u.transform);
            u.targetText = Txt("Next", u.transform);
            u.goldText = Txt("Price", u.transform);
            u.AnimEff = Obj("AnimEff", u.transform, false);
            // p is the ParticleSystem added on AnimEff, so both fields reach the same object.
            u.p = u.AnimEff.AddComponent<ParticleSystem>();
            upgrades[i] = u;
        }

        // skill panel: skill1-3, Passiveskill1-3, attack1
        menu.SkillPanel = Panel("Skill", canvas);
        SkillUIControl skillUI = menu.SkillPanel.gameObject.AddComponent<SkillUIControl>();
        // The arrays below are indexed together by skill: 0 to 2 are the active skills, 3 to 5 the
        // passives and 6 the normal attack. Each array needs seven entries, except cooldown, which
        // is read only for i < 3.
        string[] skills = { "skill1", "skill2", "skill3", "Passiveskill1", "Passiveskill2", "Passiveskill3", "attack1" };
        string[] skillNames = { "SwordRain", "EnchantHand", "RollingSmash", "GoldGain", "MaxHp", "Crit", "Attack" };
        string[] skillInfo = { "Swords rain down on the enemies ahead.", "An enchanted blow that throws enemies up.",
            "A rolling slash that flies forward.", "More gold from every level.", "More maximum health.",
            "More chance of a critical hit.", "Stronger normal attacks." };
        string[] skillValue = { "Damage", "Damage", "Damage", "Gold", "Max Hp", "Crit", "Damage" };
        // skill1 and attack1 get an empty condition text; the others name the level that unlocks
        // them.
        string[] unlock = { "", "Unlock at level 6", "Unlock at level 12", "Unlock at level 10", "Unlock at level 20",
            "Unlock at level 30", "" };
        // Per-level increment of each skill's value, used in the level loop below.
        int[] step = { 5, 5, 5, 2, 2, 1, 5 };
        float[] cooldown = { 30, 25, 40 };
        skillUI.skillObj = new SkillObjControl[7];
        for (int i = 0; i < 7; i++)
        {
            SkillObjControl s = Obj(skills[i], menu.SkillPanel.transform).AddComponent<SkillObjControl>();
            s.name = skills[i];
            s.nameSkill = skillNames[i];
            s.infor = skillInfo[i];
            s.dieukien = unlock[i];
            s.ValueOfSkill = skillValue[i];
            // Every index from 3 up counts as passive, so attack1 at index 6 gets true as well.
            s.isPassive = i >= 3;
            s.TextValue = "";
            s.ava = Sprite.Create(skills[i]);
            // Each skill has twenty levels.
            s.value = new int[20];
            s.countDown = new float[20];
            for (int l = 0; l < 20; l++)
            {
                // value[l] = step * (l + 1), so skill1 (step 5) runs 5, 10, ... 100, and Crit
                // (step 1) runs 1 to 20.
                s.value[l] = step[i] * (l + 1);
                // Active skills lose 0.5 s per level from their base cooldown: skill3 goes 40,
                // 39.5, ... 30.5 at l = 19. Passives and attack1 get 0 at every level.
                s.countDown[l] = i < 3 ? cooldown[i] - 0.5f * l : 0;
            }
            s.FirstGold = 100;
            s.VPrice = 2;
            s.scalePrice = 1;
            s.img = Img("Icon", s.transform);
            // Index 0 is the shared locked image and index 1 the skill's own image.
            s.spr = new[] { Sprite.Create("locked"), Sprite.Create(skills[i]) };
            s.Eff = Obj("Select", s.transform, false);
            s.animator = s.gameObject.AddComponent<Animator>();
            s.effAnimator = Obj("EffUpgrade", s.transform, false);
            skillUI.skillObj[i] = s;
        }
        InfoSkillControl info = Obj("Info", menu.SkillPanel.transform).AddComponent<InfoSkillControl>();
        info.ava = Img("Ava", info.transform);
        info.NameSkill = Txt("Name", info.transform);
        info.InforSkill = Txt("About", info.transform);
        info.Level = Txt("Level", info.transform);
        info.CurrentText = Txt("Value", info.transform);
        info.goldText = Txt("Price", info.transform);
        info.Goldbt = Obj("BuyBt", info.transform).AddComponent<Button>();
        // One pip per level, twenty to match the skill arrays above. Each pip's On image is stored
        // as an Image in thisLvel and as its GameObject in LevelImg.
        info.LevelImg = new GameObject[20];
        info.plevel = new Image[20];
        info.thisLvel = new Image[20];
        Transform pips = Obj("Pips", info.transform).transform;
        for (int i = 0; i < 20; i++)
        {
            info.plevel[i] = Img("Pip" + (i + 1), pips);
            info.thisLvel[i] = Img("On", info.plevel[i].transform);
            info.LevelImg[i] = info.thisLvel[i].gameObject;
        }
        // These give the sprites pip0 to pip6 and pipOn0 to pipOn6.
        info.sprlvp = Sprites("pip", 7);
        info.sprthislv = Sprites("pipOn", 7);
        skillUI.inforControl = info;
        skillUI.arrow = Obj("Arrow", menu.SkillPanel.transform);
        skillUI.checkObj = Obj("Check", menu.SkillPanel.transform, false);

        menu.infoPanel = Panel("Profile", canvas);
        // The ProfileControl sits on the Profile panel object itself, and menu.profil points at
        // it.
        menu.profil = menu.infoPanel.gameObject.AddComponent<ProfileControl>();

        menu.settingpanel = Panel("Setting", canvas);
        SettingMenu setting = menu.settingpanel.gameObject.AddComponent<SettingMenu>();
        setting.Music = Obj("Music", setting.transform).AddComponent<Slider>();
        setting.Fx = Obj("Sound", setting.transform).AddComponent<Slider>();
        setting.Efff = Obj("Effect", setting.transform).AddComponent<Toggle>();
        setting.Vibra = Obj("Vibration", setting.transform).AddComponent<Toggle>();
        setting.bt = Img("Login", setting.transform);
        // The two sprites for the Login image, one named login and one named logout.
        setting.imgBt = new[] { Sprite.Create("login"), Sprite.Create("logout") };
        menu.settingMenu = setting;

        // home buttons with their red dots, and the info card
        UpgradeButton upBt = Obj("UpgradeBt", home).AddComponent<UpgradeButton>();
        upBt.notiObj = Obj("RedDot", upBt.transform, false);
        // This shares the four ThanksUpgradeControl objects built in the upgrade loop; no copies
        // are made.
        upBt.upgradeItem = upgrades;
        SkillButton skBt = Obj("SkillBt", home).AddComponent<SkillButton>();
        skBt.ObjCheck = Obj("RedDot", skBt.transform, false);
        // The same SkillUIControl that the skill panel holds.
        skBt.skillUI = skillUI;
        GearButton gearBt = Obj("GearBt", home).AddComponent<GearButton>();
        gearBt.img = Obj("RedDot", gearBt.transform, false);
        infoGroundControl ground = Obj("InfoGround", home).AddComponent<infoGroundControl>();
        ground.lvText = Txt("Level", ground.transform);
        ground.nameText = Txt("Name", ground.transform);
        ground.bar = Img("ExpBar", ground.transform);
        ground.perText = Txt("Exp", ground.transform);
        ground.atk = Txt("Atk", ground.transform);
        ground.def = Txt("Def", ground.transform);
        ground.hp = Txt("Hp", ground.transform);
        ground.animator = ground.gameObject.AddComponent<Animator>();
        ground.trsImg = Obj("VipIcon", ground.transform).transform;
        menu.infogroud = ground;

        BuildSelectLevel(menu, canvas);

        menu.quitObj = Obj("Quit", canvas, false);
        menu.ratenow = Obj("RateNow", canvas, false);

        menu.Cv2 = Obj("Popups", canvas).transform;
        DailyBonusControl daily = Obj("DailyBonus", menu.Cv2, false).AddComponent<DailyBonusControl>();
        // Daily gold is fixed at 500 here; no gem amount is set in this method.
        daily.goldDaily = 500;
        daily.goldText = Txt("DailyGold", daily.transform);
        daily.gemText = Txt("DailyGem", daily.transform);
        daily.collectBt = Obj("Collect", daily.transform).AddComponent<Button>();
        menu.Dailybonus = daily;
        menu.spin = Obj("Spin", menu.Cv2, false).AddComponent<SpinControl>();
        VipUIControl vip = Obj("Vip", menu.Cv2, false).AddComponent<VipUIControl>();
        vip.nameText = Txt("VipName", vip.transform);
        vip.timeText = Txt("VipEnd", vip.transform);
        menu.vipUI = vip;
        menu.getToShop = Obj("GetoShop", menu.Cv2, false).AddComponent<GetoShopMenu>();
        NotiModeControl notiMode = Obj("NotiMode", menu.Cv2, false).AddComponent<NotiModeControl>();
        notiMode.t = Txt("Message", notiMode.transform);
        // Four messages for the NotiMode pop-up, in array order.
        notiMode.ListText = new[] {
            "Clear Normal mode to unlock Extreme mode.",
            "Clear Extreme mode to unlock Nightmare mode.",
            "Hellgate mode is coming soon.",
            "Coming soon."
        };
        menu.notiMode = notiMode;
        menu.Cv3 = Obj("Top", canvas).transform;

        // Called once every MenuControl field above is set, with the same canvas and menu.
        MenuShop.Build(canvas, menu);
        PlayerPrefabs.Build();
    }

    /// <summary>
    /// Builds the level-choice screen under one SelectLevel object and stores it twice on the menu:
    /// as sllv (its GameObject) and as Slmap (the component).
    /// </summary>
    static void BuildSelectLevel(MenuControl menu, Transform canvas)
    {
        SelectLevelControl sl = Obj("SelectLevel", canvas, false).AddComponent<SelectLevelControl>();
        menu.sllv = sl.gameObject;
        menu.Slmap = sl;
        string[] modes = { "Easy", "Normal", "Hard", "God" };
        // The sprites mode0 to mode3, one per entry of modes, in the same order as the four mode
        // images.
        sl.icSpr = Sprites("mode", 4);
        sl.nameString = modes;
        sl.ListMode = Obj("Modes", sl.transform);
        sl.ListModeObj = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            sl.ListModeObj[i] = Img(modes[i], sl.ListMode.transform);
        }
        sl.previous = Obj("Previous", sl.transform);
        sl.next = Obj("Next", sl.transform);

        bgUiSlmapControl bgimg = Obj("WorldBackground", sl.transform).AddComponent<bgUiSlmapControl>();
        bgimg.ListBg = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three world backgrounds, named World1 to World3.
            bgimg.ListBg[i] = Obj("World" + (i + 1), bgimg.transform);
        }
        bgimg.animator = bgimg.gameObject.AddComponent<Animator>();
        sl.bgimg = bgimg;

        StartUiControl stars = Obj("Stars", sl.transform).AddComponent<StartUiControl>();
        stars.bar = Obj("Bar", stars.transform).AddComponent<Slider>();
        stars.t = Txt("Count", stars.transform);
        stars.boxStar = new BoxStartControl[3];
        for (int i = 0; i < 3; i++)
        {
            BoxStartControl box = Obj("Box" + (i + 1), stars.transform).AddComponent<BoxStartControl>();
            // The three boxes need 10, 20 and 30 stars.
            box.countStar = 10 * (i + 1);
            box.t = Txt("Count", box.transform);
            box.openImg = Obj("Open", box.transform, false);
            stars.boxStar[i] = box;
        }
        sl.startStarUi = stars;

        sl.lvControl = new levelControl[10];
        for (int i = 0; i < 10; i++)
        {
            levelControl lv = Obj("Level" + (i + 1), sl.transform).AddComponent<levelControl>();
            // index is 1-based, so Level1 has index 1 and Level10 has index 10. Every level starts
            // in the normal map mode.
            lv.index = i + 1;
            lv.modeMap = "normal";
            lv.t = Txt("Label", lv.transform);
            lv.star = Obj("Stars", lv.transform);
            lv.StarImg = new Image[3];
            for (int s = 0; s < 3; s++)
            {
                lv.StarImg[s] = Img("Star" + (s + 1), lv.star.transform);
            }
            // Index 0 is the star sprite and index 1 is starOff.
            lv.StarSpr = new[] { Sprite.Create("star"), Sprite.Create("starOff") };
            lv.lockImg = Obj("Lock", lv.transform, false);
            sl.lvControl[i] = lv;
        }

        // One pop-up, reachable both as sl.popUp (its GameObject) and as menu.popup (the
        // component).
        PopUpSlLevelControl popup = LevelPopUp("PopUp", sl.transform);
        sl.popUp = popup.gameObject;
        menu.popup = popup;
    }

    // The level pop-up (PopUpSlLevelControl), in the menu's level choice and in the level scenes' HUD.
    public static PopUpSlLevelControl LevelPopUp(string name, Transform parent)
    {
        PopUpSlLevelControl popup = Obj(name, parent, false).AddComponent<PopUpSlLevelControl>();
        popup.imgPop = Img("Mode", popup.transform);
        popup.spr = Sprites("popup", 3);
        popup.txtLevel = Txt("Title", popup.transform);
        popup.goldreward = Txt("GoldReward", popup.transform);
        popup.expreward = Txt("ExpReward", popup.transform);
        popup.textMission = new Text[3];
        popup.starMission = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Mission i shows missions[i], and each mission line gets its own Star child.
            popup.textMission[i] = Txt("Mission" + (i + 1), popup.transform, missions[i]);
            popup.starMission[i] = Obj("Star", popup.textMission[i].transform, false);
        }
        string[] powerUps = { "PowerAttack", "PowerDefense", "PowerHealth", "PowerAuto" };
        popup.textCountItem = new Text[4];
        popup.ImgEff = new GameObject[4];
        popup.textItemPowerUp = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Each power-up gets a group named after it, holding a Count text and an On object.
            Transform p = Obj(powerUps[i], popup.transform).transform;
            popup.textCountItem[i] = Txt("Count", p);
            popup.ImgEff[i] = Obj("On", p, false);
        }
        // A separate loop makes the four PowerUpText texts as direct children of the pop-up, each
        // hidden as soon as it is made.
        for (int i = 0; i < 4; i++)
        {
            popup.textItemPowerUp[i] = Txt("PowerUpText" + (i + 1), popup.transform);
            popup.textItemPowerUp[i].gameObject.SetActive(false);
        }
        return popup;
    }

    /// <summary>
    /// Appends the index to the name: Sprites("popup", 3) gives popup0, popup1 and popup2. A count
    /// of 0 gives an empty array.
    /// </summary>
    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] s = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            s[i] = Sprite.Create(name + i);
        }
        return s;
    }

    /// <summary>
    /// Adds a UIMenuControl and an Animator to the same object and sets the control's animator
    /// field to that Animator.
    /// </summary>
    static UIMenuControl Panel(string name, Transform parent)
    {
        UIMenuControl p = Obj(name, parent, false).AddComponent<UIMenuControl>();
        p.animator = p.gameObject.AddComponent<Animator>();
        return p;
    }
}
