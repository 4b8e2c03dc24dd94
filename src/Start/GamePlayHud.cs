/*
 * Builds the level HUD under one canvas. Each created object is wired into the field of the
 * control that reads it, mostly InitUIPlayerControl. Build fills the canvas with help from
 * BuildWin, BuildLose and Gears; Register builds two standalone prefabs. The boss bar, end text,
 * end screens, level-up, pause, notice panels and gray overlays are created inactive for their
 * controls to show.
 */
using UnityEngine;
using UnityEngine.UI;
using static Builder;

// The HUD canvas of the level scenes, as their scene file held it: InitUIPlayerControl with every object it and
// the player read (texts, skill buttons, HP and exp bars, popups), the boss HP bar, the win and lose screens;
// and the Resources prefabs "noti" and "SaleIventoryGameplay". Blank sprites stand in for the art.
public static class GamePlayHud
{
    // Called by GamePlay.Build once GameManager is added (and Camera.main exists, read by InitUIPlayerControl.Start):
    // builds the canvas "Canvas" and sets gm.bosHp; returns the canvas. LevelUpControl sets GameManager.LevelUp
    // (a field); SaleInventoryIngame needs an IapControl in the scene.
    public static GameObject Build(GameManager gm)
    {
        GameObject cv = new GameObject("Canvas");
        InitUIPlayerControl ui = cv.AddComponent<InitUIPlayerControl>();
        ui._TitleMapText = Txt("TitleMap", cv);
        ui._StageText = Txt("Stage", cv);
        ui._MissionText = Txt("Mission", cv);
        ui._TimeText = Txt("Time", cv);
        ui._lvText = Txt("Level", cv);
        ui._nameText = Txt("Name", cv);

        // The HP and exp displays are each a control with an Img "Bar" and a Txt.
        hpPlayerControl hp = Obj("HpPlayer", cv).AddComponent<hpPlayerControl>();
        hp.bar = Img("Bar", hp.gameObject);
        hp.t = Txt("Hp", hp.gameObject);
        ExpPlayerControl exp = Obj("ExpPlayer", cv).AddComponent<ExpPlayerControl>();
        exp.bar = Img("Bar", exp.gameObject);
        exp.t = Txt("Exp", exp.gameObject);
        // Created hidden. GamePlay later parents BossIntro under this object, through gm.bosHp.
        GameObject boss = Obj("BossHp", cv, false);
        gm.bosHp = boss.AddComponent<BossHpControl>();
        gm.bosHp.bar = Img("Bar", boss);
        gm.bosHp.t = Txt("Hp", boss);

        // Index 0 is the lock sprite, then skills 1 to 3.
        ui.SkillSpr = new Sprite[] { Sprite.Create("SkillLock"), Sprite.Create("Skill1"), Sprite.Create("Skill2"), Sprite.Create("Skill3") };
        ui.SkillImg = new Image[3];
        ui.PassiveSkillImg = new Image[3];
        // Four cooldown slots against three icons and three passive images: the extra slot is the
        // dash button.
        ui.GraySkill = new GrayUISkillControl[4];
        for (int i = 0; i < 4; i++)
        {
            // Loop steps 0 to 2 make Skill1Bt to Skill3Bt with an icon; step 3 makes DashBt with
            // no icon.
            GameObject bt = Obj(i < 3 ? "Skill" + (i + 1) + "Bt" : "DashBt", cv);
            ui.GraySkill[i] = bt.AddComponent<GrayUISkillControl>();
            ui.GraySkill[i].button = bt.AddComponent<Button>();
            if (i < 3)
                ui.SkillImg[i] = Img("Icon", bt);
            // Created inactive; GrayUISkillControl.CallActive shows it and disables the button.
            ui.GraySkill[i].gray = Img("Gray", bt, false);
        }
        for (int i = 0; i < 3; i++)
        {
            ui.PassiveSkillImg[i] = Img("Passive" + (i + 1), cv);
        }
        // The Circle object is nested inside a Joystick object.
        ui.CircleMove = Obj("Circle", Obj("Joystick", cv));
        ui.AutoPlayBt = Obj("AutoPlay", cv, false);
        // A one-button array, hidden until BootButton.Init shows it.
        ui.bootBt = new BootButton[] { Obj("Boost", cv, false).AddComponent<BootButton>() };
        ui.mauAnimator = Obj("Mau", cv).AddComponent<Animator>();

        ui.hitTextControl = Obj("HitText", cv).AddComponent<HitTextControl>();
        ui.hitTextControl.t = Txt("Hits", ui.hitTextControl.gameObject);
        ui.textAnim = Obj("TextEnd", cv, false).AddComponent<TextEndControl>();
        // The order Clear, Death, TimeOut gives indexes 0, 1 and 2 for TextEndControl.init.
        ui.textAnim.ListText = new GameObject[] {
            Txt("Clear", ui.textAnim.gameObject, "STAGE CLEAR").gameObject,
            Txt("Death", ui.textAnim.gameObject, "YOU DIED").gameObject,
            Txt("TimeOut", ui.textAnim.gameObject, "TIME OUT").gameObject };

        ui.Black = Img("Black", cv, false).gameObject;
        ui.win = BuildWin(cv);
        ui.lose = BuildLose(cv);
        // The level-up panel starts hidden; LevelUpControl.Init fills these texts and opens it.
        ui.lvUp = Obj("LevelUp", cv, false).AddComponent<LevelUpControl>();
        ui.lvUp.lvText = Txt("Level", ui.lvUp.gameObject);
        ui.lvUp.expBar = Img("ExpBar", ui.lvUp.gameObject);
        ui.lvUp.damageText = Txt("Damage", ui.lvUp.gameObject);
        ui.lvUp.defText = Txt("Defense", ui.lvUp.gameObject);
        ui.lvUp.hpText = Txt("HP", ui.lvUp.gameObject);
        ui.popUpnext = Menu.LevelPopUp("PopUpNext", cv.transform);

        // Hidden until PausePopUp.ActiveObject.
        ui.pausePopUp = Obj("Pause", cv, false).AddComponent<PausePopUp>();
        Txt("Title", ui.pausePopUp.gameObject, "PAUSE");
        ui.notisl = Obj("Notice", cv, false).AddComponent<notiEnless>();
        ui.notisl.t = Txt("Text", ui.notisl.gameObject);
        ui.outof = Obj("OutOfGold", cv, false).AddComponent<OutOffGoldControl>();
        ui.outof.t = Txt("Text", ui.outof.gameObject);
        return cv;
    }

    /// <summary>
    /// The win screen has three mission texts with animators and three hidden stars, the reward
    /// texts, the x2 objects and five gear slots.
    /// </summary>
    static winUiControl BuildWin(GameObject cv)
    {
        winUiControl win = Obj("Win", cv, false).AddComponent<winUiControl>();
        win.Star = new GameObject[3];
        win.mission = new Animator[3];
        for (int i = 0; i < 3; i++)
        {
            win.mission[i] = Txt("Mission" + (i + 1), win.gameObject, Menu.missions[i]).gameObject.AddComponent<Animator>();
            win.Star[i] = Img("Star" + (i + 1), win.gameObject, false).gameObject;
        }
        // The order is Exp, Gold, Time; expAnim goes on t[0] and goldAnim on t[1], so a reorder
        // must move both.
        win.t = new Text[] { Txt("Exp", win.gameObject), Txt("Gold", win.gameObject), Txt("Time", win.gameObject) };
        win.expAnim = win.t[0].gameObject.AddComponent<Animator>();
        win.goldAnim = win.t[1].gameObject.AddComponent<Animator>();
        win.rewardGold = Obj("X2Gold", win.gameObject);
        win.rewardExp = Obj("X2Exp", win.gameObject);
        win.doG = Gears(win.gameObject);
        return win;
    }

    /// <summary>
    /// Same texts, x2 objects and gear slots as the win screen, without missions, stars or text
    /// animators.
    /// </summary>
    static LoseUiControl BuildLose(GameObject cv)
    {
        LoseUiControl lose = Obj("Lose", cv, false).AddComponent<LoseUiControl>();
        lose.t = new Text[] { Txt("Exp", lose.gameObject), Txt("Gold", lose.gameObject), Txt("Time", lose.gameObject) };
        lose.rewardGold = Obj("X2Gold", lose.gameObject);
        lose.rewardExp = Obj("X2Exp", lose.gameObject);
        lose.doG = Gears(lose.gameObject);
        return lose;
    }

    /// <summary>
    /// Five gear slots, each with the image, name and hidden "Next" object that UIGearEndGame.Init
    /// sets.
    /// </summary>
    static UIGearEndGame[] Gears(GameObject screen)
    {
        UIGearEndGame[] doG = new UIGearEndGame[5];
        for (int i = 0; i < doG.Length; i++)
        {
            doG[i] = Obj("Gear" + (i + 1), screen).AddComponent<UIGearEndGame>();
            doG[i].img = Img("Img", doG[i].gameObject);
            doG[i].Name = Txt("Name", doG[i].gameObject);
            doG[i].next = Obj("Next", doG[i].gameObject, false);
        }
        return doG;
    }

    /// <summary>
    /// Builds the two prefabs separately; Build does not call this.
    /// </summary>
    public static void Register()
    {
        GameObject noti = Prefab.New("noti");
        notiEndgame n = noti.AddComponent<notiEndgame>();
        // Four tips, for indexes 0 to 3 of notiEndgame.Init.
        n.ListNoti = new GameObject[] {
            Txt("Dash", noti, "Tip: dash through enemies to dodge their attacks.").gameObject,
            Txt("Upgrade", noti, "Tip: upgrade your attack, defense and health in the menu.").gameObject,
            Txt("Gear", noti, "Tip: equip and upgrade better gear in the inventory.").gameObject,
            Txt("PowerUp", noti, "Tip: take power-ups before a hard level.").gameObject };
        Resources.Register("noti", noti);

        GameObject sale = Prefab.New("SaleIventoryGameplay");
        SaleInventoryIngame s = sale.AddComponent<SaleInventoryIngame>();
        s.offer = Obj("Offer", sale);
        s.img = Img("Img", s.offer);
        s.nameText = Txt("Name", s.offer);
        s.priceText = Txt("Price", s.offer, "1.99$");
        // The offer shows first; the reward part, with its image, name and count, starts hidden.
        s.reward = Obj("Reward", sale, false);
        s.rewardImg = Img("Img", s.reward);
        s.rewardName = Txt("Name", s.reward);
        s.rewardCount = Txt("Count", s.reward);
        Resources.Register("SaleIventoryGameplay", sale);
    }
}
