/*
 * Keeps four gear lists, indexed 0 to 3 by GearBase.TypeGear. Each public change edits or reorders
 * the cached list in place, then Save writes it back and records the string, so the next property
 * read keeps the same objects.
 */
using System.Collections.Generic;
using UnityEngine;

/***
 * Gear inventory, saved in PlayerPrefs as JSON (one key a list),
 * loaded at first use and again whenever the prefs no longer hold what was saved.
 * Each list is kept best first (OriValue+valueUpgrade); the equipped item has isSelect.
 * **/
public static class AddGearControl {
	static readonly string[] keys = { "listweapon", "listhelmet", "listbody", "listring" };
	/// <summary>
	/// Holds the last string read or written for each slot, and a mismatch with PlayerPrefs makes
	/// Load parse again, replacing the cached objects.
	/// </summary>
	static readonly string[] json = new string[4];
	static ListWeapon _listweapon;
	static ListHelmet _listhelmet;
	static ListBody _listbody;
	static ListRing _listring;

	public static ListWeapon listweapon { get { return Load (ref _listweapon, 0); } }
	public static ListHelmet listhelmet { get { return Load (ref _listhelmet, 1); } }
	public static ListBody listbody { get { return Load (ref _listbody, 2); } }
	public static ListRing listring { get { return Load (ref _listring, 3); } }

	static T Load<T> (ref T list, int type) where T : new() {
		string s = PlayerPrefs.GetString (keys [type]);
		if (list == null || s != json [type]) {
			// A missing key reads as an empty string, which gives an empty list instead of a
			// parse.
			list = s == string.Empty ? new T () : JsonUtility.FromJson<T> (s);
			json [type] = s;
		}
		return list;
	}
	static List<GearBase> GetList (int type) {
		switch (type) {
		case 0:
			return listweapon.listweapon;
		case 1:
			return listhelmet.listhelmet;
		case 2:
			return listbody.listbody;
		// Any type other than 0, 1 or 2 falls through to the ring list.
		default:
			return listring.listring;
		}
	}
	static void Save (int type) {
		object list = type == 0 ? listweapon : type == 1 ? listhelmet : type == 2 ? listbody : (object)listring;
		json [type] = JsonUtility.ToJson (list);
		PlayerPrefs.SetString (keys [type], json [type]);
	}
	static void Place (List<GearBase> list, GearBase g) {
		list.Remove (g);
		int i = 0;
		// Inserts after every item worth at least as much, so ties go last: 9, 5, 5, 2 with a new
		// 5 puts it at index 3.
		while (i < list.Count && list [i].OriValue + list [i].valueUpgrade >= g.OriValue + g.valueUpgrade)
			i++;
		list.Insert (i, g);
	}
	public static void AddGear (GearBase g) {
		Place (GetList (g.TypeGear), g);
		Save (g.TypeGear);
		PlayerPrefs.SetInt ("newgear", 1);
	}
	public static void RemoveGear (GearBase g) {
		// Equipped or locked gear is kept and nothing is saved.
		if (g.isSelect || g.isLock)
			return;
		GetList (g.TypeGear).Remove (g);
		Save (g.TypeGear);
	}
	public static void UpgradeGear (GearBase g) {
		// Recomputed from scratch, so level 3 at speed 1.5 gives 4.5, then the item is sorted
		// again.
		g.valueUpgrade = g.levelGear * g.speedUpgrade;
		Place (GetList (g.TypeGear), g);
		Save (g.TypeGear);
	}
	public static void LockGear (GearBase g) {
		Save (g.TypeGear);
	}
	public static void EquidWeapon (GearBase newGear, GearBase oldGear) {
		Equid (newGear, oldGear, 0);
	}
	public static void EquidHelmet (GearBase newGear, GearBase oldGear) {
		Equid (newGear, oldGear, 1);
	}
	public static void EquidBody (GearBase newGear, GearBase oldGear) {
		Equid (newGear, oldGear, 2);
	}
	public static void EquidRing (GearBase newGear, GearBase oldGear) {
		Equid (newGear, oldGear, 3);
	}
	static void Equid (GearBase newGear, GearBase oldGear, int type) {
		// Either gear may be null, and the list saved is chosen by type, not by the gears'
		// TypeGear.
		if (oldGear != null)
			oldGear.isSelect = false;
		if (newGear != null)
			newGear.isSelect = true;
		Save (type);
	}
}
