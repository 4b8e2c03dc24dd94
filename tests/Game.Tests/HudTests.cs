/*
 * Plays level scenes through the host's commands and checks the HUD by the text Show prints, by
 * animation state names and by saved prefs. Most tests start a campaign level with Play; the
 * win-screen tests go through WinLevel1 first. Clip events such as OutInit, OutSkill and OutDie
 * are sent by hand wherever the scene would wait on an animation.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The level scenes' HUD: the controls, a skill's cooldown on its button, pause, the win screen's rewarded ads; then the
// level-up panel holding the end buttons, the in-game set-piece offer, the hit counter.
public class HudTests : GameTest
{
    [Fact]
    public void UsingASkillGreysItsButtonForItsCooldown()
    {
        Play("mapnormal1");
        // After three seconds the fill is 0.9, and after 30.5 seconds in all the button is usable
        // again, which fits a 30-second cooldown.
        Run("send Player100 OutInit", "send Player100 OnCollisionEnter Ground", "send Canvas OnSkill1", "wait 3");
        string bt = Show("Canvas/Skill1Bt");
        Assert.Contains("Skill1Bt [not interactable]", bt);
        Assert.Contains("Gray fill=0.9", bt);
        Assert.Equal("Skill1", PlayerControl.Instance.anim.state);
        Run("send Player100 OutSkill", "wait 27.5");
        Assert.DoesNotContain("not interactable", Show("Canvas/Skill1Bt"));
    }

    [Fact]
    public void TheControlsMoveJumpAndAttack()
    {
        Play("mapnormal1");
        Run("send Player100 OutInit", "send Player100 OnCollisionEnter Ground", "send Canvas OnRightBt", "wait 0.2");
        Assert.Equal("Run", PlayerControl.Instance.anim.state);
        Run("send Canvas OutRightBt", "wait 0.2");
        Assert.Equal("Idle", PlayerControl.Instance.anim.state);
        Run("send Canvas OnAttackBt", "wait 0.1");
        Assert.Equal("Attack1", PlayerControl.Instance.anim.state);
        Run("send Canvas OutAttack", "send Player100 OutAttack1", "send Canvas JumpBt", "wait 0.1");
        Assert.Equal("Idle_Jump", PlayerControl.Instance.anim.state);
    }

    [Fact]
    public void EscapePausesTheLevelAndEscapeAgainResumesIt()
    {
        Play("mapnormal1");
        // The clock text read right after Escape must stay the same through five seconds of pause
        // and must move after resuming.
        Run("wait 2", "key Escape");
        string time = Show("Canvas/Time");
        Run("wait 5");
        Assert.Contains("PAUSE", Show("Canvas/Pause"));
        Assert.Equal(GameStatesControl.GameState.pause, GameStatesControl.Instance.gameState);
        Assert.Equal(time, Show("Canvas/Time"));
        Run("key Escape", "wait 2");
        Assert.Null(Host.Find("Canvas/Pause"));
        Assert.Equal(GameStatesControl.GameState.playing, GameStatesControl.Instance.gameState);
        Assert.NotEqual(time, Show("Canvas/Time"));
        // Once the player is dead, Escape no longer opens the pause panel.
        Run("send Player1Control hit 100000", "key Escape");
        Assert.Null(Host.Find("Canvas/Pause"));
    }

    [Fact]
    public void TheWinScreensRewardedAdsDoubleItsGoldAndExp()
    {
        WinLevel1();
        Run("send Win ActiveStar", "wait 2");
        float gold = PlayerPrefs.GetFloat("gold");
        // goldLevel is read before the ads are watched. Afterwards the screen shows twice the gold
        // and exp, the X2 buttons are gone, and the saved gold has risen by one more goldLevel, to
        // three decimal places.
        int levelGold = (int)GameManager.Instance.goldLevel;
        Run("send Win showAdGold", "send Win showAdExp", "wait 1");
        string win = Show("Canvas/Win");
        Assert.Contains("Gold \"" + 2 * levelGold + "  (+110)\"", win);
        Assert.Contains("Exp \"" + 2 * (int)GameManager.Instance.exp + "  (+105)\"", win);
        Assert.DoesNotContain("X2", win);
        Assert.Equal(gold + levelGold, PlayerPrefs.GetFloat("gold"), 3);
    }

    [Fact]
    public void TheLevelUpPanelHoldsTheEndButtonsUntilItIsClosed()
    {
        WinLevel1();
        Assert.True(GameManager.Instance.LevelUp);
        // While the level-up panel is open, Home leaves nextscenes at GamePlay and Inventory
        // leaves openinventory false. Once the panel is closed, Home sets Menu.
        Run("send Canvas Home Win", "send Canvas Inventory");
        Assert.Equal("GamePlay", PlayerPrefs.GetString("nextscenes"));
        Assert.False(MenuControl.openinventory);
        Run("send LevelUp Close", "send Canvas Home Win");
        Assert.Null(Host.Find("Canvas/LevelUp"));
        Assert.Equal("Menu", PlayerPrefs.GetString("nextscenes"));
    }

    [Fact]
    public void TheMissingSetPieceIsOfferedOnceAndOnlyAPaidPurchaseGivesIt()
    {
        // The player has an equipped weapon and helmet but no body armour. The first death brings
        // up the set-piece offer, and an unpaid BuyThis adds nothing.
        Load("Loading");
        GearBase w = new GearBase(), h = new GearBase();
        h.TypeGear = 1;
        w.indexImage = 4;
        h.indexImage = 5;
        AddGearControl.AddGear(w);
        AddGearControl.AddGear(h);
        AddGearControl.EquidWeapon(w, null);
        AddGearControl.EquidHelmet(h, null);
        Play("mapnormal1");
        Run("send Player1Control hit 100000", "send Player100 OutDie", "send SaleIventoryGameplay BuyThis");
        Assert.Contains("Offer", Show("Canvas/SaleIventoryGameplay"));
        Assert.Empty(AddGearControl.listbody.listbody);
        UnityPurchasing.PayForTests(true);
        // Once paid, the purchase adds exactly one body item, with image 4, and the popup shows
        // that item's name as its reward.
        try { Run("send SaleIventoryGameplay BuyThis"); }
        finally { UnityPurchasing.PayForTests(false); }
        GearBase armor = Assert.Single(AddGearControl.listbody.listbody);
        Assert.Equal(4, armor.indexImage);
        Assert.Contains("Reward\n    Img\n    Name \"" + CreateGearControl.Instance.ListNameBody[4] + "\"\n    Count \"x1\"", Show("Canvas/SaleIventoryGameplay"));
        // After closing the offer, replaying and dying again, the offer is not shown a second
        // time.
        Run("send SaleIventoryGameplay Close", "send Canvas RePlay Lose", "send Canvas Fight", "send LoadingControl OnChaneLevel");
        Run("send Player1Control hit 100000", "send Player100 OutDie");
        Assert.Null(Host.Find("SaleIventoryGameplay"));
    }

    [Fact]
    public void SkillStrikesCountHitsUntilAPause()
    {
        Play("mapnormal1");
        PoolPlayer.Instance.CreatePlayer("Skill1");
        // Three strikes close together show 3 HIT. After a 1.6-second gap the text is empty, and
        // the next strike starts the count again at 1.
        Run("send Skill1 CallGround 0", "send Skill1 CallGround 1", "wait 1", "send Skill1 CallGround 2");
        Assert.Contains("Hits \"3 HIT\"", Show("Canvas/HitText"));
        Run("wait 1.6");
        Assert.Equal("HitText\n", Show("Canvas/HitText"));
        Run("send Skill1 CallGround 3");
        Assert.Contains("Hits \"1 HIT\"", Show("Canvas/HitText"));
    }
}
