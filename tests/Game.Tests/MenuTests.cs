/*
 * Starts the menu the way the program does and checks it through UI texts, MenuControl's fields
 * and PlayerPrefs. Most tests load once, write prefs, then call Restart and EnterMenu, so the
 * second start reads what the test wrote. Rules that depend on time are driven by the host's wait
 * command. Restarting again checks what was saved.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu, started as the program starts it: the Loading scene, then "Menu" on a second start.
public class MenuTests : GameTest
{
    static MenuControl Menu => MenuControl.Instance;

    /// <summary>
    /// Host.Find gives null for a missing path, so this throws instead of returning empty text.
    /// </summary>
    static string TextOf(string target) => Host.Find(target).GetComponent<Text>().text;

    // A saved game whose stamina was last counted now, then the menu.
    static void StartMenuWithStamina(float stamina)
    {
        Load("Loading");
        PlayerPrefs.SetFloat("stamina", stamina);
        // TimeStamina is written as the current UTC time, so no stamina has regenerated by the
        // time the menu opens.
        PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.ToString());
        Restart();
        EnterMenu();
    }

    [Fact]
    public void FirstMenuVisitShowsTheTutorialAndGives100Gold()
    {
        // The first start leads to the tutorial level, and Home leaves it for the first menu
        // visit. That visit pays 100 gold and sets ftur to 1; Escape does not open the quit dialog
        // while the tutorial shows.
        Load("Loading");
        LoadNext();
        Run("send InitUIPlayerControl Home Tutorial");
        EnterMenu();
        Assert.Contains("Welcome, hero!", Show("Top/tutorial"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("100", TextOf("GoldText"));
        Assert.Equal(1, PlayerPrefs.GetInt("ftur"));
        Run("key Escape");
        Assert.False(Menu.quitObj.activeSelf);
        Run("send TutorialMenu Close");
        Assert.Null(TutorialMenu.Instance);
    }

    [Fact]
    public void TheEndlessButtonOnlyShowsItsNotice()
    {
        StartMenu();
        // Only a notice appears, and nextscenes stays Menu.
        Run("send MenuControl EndLessMode");
        Assert.Equal("Endless mode is coming soon!", TextOf("Canvas/Popups/Notice/Message"));
        Assert.Equal("Menu", PlayerPrefs.GetString("nextscenes"));
    }

    [Fact]
    public void TheInventoryTutorialShowsAtItsStageOnly()
    {
        Load("Loading");
        Restart();
        // At ftur 3, opening the inventory shows its tutorial and moves ftur to 4, so a second
        // opening shows nothing.
        PlayerPrefs.SetInt("ftur", 3);
        EnterMenu();
        Run("send MenuControl InventoryBt true");
        Assert.Equal("Tap an item, then Equip to wear it.", TutorialMenu.Instance.t.text);
        Assert.Equal(4, PlayerPrefs.GetInt("ftur"));
        Run("send TutorialMenu Close", "send MenuControl CloseAllPanel", "send MenuControl InventoryBt true");
        Assert.Null(TutorialMenu.Instance);
    }

    [Fact]
    public void ALaterVisitOffersTheHotSaleOnceASessionAndTheDailyReward()
    {
        Load("Loading");
        PlayerPrefs.SetInt("tur", 2);
        // The private static isFirst is cleared through reflection, together with tur 2, before
        // the restart. The hot sale then shows Destroyer Set, an unpaid purchase closes it, and
        // the next visit does not offer it.
        typeof(MenuControl).GetField("isFirst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Restart();
        EnterMenu();
        Assert.Equal("Destroyer Set", TextOf("Top/HotSaleMenu/PackName"));
        Assert.True(Menu.Dailybonus.gameObject.activeSelf);
        Assert.Contains("OnPurchaseFailed", Run("send HotPackMenuControl BuyPack"));
        Assert.Null(Host.Find("HotSaleMenu"));
        Restart();
        EnterMenu();
        Assert.Null(Host.Find("HotSaleMenu"));
    }

    [Fact]
    public void TheDailyRewardIsCollectedOnceADay()
    {
        // VIP 2 with three days left makes the reward 500 gold and 20 gems. Today's short date is
        // saved, the button is disabled, a second Collect pays nothing, and the next visit hides
        // the panel.
        PlayerPrefs.SetInt("currentvip", 2);
        PlayerPrefs.SetString("timeendvip", DateTime.Now.AddDays(3).ToString());
        StartMenu();
        Run("send DailyBonusControl Collect");
        Assert.Equal(500f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(20f, PlayerPrefs.GetFloat("gem"));
        Assert.Equal(DateTime.Now.ToShortDateString(), PlayerPrefs.GetString("dailybonus"));
        Run("send MenuControl ActiveDailyBonus");
        Assert.False(Menu.Dailybonus.collectBt.interactable);
        Run("send DailyBonusControl Collect");
        Assert.Equal(500f, PlayerPrefs.GetFloat("gold"));
        Restart();
        EnterMenu();
        Assert.False(Menu.Dailybonus.gameObject.activeSelf);
    }

    [Fact]
    public void TheRatePromptShowsAtLevelTenWhenDueAndRateSavesIt()
    {
        Load("Loading");
        // With level 10 unlocked, the rate prompt shows and countrate becomes 5. Rate prints a
        // Play Store link and saves rate 1, so later visits show no prompt.
        PlayerPrefs.SetInt("unlocklevelnormal", 10);
        Restart();
        EnterMenu();
        Assert.True(Menu.ratenow.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("countrate"));
        Run("send RateNow SetActive false");
        Assert.False(Menu.ratenow.activeSelf);
        Assert.Contains("play.google.com", Run("send MenuControl Rate"));
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Restart();
        EnterMenu();
        Assert.False(Menu.ratenow.activeSelf);
    }

    [Fact]
    public void WhatOnlyAPaidPurchaseGivesIsRefusedToTapsAndEvents()
    {
        StartMenu();
        // Each call prints the refusal once, so splitting on it gives four pieces. VIP, gems and
        // the 150 stamina stay unchanged.
        string output = Run("send Canvas EndIapVip3", "send Canvas set_Gem 99999", "send Stamina changeStamina 600 true");
        Assert.Equal(3, output.Split("is given only by a paid purchase").Length - 1);
        Assert.Equal(0, PlayerPrefs.GetInt("currentvip"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("gem"));
        Assert.Equal(150f, PlayerPrefs.GetFloat("stamina"));
    }

    [Fact]
    public void PanelsOpenAndEscapeClosesTheTopOneElseTogglesTheQuitDialog()
    {
        StartMenu();
        Run("send DailyBonusControl Collect");
        // The panel opens with OnUi and the black overlay. Escape plays OutUi and hides the
        // overlay, but the panel turns off only on the EndOut clip event.
        Run("send MenuControl SkillBt false");
        Assert.Equal("OnUi", Menu.SkillPanel.animator.state);
        Assert.True(Menu.Black.activeSelf);
        Run("key Escape");
        Assert.Equal("OutUi", Menu.SkillPanel.animator.state);
        Assert.False(Menu.Black.activeSelf);
        Run("send Skill EndOut");
        Assert.False(Menu.SkillPanel.gameObject.activeSelf);
        Run("send MenuControl InventoryBt true", "key Escape");
        Assert.False(Menu.UIInventory.activeSelf);
        // With no panel open, Escape toggles the quit dialog.
        Run("key Escape");
        Assert.True(Menu.quitObj.activeSelf);
        Run("key Escape");
        Assert.False(Menu.quitObj.activeSelf);
        Assert.Contains("Application.Quit", Run("send MenuControl okeQuit"));
    }

    [Fact]
    public void UpgradingAStatCostsTheShownPriceAndRaisesItsLevel()
    {
        Load("Loading");
        PlayerPrefs.SetFloat("gold", 1000);
        Restart();
        EnterMenu();
        Run("send MenuControl UpgreadBt false");
        // Price and Next are read before buying. Gold then drops by that price, shields becomes 1,
        // and Next turns into Current at Lv.2.
        float price = float.Parse(TextOf("Upgrade/Shield/Price"));
        string next = TextOf("Upgrade/Shield/Next");
        Run("send Shield ClickBuyGold");
        Assert.Equal(1000 - price, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("shields"));
        Assert.Equal("Lv.2", TextOf("Upgrade/Shield/Level"));
        Assert.Equal(next, TextOf("Upgrade/Shield/Current"));
    }

    [Fact]
    public void TooLittleGoldOpensTheOutOfGoldPopup()
    {
        StartMenu();
        // With no gold, both the stat upgrade and the skill purchase open the out-of-gold popup,
        // and attacks stays 0 and skill1 stays 1.
        Run("send MenuControl UpgreadBt false", "send Attack ClickBuyGold");
        Assert.Equal("Not enough gold!", Menu.outOff.t.text);
        Assert.Equal(0f, PlayerPrefs.GetFloat("attacks"));
        Run("key Escape", "send MenuControl SkillBt false", "send SkillUIControl BuyGold");
        Assert.True(Menu.outOff.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("skill1"));
    }

    [Fact]
    public void UpgradingASkillAndAPassiveWithGold()
    {
        Load("Loading");
        PlayerPrefs.SetFloat("gold", 1000);
        PlayerPrefs.SetInt("ulPassiveskill1", 1);
        Restart();
        EnterMenu();
        // Each purchase costs 100. The first takes gold from 1000 to 900 for skill 1's second
        // level, which sets its cooldown to 29.5 and shows 300 as the next price. The second takes
        // gold to 800 for the passive, whose value becomes 4.
        Run("send MenuControl SkillBt false", "send SkillUIControl BuyGold");
        Assert.Equal(900f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(2, PlayerPrefs.GetInt("skill1"));
        Assert.Equal(29.5f, PlayerPrefs.GetFloat("skill1countdown"));
        Assert.Equal("Lv.2", TextOf("Skill/Info/Level"));
        Assert.Equal("300", TextOf("Skill/Info/Price"));
        Run("send SkillUIControl clickinforSkill 3", "send SkillUIControl BuyGold");
        Assert.Equal(800f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(2, PlayerPrefs.GetInt("Passiveskill1"));
        Assert.Equal(4f, PlayerPrefs.GetFloat("Passiveskill1value"));
        // opening the panel again keeps the values that were paid for
        Run("key Escape", "send Skill EndOut", "send MenuControl SkillBt false");
        Assert.Equal(10f, PlayerPrefs.GetFloat("skill1value"));
        Assert.Equal(4f, PlayerPrefs.GetFloat("Passiveskill1value"));
    }

    [Fact]
    public void TheMaxHpPassiveRaisesTheWholeHealth()
    {
        StartMenu();
        PlayerPrefs.SetInt("ulPassiveskill2", 1);
        Run("send MenuControl InventoryBt true");
        // Health is read before opening the skill panel sets Passiveskill2value to 2. The reloaded
        // health is then 1.02 times larger, rounded, so 500 would show 510.
        float health = float.Parse(TextOf("Stats/Health"));
        Run("send MenuControl SkillBt false", "send MenuControl InventoryBt true");
        Assert.Equal(2f, PlayerPrefs.GetFloat("Passiveskill2value"));
        Assert.Equal(Mathf.Round(health * 1.02f), float.Parse(TextOf("Stats/Health")));
    }

    [Fact]
    public void ALockedSkillShowsLockedAndCannotBeBought()
    {
        Load("Loading");
        PlayerPrefs.SetFloat("gold", 1000);
        Restart();
        EnterMenu();
        // Skill 2 stays locked below level 6, so its button is disabled and BuyGold leaves the
        // 1000 gold untouched.
        Run("send MenuControl SkillBt false", "send SkillUIControl clickinforSkill 1", "send SkillUIControl BuyGold");
        Assert.Equal("Locked", TextOf("Skill/Info/Price"));
        Assert.Equal("Unlock at level 6", TextOf("Skill/Info/Value"));
        Assert.False(Host.Find("Skill/Info/BuyBt").GetComponent<Button>().interactable);
        Assert.Equal(1000f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("skill2"));
    }

    [Fact]
    public void EachMenuVisitUnlocksTheNextSkillThatTheLevelAllows()
    {
        Load("Loading");
        // At level 11, each visit unlocks one more item: the first visit unlocks skill 2, the
        // second the first passive, and the third leaves skill 3 locked.
        PlayerPrefs.SetInt("levelnv", 11);
        Restart();
        EnterMenu();
        Assert.Equal(1, PlayerPrefs.GetInt("ulskill2"));
        Assert.Equal(0, PlayerPrefs.GetInt("ulPassiveskill1"));
        Restart();
        EnterMenu();
        Assert.Equal(1, PlayerPrefs.GetInt("ulPassiveskill1"));
        Restart();
        EnterMenu();
        Assert.Equal(0, PlayerPrefs.GetInt("ulskill3"));
    }

    [Fact]
    public void ChoosingAnOpenLevelShowsItsPopupWithItsStars()
    {
        Load("Loading");
        // Normal level 12 is open, with stars 1 and 3 of map 12 earned. On the second page, map 12
        // is labelled 2-2 and the stars read 2/30. Clicking it saves mapnormal12 and GamePlay 1,
        // and going back to the first page hides Previous.
        PlayerPrefs.SetInt("unlocklevelnormal", 12);
        PlayerPrefs.SetInt("countStarmapnormal12-1", 1);
        PlayerPrefs.SetInt("countStarmapnormal12-3", 1);
        PlayerPrefs.SetInt("countStarnormal12", 2);
        Restart();
        EnterMenu();
        Run("send MenuControl Campain false", "send SelectLevelControl OpenMode normal", "send SelectLevelControl Next");
        Assert.Equal("2-2", TextOf("Level2/Label"));
        Assert.Equal("2/30", TextOf("SelectLevel/Stars/Count"));
        Assert.NotNull(Host.Find("WorldBackground/World2"));
        Run("send Level2 ClickMe");
        Assert.Equal("LEVEL 2-2", TextOf("PopUp/Title"));
        Assert.True(Menu.popup.starMission[0].activeSelf);
        Assert.False(Menu.popup.starMission[1].activeSelf);
        Assert.True(Menu.popup.starMission[2].activeSelf);
        Assert.Equal("mapnormal12", PlayerPrefs.GetString("selectmap"));
        Assert.Equal("GamePlay 1", PlayerPrefs.GetString("nextscenes"));
        Run("send SelectLevelControl Previous");
        Assert.Null(Host.Find("SelectLevel/Previous"));
    }

    [Fact]
    public void ALockedLevelOrModeIsRefused()
    {
        StartMenu();
        // A fresh save opens only level 1, so Level2 is refused. Each closed mode shows its own
        // notice until unlocklevelhard is set, after which hard opens without one.
        Run("send MenuControl Campain false", "send Level2 ClickMe");
        Assert.False(Menu.popup.gameObject.activeSelf);
        Assert.Equal("mapnormal1", PlayerPrefs.GetString("selectmap"));
        Run("send SelectLevelControl OpenMode hard");
        Assert.Equal("Clear Normal mode to unlock Extreme mode.", Menu.notiMode.t.text);
        Run("key Escape");
        Assert.False(Menu.notiMode.gameObject.activeSelf);
        Run("send SelectLevelControl OpenMode god");
        Assert.Equal("Clear Extreme mode to unlock Nightmare mode.", Menu.notiMode.t.text);
        Run("send SelectLevelControl OpenMode hell");
        Assert.Equal("Hellgate mode is coming soon.", Menu.notiMode.t.text);
        PlayerPrefs.SetInt("unlocklevelhard", 1);
        Run("send NotiModeControl Deactive", "send SelectLevelControl OpenMode hard");
        Assert.False(Menu.notiMode.gameObject.activeSelf);
        Assert.Equal("hard", Menu.Slmap.lvControl[0].modeMap);
    }

    [Fact]
    public void APowerUpIsTakenFromStockOrRefusedWithoutIt()
    {
        Load("Loading");
        PlayerPrefs.SetInt("powerupAttack", 2);
        Restart();
        EnterMenu();
        // With two attack power-ups in stock, one tap selects attack and a second tap deselects
        // it. With no health power-up in stock, the tap is refused with the notice popup.
        Run("send MenuControl Campain false", "send Level1 ClickMe", "send PopUpSlLevelControl OnPOwerAttack");
        Assert.True(PowerUpControl.powerUpAttack);
        Assert.Equal("* Increase 20% damage.", TextOf("PopUp/PowerUpText1"));
        Run("send PopUpSlLevelControl OnPOwerHealths");
        Assert.False(PowerUpControl.powerUpHealths);
        Assert.True(Menu.notiEndless.gameObject.activeSelf);
        Run("send PopUpSlLevelControl OnPOwerAttack");
        Assert.False(PowerUpControl.powerUpAttack);
    }

    [Fact]
    public void PlayCostsTenStaminaAndLoadsTheLevel()
    {
        StartMenu();
        // A fresh save has 150 stamina, so Play leaves 140 and shows the loading screen with
        // GamePlay next.
        Run("send MenuControl Campain false", "send Level1 ClickMe", "send SelectLevelControl Play true");
        Assert.Equal(140f, PlayerPrefs.GetFloat("stamina"));
        Assert.Equal("140", TextOf("StaminaText"));
        Assert.True(LoadingControl.Instance.gameObject.activeSelf);
        Assert.Equal("GamePlay", PlayerPrefs.GetString("nextscenes"));
    }

    [Fact]
    public void PlayWithTooLittleStaminaOpensTheOutOfStaminaPopup()
    {
        // 5 stamina is less than the 10 that Play costs, so nothing is spent and the loading
        // screen stays hidden.
        StartMenuWithStamina(5);
        Run("send MenuControl Campain false", "send Level1 ClickMe", "send SelectLevelControl Play true");
        Assert.Equal(5f, PlayerPrefs.GetFloat("stamina"));
        Assert.True(Menu.outOff.gameObject.activeSelf);
        Assert.False(LoadingControl.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void StaminaRegeneratesAMinuteAPointUpTo150()
    {
        StartMenuWithStamina(147);
        // Stamina regains one point a minute. 121 seconds from 147 gives 149, and 120 more would
        // give 151 but stops at 150. A save last counted an hour ago at 30 opens at 90.
        Run("wait 121");
        Assert.Equal(149f, PlayerPrefs.GetFloat("stamina"));
        Run("wait 120");
        Assert.Equal(150f, PlayerPrefs.GetFloat("stamina"));
        Assert.Equal("150", TextOf("StaminaText"));
        PlayerPrefs.SetFloat("stamina", 30);
        PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.AddHours(-1).ToString());
        Restart();
        EnterMenu();
        Assert.Equal(90f, PlayerPrefs.GetFloat("stamina"));
    }

    [Fact]
    public void SettingsAreSavedAndShownAgain()
    {
        StartMenu();
        Run("send MenuControl settingBt");
        // Setting a control does not save it; the SettingMenu handlers do. A switched-off effect
        // or vibration is saved as 1.
        Run("send Music set_value 0.3", "send Sound set_value 0.6", "send Effect set_isOn false", "send Vibration set_isOn false");
        Run("send SettingMenu OnChangeMusic", "send SettingMenu OnChangeFX", "send SettingMenu ChangeEnableEff",
            "send SettingMenu ChangeEnableVibra");
        Assert.Equal(1, PlayerPrefs.GetInt("enableEff"));
        Assert.Equal(1, PlayerPrefs.GetInt("enableVibra"));
        Run("send SettingMenu Login");
        Restart();
        EnterMenu();
        Run("send MenuControl settingBt");
        Assert.Equal(0.3f, Menu.settingMenu.Music.value);
        Assert.Equal(0.6f, Menu.settingMenu.Fx.value);
        Assert.False(Menu.settingMenu.Efff.isOn);
        Assert.False(Menu.settingMenu.Vibra.isOn);
        // After Login and a reload, the sliders, the toggles and the button's sprite come back as
        // they were left.
        Assert.Equal(Menu.settingMenu.imgBt[0], Menu.settingMenu.bt.sprite);
    }

    [Fact]
    public void TheInfoCardShowsLevelNameAndExp()
    {
        Load("Loading");
        PlayerPrefs.SetInt("levelnv", 2);
        PlayerPrefs.SetFloat("exp", 50);
        Restart();
        EnterMenu();
        Assert.Equal("Lv 2", TextOf("InfoGround/Level"));
        Assert.Equal("Dark Legend", TextOf("InfoGround/Name"));
        // The bar fills to the saved 50 exp over the required exp computed here for level 2.
        // Clicking the card twice plays infoOpen and then infoClose.
        Assert.Equal(50f / Mathf.Round(4 * ((Mathf.Pow(3, 4.4f) + 5) / 5)), Menu.infogroud.bar.fillAmount);
        Run("send infoGroundControl ClickMe");
        Assert.Equal("infoOpen", Menu.infogroud.animator.state);
        Run("send infoGroundControl ClickMe");
        Assert.Equal("infoClose", Menu.infogroud.animator.state);
    }
}
