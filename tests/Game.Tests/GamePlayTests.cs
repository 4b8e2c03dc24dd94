/*
 * Each test starts a scene through the GameTest helpers and drives it with host command lines such
 * as send, key and wait. It then reads back the printed screen from Show, the values the game
 * saved in PlayerPrefs and fields of its singletons such as GameManager.Instance. Several tests
 * reach the next scene by sending OnChaneLevel to LoadingControl and waiting a tenth of a second.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

// The level scenes: waves, kills and drops, bosses, win and lose, the after-level buttons, the tutorial and the
// trial level; then the exp curve, the strength of an enemy that E16 throws in, and E4's jump speed.
public class GamePlayTests : GameTest
{
    [Fact]
    public void PlayingLevelOneShowsTheMapAndBringsTheFirstWave()
    {
        Play("mapnormal1");
        string hud = Show("Canvas");
        Assert.Contains("TitleMap \"LEVEL 1-1\"", hud);
        // The mission text has a space before its closing quote, so the check keeps that space.
        Assert.Contains("Stage \"Wave 1/3\"", hud);
        Assert.Contains("Mission \"Kill All Enemies: 0/3 \"", hud);
        // wait 3.5 runs 210 frames; by then the clock reads 02:57 and E1 and E2 are under the
        // enemy object.
        Run("wait 3.5");
        Assert.Contains("Time \"02:57\"", Show("Canvas/Time"));
        string enemies = Show("enemy");
        Assert.Contains("E1", enemies);
        Assert.Contains("E2", enemies);
        Assert.Equal(GameStatesControl.GameState.playing, GameStatesControl.Instance.gameState);
    }

    [Fact]
    public void ClearingAWaveGivesExpAndDropsThenTheNextWaveComes()
    {
        Play("mapnormal1");
        // Four seconds, 240 frames, is longer than the 3.5 after which the test above already
        // finds wave one's enemies.
        Run("wait 4");
        Kill("E1");
        // One kill saves 4 exp; after wave one's three kills the level's exp is 12, that is 3 × 4.
        Assert.Equal(4f, PlayerPrefs.GetFloat("exp"));
        Assert.Contains("gold", Show("item"));
        Assert.Contains("do", Show("item"));
        Assert.Contains("soul", Show("effect"));
        Kill("E2", "E1");
        // Once wave one is cleared, a GO > prompt shows. Four seconds later that prompt is gone,
        // wave 2/3 is up and the camera sits at x = 20. Host.Find gives null for an object that is
        // inactive as well as for one that is missing.
        Assert.Contains("Kill All Enemies: 3/3 Complete!", Show("Canvas/Mission"));
        Assert.Contains("GO >", Show("Canvas/Go"));
        Assert.Equal(3, GameManager.Instance.countEDie);
        Assert.Equal(12f, GameManager.Instance.exp);
        Run("wait 4");
        Assert.Contains("Stage \"Wave 2/3\"", Show("Canvas/Stage"));
        Assert.Null(Host.Find("Canvas/Go"));
        Assert.Equal(20f, Camera.main.transform.position.x);
        Assert.Contains("E3", Show("enemy"));
    }

    [Fact]
    public void PickingUpGoldAndGearAddsThemToTheLevel()
    {
        Play("mapnormal1");
        Run("wait 4");
        Kill("E1");
        // The host turns each argument into the parameter's type by finding the active object with
        // that name, so the player takes whichever gold or do is found first.
        Run("send Player100 OnTriggerEnter gold", "send Player100 OnTriggerEnter do");
        // One gold pickup adds 0.8 to the level's gold, compared to three decimals as a float,
        // while the floating text shows +1.
        Assert.Equal(0.8f, GameManager.Instance.goldLevel, 3);
        Assert.Contains("TextGold \"+1\"", Show("effect"));
        Assert.DoesNotContain("gold", Show("item"));
        // The do pickup adds exactly one gear, and it must be one of the weapons that
        // AddGearControl lists.
        Assert.Single(GameManager.Instance.gbase);
        Assert.Contains(GameManager.Instance.gbase[0], AddGearControl.listweapon.listweapon);
    }

    [Fact]
    public void DashingLeavesFrozenAfterImagesThatVanish()
    {
        Play("mapnormal1");
        // Within 0.1 s, which is 6 frames, the player is dashing and the after-image
        // Player_Clone100 holds an Animator stopped on Dash with speed 0.
        Run("send Player100 OutInit", "send Canvas DashBt", "wait 0.1");
        Assert.Equal(PlayerControl.PlayerState.dash, PlayerControl.Instance.playerState);
        Animator image = Host.Find("Player_Clone100").GetComponentInChildren<Animator>();
        Assert.Equal("Dash", image.state);
        Assert.Equal(0f, image.speed);
        // Setting idle by hand ends the dash, so the check that the after-image is gone half a
        // second later can run.
        PlayerControl.Instance.playerState = PlayerControl.PlayerState.idle;
        Run("wait 0.5");
        Assert.Null(Host.Find("Player_Clone100"));
    }

    [Fact]
    public void WinningSavesGoldExpStarsAndTheNextLevel()
    {
        WinLevel1();
        // The gold line is the level's whole gold, two spaces, then (+110), and the save holds the
        // exact level gold plus 110. Winning level 1 also leaves levelnv 3, three stars on
        // normal1, normal unlock 2 and mapnormal2 selected.
        Run("send Win ActiveStar", "wait 2");
        string win = Show("Canvas/Win");
        Assert.Contains("Star3", win);
        Assert.Contains("Gold \"" + (int)GameManager.Instance.goldLevel + "  (+110)\"", win);
        Assert.Equal(GameManager.Instance.goldLevel + 110, PlayerPrefs.GetFloat("gold"), 3);
        Assert.Equal(3, PlayerPrefs.GetInt("levelnv"));
        Assert.Contains("Level \"LEVEL 3\"", Show("Canvas/LevelUp"));
        Assert.Equal(3, PlayerPrefs.GetInt("countStarnormal1"));
        Assert.Equal(2, PlayerPrefs.GetInt("unlocklevelnormal"));
        Assert.Equal("mapnormal2", PlayerPrefs.GetString("selectmap"));
    }

    [Fact]
    public void DyingShowsTheLoseScreenWithTheLootAndSavesTheLevelsGoldThatItsAdDoubles()
    {
        Play("mapnormal1");
        Run("wait 4");
        Kill("E1", "E2", "E1");
        // Nine rounds of both pickups; each send takes whichever active object with that name it
        // finds first.
        for (int i = 0; i < 9; i++)
            Run("send Player100 OnTriggerEnter gold", "send Player100 OnTriggerEnter do");
        // A hit of 100000 kills the player at once, giving gameover and YOU DIED; OutDie then
        // opens the lose screen.
        Run("send Player1Control hit 100000");
        Assert.Contains("YOU DIED", Show("Canvas/TextEnd"));
        Assert.Equal(GameStatesControl.GameState.gameover, GameStatesControl.Instance.gameState);
        Run("send Player100 OutDie");
        string lose = Show("Canvas/Lose");
        Assert.Contains("Exp \"12\"", lose);
        GearBase g = GameManager.Instance.gbase[0];
        // Show indents each depth by two spaces, hence the four-space lines. The first slot shows
        // an image and the gear's name, and the slot after the last gear has an empty name
        // followed by Next.
        Assert.Contains("Gear1\n    Img\n    Name \"" + CreateGearControl.Instance.ListNameWeapon[g.indexImage] + "\"", lose);
        Assert.Contains("Gear" + (GameManager.Instance.gbase.Count + 1) + "\n    Name \"\"\n    Next", lose);
        // For example, with goldLevel 7.2 the lose screen shows Gold "7" and the save holds 7.2.
        // The ad then shows 14 and adds 7 to the save, making 14.2.
        int levelGold = (int)GameManager.Instance.goldLevel;
        Assert.Contains("Gold \"" + levelGold + "\"", lose);
        Assert.Equal(GameManager.Instance.goldLevel, PlayerPrefs.GetFloat("gold"), 3);
        Run("send Lose showAdGold");
        Assert.Contains("Gold \"" + 2 * levelGold + "\"", Show("Canvas/Lose"));
        Assert.Equal(GameManager.Instance.goldLevel + levelGold, PlayerPrefs.GetFloat("gold"), 3);
    }

    [Fact]
    public void TheTimerRunningOutLosesTheLevel()
    {
        Play("mapnormal1");
        // 185 s is 11100 frames; by then the clock has stopped at 00:00 and the level has ended as
        // TIME OUT with the player dead.
        Run("wait 185");
        Assert.Contains("Time \"00:00\"", Show("Canvas/Time"));
        Assert.Contains("TIME OUT", Show("Canvas/TextEnd"));
        Assert.Equal(PlayerControl.PlayerState.die, PlayerControl.Instance.playerState);
    }

    [Fact]
    public void UpgradeAfterALevelOpensTheMenusUpgradePanel()
    {
        Play("mapnormal1");
        // Upgrade from the lose screen sets the next scene to Menu. Once the menu loads it opens
        // its upgrade panel and clears openUpgrade.
        Run("send Player1Control hit 100000", "send Player100 OutDie", "send Canvas Upgrade");
        Assert.Equal("Menu", PlayerPrefs.GetString("nextscenes"));
        Run("send LoadingControl OnChaneLevel", "wait 0.1");
        Assert.True(MenuControl.Instance.UpgradePanel.gameObject.activeSelf);
        Assert.False(MenuControl.openUpgrade);
    }

    [Fact]
    public void NextAndReplayLoadTheirLevel()
    {
        WinLevel1();
        Run("send LevelUp Close", "send Canvas Next", "send Canvas Fight", "send LoadingControl OnChaneLevel", "wait 0.1");
        Assert.Contains("LEVEL 1-2", Show("Canvas/TitleMap"));
        // RePlay takes the Lose object as its argument. With Fight it keeps GamePlay as the next
        // scene and mapnormal2 as the map, so level 1-2 loads again.
        Run("send Player1Control hit 100000", "send Player100 OutDie", "send Canvas RePlay Lose", "send Canvas Fight");
        Assert.Equal("GamePlay", PlayerPrefs.GetString("nextscenes"));
        Run("send LoadingControl OnChaneLevel", "wait 0.1");
        Assert.Contains("LEVEL 1-2", Show("Canvas/TitleMap"));
        Assert.Equal("mapnormal2", PlayerPrefs.GetString("selectmap"));
    }

    [Fact]
    public void NextAfterTheTenthLevelAsksForTheNextWorld()
    {
        // From the tenth normal map, Next points to the scene GamePlay 1 instead of to another
        // map.
        Play("mapnormal10");
        GameManager.Instance.Next();
        Assert.Equal("GamePlay 1", PlayerPrefs.GetString("nextscenes"));
    }

    [Fact]
    public void ABossStopsTimeUntilItsIntroAndItsBarFallsAsItIsHit()
    {
        // When the boss comes, timeScale is 0, which freezes frame time, until des on the intro's
        // animator sets it back to 1.
        ClearTwoWaves("mapnormal10");
        Assert.Equal(0f, Time.timeScale);
        Run("send UIBossnimator des");
        Assert.Equal(1f, Time.timeScale);
        // Show omits a fill of 1, so the bar appears only once a hit of 1000 drops it to 0.9.
        Run("send Boss1 hit 1000 true false");
        Assert.Contains("Bar fill=0.9", Show("Canvas/BossHp"));
        Run("send Boss1 CallBullet");
        Assert.Contains("BulletBoss1", Show("enemy"));
        Kill("Boss1");
        Assert.DoesNotContain("BulletBoss1", Show("enemy"));
        Assert.Contains("Kill All Enemies: 1/3", Show("Canvas/Mission"));
    }

    [Fact]
    public void TheTutorialAdvancesThroughTheFlagAndTwoWavesThenGoesToTheMenu()
    {
        // Loading, then the next scene, opens the tutorial. The MoveTur trigger, one kill, another
        // kill and four seconds lead back to the menu with no gold saved.
        Load("Loading");
        LoadNext();
        Assert.Contains("walk to the flag", Show("Canvas/Tutorial"));
        Assert.Equal(GameStatesControl.GameState.tuTut, GameStatesControl.Instance.gameState);
        Run("send Player100 OnTriggerEnter MoveTur", "wait 1");
        Assert.Contains("ATTACK", Show("Canvas/Tutorial"));
        Kill("E1");
        Run("wait 1");
        Assert.Contains("SKILLS", Show("Canvas/Tutorial"));
        Kill("E2");
        Run("wait 4");
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("Menu", PlayerPrefs.GetString("nextscenes"));
        Assert.Equal(GameStatesControl.GameType.campaign, GameStatesControl.Instance.gameType);
        Assert.Contains("TIP", Show("Loading"));
        EnterMenu();
        Assert.Contains("Welcome, hero!", Show("Top/tutorial"));
    }

    [Fact]
    public void DyingInTheTutorialGoesToTheMenu()
    {
        Load("Loading");
        LoadNext();
        Run("send Player100 OnTriggerEnter MoveTur");
        // Dying in the tutorial skips the lose screen and goes straight to the menu.
        Run("send Player1Control hit 100000", "send Player100 OutDie");
        Assert.Null(Host.Find("Canvas/Lose"));
        Assert.Equal("Menu", PlayerPrefs.GetString("nextscenes"));
    }

    [Fact]
    public void TryingAHotSaleSetArmsItsWeaponInTheTrialLevelThenTheMenuOffersTheSetOnce()
    {
        StartMenu();
        // Trying hot sale 1 opens the trial level, where sending Slash1 makes a Slash1-5 appear
        // under the player.
        Run("send Canvas ShowInven", "send HotSaleMenu Init 1", "send HotSaleMenu Try");
        LoadNext();
        Run("wait 4", "send Player100 CreateSlashAttck Slash1");
        Assert.NotNull(Host.Find("Player100/Slash1-5"));
        Kill("E1");
        Run("wait 4");
        // The trial's next wave holds five enemies, and the trial's timer text stays empty.
        Assert.Equal(5, PoolManager.Pools["enemy"].GetComponentsInChildren<EnemyBase>().Length);
        Assert.Equal("", Host.Find("Canvas/Time").GetComponent<UnityEngine.UI.Text>().text);
        // Escape pauses and Home leaves. The menu then offers Purple Set, none of the tried
        // weapons are saved, and after Restart the offer no longer appears.
        Run("key Escape", "send InitUIPlayerControl Home Pause");
        EnterMenu();
        Assert.Contains("\"Purple Set\"", Show("Top/HotSaleMenu"));
        Assert.False(PlayerPrefs.HasKey("listweapon"));
        Restart();
        EnterMenu();
        Assert.Null(Host.Find("HotSaleMenu"));
    }

    [Fact]
    public void ExpRaisesTheLevelOnTheCurveAndOnlyKillsCountForTheLevel()
    {
        Play("mapnormal1");
        // Level 1 needs 21 exp: 20 leaves it at 1, and one more reaches 2 with 0 left. From 2, 105
        // reaches 3 and 361 reaches 4, leaving 7. The level's exp is 21, which is 20 + 1, so the
        // call passing true adds nothing to it.
        GameManager.Instance.ChangeExp(20, false);
        Assert.Equal(1, PlayerPrefs.GetInt("levelnv"));
        GameManager.Instance.ChangeExp(1, false);
        Assert.Equal(2, PlayerPrefs.GetInt("levelnv"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("exp"));
        GameManager.Instance.ChangeExp(105 + 361 + 7, true);
        Assert.Equal(4, PlayerPrefs.GetInt("levelnv"));
        Assert.Equal(7f, PlayerPrefs.GetFloat("exp"));
        Assert.Equal(21f, GameManager.Instance.exp);
        Assert.Contains("EXP: 7/", Show("Canvas/ExpPlayer"));
    }

    [Fact]
    public void AnEnemyThatE16ThrowsInHasTheStrengthOfItsLevel()
    {
        Play("mapnormal1");
        float x = PlayerControl.Instance.transform.position.x;
        // E16 is spawned 5 units right of the player with 5 as the second Init argument. Between
        // StartCallE and StopCallE it throws in an E15, which must match the hp and damage of an
        // E15 spawned directly with the same argument.
        PoolManager.Pools["enemy"].Spawn("E16").GetComponent<EnemyBase>().Init(x + 5, 5);
        Run("send E16 StartCallE", "wait 0.25", "send E16 StopCallE");
        EnemyBase thrown = Host.Find("E15").GetComponent<EnemyBase>();
        EnemyBase walker = PoolManager.Pools["enemy"].Spawn("E15").GetComponent<EnemyBase>();
        walker.Init(x + 8, 5);
        Assert.Equal(walker.hp, thrown.hp);
        Assert.Equal(walker.damage, thrown.damage);
    }

    [Fact]
    public void E4sJumpAttackSpeedIsTheDistanceClampedToSix()
    {
        Play("mapnormal1");
        float x = PlayerControl.Instance.transform.position.x;
        EnemyBase e4 = PoolManager.Pools["enemy"].Spawn("E4").GetComponent<EnemyBase>();
        // 20 units right of the player in attack state, the jump speed is the distance 20 clamped
        // to 6. Over one second of 60 frames it moves about 6 units left, to x + 14.
        e4.Init(x + 20, 1);
        e4.enemyState = EnemyBase.EnemyState.attack;
        Run("send E4 AddForceAttack", "wait 1");
        Assert.InRange(e4.transform.position.x, x + 13.8f, x + 14.1f);
    }
}
