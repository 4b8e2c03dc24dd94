/*
 * Register makes four VipInfo assets, one per tier from 0 to 3, with every bonus a fixed multiple
 * of the tier, and files each one under a Resources path. Build adds one GameObject per service
 * component, then a LoadingControl given its own Animator, a "Tip" text and the list of tips.
 */
using UnityEngine;

// The "Loading" scene (build index 0): the new player's defaults, the loading screen and the services that
// persist across scenes; and the VIP assets they load.
public static class Loading
{
    public static void Register()
    {
        // Index i of this array names tier i. The loop reads names[i] for i from 0 to 3, so it
        // needs exactly four entries.
        string[] names = { "", "Vip Blue", "Vip Yellow", "Vip Red" };
        for (int i = 0; i <= 3; i++)
        {
            VipInfo vip = ScriptableObject.CreateInstance<VipInfo>();
            vip.name = "vip" + i;
            vip.idVip = i;
            vip.namevip = names[i];
            // Each bonus is linear in the tier. Tier 2, for example, gets increaseGold 20,
            // countGemDaily 20, boostPower 10, boostExp 20 and increaseLucky 10, while tier 0 gets
            // zero everywhere.
            vip.increaseGold = 10 * i;
            vip.indexEffect = i;
            vip.countGemDaily = 10 * i;
            vip.boostPower = 5 * i;
            vip.boostExp = 10 * i;
            vip.increaseLucky = 5 * i;
            vip.indexInventory = new int[0];
            Resources.Register("Database/vip/vip" + i, vip);
            // Only tiers 1 to 3 get an icon registered ("Icon_vip1" to "Icon_vip3"). Tier 0 has
            // none.
            if (i > 0) Resources.Register("Icon_vip" + i, Prefab.New("Icon_vip" + i));
        }
    }

    public static void Build()
    {
        new GameObject("InitNewPlayer").AddComponent<InitNewPlayer>();
        new GameObject("GameStatesControl").AddComponent<GameStatesControl>();
        new GameObject("AudioControl").AddComponent<AudioControl>();
        new GameObject("GAControl").AddComponent<GAControl>();
        new GameObject("FireBaseControl").AddComponent<FireBaseControl>();
        new GameObject("AdsControl").AddComponent<AdsControl>();
        new GameObject("Fbcontrol").AddComponent<Fbcontrol>();

        LoadingControl loading = new GameObject("Loading").AddComponent<LoadingControl>();
        loading.anim = loading.gameObject.AddComponent<Animator>();
        loading.txt = Builder.Txt("Tip", loading.transform);
        loading.ListTip = new[] {
            "Dash through enemies to dodge their attacks.",
            "Upgrade your stats in the menu to grow stronger.",
            "Clear a level in time without much damage for three stars.",
            "Equip the best gear from your inventory before a fight."
        };
    }
}
