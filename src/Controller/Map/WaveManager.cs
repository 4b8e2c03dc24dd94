/*
 * Runs a level as a sequence of waves. A wave starts when this object's x reaches the wave's
 * MinPosCam, or at once through CreateMap or, in trial mode, CreateTry. Starting a wave locks the
 * camera range and launches up to three coroutines. These spawn three enemy groups from
 * comma-separated pool names, throttled by counters of living enemies. Enemies report back through
 * CheckEnemy, which decrements those counters and advances mission progress; reaching the wave's
 * target kills the remaining enemies and then either wins the level or arms the next wave. A
 * self-restarting one-second countdown calls DieCall(2) when it reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveManager : MonoBehaviour
{

    public static WaveManager Instance;
    /// <summary>
    /// Waves in play order, indexed by currentWave.
    /// </summary>
    public List<Wave> listWave = new List<Wave>(1);
    /// <summary>
    /// Enemies that have been spawned and not yet reported; it is emptied when a wave's mission
    /// completes.
    /// </summary>
    public List<EnemyBase> ListEBase;
    /// <summary>
    /// Index into listWave; advanced only by CheckEnemy and CheckEnemyTuTorial.
    /// </summary>
    private int currentWave;
    /// <summary>
    /// Set once the current wave has been started; CheckEnemy and CheckEnemyTuTorial clear it so
    /// that Update can start the next wave.
    /// </summary>
    public bool isCreate;
    /// <summary>
    /// Living enemy counts per group; the spawn coroutines use them as caps and the Check methods
    /// decrement them.
    /// </summary>
    public int currentNorEnemy;
    public int currentHardEnemy;
    public int currentGodEnemy;
    public int countMission;
    public int timeCountDown;
    public int level;
    /// <summary>
    /// ccEN and ccEH count enemies already spawned from the first and second lists, while OcEN and
    /// OcEH hold those lists' lengths; when a pair is equal, that list is exhausted.
    /// </summary>
    public int ccEN;
    public int ccEH;
    public int OcEN;
    public int OcEH;
    private void Awake()
    {
        Instance = this;
    }

    void Start () {
        ListEBase = new List<EnemyBase>();
        InitUIPlayerControl.Instance.ChangeTitleMap(WaveInfo.Instace.mapName);
        Application.targetFrameRate = 60;

        // Outside tutorial and trial modes the 180-second limit gets the player's TimeBonus added;
        // e.g. a bonus of 20 gives 200.
        if (PlayerControl.Instance != null && GameStatesControl.Instance.gameType != GameStatesControl.GameType.tutorial && GameStatesControl.Instance.gameType != GameStatesControl.GameType.trymode)
        {
            ChangeTime(180 + PlayerControl.Instance.rtValue.TimeBonus);
        }else
        {
            ChangeTime(180);
        }
        currentNorEnemy = 0;
        currentHardEnemy = 0;
        currentGodEnemy = 0;

        ccEH = 0;
        ccEN = 0;
        OcEH = 0;
        OcEN =0;
        // Trial mode starts its first wave immediately, because Update does not start waves in
        // that mode.
        if(GameStatesControl.Instance.gameType == GameStatesControl.GameType.trymode)
        {
            CreateTry();
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (!isCreate)
        {
            // The wave is triggered by position; tutorial and trial modes are excluded here and
            // depend on CreateMap or CreateTry instead.
            if (transform.position.x >= listWave[currentWave].MinPosCam && GameStatesControl.Instance.gameType != GameStatesControl.GameType.tutorial && GameStatesControl.Instance.gameType != GameStatesControl.GameType.trymode)
            {
                GameManager.Instance.go.SetActive(false);
                isCreate = true;
                countMission = 0;
                currentNorEnemy = 0;
                currentHardEnemy = 0;
                currentGodEnemy = 0;

                // Locks the camera to the wave's range, which also bounds where enemies can spawn.
                CameraControl.Instance.MaxX = listWave[currentWave].MaxPosCam;
                CameraControl.Instance.minX = listWave[currentWave].MinPosCam;

                // Each group has its own coroutine, and an empty list skips that group.
                if (listWave[currentWave].ListE != string.Empty)
                {
                    StartCoroutine(CreateWaveNor(listWave[currentWave]));
                }
                if (listWave[currentWave].ListEH != string.Empty)
                {
                    StartCoroutine(CreateWaveH(listWave[currentWave]));
                }
                if (listWave[currentWave].ListEG != string.Empty)
                {
                    StartCoroutine(CreateWaveG(listWave[currentWave]));
                }

                InitUIPlayerControl.Instance.ChangeStageText(currentWave + 1, listWave.Count);
                // Stopping by name first keeps a single countdown chain; with two chains, a second
                // would be subtracted twice per tick.
                StopCoroutine("CountDownTimme");
                StartCoroutine("CountDownTimme");
                InitUIPlayerControl.Instance.ChangeMissionText(listWave[currentWave].typeMission, 0, listWave[currentWave].countMission);
            }
        }
    }

    /// <summary>
    /// Starts the current wave without the position check; the countdown is restarted only outside
    /// tutorial and trial modes.
    /// </summary>
    public void CreateMap()
    {
        GameManager.Instance.go.SetActive(false);
        isCreate = true;
        countMission = 0;
        currentNorEnemy = 0;
        currentHardEnemy = 0;
        currentGodEnemy = 0;

        CameraControl.Instance.MaxX = listWave[currentWave].MaxPosCam;
        CameraControl.Instance.minX = listWave[currentWave].MinPosCam;

        if (listWave[currentWave].ListE != string.Empty)
        {
            StartCoroutine(CreateWaveNor(listWave[currentWave]));
        }
        if (listWave[currentWave].ListEH != string.Empty)
        {
            StartCoroutine(CreateWaveH(listWave[currentWave]));
        }
        if (listWave[currentWave].ListEG != string.Empty)
        {
            StartCoroutine(CreateWaveG(listWave[currentWave]));
        }

        InitUIPlayerControl.Instance.ChangeStageText(currentWave + 1, listWave.Count);
        if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.tutorial && GameStatesControl.Instance.gameType != GameStatesControl.GameType.trymode)
        {
            StopCoroutine("CountDownTimme");
            StartCoroutine("CountDownTimme");
        }
        InitUIPlayerControl.Instance.ChangeMissionText(listWave[currentWave].typeMission, 0, listWave[currentWave].countMission);
    }

    /// <summary>
    /// Trial-mode start: launches the current wave's spawners but leaves the stage, mission and
    /// timer displays alone.
    /// </summary>
    void CreateTry()
    {
        GameManager.Instance.go.SetActive(false);
        isCreate = true;
        countMission = 0;
        currentNorEnemy = 0;
        currentHardEnemy = 0;
        currentGodEnemy = 0;
        CameraControl.Instance.MaxX = listWave[currentWave].MaxPosCam;
        CameraControl.Instance.minX = listWave[currentWave].MinPosCam;

        if (listWave[currentWave].ListE != string.Empty)
        {
            StartCoroutine(CreateWaveNor(listWave[currentWave]));
        }
        if (listWave[currentWave].ListEH != string.Empty)
        {
            StartCoroutine(CreateWaveH(listWave[currentWave]));
        }
        if (listWave[currentWave].ListEG != string.Empty)
        {
            StartCoroutine(CreateWaveG(listWave[currentWave]));
        }

    }

    public void ChangeTime(int value)
    {
        timeCountDown = value;
    }

    public void StartCountDown() 
    {
         StartCoroutine("CountDownTimme");
    }

    /// <summary>
    /// Each run waits one scaled second, decrements and shows the time, then starts itself again
    /// until the time reaches 0, at which point it calls DieCall(2); a 180-second limit therefore
    /// runs 180 ticks.
    /// </summary>
    IEnumerator CountDownTimme()
    {
        yield return new WaitForSeconds(1);
        timeCountDown--;
        InitUIPlayerControl.Instance.ChangeTextTime(timeCountDown);
        if (timeCountDown > 0)
        {
            StartCoroutine("CountDownTimme");
        }else
        {
            PlayerControl.Instance.DieCall(2);
        }
    }

    /// <summary>
    /// After delayTime, spawns one name every TimeRateEnemy at a random x inside the camera range,
    /// inset by ScreenWidth + 1 on each side; e.g. minX 0, MaxX 50 and ScreenWidth 10 give an x
    /// between 11 and 39.
    /// </summary>
    IEnumerator CreateWaveNor(Wave w)
    {
        yield return new WaitForSeconds(w.delayTime);
        ccEN = 0;
        string[] listE = w.ListE.Split(',');
        OcEN = listE.Length;
        for (int i = 0; i < listE.Length; ++i)
        {
            // At most five of this group are alive at once; when the group is full, i is stepped
            // back so the same name is tried again after the next wait.
            if (currentNorEnemy <= 4)
            {
                Transform enemy = PathologicalGames.PoolManager.Pools["enemy"].Spawn(listE[i]);
                enemy.GetComponent<EnemyBase>().Init(Random.Range(CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 1, CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth - 1), level);
                ListEBase.Add(enemy.GetComponent<EnemyBase>());
                currentNorEnemy++;
                ccEN++;
            }else
            {
                --i;
            }
            yield return new WaitForSeconds(w.TimeRateEnemy);
        }
    }

    IEnumerator CreateWaveH(Wave w)
    {
        yield return new WaitForSeconds(w.delayTime);
        string[] listEH = w.ListEH.Split(',');
        ccEH = 0;
        OcEH = listEH.Length;
        for (int i = 0; i<listEH.Length;++i)
        {
            // Up to three of this group may be alive, but once the first list is exhausted, more
            // may spawn while no more than 6 enemies are alive in total.
            if (currentHardEnemy <= 2 || (ccEN == OcEN && (currentHardEnemy + currentGodEnemy + currentNorEnemy) <= 6))
            {
                Transform enemy = PathologicalGames.PoolManager.Pools["enemy"].Spawn(listEH[i]);
                enemy.GetComponent<EnemyBase>().Init(Random.Range(CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 1, CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth - 1), level);
                ListEBase.Add(enemy.GetComponent<EnemyBase>());
                currentHardEnemy++;
                ccEH++;
            }
            else
            {
                --i;
            }
            yield return new WaitForSeconds(w.TimeRateEnemy);
        }
    }

    IEnumerator CreateWaveG(Wave w)
    {
        yield return new WaitForSeconds(w.delayTime);
        string[] listEG = w.ListEG.Split(',');
        for(int i = 0; i<listEG.Length;++i)
        {
            // Up to two of this group may be alive, or more while at most 3 enemies are alive in
            // total once both other lists are exhausted; no spawn counter is kept for this list.
            if (currentGodEnemy <= 1 || (ccEN == OcEN && ccEH == OcEH && (currentHardEnemy + currentGodEnemy + currentNorEnemy) <= 3))
            {
                Transform enemy = PathologicalGames.PoolManager.Pools["enemy"].Spawn(listEG[i]);
                enemy.GetComponent<EnemyBase>().Init(Random.Range(CameraControl.Instance.minX + GameManager.Instance.ScreenWidth + 1, CameraControl.Instance.MaxX - GameManager.Instance.ScreenWidth - 1), level);
                ListEBase.Add(enemy.GetComponent<EnemyBase>());
                currentGodEnemy++;
            }
            else
            {
                --i;
            }
            yield return new WaitForSeconds(w.TimeRateEnemy);
        }
    }

    /// <summary>
    /// Removes b from ListEBase on every call, but updates counters and mission progress only when
    /// isCheck is set; typeEnemy 1, 2 and 4 map to the three groups, and any other value leaves the
    /// counters unchanged.
    /// </summary>
    public void CheckEnemy(int id,bool isCheck,EnemyBase b,int typeEnemy =0)
    {
        ListEBase.Remove(b);
        if (isCheck)
        {
            switch (typeEnemy)
            {
                case 1:
                    currentNorEnemy--;
                    break ;
                case 2:
                    currentHardEnemy--;
                    break;
                case 4:
                    currentGodEnemy--;
                    break;
            }
            // Mission type 1000 counts every reported enemy; any other type counts only enemies
            // whose id equals it.
            if (listWave[currentWave].typeMission == 1000)
            {
                ++countMission;
                InitUIPlayerControl.Instance.ChangeMissionText(listWave[currentWave].typeMission, countMission, listWave[currentWave].countMission);
                // The check uses ==, so the wave completes on exactly the kill that reaches the
                // target.
                if (countMission == listWave[currentWave].countMission)
                {
                    if (ListEBase.Count > 0)
                    {
                        // Walks the list backwards so that RemoveAt does not shift entries that
                        // have not been visited yet.
                        for (int i = ListEBase.Count - 1; i >= 0; --i)
                        {
                            ListEBase[i].DieCall();
                            ListEBase.RemoveAt(i);
                        }
                    }
                    // Last wave: the level is won, play slows to 0.2 speed, and all coroutines
                    // stop, including the spawners and the countdown.
                    if (currentWave == listWave.Count - 1)
                    {
                        GameStatesControl.Instance.gameState = GameStatesControl.GameState.win;
                        CameraControl.Instance.cameraState = CameraControl.CameraState.move;
                        Time.timeScale = 0.2f;
                        StopAllCoroutines();
                    }
                    else
                    {
                        // Otherwise the next wave is armed: the camera may move up to the new
                        // MaxPosCam, and clearing isCreate lets Update start the wave at its
                        // MinPosCam. Leftover spawners stop, and the countdown resumes from its
                        // current value rather than resetting.
                        GameManager.Instance.go.SetActive(true);
                        currentWave++;
                        CameraControl.Instance.cameraState = CameraControl.CameraState.move;
                        countMission = 0;
                        CameraControl.Instance.MaxX = listWave[currentWave].MaxPosCam;
                        isCreate = false;
                        StopAllCoroutines();
                        StartCoroutine("CountDownTimme");
                    }
                }
            }
            else if (id == listWave[currentWave].typeMission)
            {
                ++countMission;
                InitUIPlayerControl.Instance.ChangeMissionText(listWave[currentWave].typeMission, countMission, listWave[currentWave].countMission);
                if (countMission == listWave[currentWave].countMission)
                {
                    if (ListEBase.Count > 0)
                    {
                        for (int i = ListEBase.Count - 1; i >= 0; --i)
                        {
                            ListEBase[i].DieCall();
                            ListEBase.RemoveAt(i);
                        }
                    }
                    if (currentWave == listWave.Count - 1)
                    {
                        Time.timeScale = 0.2f;
                        GameStatesControl.Instance.gameState = GameStatesControl.GameState.win;
                        CameraControl.Instance.cameraState = CameraControl.CameraState.move;
                        StopAllCoroutines();
                    }
                    else
                    {
                        currentWave++;
                        CameraControl.Instance.cameraState = CameraControl.CameraState.move;
                        GameManager.Instance.go.SetActive(true);
                        countMission = 0;
                        CameraControl.Instance.MaxX = listWave[currentWave].MaxPosCam;
                        isCreate = false;
                        StopAllCoroutines();
                        StartCoroutine("CountDownTimme");
                    }
                }
            }
        } 
    }

    /// <summary>
    /// Tutorial kill handler: the first two calls each advance the wave and trigger the next
    /// tutorial step; later calls only change the group counters.
    /// </summary>
    public void CheckEnemyTuTorial(int typeEnemy = 0)
    {
        ++countMission;
        switch (typeEnemy)
        {
            case 1:
                currentNorEnemy--;
                break;
            case 2:
                currentHardEnemy--;
                break;
            case 4:
                currentGodEnemy--;
                break;
        }
        switch (currentWave)
        {
            case 0:
                currentWave++;
                countMission = 0;
                isCreate = false;
                TutorialControl.Instance.Skip14();
                break;
            case 1:
                currentWave++;
                countMission = 0;
                isCreate = false;
                TutorialControl.Instance.Skip16();
                break;
        }
    }

    /// <summary>
    /// Each report starts the current wave's spawners again through CreateTry.
    /// </summary>
    public void CheckEnemyTry()
    {
        CreateTry();
    }

    public void ResetSelectMap()
    {
        // Saves the current map as "map" + mode + index; e.g. mode "x" and index 2 give "mapx2".
        PlayerPrefs.SetString("selectmap", "map" + WaveInfo.Instace.modeMap + WaveInfo.Instace.indexMap);
    }
}

/// <summary>
/// Per-wave settings. ListE, ListEH and ListEG are comma-separated pool names, typeMission is 1000
/// or an id matched in CheckEnemy, and countMission is the number of kills needed. MinPosCam both
/// triggers the wave and bounds the camera.
/// </summary>
[System.Serializable]
public class Wave
{
    public bool expand;
    public int countMission;
    public int typeMission;
    public float MinPosCam;
    public float MaxPosCam;
    public float delayTime;
    public float TimeRateEnemy;
    public string ListE;
    public string ListEH;
    public string ListEG;
}

[System.Serializable]
public class MiniWave
{
    public bool expand;
    public float delayTime;
}

[System.Serializable]
public class Slot
{
    public bool expand;
    public int IDEnemy;
    public int CountE;
    public int level;
    public float PosX;
    public float XRange;
    public float TimeRate;
}
