/*
 * Assembles the gear and shop UI in code with Builder's Obj, Img, Txt and Tmp helpers. Each helper
 * makes a named child under a parent and returns it or its component, and the result goes straight
 * into a field of MenuControl or of the new control. Order matters wherever one object is read
 * from another. The gear button must already be under the canvas, popups go under menu.Cv2, and
 * the store panels exist before the packs placed in them. Info builds a gear-detail panel and is
 * called twice. Pack and GearPack build one shop entry per call from parallel price and value
 * arrays.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Builder;

// The gear and shop part of the "Menu" scene, called by Menu.Build once MenuControl and the canvas exist.
// On MenuControl it sets: UIInventory, storePanel, sto, outOff, notiEndless, rewaredObj, itemShop and spriteItem.
// It creates: "CreateGear" (CreateGearControl with GearData), "Iap" (IapControl), the inventory
// (GearUIControl on UIInventory, slots "GearSlot1".."GearSlot15", "GearInfo" and "EquippedInfo"), the store
// (StoreControl on storePanel, tabs "HotTab".."InventoryTab", panels "HotShop".."InventoryShop" with the packs),
// and the popups "Reward" (cells "Item1".."Item4"), "OutOfGold" and "Notice".
public static class MenuShop
{
    public static void Build(Transform canvas, MenuControl menu)
    {
        GearData.Fill(new GameObject("CreateGear").AddComponent<CreateGearControl>());
        new GameObject("Iap").AddComponent<IapControl>();
        // Reads menu.Cv2, so MenuControl's Cv2 must be set before Build runs.
        Transform popups = menu.Cv2;

        // inventory
        menu.UIInventory = Obj("Inventory", canvas, false);
        GearUIControl gearUI = menu.UIInventory.AddComponent<GearUIControl>();
        Transform inv = menu.UIInventory.transform;
        gearUI.animator = menu.UIInventory.AddComponent<Animator>();
        // Takes the first GearButton under the canvas, inactive ones included because of the true
        // argument. The gear button must be built before this call: otherwise
        // GetComponentInChildren returns null and reading .img throws.
        gearUI.imgRed = canvas.GetComponentInChildren<GearButton>(true).img;
        gearUI.weaponImg = Img("EquipWeapon", inv);
        gearUI.helmetImg = Img("EquipHelmet", inv);
        gearUI.armorImg = Img("EquipArmor", inv);
        gearUI.ringImg = Img("EquipRing", inv);
        // Keeps the sprite each equip image was made with. This reads the four images assigned
        // just above, so it must follow them.
        gearUI.weaponSpr = gearUI.weaponImg.sprite;
        gearUI.helmetSpr = gearUI.helmetImg.sprite;
        gearUI.armorSpr = gearUI.armorImg.sprite;
        gearUI.ringSpr = gearUI.ringImg.sprite;
        // All four texts are named "Level" but each is a child of a different equip image, so the
        // names don't collide.
        gearUI.wpLv = Txt("Level", gearUI.weaponImg.transform);
        gearUI.hmLv = Txt("Level", gearUI.helmetImg.transform);
        gearUI.amLv = Txt("Level", gearUI.armorImg.transform);
        gearUI.rgLv = Txt("Level", gearUI.ringImg.transform);
        // Summary and Stats both hold "Atk", "Armor" and "Health" children. atkText, armorText and
        // healthText point at the Summary copies, while atk, amor and health point at the Stats
        // copies.
        Transform summary = Obj("Summary", inv).transform;
        gearUI.atkText = Txt("Atk", summary);
        gearUI.armorText = Txt("Armor", summary);
        gearUI.healthText = Txt("Health", summary);
        Transform stats = Obj("Stats", inv).transform;
        gearUI.atk = Txt("Atk", stats);
        gearUI.amor = Txt("Armor", stats);
        gearUI.health = Txt("Health", stats);
        gearUI.crits = Txt("Crit", stats);
        gearUI.critdam = Txt("CritDamage", stats);
        gearUI.damskill = Txt("SkillDamage", stats);
        gearUI.healing = Txt("LifeOnHit", stats);
        gearUI.damageafskill = Txt("DamageAfterSkill", stats);
        gearUI.damageafatk = Txt("DamageAfterAttack", stats);
        gearUI.damageboss = Txt("BossDamage", stats);
        gearUI.colddown = Txt("Cooldown", stats);
        gearUI.gold = Txt("Gold", stats);
        gearUI.exp = Txt("Exp", stats);
        gearUI.time = Txt("Time", stats);
        // imgTopBt follows this order: 0 Weapon, 1 Helmet, 2 Armor, 3 Ring. That is the same order
        // as the equip images above.
        string[] gearTabs = { "WeaponTab", "HelmetTab", "ArmorTab", "RingTab" };
        gearUI.imgTopBt = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            gearUI.imgTopBt[i] = Img(gearTabs[i], inv);
        }
        gearUI.SlotText = Txt("Slots", inv);
        gearUI.nullObj = Obj("Empty", inv, false);
        Txt("Message", gearUI.nullObj.transform, "No items of this kind yet.");
        Transform list = Obj("List", inv).transform;
        // The inventory shows a fixed 15 slots. Array index i gets the name "GearSlot" + (i + 1),
        // so index 0 is "GearSlot1" and index 14 is "GearSlot15".
        gearUI.GearObjList = new GearObjUI[15];
        for (int i = 0; i < 15; i++)
        {
            GearObjUI slot = Obj("GearSlot" + (i + 1), list).AddComponent<GearObjUI>();
            slot.img = Img("Icon", slot.transform);
            slot.Name = Txt("Name", slot.transform);
            slot.lvelText = Txt("Level", Obj("LevelBadge", slot.transform).transform);
            // The "Gain" child is kept both as an object (txt) and through the TextMeshProUGUI
            // added to it (txtmesh).
            slot.txt = Obj("Gain", slot.transform, false);
            slot.txtmesh = slot.txt.AddComponent<TextMeshProUGUI>();
            gearUI.GearObjList[i] = slot;
        }
        // Both panels come from Info, but only GearInfo passes canSell true. EquippedInfo
        // therefore gets no SellPrice text, and its priceSellText stays null.
        gearUI.inforGear = Info("GearInfo", inv, true);
        gearUI.inforInChar = Info("EquippedInfo", inv, false);

        // store: tabs Hot, Bundle, Gem, Stamina, PowerUp, Gold, Inventory
        menu.storePanel = Obj("Store", canvas, false).AddComponent<UIMenuControl>();
        menu.storePanel.animator = menu.storePanel.gameObject.AddComponent<Animator>();
        StoreControl sto = menu.storePanel.gameObject.AddComponent<StoreControl>();
        Transform store = sto.transform;
        string[] shopTabs = { "Hot", "Bundle", "Gem", "Stamina", "PowerUp", "Gold", "Inventory" };
        Transform tabs = Obj("Tabs", store).transform;
        // ButtonList and panelList are parallel to shopTabs, from 0 Hot to 6 Inventory. For
        // example, i = 2 makes "GemTab" under Tabs and "GemShop" under the store.
        sto.ButtonList = new Transform[7];
        sto.panelList = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            sto.ButtonList[i] = Obj(shopTabs[i] + "Tab", tabs).transform;
            sto.panelList[i] = Obj(shopTabs[i] + "Shop", store, false);
        }
        // The "Selected" marker starts under tab 0 (Hot). The red dot goes under tab 5 (Gold).
        sto.Efff = Obj("Selected", sto.ButtonList[0]).transform;
        sto.ImgRed = Obj("RedDot", sto.ButtonList[5]);
        sto.removeads = Obj("RemoveAds", store);
        sto.textPriceRemoveAds = Txt("Price", sto.removeads.transform, "2.99$");
        // One PackInfo panel is shared: every GearPack below receives this same reference, and the
        // store also keeps it as InfoInShop.
        infoPackInventoryInShop packInfo = Obj("PackInfo", store, false).AddComponent<infoPackInventoryInShop>();
        packInfo.t = Txt("Text", packInfo.transform);
        sto.InfoInShop = packInfo.gameObject;
        menu.sto = sto;

        // VIP packs go into panel 0 (Hot) with ids "vippack1" to "vippack3". Their value is 0, so
        // Pack hides their Gems text.
        float[] vipPrice = { 4.99f, 9.99f, 19.99f };
        for (int i = 0; i < 3; i++)
        {
            Pack("Vip" + (i + 1), sto.panelList[0].transform, "vippack" + (i + 1), vipPrice[i], 0);
        }
        float[] bundlePrice = { 4.99f, 2.99f, 9.99f, 14.99f, 6.99f, 3.99f, 19.99f, 29.99f };
        // bundleGem lines up with bundlePrice by index. For example, i = 2 makes "Bundle3" with id
        // "bundle3", price 9.99 and 1350 gems. The zero entries (Bundle2 and Bundle6) show no gem
        // count.
        float[] bundleGem = { 800, 0, 1350, 2000, 1200, 0, 3000, 5000 };
        for (int i = 0; i < 8; i++)
        {
            Pack("Bundle" + (i + 1), sto.panelList[1].transform, "bundle" + (i + 1), bundlePrice[i], bundleGem[i]);
        }
        // Nine gem packs go into panel 2 (Gem), with price and gem count taken at the same index.
        // For example, "GemPack5" costs 9.99 for 2000 gems.
        float[] gemPrice = { 0.99f, 1.99f, 2.99f, 4.99f, 9.99f, 1.99f, 2.99f, 5.99f, 11.99f };
        float[] gemValue = { 200, 350, 600, 1350, 2000, 500, 850, 1700, 3600 };
        for (int i = 0; i < 9; i++)
        {
            Pack("GemPack" + (i + 1), sto.panelList[2].transform, "gempack" + (i + 1), gemPrice[i], gemValue[i]);
        }
        // The four gear packs go into panel 6 (Inventory) with isIAP false. Their price (100 to
        // 1200) is kept only in the field, and their price label stays empty.
        float[] gearPackPrice = { 100, 300, 600, 1200 };
        for (int i = 0; i < 4; i++)
        {
            GearPack("GearPack" + (i + 1), sto.panelList[6].transform, packInfo, false, gearPackPrice[i]);
        }
        string[] sets = { "SetDestroyer", "SetPurple", "SetGreen", "SetBlue" };
        for (int i = 0; i < 4; i++)
        {
            // The four sets are IAP packs at 4.99, so each shows "4.99$" and gets an extra
            // StorePrice text.
            GearPack(sets[i], sto.panelList[6].transform, packInfo, true, 4.99f);
        }

        // reward popup: coin, gem, stamina, 3 boost items, auto item, 3 vip cards
        menu.rewaredObj = Obj("Reward", popups, false);
        // The popup has four display cells, while spriteItem below holds ten sprites. The two
        // arrays are indexed separately.
        menu.itemShop = new itemRewardShop[4];
        for (int i = 0; i < 4; i++)
        {
            itemRewardShop item = Obj("Item" + (i + 1), menu.rewaredObj.transform).AddComponent<itemRewardShop>();
            item.img = Img("Icon", item.transform);
            item.nameText = Txt("Name", item.transform);
            item.countText = Txt("Count", item.transform);
            menu.itemShop[i] = item;
        }
        // spriteItem follows this order, from 0 "coin" to 9 "vipRed". The array length sets how
        // many sprites are made.
        string[] items = { "coin", "gem", "stamina", "boostAttack", "boostDefense", "boostHealth", "auto", "vipBlue", "vipYellow", "vipRed" };
        menu.spriteItem = new Sprite[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            menu.spriteItem[i] = Sprite.Create(items[i]);
        }

        // Each popup control gets a "Message" text, stored in its t field.
        menu.outOff = Obj("OutOfGold", popups, false).AddComponent<OutOffGoldControl>();
        menu.outOff.t = Txt("Message", menu.outOff.transform);
        menu.notiEndless = Obj("Notice", popups, false).AddComponent<notiEnless>();
        menu.notiEndless.t = Txt("Message", menu.notiEndless.transform);
    }

    /// <summary>
    /// Builds one gear-detail panel with: icon; lock image with its two sprites; name; rarity;
    /// level inside a LevelBadge; stat label and value; three property lines; upgrade price.
    /// canSell alone decides whether a SellPrice text is added.
    /// </summary>
    static InfoGearUIControl Info(string name, Transform parent, bool canSell)
    {
        InfoGearUIControl info = Obj(name, parent, false).AddComponent<InfoGearUIControl>();
        info.imgAva = Img("Icon", info.transform);
        info.lockImg = Img("Lock", info.transform);
        // Index 0 is the "locked" sprite and index 1 the "unlocked" one.
        info.lockSpr = new[] { Sprite.Create("locked"), Sprite.Create("unlocked") };
        info.NameGearText = Txt("Name", info.transform);
        info.TypeText = Txt("Rarity", info.transform);
        info.levelGearText = Txt("Level", Obj("LevelBadge", info.transform).transform);
        info.typeProperties = Txt("Stat", info.transform);
        info.valueText = Tmp("Value", info.transform);
        info.propertiesText = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            // Each property text sits under its own "Property1" to "Property3" object, so all
            // three can share the name "Text".
            info.propertiesText[i] = Txt("Text", Obj("Property" + (i + 1), info.transform).transform);
        }
        info.priceUpgradeText = Tmp("UpgradePrice", info.transform);
        if (canSell)
        {
            info.priceSellText = Tmp("SellPrice", info.transform);
        }
        return info;
    }

    static void Pack(string name, Transform parent, string idPack, float price, float value)
    {
        GemPackInShop pack = Obj(name, parent).AddComponent<GemPackInShop>();
        pack.idPack = idPack;
        pack.price = price;
        pack.value = value;
        pack.priceText = Txt("Price", pack.transform);
        pack.ValueText = Txt("Gems", pack.transform);
        // The Gems text is active only when value > 0. A pack with value 0 shows just its price.
        pack.ValueText.gameObject.SetActive(value > 0);
    }

    static void GearPack(string name, Transform parent, infoPackInventoryInShop info, bool isIAP, float price)
    {
        InventoryInShop pack = Obj(name, parent).AddComponent<InventoryInShop>();
        pack.info = info;
        pack.isIAP = isIAP;
        pack.price = price;
        // IAP packs get the price followed by "$", so 4.99 gives "4.99$". Other packs get an empty
        // label.
        pack.tPrice = Tmp("Price", pack.transform, isIAP ? price + "$" : "");
        if (isIAP)
        {
            pack.t = Txt("StorePrice", pack.transform);
        }
    }
}
