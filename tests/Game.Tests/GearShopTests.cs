/*
 * Drives the menu's gear screens through the host's command lines and checks the results in
 * PlayerPrefs, in AddGearControl's static lists and in the text that Show prints. OpenMenu writes
 * gold, gems and the saved weapon and helmet lists before the menu scene loads, so each test
 * starts from a known inventory. Weapon builds the items, and Shown and GearCount read results
 * back. Tests that need the store to pay turn UnityPurchasing's test payment on around their
 * purchases and off again afterwards.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The menu's gear inventory and shop: gear packs for gems, browsing and equipping, upgrades, lock and sell,
// the shop tabs and purchases for money; then the rules they rest on.
public class GearShopTests : GameTest
{
    // Opens the menu as the loading screen does after the first start, with the weapon and helmet lists saved as given.
    static void OpenMenu(float gold = 0, float gem = 0, params GearBase[] gear)
    {
        // Loading runs first and the prefs are written after it, so they replace the first start's
        // defaults. ftur 7 is the value a second start leaves, so the menu opens without its
        // tutorial.
        Load("Loading");
        PlayerPrefs.SetInt("ftur", 7);
        PlayerPrefs.SetFloat("gold", gold);
        PlayerPrefs.SetFloat("gem", gem);
        // Only TypeGear 0 and 1 are kept, as weapons and helmets, and an item of any other type is
        // dropped. That is why tests that want helmets change TypeGear before passing them in.
        PlayerPrefs.SetString("listweapon", JsonUtility.ToJson(new ListWeapon { listweapon = gear.Where(g => g.TypeGear == 0).ToList() }));
        PlayerPrefs.SetString("listhelmet", JsonUtility.ToJson(new ListHelmet { listhelmet = gear.Where(g => g.TypeGear == 1).ToList() }));
        PlayerPrefs.SetString("nextscenes", "Menu");
        LoadNext();
    }

    /// <summary>
    /// Builds a level-0 weapon with the given image index and base value. equipped sets isSelect
    /// and locked sets isLock, the two flags that selling respects.
    /// </summary>
    static GearBase Weapon(int img, float value, bool equipped = false, bool locked = false)
    {
        return new GearBase { TypeGear = 0, indexImage = img, TypeRate = 76, OriValue = value, speedUpgrade = 1, isSelect = equipped, isLock = locked };
    }

    // The number in a shown text such as UpgradePrice "(-19<sprite=0>)" or Atk "58".
    static float Shown(string target, string label)
    {
        // The pattern skips an opening bracket and a sign and keeps only digits and dots, so
        // "(-19<sprite=0>)" gives 19 and a price always comes back positive. A missing label
        // leaves the group empty, and float.Parse throws.
        return float.Parse(Regex.Match(Show(target), label + " \"\\(?[-+]?([0-9.]+)").Groups[1].Value);
    }

    /// <summary>
    /// Sums all four gear lists, so a pack that may add any type can be checked without knowing
    /// which list grew.
    /// </summary>
    static int GearCount()
    {
        return AddGearControl.listweapon.listweapon.Count + AddGearControl.listhelmet.listhelmet.Count
            + AddGearControl.listbody.listbody.Count + AddGearControl.listring.listring.Count;
    }

    [Fact]
    public void BuyingAGearPackWithGemsAddsTheItemAndShowsIt()
    {
        // The second pack costs 300 of the 1000 gems. The new item's type is not fixed, so the
        // test finds the one list holding a single item and looks its name up by TypeGear and
        // indexImage.
        OpenMenu(0, 1000);
        Run("send Canvas storeBt", "send Store OpenPanel 6", "send GearPack2 BuySecondPack");
        Assert.Equal(700, PlayerPrefs.GetFloat("gem"));
        Assert.Equal(1, GearCount());
        Assert.Equal(1, PlayerPrefs.GetInt("newgear"));
        GearBase g = new[] { AddGearControl.listweapon.listweapon, AddGearControl.listhelmet.listhelmet,
            AddGearControl.listbody.listbody, AddGearControl.listring.listring }.First(l => l.Count == 1)[0];
        string[] names = new[] { CreateGearControl.Instance.ListNameWeapon, CreateGearControl.Instance.ListNameHelmet,
            CreateGearControl.Instance.ListNameBody, CreateGearControl.Instance.ListNameRing }[g.TypeGear];
        Assert.Contains("Name \"" + names[g.indexImage] + "\"\n    Count \"x1\"", Show("Reward"));
    }

    [Fact]
    public void BrowsingEquippingAndAutoEquippingChangeTheSlotAndStatsAndStayAfterARestart()
    {
        // Slot 2 is the 8-value Wooden Sword, and equipping it adds 8 to Atk and takes it out of
        // the list. Remove puts it back, and AutoEquid picks the 20-value weapon instead.
        OpenMenu(0, 0, Weapon(4, 20), Weapon(0, 8));
        Run("send Canvas InventoryBt true");
        float atk = Shown("Stats", "Atk");
        Assert.Contains("Slots: <color=green>2/15 </color>", Show("Slots"));
        Run("send GearSlot2 ClickMe");
        string info = Show("GearInfo");
        Assert.Contains("Name \"Wooden Sword\"", info);
        Assert.Contains("Rare I", info);
        Run("send GearInfo Equid");
        Assert.Equal(atk + 8, Shown("Stats", "Atk"));
        Assert.DoesNotContain("Wooden Sword", Show("List"));
        Run("send Inventory ShowWeapon", "send EquippedInfo Remove");
        Assert.Equal(atk, Shown("Stats", "Atk"));
        Assert.Contains("Wooden Sword", Show("List"));
        Run("send Inventory AutoEquid");
        Assert.Equal(atk + 20, Shown("Stats", "Atk"));
        Assert.True(AddGearControl.listweapon.listweapon[0].isSelect);

        // The second start is sent to the menu by hand, so the stats must come back from the saved
        // listweapon, where the equipped 20-value item sits first.
        Restart();
        PlayerPrefs.SetString("nextscenes", "Menu");
        LoadNext();
        Run("send Canvas InventoryBt true");
        Assert.Equal(atk + 20, Shown("Stats", "Atk"));
        GearBase saved = JsonUtility.FromJson<ListWeapon>(PlayerPrefs.GetString("listweapon")).listweapon[0];
        Assert.True(saved.isSelect && saved.OriValue == 20);
    }

    [Fact]
    public void ASlotHiddenByAnotherTabShowsNoOldGainForAnItemThatIsNoBetter()
    {
        // Both get TypeGear 1 so that OpenMenu saves them in listhelmet. worn, with value 10, is
        // equipped, which leaves worse, at 5, as the only helmet in the list.
        GearBase worse = Weapon(0, 5), worn = Weapon(1, 10, true);
        worse.TypeGear = worn.TypeGear = 1;
        OpenMenu(0, 0, Weapon(0, 30), worse, worn);
        Run("send Canvas InventoryBt true");
        Assert.Contains("Gain \"+30.00", Show("GearSlot1"));
        // Passing through the ring tab leaves slot 1 last drawn with the weapon's +30. On the
        // helmet tab, the 5-value helmet is no better than the worn 10, so no Gain text may
        // remain.
        Run("send Inventory OpenRingopUp", "send Inventory OpenHelmetPopUp");
        Assert.Contains("Wooden Helmet", Show("GearSlot1"));
        Assert.DoesNotContain("Gain", Show("GearSlot1"));
    }

    [Fact]
    public void UpgradingAnItemPaysTheShownPriceAndRaisesItsLevel()
    {
        // The first upgrade takes the item from level 0 to 1 and its value from 8 to 9.00. The
        // second is made from the equipped panel and must charge that panel's shown price.
        OpenMenu(1000, 0, Weapon(0, 8));
        Run("send Canvas InventoryBt true", "send GearSlot1 ClickMe");
        float price = Shown("GearInfo", "UpgradePrice");
        Run("send GearInfo Upgrade");
        Assert.Equal(1000 - price, PlayerPrefs.GetFloat("gold"));
        float gold = PlayerPrefs.GetFloat("gold");
        Assert.Contains("Level \"1\"", Show("GearInfo"));
        Assert.Contains("Value \"9.00", Show("GearInfo"));

        Run("send GearInfo Equid", "send Inventory ShowWeapon");
        price = Shown("EquippedInfo", "UpgradePrice");
        Run("send EquippedInfo UpgradeInchar");
        Assert.Equal(gold - price, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(2, AddGearControl.listweapon.listweapon[0].levelGear);
        Assert.Contains("Level \"2\"", Show("EquipWeapon"));
    }

    [Fact]
    public void LockedItemsAreNotSoldAndSellingPaysTheShownPrice()
    {
        OpenMenu(0, 0, Weapon(2, 14, true), Weapon(1, 12), Weapon(0, 8), Weapon(0, 7));
        // Slot 2 is locked before Sell, so the list keeps all four items, no gold is paid and the
        // lock is already saved.
        Run("send Canvas InventoryBt true", "send GearSlot2 ClickMe", "send GearInfo LockG", "send GearInfo Sell");
        Assert.Equal(4, AddGearControl.listweapon.listweapon.Count);
        Assert.Equal(0, PlayerPrefs.GetFloat("gold"));
        Assert.Contains("\"isLock\":true", PlayerPrefs.GetString("listweapon"));

        // Slot 3 is neither locked nor equipped, so it sells for exactly the SellPrice shown
        // before the sale.
        Run("send GearSlot3 ClickMe");
        float price = Shown("GearInfo", "SellPrice");
        Run("send GearInfo Sell");
        Assert.Equal(price, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(3, AddGearControl.listweapon.listweapon.Count);
    }

    [Fact]
    public void SellAllKeepsTheEquippedAndLockedItemsAndPaysForTheRest()
    {
        OpenMenu(0, 0, Weapon(2, 14, true), Weapon(1, 12, false, true), Weapon(0, 8), Weapon(1, 7));
        // SellAll keeps the equipped image-2 item and the locked image-1 item. Image 0 gives 4 * 6
        // / 5 = 4.8 and image 1 gives 4 * 21 / 5 = 16.8, paid as 5 and 17.
        Run("send Canvas InventoryBt true", "send Inventory SellAll");
        // 4 * ((3 * image + 1)^2 + 5) / 5 for images 0 and 1
        Assert.Equal(5 + 17, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(new[] { 2, 1 }, AddGearControl.listweapon.listweapon.ConvertAll(g => g.indexImage));
        Assert.Contains("Slots: <color=green>1/15 </color>", Show("Slots"));
    }

    [Fact]
    public void TooLittleGoldOrGemsShowsTheOutOfPopupAndChangesNothing()
    {
        // The only item is equipped at level 0, and both 100 gems and 10 gold are short. Each
        // refusal must leave the balance and the inventory untouched.
        OpenMenu(10, 100, Weapon(0, 8, true));
        Run("send Canvas storeBt", "send Store OpenPanel 6", "send GearPack4 BuyFourPack");
        Assert.Contains("Message \"Not enough gems!\"", Show("OutOfGold"));
        Assert.Equal(100, PlayerPrefs.GetFloat("gem"));
        Assert.Equal(1, GearCount());

        // NotNow dismisses the gem popup before the gold one is asked for, and closing all panels
        // lets the inventory open fresh.
        Run("send OutOfGold NotNow", "send Canvas CloseAllPanel", "send Canvas InventoryBt true", "send Inventory ShowWeapon",
            "send EquippedInfo UpgradeInchar");
        Assert.Contains("Message \"Not enough gold!\"", Show("OutOfGold"));
        Assert.Equal(10, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(0, AddGearControl.listweapon.listweapon[0].levelGear);

        // at the maximum level there is nothing to buy, and nothing to complain about
        Run("send OutOfGold NotNow");
        // levelGear is set on the in-memory list, and ShowWeapon redraws the equipped panel so it
        // reads level 20 before the upgrade is tried.
        AddGearControl.listweapon.listweapon[0].levelGear = 20;
        Run("send Inventory ShowWeapon", "send EquippedInfo UpgradeInchar");
        Assert.Equal("show: no active object OutOfGold\n", Show("OutOfGold"));
        Assert.Contains("UpgradePrice \"(Max)\"", Show("EquippedInfo"));
    }

    [Fact]
    public void AShopTabOpensAndAnUnpaidPurchaseGrantsNothing()
    {
        // With test payment off, the gem pack reports OnPurchaseFailed, and both the gem balance
        // and the reward popup stay as they were.
        OpenMenu(50, 60);
        Run("send Canvas storeBt", "send Store OpenPanel 2");
        Assert.NotEqual("show: no active object GemShop\n", Show("GemShop"));
        Assert.Contains("Selected", Show("GemTab"));
        Assert.Contains("OnPurchaseFailed", Run("send GemPack9 BuyThis"));
        Assert.Equal(60, PlayerPrefs.GetFloat("gem"));
        Assert.Equal("show: no active object Reward\n", Show("Reward"));
    }

    [Fact]
    public void APaidBundleGrantsWhatItsRewardPopupShows()
    {
        // The finally block turns test payment off again even when an assertion inside the loop
        // fails.
        UnityPurchasing.PayForTests(true);
        try
        {
            OpenMenu();
            Run("send Canvas storeBt", "send Store OpenPanel 1");
            for (int i = 5; i <= 8; i++)
            {
                float gem = PlayerPrefs.GetFloat("gem"), gold = PlayerPrefs.GetFloat("gold");
                int attack = PlayerPrefs.GetInt("powerupAttack");
                Run("send Bundle" + i + " BuyThis");
                string reward = Show("Reward");
                int checkedItems = 0;
                // Each reward line's name is cut to its first word and paired with its count.
                // Gems, Coins and Boost are checked against the balances read before this bundle;
                // any other name is not counted.
                foreach (Match m in Regex.Matches(reward, "Name \"(\\w+)[^\"]*\"\n *Count \"x([0-9]+)\""))
                {
                    float count = float.Parse(m.Groups[2].Value);
                    switch (m.Groups[1].Value)
                    {
                        case "Gems": Assert.Equal(gem + count, PlayerPrefs.GetFloat("gem")); break;
                        case "Coins": Assert.Equal(gold + count, PlayerPrefs.GetFloat("gold")); break;
                        case "Boost": Assert.Equal(attack + count, PlayerPrefs.GetInt("powerupAttack")); break;
                        default: checkedItems--; break;
                    }
                    checkedItems++;
                }
                // Each bundle must show at least two of the three known rewards.
                Assert.True(checkedItems >= 2);
                // Collect closes the popup, and the next bundle reads its balances afresh.
                Run("send Canvas Collect");
            }
        }
        finally
        {
            UnityPurchasing.PayForTests(false);
        }
    }
}
