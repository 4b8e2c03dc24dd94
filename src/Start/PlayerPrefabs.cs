/*
 * Fills a single SpawnPool named "player", keyed by each prefab's GameObject name, so every name
 * passed to Prefab.New here is distinct. Player builds the player hierarchy: collider, anchor
 * transforms nested under "Center", movement numbers and a BasePlayer asset with its multipliers.
 * PoolPlayer is added only after every prefab is in the pool.
 */
using PathologicalGames;
using UnityEngine;
using static Builder;

// The player-side prefabs and their pool, as the project's prefab files held them; used by the Menu and GamePlay
// builders: `PlayerPrefabs.Build()` creates the pool "player" with every prefab that PoolPlayer spawns and the
// PoolPlayer on it. Prefabs: "Player100" (Player1Control and what PlayerControl.Init and
// Player1Control read), "weapon100", "helmet100", "Player_Clone100" (ClonePlayerControl in a child), "Shadow1..3",
// "Skill1" (Skill1RenderControl), "SlashSkill3Obj" (Skill3RenderControl), "EffSwordSkill1" and the slash effects
// of CreateSlashAttck. Blank objects stand in for the art.
public static class PlayerPrefabs
{
    /// <summary>
    /// Each name expands to five numbered prefabs, from "Slash1-1" to "Slash1-5", which makes 35
    /// slash prefabs in all.
    /// </summary>
    static readonly string[] slashes = { "Slash1", "Slash2", "Slash3", "Slash4", "SlashDash", "SlashJump2", "SlashJumpAttack1" };

    public static void Build()
    {
        SpawnPool pool = PoolManager.Pools.Create("player");
        Add(pool, Player());
        Add(pool, Prefab.New("weapon100"));
        Add(pool, Prefab.New("helmet100"));

        GameObject clone = Prefab.New("Player_Clone100");
        // The ClonePlayerControl and its Animator sit on the child "Model", not on the clone's
        // root object.
        ClonePlayerControl c = Obj("Model", clone).AddComponent<ClonePlayerControl>();
        c.anim = c.gameObject.AddComponent<Animator>();
        c.timeLive = 0.3f;
        Add(pool, clone);

        for (int i = 1; i <= 3; i++)
        {
            Add(pool, Prefab.New("Shadow" + i));
        }

        GameObject skill1 = Prefab.New("Skill1");
        Skill1RenderControl s1 = skill1.AddComponent<Skill1RenderControl>();
        s1.ListSword = new Transform[5];
        for (int i = 0; i < s1.ListSword.Length; i++)
        {
            s1.ListSword[i] = Obj("Sword" + i, skill1).transform;
            // The swords are spaced 1.5 apart along x starting at 1, giving local x positions 1,
            // 2.5, 4, 5.5 and 7.
            s1.ListSword[i].localPosition = new Vector3(1.5f * i + 1, 0, 0);
        }
        Add(pool, skill1);

        GameObject skill3 = Prefab.New("SlashSkill3Obj");
        skill3.layer = LayerMask.NameToLayer("skill");
        skill3.AddComponent<Skill3RenderControl>().speed = 15;
        skill3.AddComponent<BoxCollider>().isTrigger = true;
        Add(pool, skill3);

        Add(pool, Prefab.New("EffSwordSkill1"));
        foreach (string s in slashes)
        {
            for (int i = 1; i <= 5; i++)
            {
                Add(pool, Prefab.New(s + "-" + i));
            }
        }

        // Added last, once the pool's prefab list is complete.
        pool.gameObject.AddComponent<PoolPlayer>();
    }

    static GameObject Player()
    {
        GameObject g = Prefab.New("Player100");
        g.tag = "Player";
        g.layer = LayerMask.NameToLayer("player");
        Player1Control p = g.AddComponent<Player1Control>();
        p.anim = g.AddComponent<Animator>();
        p.rbody = g.AddComponent<Rigidbody>();
        // The collider centre is raised to y 1, the same height as the "Center" child below.
        g.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        p.rootPos = Obj("Root", g).transform;
        p.center = Obj("Center", g).transform;
        p.center.localPosition = new Vector3(0, 1, 0);
        // Head is 0.8 above Center, which puts it 1.8 above the root.
        p.headPos = Obj("Head", p.center.gameObject).transform;
        p.headPos.localPosition = new Vector3(0, 0.8f, 0);
        p.Hand = Obj("Hand", p.center.gameObject).transform;
        p.HandR = Obj("HandR", p.center.gameObject).transform;
        // Sword hangs under HandR, which in turn hangs under Center, so it follows both
        // transforms.
        p.Sword = Obj("Sword", p.HandR.gameObject).transform;

        p.speed = 6;
        p.highJump = 14;
        p.speedDash = 15;
        p.scaleSpeedD = 1;
        p.TimeShadowRate = 0.05f;
        // baseGame comes from GearData.BaseGames(), the same source CreateGearControl's data is
        // filled from.
        p.baseGame = GearData.BaseGames();

        BasePlayer b = ScriptableObject.CreateInstance<BasePlayer>();
        b.ScaleDA1 = 1;
        b.ScaleDA2 = 1.1f;
        b.ScaleDA3 = 1.3f;
        b.ScaleDJA1 = 1;
        b.ScaleDJA2 = 1.2f;
        b.ScaleDDA1 = 1.2f;
        b.ScaleDS1 = 2;
        b.ScaleDS2 = 1.5f;
        b.ScaleDS3 = 3;
        // The A, D and H triples share v 0.3 and scale 1.5 and differ only in their base values:
        // 50, 10 and 500.
        b.baseA = 50;
        b.vA = 0.3f;
        b.scaleA = 1.5f;
        b.baseD = 10;
        b.vD = 0.3f;
        b.scaleD = 1.5f;
        b.baseH = 500;
        b.vH = 0.3f;
        b.scaleH = 1.5f;
        b.countDownDash = 1;
        p.basePlayer = b;
        return g;
    }

    static void Add(SpawnPool pool, GameObject prefab)
    {
        // The key is the GameObject's name, so renaming a prefab changes the name it is spawned
        // by.
        pool.prefabs.Add(prefab.name, prefab.transform);
    }
}
