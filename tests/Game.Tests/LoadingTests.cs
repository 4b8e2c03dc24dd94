/*
 * Checks what the Loading scene saves on a first start and on a second one, the tip screen, and
 * how a saved VIP end time is read. The constructor empties PlayerPrefs, so each test's first Load
 * is a first start.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
    [Fact]
    public void FirstStartSavesTheNewPlayerAndAsksForTheTutorial()
    {
        Load("Loading");
        Assert.Equal(1, PlayerPrefs.GetInt("TheFirst"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelnv"));
        Assert.Equal("Dark Legend", PlayerPrefs.GetString("name"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("GamePlayTur", PlayerPrefs.GetString("nextscenes"));
        Assert.Equal(GameStatesControl.GameType.tutorial, GameStatesControl.Instance.gameType);
    }

    [Fact]
    public void SecondStartGoesToTheMenu()
    {
        Load("Loading");
        Restart();
        Assert.Equal("Menu", PlayerPrefs.GetString("nextscenes"));
        Assert.Equal(GameStatesControl.GameType.campaign, GameStatesControl.Instance.gameType);
        Assert.Equal(7, PlayerPrefs.GetInt("ftur"));
        Assert.Equal(1, PlayerPrefs.GetInt("TheFirst"));
    }

    [Fact]
    public void CallNextShowsATipFromTheList()
    {
        Load("Loading");
        Run("send LoadingControl CallNext");
        Assert.Contains("TIP: " + LoadingControl.Instance.ListTip[0], Show("Loading"));
        // Showing a tip also stops game time.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void AnExpiredVipCountsAsNoVip()
    {
        PlayerPrefs.SetInt("currentvip", 2);
        // With an end time of yesterday, vip 2 counts as 0. With tomorrow written between the two
        // restarts, the later start keeps vip 2.
        PlayerPrefs.SetString("timeendvip", System.DateTime.Now.AddDays(-1).ToString());
        Load("Loading");
        Assert.Equal(0, GameStatesControl.Instance.vipCur.idVip);
        Restart();
        PlayerPrefs.SetInt("currentvip", 2);
        PlayerPrefs.SetString("timeendvip", System.DateTime.Now.AddDays(1).ToString());
        Restart();
        Assert.Equal(2, GameStatesControl.Instance.vipCur.idVip);
    }
}
