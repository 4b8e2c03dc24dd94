/*
 * Builds a level scene in a fixed order. It first parses the selected map, then creates the camera
 * and GameManager, then the HUD. The HUD must come before the "Go" text and the BossIntro object,
 * which hang off the canvas and the boss bar it returns. Build then fills the waves, the map and
 * ground, the gear data, and the player prefabs. Last, it registers the prefabs for the three
 * pools, through helpers that give each enemy and bullet the same base setup before their own
 * settings.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using static Builder;

// The level scenes, as their scene files held them: "GamePlay", "GamePlay 1", "GamePlay 2" (worlds 1-3),
// "GamePlayTur" (the tutorial, game type tutorial) and "GamePlayTry" (the trial level, game type trymode).
// The map is the one PlayerPrefs "selectmap" names ("map" + mode + index); each wave is one screen, 20 units
// right of the last, with enemies of the map's world (a boss in the last wave of levels 10, 20, 30). Pools
// "enemy", "effect", "item" and the player's pool; the HUD from GamePlayHud. Plain data, blank objects for art.
public static class GamePlay
{
    /// <summary>
    /// One row per world, indexed by world, with three common enemy names; the waves use n[0], n[1]
    /// and n[2].
    /// </summary>
    static readonly string[][] normal = { new[] { "E1", "E2", "E3" }, new[] { "E7", "E8", "E9" }, new[] { "E12", "E14", "E16" } };
    /// <summary>
    /// Two hard enemy names per world; world 2 lists E15 twice, so both hard slots spawn it.
    /// </summary>
    static readonly string[][] hard = { new[] { "E4", "E5" }, new[] { "E10", "E11" }, new[] { "E15", "E15" } };
    /// <summary>
    /// Used only in the last wave of a level whose index is a multiple of 10.
    /// </summary>
    static readonly string[] boss = { "Boss1", "Boss2", "Boss3" };

    public static void Build()
    {
        bool tutorial = GameStatesControl.Instance.gameType == GameStatesControl.GameType.tutorial;
        // Drops the first three characters: "maphard15" becomes "hard15".
        string map = PlayerPrefs.GetString("selectmap").Substring(3);
        // Trimming the trailing digits leaves the mode, "hard" in that example.
        string mode = map.TrimEnd("0123456789".ToCharArray());
        // The rest after the mode is the index: 15.
        int index = int.Parse(map.Substring(mode.Length));
        // World is (15 - 1) / 10 = 1. Indexes 1-10 give world 0, 11-20 give world 1 and 21-30 give
        // world 2, matching the three rows of normal, hard and boss.
        int world = (index - 1) / 10;

        GameObject came = new GameObject("Main Camera");
        // Sits at z -10, in front of the z 0 plane where the player, flag and ground are placed.
        came.transform.position = new Vector3(0, 0, -10);
        came.AddComponent<Camera>().orthographicSize = 5;
        CameraControl cameraControl = came.AddComponent<CameraControl>();
        cameraControl.speed = 10;

        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.posPlayer = Obj("PosPlayer", gm.gameObject).transform;
        // The height -1.7 is the top of the ground built below.
        gm.posPlayer.position = new Vector3(-3, -1.7f, 0);
        gm.perDo = 10;
        // Needs gm to exist, because the HUD assigns gm.bosHp.
        GameObject canvas = GamePlayHud.Build(gm);
        gm.go = Txt("Go", canvas, "GO >").gameObject;
        // Hidden here; nothing in Build shows it.
        gm.go.SetActive(false);
        // Must follow GamePlayHud.Build, since gm.bosHp is set there; the intro is parented under
        // the boss HP bar.
        Obj("BossIntro", gm.bosHp.gameObject).AddComponent<UIBossnimator>();

        WaveManager wave = came.AddComponent<WaveManager>();
        // Hard adds 30 and god adds 60, so "hard15" gives level 45; any other mode uses the index
        // alone.
        wave.level = index + (mode == "hard" ? 30 : (mode == "god" ? 60 : 0));
        if (tutorial)
        {
            // All three tutorial waves sit at camera position 0. The first two hold one enemy
            // each.
            wave.listWave.Add(MakeWave(0, "E1", "", ""));
            wave.listWave.Add(MakeWave(0, "E2", "", ""));
            wave.listWave.Add(MakeWave(0, "E1,E2", "", "")); // read by WaveManager.Update once the two waves are done
            // The control's Start sets the tutorial state and shows the first of these texts.
            TutorialControl tut = Obj("Tutorial", canvas).AddComponent<TutorialControl>();
            tut.txtTut = tut.gameObject.AddComponent<Text>();
            // Four entries, for indexes 0 to 3 read by Start, Skip8, Skip14 and Skip16.
            tut.ListTut = new[] {
                "Hold RIGHT to walk to the flag.",
                "An enemy! Tap ATTACK to hit it.",
                "Well done! Use your SKILLS on the next one.",
                "Tutorial complete! Off to the menu."
            };
            // The trigger tagged "moveTur" stands 5 units right at ground height.
            GameObject flag = new GameObject("MoveTur");
            flag.tag = "moveTur";
            flag.transform.position = new Vector3(5, -1.7f, 0);
            flag.AddComponent<BoxCollider>().isTrigger = true;
        }
        else
        {
            // Rows for the map's world.
            string[] n = normal[world], h = hard[world];
            // World 0, index 7 gives three waves. Wave one is "E1,E2,E1" at x 0 with 3 enemies.
            // Wave two is "E2,E3" plus hard "E4" at x 20 with 3. Wave three is "E1,E3" plus
            // "E4,E5" at x 40 with 4.
            wave.listWave.Add(MakeWave(0, n[0] + "," + n[1] + "," + n[0], "", ""));
            wave.listWave.Add(MakeWave(20, n[1] + "," + n[2], h[0], ""));
            // At index 10 the last wave instead pairs "E1,E3" with "Boss1", which counts 3.
            wave.listWave.Add(index % 10 == 0 ? MakeWave(40, n[0] + "," + n[2], "", boss[world]) : MakeWave(40, n[0] + "," + n[2], h[0] + "," + h[1], ""));
        }

        WaveInfo info = new GameObject("Map").AddComponent<WaveInfo>();
        info.modeMap = mode;
        info.indexMap = index;
        // Index 15 gives "LEVEL 2-5"; index 20 gives (19 % 10) + 1 = 10, so "LEVEL 2-10".
        info.mapName = tutorial ? "TUTORIAL" : "LEVEL " + (world + 1) + "-" + ((index - 1) % 10 + 1);
        GameObject ground = Obj("Ground", info.gameObject);
        ground.tag = "ground";
        ground.layer = LayerMask.NameToLayer("ground");
        // The box is 0.2 tall and centred at -1.8, so its top is at -1.7, the height of the player
        // start and the flag.
        ground.transform.position = new Vector3(0, -1.8f, 0);
        // 1000 units wide, far past the last wave at x 40; the "ground" tag is what makes gold
        // drops land.
        ground.AddComponent<BoxCollider>().size = new Vector3(1000, 0.2f, 10);

        // UIGearEndGame reads the sprite and name lists filled here.
        GearData.Fill(new GameObject("CreateGearControl").AddComponent<CreateGearControl>());
        new GameObject("IapControl").AddComponent<IapControl>();
        PlayerPrefabs.Build();
        Enemies(PoolManager.Pools.Create("enemy"));
        Effects(PoolManager.Pools.Create("effect"));
        // "item" is the pool goldControl.Des despawns into.
        Items(PoolManager.Pools.Create("item"));
    }

    /// <summary>
    /// Makes a wave fixed at one camera position: the minimum and maximum are both posCam.
    /// </summary>
    static Wave MakeWave(float posCam, string listE, string listEH, string listEG)
    {
        Wave w = new Wave();
        w.MinPosCam = posCam;
        w.MaxPosCam = posCam;
        w.delayTime = 0.5f;
        w.TimeRateEnemy = 1;
        w.ListE = listE;
        w.ListEH = listEH;
        w.ListEG = listEG;
        w.typeMission = 1000;
        // Counts every name in the three lists, duplicates included. Empty lists leave empty parts
        // in the joined string, which the split drops: "E1,E2,E1" with two empty lists becomes
        // "E1,E2,E1,," and counts 3.
        w.countMission = (listE + "," + listEH + "," + listEG).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
        return w;
    }

    /// <summary>
    /// Registers each enemy and enemy bullet prefab in the pool under the name that waves and
    /// spawners ask for.
    /// </summary>
    static void Enemies(SpawnPool pool)
    {
        // Each lambda sets that type's own fields. The R pairs are min/max ranges, such as an
        // attack distance between 1.5 and 2.5.
        Enemy<E1Control>(pool, "E1", 1, 60, 10, e => { e.speed = 2; e.ClampDistanceAttack = R(1.5f, 2.5f); e.ClampDistanceBack = R(2, 4); e.ClampTimeAttack = R(0.5f, 1.5f); });
        Enemy<E2Control>(pool, "E2", 1, 50, 8, e => { e.speed = 2; e.ClampTimeAttack = R(1, 2); e.PosAttack = Obj("PosAttack", e.gameObject).transform; });
        Enemy<E3Control>(pool, "E3", 1, 50, 8, e => { e.speed = 2; e.ListBl = new List<BulletE3Control>(); e.nameAni = "Skill1"; e.PosAttack = Obj("PosAttack", e.gameObject).transform; e.ClampDistanceAttack = R(4, 6); e.ClampDistanceBack = R(2, 4); e.ClampTimeAttack = R(1, 2); });
        Enemy<E4Control>(pool, "E4", 2, 150, 15, e => { e.speed = 2.5f; e.ClampDistanceAttack = R(3, 5); e.ClampDistanceBack = R(2, 4); e.ClampTimeAttack = R(0.5f, 1.5f); e.EffPos = Obj("EffPos", e.gameObject).transform; });
        // GetComponent finds the BoxCollider that Enemy adds before it calls set.
        Enemy<E5Control>(pool, "E5", 2, 120, 15, e => { e.speed = 3; e.DelayAttack = 1; e.MinDistanceAttack = 1; e.MaxDistanceCallAttack = 3; e._box = e.gameObject.GetComponent<BoxCollider>(); });
        Enemy<E7Control>(pool, "E7", 1, 80, 12, e => { e.speed = 2; e.PosAttack = new[] { Obj("PosAttack1", e.gameObject).transform, Obj("PosAttack2", e.gameObject).transform }; e.Shield = Obj("Shield", e.gameObject); e.ClampDistanceAttack = R(4, 6); e.ClampTimeAttack = R(1, 2); });
        Enemy<E8Control>(pool, "E8", 1, 80, 12, e => { e.speed = 2; e.PosAttack = new[] { Obj("PosAttack1", e.gameObject).transform, Obj("PosAttack2", e.gameObject).transform }; e.ClampDistanceAttack = R(4, 6); e.ClampTimeAttack = R(1, 2); });
        Enemy<E9Control>(pool, "E9", 1, 80, 12, e => { e.speed = 2; e.minDistanceAttack = 5; e.ClampTimeAttack = R(1, 2); e.PosAttack = Obj("PosAttack", e.gameObject).transform; });
        Enemy<E10Control>(pool, "E10", 2, 200, 20, e => { e.speed = 2.5f; e.ClampDistanceAttack = R(1.5f, 2.5f); e.ClampDistanceBack = R(2, 4); e.ClampTimeAttack = R(0.5f, 1.5f); });
        Enemy<E11Control>(pool, "E11", 2, 200, 20, e => { e.speed = 2.5f; e.ClampDistanceAttack = R(1.5f, 2.5f); e.ClampTimeAttack = R(0.5f, 1.5f); });
        Enemy<E12Control>(pool, "E12", 1, 100, 15, e => { e.speed = 2; e.ClampDistanceAttack = R(1, 2); e.ClampTimeAttack = R(1, 2); e.EffFire = Obj("EffFire", e.gameObject); });
        Enemy<E14Control>(pool, "E14", 1, 100, 15, e => { e.speed = 2; e.ClampDistanceAttack = R(1.5f, 2.5f); e.ClampDistanceBack = R(2, 4); e.ClampTimeAttack = R(0.5f, 1.5f); });
        Enemy<E15Control>(pool, "E15", 2, 250, 25, e => { e.speed = 2.5f; e.ClampDistanceAttack = R(1.5f, 2.5f); e.ClampDistanceBack = R(2, 4); e.ClampTimeAttack = R(0.5f, 1.5f); });
        Enemy<E16Control>(pool, "E16", 1, 100, 15, e => { e.speed = 2; e.ClampDistanceAttack = R(3, 5); e.ClampDistanceBack = R(2, 4); e.ClampTimeAttack = R(1, 2); });
        Enemy<Boss1Control>(pool, "Boss1", 4, 1500, 25, e => { e.speed = 2; e.LimitDistanceAttack = R(4, 6); e.LimitTimeAttack = R(1, 2); e.PosAttack = Obj("PosAttack", e.gameObject).transform; });
        // LimitPosition starts as two zeros.
        Enemy<Boss2Control>(pool, "Boss2", 4, 3000, 40, e => { e.speed = 3; e.limitSkill = 6; e.LimitDistanceAttack = R(2, 3); e.LimitTimeAttack = R(1, 2); e.LimitPosition = new float[2]; e.PosAttack = Obj("PosAttack", e.gameObject).transform; });
        // The Skill3 child gets a reference back to its boss.
        Enemy<Boss3Control>(pool, "Boss3", 4, 5000, 60, e => { e.speed = 3; e.speedSkill1 = 10; e.speedSkill2 = 12; e.LimitTimeAttack = R(1, 2); e.LimitPosition = new float[2]; e.posAttack = Obj("PosAttack", e.gameObject).transform; e.col = e.gameObject.GetComponent<BoxCollider>(); Obj("Skill3", e.gameObject).AddComponent<Skill3BossControl>().boss = e; });
        // The rock needs only the shared setup that Enemy gives.
        Enemy<RockControl>(pool, "Rock", 1, 50, 20, e => { });

        // Bullets that move themselves get a Rigidbody here; Bullet has already added the trigger
        // sphere.
        Bullet<BulletE2>(pool, "BulletE2", b => { b.speed = 8; b.delayTime = 3; b.rbody = b.gameObject.AddComponent<Rigidbody>(); });
        Bullet<BulletE3Control>(pool, "BulletE3", b => { b.speed = 8; b.rb2d = b.gameObject.AddComponent<Rigidbody>(); });
        Bullet<BulletR7Control>(pool, "BulletE7", b => { b.rbody = b.gameObject.AddComponent<Rigidbody>(); });
        Bullet<BulletE8Control>(pool, "bullet1E8", b => { b.speed = 8; b.delayTime = 3; b.rbody = b.gameObject.AddComponent<Rigidbody>(); });
        Bullet<Bullet2E8Control>(pool, "bullet2E8", b => { b.anim = b.gameObject.AddComponent<Animator>(); b.PosBlChil = new[] { Obj("Bl1", b.gameObject), Obj("Bl2", b.gameObject) }; });
        Bullet<BulletE9Control>(pool, "BulletE9", b => { b.speed = 6; });
        Bullet<BulletBoss1Control>(pool, "BulletBoss1", b => { b.speed = 8; b.delayTime = 3; });
        // The boss 2 bullet is tagged "skillE" and carries its own DamageEnemyControl.
        Bullet<BulletBoss2Control>(pool, "BulletBoss2", b => { b.ani = b.gameObject.AddComponent<Animator>(); b._partucle = b.gameObject.AddComponent<ParticleSystem>(); b.d = b.gameObject.AddComponent<DamageEnemyControl>(); b.gameObject.tag = "skillE"; });
        Bullet<BulletBoss3Control>(pool, "BulletBoss3", b => { b.speed = 8; b.delayTime = 3; });
        Bullet<Bullet2Boss3Control>(pool, "bullet2Boss3", b => { b.speed = 6; b.delayTime = 4; });
    }

    /// <summary>
    /// Shared enemy setup. The components come first, then the stats; set runs last, so per-type
    /// values override the defaults and can look up components already added.
    /// </summary>
    static void Enemy<T>(SpawnPool pool, string name, int tier, float hp, float damage, Action<T> set) where T : EnemyBase
    {
        GameObject g = Prefab.New(name);
        g.tag = "enemy";
        g.layer = LayerMask.NameToLayer("enemy");
        T e = g.AddComponent<T>();
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        e.animator = g.AddComponent<Animator>();
        e.rbody = g.AddComponent<Rigidbody>();
        // "E12" gives 12. "Boss1" and "Rock" do not start with E, so TryParse fails and idE is 0.
        int.TryParse(name.TrimStart('E'), out e.idE);
        e.ScaleInit = Vector3.one;
        // The fill-phase colour is fully transparent and the tint is plain white.
        e._FillPhaseColor = new Color(0, 0, 0, 0);
        e._tintColor = Color.white;
        e.PosHp = Obj("PosHp", g).transform;
        // The HP anchor sits 2 units above the enemy's origin.
        e.PosHp.localPosition = new Vector3(0, 2, 0);
        // The hitbox child is tagged "swordE" and is a trigger whose DamageEnemyControl points
        // back to this enemy.
        GameObject hitbox = Obj("Hitbox", g);
        hitbox.tag = "swordE";
        hitbox.AddComponent<BoxCollider>().isTrigger = true;
        hitbox.AddComponent<DamageEnemyControl>().EBase = e;
        BaseEnemy b = ScriptableObject.CreateInstance<BaseEnemy>();
        b.hp = hp;
        b.damage = damage;
        // The tier argument (1, 2 or 4) is stored as exp.
        b.exp = tier;
        // Every enemy gets the same v (0.2) and scale (1.5) values for hp, attack and exp.
        b.vH = b.vA = b.vE = 0.2f;
        b.scaleH = b.scaleA = b.scaleE = 1.5f;
        e.baseEnemy = b;
        set(e);
        // The prefab is registered under its name, the string the waves list.
        pool.prefabs.Add(name, g.transform);
    }

    /// <summary>
    /// The trigger sphere is added before the bullet component, so set gets a bullet that already
    /// has its collider.
    /// </summary>
    static void Bullet<T>(SpawnPool pool, string name, Action<T> set) where T : MonoBehaviour
    {
        GameObject g = Prefab.New(name);
        g.AddComponent<SphereCollider>().isTrigger = true;
        set(g.AddComponent<T>());
        pool.prefabs.Add(name, g.transform);
    }

    /// <summary>
    /// The effect pool holds the bare effect objects, the floating-text prefabs and the soul
    /// pickup.
    /// </summary>
    static void Effects(SpawnPool pool)
    {
        foreach (string name in new[] { "EffInit", "EffHit", "HitPlayer", "EffFireE2", "EffDesE2", "EffDesE5", "EffSkillE4", "EffSkillE12",
            "EffBl2DesE8", "effDesBlE8", "EffDesBulletE3", "EffDesBulletB1", "EffDesBulletB3", "effBreakRock" })
        {
            pool.prefabs.Add(name, Prefab.New(name).transform);
        }
        // Each text prefab carries a Text component for the number it shows.
        foreach (string name in new[] { "TextHp", "TextHpCrit", "TextHpPlayer", "TextGold", "TextBonusHp" })
        {
            GameObject t = Prefab.New(name);
            t.AddComponent<Text>();
            pool.prefabs.Add(name, t.transform);
        }
        GameObject soul = Prefab.New("soul");
        soulControl s = soul.AddComponent<soulControl>();
        s.speed = 8;
        s._pa = soul.AddComponent<ParticleSystem>();
        // The soul also gets speed 8, a particle system and a trigger sphere.
        soul.AddComponent<SphereCollider>().isTrigger = true;
        pool.prefabs.Add("soul", soul.transform);
    }

    static void Items(SpawnPool pool)
    {
        // The gold gets the Rigidbody and BoxCollider that goldControl.Init and its landing code
        // switch.
        GameObject gold = Prefab.New("gold");
        gold.tag = "gold";
        goldControl g = gold.AddComponent<goldControl>();
        g.rbody = gold.AddComponent<Rigidbody>();
        g.b = gold.AddComponent<BoxCollider>();
        pool.prefabs.Add("gold", gold.transform);

        // The gear pickup "do" gets a body, a collider and a sprite for GearInGameControl.
        GameObject item = Prefab.New("do");
        item.tag = "do";
        GearInGameControl d = item.AddComponent<GearInGameControl>();
        d.rbody = item.AddComponent<Rigidbody>();
        d.b = item.AddComponent<BoxCollider>();
        d.spr = item.AddComponent<SpriteRenderer>();
        pool.prefabs.Add("do", item.transform);
    }

    /// <summary>
    /// Packs a min/max pair for the Clamp and Limit fields.
    /// </summary>
    static float[] R(float min, float max)
    {
        return new[] { min, max };
    }
}
