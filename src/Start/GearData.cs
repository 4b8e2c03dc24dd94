using System.Collections.Generic;
using UnityEngine;

// Data the scenes give the gear and upgrade code (the Inspector values of CreateGearControl and the
// BaseGame assets): names and blank sprites for the 15 images of each gear type, the gear value table
// and the four upgrade tracks. Plain numbers; image i is tier k = 1 + i/2.
public static class GearData
{
    static readonly string[] sets = { "Wooden", "Iron", "Steel", "Knight", "Bronze", "Silver", "Golden", "Royal",
        "Shadow", "Flame", "Frost", "Destroyer", "Blue", "Green", "Purple" };

    public static void Fill(CreateGearControl c)
    {
        c.ListNameWeapon = Names("Sword");
        c.ListNameHelmet = Names("Helmet");
        c.ListNameBody = Names("Armor");
        c.ListNameRing = Names("Ring");
        c.ListImgWeapon = Sprites(c.ListNameWeapon);
        c.ListImgHelmet = Sprites(c.ListNameHelmet);
        c.ListImgBody = Sprites(c.ListNameBody);
        c.ListImgRing = Sprites(c.ListNameRing);
        c.value = ScriptableObject.CreateInstance<ListValueGearProperties>();
        c.value.weapon = new List<ValueGearItem>();
        c.value.helmet = new List<ValueGearItem>();
        c.value.body = new List<ValueGearItem>();
        c.value.ring = new List<ValueGearItem>();
        for (int i = 0; i < sets.Length; i++)
        {
            float k = 1 + i / 2f, p = 1 + i / 10f;
            // weapon: attack; properties 0 damage, 1 damage %, 2 crit %, 3 crit damage %, 4 life on hit,
            // 5 skill damage %, 6 damage after skill %, 7 damage after attack %, 8 cooldown %, 9 boss damage %, 10 gold %
            c.value.weapon.Add(Item(5 * k, 11 * k, 0.5f * k, 1.1f * k, 2 * k, 5 * k, 2 * p, 8 * p, 1 * p, 4 * p,
                5 * p, 20 * p, 1 * k, 4 * k, 3 * p, 12 * p, 3 * p, 12 * p, 0.5f * p, 2 * p, 2 * p, 8 * p, 3 * p, 12 * p, 2 * p, 8 * p));
            // helmet: health; body: armor; properties 0 health %, 1 health, 2 armor %, 3 armor, 4 gold %
            c.value.helmet.Add(Item(20 * k, 44 * k, 2 * k, 4.4f * k, 2 * p, 8 * p, 10 * k, 25 * k, 2 * p, 8 * p, 1 * k, 3 * k, 2 * p, 8 * p));
            c.value.body.Add(Item(3 * k, 6.6f * k, 0.3f * k, 0.66f * k, 2 * p, 8 * p, 10 * k, 25 * k, 2 * p, 8 * p, 1 * k, 3 * k, 2 * p, 8 * p));
            // ring: crit damage; properties 0 crit %, 1 crit damage %, 2 gold %, 3 time (s), 4 health, 5 health %,
            // 6 armor, 7 armor %, 8 exp %
            c.value.ring.Add(Item(4 * k, 8.8f * k, 0.4f * k, 0.88f * k, 1 * p, 4 * p, 5 * p, 20 * p, 2 * p, 8 * p, 5, 20,
                10 * k, 25 * k, 2 * p, 8 * p, 1 * k, 3 * k, 2 * p, 8 * p, 2 * p, 8 * p));
        }
    }

    // attack, shield, health, crit damage: the upgrade tracks "attacks", "shields", "healths", "critdamage"
    public static BaseGame[] BaseGames()
    {
        return new BaseGame[] { Base(2, 0.5f, 50, 1), Base(1, 0.25f, 50, 1), Base(10, 2.5f, 50, 1), Base(1, 0.2f, 80, 1.5f) };
    }

    static BaseGame Base(float baseUp, float valueUp, float basePriceUp, float valuePriceUp)
    {
        BaseGame b = ScriptableObject.CreateInstance<BaseGame>();
        b.baseUp = baseUp;
        b.valueUp = valueUp;
        b.basePriceUp = basePriceUp;
        b.valuePriceUp = valuePriceUp;
        return b;
    }

    static string[] Names(string kind)
    {
        string[] names = new string[sets.Length];
        for (int i = 0; i < sets.Length; i++)
        {
            names[i] = sets[i] + " " + kind;
        }
        return names;
    }

    static Sprite[] Sprites(string[] names)
    {
        Sprite[] sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            sprites[i] = Sprite.Create(names[i]);
        }
        return sprites;
    }

    // min/max default value, min/max upgrade speed, then a min/max pair for each property
    static ValueGearItem Item(float def0, float def1, float speed0, float speed1, params float[] limits)
    {
        ValueGearItem item = new ValueGearItem();
        item.DefaultValue = new float[] { R(def0), R(def1) };
        item.speedDefault = new float[] { R(speed0), R(speed1) };
        item.value = new List<ValueGearProperty>();
        for (int i = 0; i < limits.Length; i += 2)
        {
            ValueGearProperty v = new ValueGearProperty();
            v.LimitValue = new float[] { R(limits[i]), R(limits[i + 1]) };
            item.value.Add(v);
        }
        return item;
    }

    static float R(float v)
    {
        return Mathf.Round(v * 100) / 100;
    }
}
