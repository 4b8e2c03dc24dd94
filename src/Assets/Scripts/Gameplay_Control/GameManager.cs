/*
 * Runs one gameplay scene. Awake records the half-screen sizes from the main camera and marks play
 * as started. Start spawns the player from saved body, weapon and helmet choices. During play it
 * spawns pooled floating texts, rolls gear drops and folds earned experience into the saved level,
 * while Next and the menu methods set nextscenes before LoadingControl moves on.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public GameObject go;
    public BossHpControl bosHp;
    public Transform posPlayer;
    public float ScreenWidth;
    public float ScreenHeight;
    public float goldLevel;
    public float exp;
    public float expLevel;
    public int countEDie;
    public float perDo;
    public List<GearBase> gbase = new List<GearBase>();
    public bool LevelUp;

    void Awake()
    {
        Instance = this;
        // Both values are negative: orthographic size 5 on 1920x1080 gives ScreenHeight -5 and
        // ScreenWidth about -8.89.
        ScreenHeight = -Camera.main.orthographicSize;
        ScreenWidth = ScreenHeight * Screen.width / Screen.height;
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.playing;
    }

    void Start()
    {
        Transform player = PoolPlayer.Instance.CreatePlayer("Player" + PlayerPrefs.GetInt("indexbody"));
        player.parent = null;
        // In try mode any indexGeartry other than 100 picks gear id 11, 14, 13 or 12 for indexes 0
        // to 3.
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.trymode && MenuControl.indexGeartry != 100)
            player.GetComponent<PlayerControl>().wp = CreateGearControl.Instance.CreateGear(new[] { 11, 14, 13, 12 }[MenuControl.indexGeartry], 0, 101);
        player.GetComponent<PlayerControl>().Init(PlayerPrefs.GetInt("indexweapon"), PlayerPrefs.GetInt("indexhelmet"), posPlayer.position);
    }

    void CreateText(string name, Vector3 pos, string value)
    {
        Transform t = PoolManager.Pools["effect"].Spawn(name);
        t.position = pos;
        t.GetComponent<Text>().text = value;
        StartCoroutine(DesText(t));
    }

    IEnumerator DesText(Transform t)
    {
        yield return new WaitForSeconds(1f);
        PoolManager.Pools["effect"].Despawn(t);
    }

    public void CreateTextHp(Transform pos, float value, bool isCrit = false, bool isPlayer = false)
    {
        // A negative value prints Immune, and otherwise the value is truncated, so 12.7 shows 12;
        // the player prefab takes priority over the crit one.
        CreateText(isPlayer ? "TextHpPlayer" : (isCrit ? "TextHpCrit" : "TextHp"), pos.position, value < 0 ? "Immune" : "" + (int)value);
    }

    public void CreateTextGold(float value, Vector3 pos)
    {
        CreateText("TextGold", pos, "+" + Mathf.Round(value));
    }

    public void CreateTextBonusHp(float value, Vector3 pos)
    {
        CreateText("TextBonusHp", pos, "+" + Mathf.Round(value));
    }

    public void CreateDo(Vector3 pos)
    {
        // perDo is a percent chance, so 25 spawns a drop on about one call in four.
        if (Random.Range(0f, 100f) < perDo)
        {
            Transform item = PoolManager.Pools["item"].Spawn("do");
            item.GetComponent<GearInGameControl>().Init(pos);
        }
    }

    float CalculatorExp(int level)
    {
        // Exp that finishes a level is 4 times ((level+1)^4.4 plus 5) over 5, rounded, so level 0
        // needs 5 and level 1 needs 21.
        return Mathf.Round(4 * ((Mathf.Pow((level + 1), 4.4f) + 5) / 5));
    }

    public void ChangeExp(float value, bool isEnd)
    {
        // With isEnd the run total is left alone, but the value still goes into the saved exp.
        if (!isEnd)
        {
            exp += value;
        }
        int level = PlayerPrefs.GetInt("levelnv");
        expLevel = PlayerPrefs.GetFloat("exp") + value;
        // Carries over across levels: saved exp 3 at level 0 plus 25 gives 28, then 23 at level 1,
        // then 2 at level 2, which needs 105.
        while (expLevel >= CalculatorExp(level))
        {
            expLevel -= CalculatorExp(level);
            level++;
        }
        PlayerPrefs.SetFloat("exp", expLevel);
        PlayerPrefs.SetInt("levelnv", level);
        if (ExpPlayerControl.Instance != null)
        {
            ExpPlayerControl.Instance.change(expLevel / CalculatorExp(level), expLevel, CalculatorExp(level));
        }
    }

    public void RePlay(string screenOn)
    {
        WaveManager.Instance.ResetSelectMap();
        LoadingControl.Instance.CallNext();
        GAControl.Instance.CheckEventScreenAction(screenOn, "Replay Button", string.Empty, 0);
    }

    public void Next()
    {
        int index = WaveInfo.Instace.indexMap % 30 + 1;
        // Maps come in blocks of 30, so indexMap 14 gives 15 and GamePlay 1, while indexMap 30
        // wraps to 1 and GamePlay.
        PlayerPrefs.SetString("nextscenes", index <= 10 ? "GamePlay" : (index <= 20 ? "GamePlay 1" : "GamePlay 2"));
        LoadingControl.Instance.CallNext();
    }

    void OpenMenu()
    {
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.menu;
        PlayerPrefs.SetString("nextscenes", "Menu");
        LoadingControl.Instance.CallNext();
    }

    public void Upgrade()
    {
        MenuControl.openUpgrade = true;
        OpenMenu();
    }

    public void Skill()
    {
        MenuControl.openskill = true;
        OpenMenu();
    }

    public void Inventory()
    {
        MenuControl.openinventory = true;
        OpenMenu();
    }
}
