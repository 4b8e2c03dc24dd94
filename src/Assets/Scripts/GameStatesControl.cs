/*
 * Holder that lasts across scenes for the game state, game type and current VIP tier.
 */
using System;
using UnityEngine;
public class GameStatesControl : MonoBehaviour {
    public enum GameState { menu, playing, pause, win, winboss, gameover, tuTut }
    public enum GameType { pvp, campaign, trymode, tutorial, endless }
    public static GameStatesControl Instance;
    public GameState gameState;
    public GameType  gameType;
    public int       countDownGear;
    public VipInfo   vipCur;
    private void Awake () {
        Instance = this;
        DontDestroyOnLoad (gameObject);
        // A missing or past end time resets the tier to 0, and tier 2 would load the Resources
        // path Database/vip/vip2.
        if (!PlayerPrefs.HasKey ("timeendvip") || Convert.ToDateTime (PlayerPrefs.GetString ("timeendvip")) < DateTime.Now)
            PlayerPrefs.SetInt ("currentvip", 0);
        vipCur = Resources.Load<VipInfo> ("Database/vip/vip" + PlayerPrefs.GetInt ("currentvip"));
    }
}
