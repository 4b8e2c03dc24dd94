/*
 * Rolls randomized gear (weapon, helmet, body, ring), turns each gear's rolled bonuses into
 * rich-text lines, and totals an equipped set into one stat record. CreateGear and the
 * per-difficulty creators choose a rarity tier and a window of image indices, then hand off to
 * CaculatorGear. CaculatorGear picks the image with a base-3 weighting and reads the base value,
 * upgrade speed and random bonuses from the tables in value at that image. The bonus ids stored in
 * a gear's parallel indexProperties/valueProperties lists are read back by the ShowInfo methods
 * and by getValueGear, so all three must agree on what each id means. Selection lookups and
 * image-group checks read the static lists held by AddGearControl, and Instance is only set once
 * Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateGearControl : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake; each Awake overwrites it, so with more than one instance the last one to
	/// wake is the one returned.
	/// </summary>
	public static CreateGearControl Instance;

	/// <summary>
	/// Stat tables per gear type, indexed by a gear's indexImage. Each table needs an entry for
	/// every image the creators can produce, up to index 10 for the widest windows below. Each
	/// entry needs DefaultValue and speedDefault pairs and a non-empty value list of LimitValue
	/// pairs.
	/// </summary>
	public ListValueGearProperties value;

	/// <summary>
	/// Display names and sprites per gear type, one array of each per type.
	/// </summary>
	public string[] ListNameWeapon;
	public string[] ListNameHelmet;
	public string[] ListNameBody;
	public string[] ListNameRing;
	public Sprite[] ListImgWeapon;
	public Sprite[] ListImgHelmet;
	public Sprite[] ListImgBody;
	public Sprite[] ListImgRing;
	void Awake(){
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Returns the first weapon in AddGearControl's list whose isSelect is set. If several are
	/// flagged, the lowest index wins; an empty list or no flagged item gives null. The helmet,
	/// body and ring versions below scan their lists the same way.
	/// </summary>
	public GearBase GetWeaponChar(){
		for(int i=0;i<AddGearControl.listweapon.listweapon.Count;i++){
			if(AddGearControl.listweapon.listweapon[i].isSelect)
				return AddGearControl.listweapon.listweapon [i];
		}
		return null;
	}
	public GearBase GetHelmetChar(){
		for(int i=0;i<AddGearControl.listhelmet.listhelmet.Count;i++){
			if(AddGearControl.listhelmet.listhelmet[i].isSelect)
				return AddGearControl.listhelmet.listhelmet [i];
		}
		return null;
	}
	public GearBase GetBodyChar(){
		for(int i=0;i<AddGearControl.listbody.listbody.Count;i++){
			if(AddGearControl.listbody.listbody[i].isSelect)
				return AddGearControl.listbody.listbody [i];
		}
		return null;
	}
	public GearBase GetRingChar(){
		for(int i=0;i<AddGearControl.listring.listring.Count;i++){
			if(AddGearControl.listring.listring[i].isSelect)
				return AddGearControl.listring.listring [i];
		}
		return null;
	}
	/***
	 * TypeGear,0/Weapon,1/Helmet,2/Body,3/Ring
	 * imageIndex,index image in List weapon image
	 * level,default=0
	 * value,data to caculator type rate(common,rare,epic)
	 * **/
	public GearBase CreateGear(int imageIndex,int typeGear,int rndValue=101){
		// Both window bounds passed to CaculatorGear equal imageIndex, so its weighted pick always
		// lands on offset 0. The image is fixed, and only the tier and stat rolls vary; level and
		// upgrade start at zero.
		GearBase g = new GearBase();
		g.TypeGear = typeGear;
		g.levelGear = 0;
		g.valueUpgrade = 0;
		// 101 means no roll was passed. Random.Range on ints excludes the upper bound, so the
		// fresh roll is 0–99, and a caller-supplied value forces its tier.
		if(rndValue == 101)
			rndValue = Random.Range (0, 100);
		// 0–75 gives rate 76 with scale 0–1, 76–95 gives rate 20 with scale 1–2, and the rest
		// gives rate 4 with scale 2–3. From a fresh roll these are 76, 20 and 4 chances in 100; a
		// passed value above 101 lands in the top tier.
		if(rndValue<76)
			CaculatorGear(	g,
							76,
							imageIndex,
							imageIndex,
							0.0f,
							1.0f
							);
		else if(rndValue<96)
			CaculatorGear(	g,
							20,
							imageIndex,
							imageIndex,
							1,2);
		else
			CaculatorGear(	g,
							4,
							imageIndex,
							imageIndex,
							2,3);
		return g;
	}
	public GearBase CreateFirstGear(){
		// A forced roll of 70 is below 76, so this weapon with image 1 always gets the lowest tier
		// and a scale of 0–1.
		return CreateGear(1,0,70);
	}
	/// <summary>
	/// Mode string and map number pick the tier and the image window. For normal, hard and god,
	/// indexmap chooses a band: at most 10 (negatives included), 11–20 or 21–30. Each band moves
	/// the window up one image, and each harder mode moves it up three. Within a band, rarer tiers
	/// trim the window from the top; for example, normal band one uses images 0–3 at rate 76, 0–2
	/// at rate 20 and 0–1 at rate 4.
	/// </summary>
	public GearBase CreateNewWeapon(string modemap,int indexmap){
		switch(modemap){
		// Easy ignores indexmap and skips the tier roll: always rate 76, images 0–3, scale 0–1.
		case "easy":
			GearBase eW = new GearBase ();
			eW.TypeGear = 0;
			eW.levelGear = 0;
			eW.valueUpgrade = 0;
			CaculatorGear (
				eW,
				76,
				0,
				3,
				0,
				1
				);
			return eW;
		case "normal":
			GearBase nW = new GearBase ();
			nW.TypeGear = 0;
			nW.levelGear = 0;
			nW.valueUpgrade = 0;
			// An indexmap above 30 matches no band, so CaculatorGear is not called. The returned
			// gear then carries only the type, level and upgrade set above.
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,0,3,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,0,2,
						1,2
					);
				else
					CaculatorGear(nW,4,0,1,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,1,4,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,1,3,
						1,2
					);
				else
					CaculatorGear(nW,4,1,2,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,2,5,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,2,4,
						1,2
					);
				else
					CaculatorGear(nW,4,2,3,
						2,3
					);
			}
			return nW;
		case "hard":
			GearBase hW = new GearBase ();
			hW.TypeGear = 0;
			hW.levelGear = 0;
			hW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,3,6,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,3,5,
						1,2
					);
				else
					CaculatorGear(hW,4,3,4,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,4,7,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,4,6,
						1,2
					);
				else
					CaculatorGear(hW,4,4,5,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,5,8,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,5,7,
						1,2
					);
				else
					CaculatorGear(hW,4,5,6,
						2,3
					);
			}
			return hW;
		case "god":
			GearBase gW = new GearBase ();
			gW.TypeGear = 0;
			gW.levelGear = 0;
			gW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,6,9,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,6,8,
						1,2
					);
				else
					CaculatorGear(gW,4,6,7,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,7,10,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,7,9,
						1,2
					);
				else
					CaculatorGear(gW,4,7,8,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				// Example for god band three at rate 76: window 8–10 has weights 9, 3 and 1 out of
				// 13, so image 8 comes up 9 times in 13.
				if(rndValue<76)
					CaculatorGear(gW,76,8,10,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,8,9,
						1,2
					);
				else
					CaculatorGear(gW,4,8,8,
						2,3
					);
			}
			return gW;
		// Any other mode string, including one that differs only in case, returns null.
		default:
			return null;
		}
	}
	/// <summary>
	/// Same modes, bands, tiers and windows as CreateNewWeapon. TypeGear 1 makes CaculatorGear read
	/// the helmet tables.
	/// </summary>
	public GearBase CreateNewHelmet(string modemap,int indexmap){
		switch(modemap){
		case "easy":
			GearBase eW = new GearBase ();
			eW.TypeGear = 1;
			eW.levelGear = 0;
			eW.valueUpgrade = 0;
			CaculatorGear (
				eW,
				76,
				0,
				3,
				0,
				1
			);
			return eW;
		case "normal":
			GearBase nW = new GearBase ();
			nW.TypeGear = 1;
			nW.levelGear = 0;
			nW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,0,3,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,0,2,
						1,2
					);
				else
					CaculatorGear(nW,4,0,1,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,1,4,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,1,3,
						1,2
					);
				else
					CaculatorGear(nW,4,1,2,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,2,5,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,2,4,
						1,2
					);
				else
					CaculatorGear(nW,4,2,3,
						2,3
					);
			}
			return nW;
		case "hard":
			GearBase hW = new GearBase ();
			hW.TypeGear = 1;
			hW.levelGear = 0;
			hW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,3,6,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,3,5,
						1,2
					);
				else
					CaculatorGear(hW,4,3,4,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,4,7,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,4,6,
						1,2
					);
				else
					CaculatorGear(hW,4,4,5,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,5,8,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,5,7,
						1,2
					);
				else
					CaculatorGear(hW,4,5,6,
						2,3
					);
			}
			return hW;
		case "god":
			GearBase gW = new GearBase ();
			gW.TypeGear = 1;
			gW.levelGear = 0;
			gW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,6,9,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,6,8,
						1,2
					);
				else
					CaculatorGear(gW,4,6,7,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,7,10,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,7,9,
						1,2
					);
				else
					CaculatorGear(gW,4,7,8,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,8,10,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,8,9,
						1,2
					);
				else
					CaculatorGear(gW,4,8,0,
						2,3
					);
			}
			return gW;
		default:
			return null;
		}
	}
	/// <summary>
	/// Same modes, bands, tiers and windows as CreateNewWeapon. TypeGear 2 makes CaculatorGear read
	/// the body tables.
	/// </summary>
	public GearBase CreateNewBody(string modemap,int indexmap){
		switch(modemap){
		case "easy":
			GearBase eW = new GearBase ();
			eW.TypeGear = 2;
			eW.levelGear = 0;
			eW.valueUpgrade = 0;
			CaculatorGear (
				eW,
				76,
				0,
				3,
				0,
				1
			);
			return eW;
		case "normal":
			GearBase nW = new GearBase ();
			nW.TypeGear = 2;
			nW.levelGear = 0;
			nW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,0,3,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,0,2,
						1,2
					);
				else
					CaculatorGear(nW,4,0,1,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,1,4,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,1,3,
						1,2
					);
				else
					CaculatorGear(nW,4,1,2,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,2,5,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,2,4,
						1,2
					);
				else
					CaculatorGear(nW,4,2,3,
						2,3
					);
			}
			return nW;
		case "hard":
			GearBase hW = new GearBase ();
			hW.TypeGear = 2;
			hW.levelGear = 0;
			hW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,3,6,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,3,5,
						1,2
					);
				else
					CaculatorGear(hW,4,3,4,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,4,7,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,4,6,
						1,2
					);
				else
					CaculatorGear(hW,4,4,5,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,5,8,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,5,7,
						1,2
					);
				else
					CaculatorGear(hW,4,5,6,
						2,3
					);
			}
			return hW;
		case "god":
			GearBase gW = new GearBase ();
			gW.TypeGear = 2;
			gW.levelGear = 0;
			gW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,6,9,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,6,8,
						1,2
					);
				else
					CaculatorGear(gW,4,6,7,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,7,10,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,7,9,
						1,2
					);
				else
					CaculatorGear(gW,4,7,8,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,8,10,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,8,9,
						1,2
					);
				else
					CaculatorGear(gW,4,8,8,
						2,3
					);
			}
			return gW;
		default:
			return null;
		}
	}
	/// <summary>
	/// Same modes, bands, tiers and windows as CreateNewWeapon. TypeGear 3 makes CaculatorGear read
	/// the ring tables.
	/// </summary>
	public GearBase CreateNewRing(string modemap,int indexmap){
		switch(modemap){
		case "easy":
			GearBase eW = new GearBase ();
			eW.TypeGear = 3;
			eW.levelGear = 0;
			eW.valueUpgrade = 0;
			CaculatorGear (
				eW,
				76,
				0,
				3,
				0,
				1
			);
			return eW;
		case "normal":
			GearBase nW = new GearBase ();
			nW.TypeGear = 3;
			nW.levelGear = 0;
			nW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,0,3,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,0,2,
						1,2
					);
				else
					CaculatorGear(nW,4,0,1,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,1,4,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,1,3,
						1,2
					);
				else
					CaculatorGear(nW,4,1,2,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(nW,76,2,5,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(nW,20,2,4,
						1,2
					);
				else
					CaculatorGear(nW,4,2,3,
						2,3
					);
			}
			return nW;
		case "hard":
			GearBase hW = new GearBase ();
			hW.TypeGear = 3;
			hW.levelGear = 0;
			hW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,3,6,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,3,5,
						1,2
					);
				else
					CaculatorGear(hW,4,3,4,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,4,7,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,4,6,
						1,2
					);
				else
					CaculatorGear(hW,4,4,5,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(hW,76,5,8,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(hW,20,5,7,
						1,2
					);
				else
					CaculatorGear(hW,4,5,6,
						2,3
					);
			}
			return hW;
		case "god":
			GearBase gW = new GearBase ();
			gW.TypeGear = 3;
			gW.levelGear = 0;
			gW.valueUpgrade = 0;
			if(indexmap<=10){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,6,9,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,6,8,
						1,2
					);
				else
					CaculatorGear(gW,4,6,7,
						2,3
					);
			}else if(indexmap<=20){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,7,10,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,7,9,
						1,2
					);
				else
					CaculatorGear(gW,4,7,8,
						2,3
					);
			}else if(indexmap<=30){
				int rndValue = Random.Range (0, 100);
				if(rndValue<76)
					CaculatorGear(gW,76,8,10,
						0,1
					);
				else if(rndValue<96)
					CaculatorGear(gW,20,8,9,
						1,2
					);
				else
					CaculatorGear(gW,4,8,8,
						2,3
					);
			}
			return gW;
		default:
			return null;
		}
	}
	/// <summary>
	/// Fills a new gear's rarity, image and stats. The image is drawn from indeximg1..indeximg2
	/// inclusive, and every stat scale is rolled in scalevl1..scalevl2. Dividing the scale by 3
	/// maps the top tier's limit of 3 onto the full table span. g.TypeGear must be set first
	/// because the table lookup switches on it, and both property lists must exist because bonuses
	/// are appended to them.
	/// </summary>
	void CaculatorGear(GearBase g,float typeRate,
		int indeximg1,int indeximg2
		,float scalevl1,float scalevl2){
		g.TypeRate = typeRate;
		// NRange counts the images above indeximg1. The loop sums 3^0 through 3^NRange as the
		// total weight; for a window of 0–3 that is 1+3+9+27 = 40.
		float NRange = indeximg2 - indeximg1;
		float Caculator = 0;
		for(int i=0;i<=NRange;i++){
			Caculator += Mathf.Pow(3,i);
		}
		// Uniform draw from 0 to the total weight, inclusive at both ends.
		float RandValueR = Random.Range (0, 100f) * Caculator/100.0f;
		Caculator = 0;
		// Offset i owns a slice of weight 3^(NRange-i), so each image is three times as likely as
		// the one above it. For window 0–3 and a draw of 30: 30 > 27 leaves 3, and 3 <= 9 gives
		// offset 1. The odds are 27/40, 9/40, 3/40 and 1/40. The slices sum to the total, so the
		// largest draw of 40 still reaches the last offset.
		for(int i=0;i<=NRange;i++){
			if(RandValueR<=Mathf.Pow(3,NRange-i)){
				Caculator = i;
				break;
			}else
				RandValueR -= Mathf.Pow(3,NRange-i);
		}
		// Caculator holds a whole-number offset stored as a float, so rounding just converts it
		// back to an int.
		g.indexImage = indeximg1 + Mathf.RoundToInt(Caculator);
		// Number of bonuses from ints 0–11: 0–5 gives one (6 in 12), 6–9 gives two (4 in 12),
		// 10–11 gives three (2 in 12).
		int randomEffect = Random.Range (0, 12);
		if(randomEffect<6)
			randomEffect = 1;
		else if(randomEffect<10)
			randomEffect = 2;
		else
			randomEffect = 3;
		// A single scale drives both the base value and the upgrade speed, and defaultScale keeps
		// it on the gear.
		float rndscale = Random.Range (scalevl1, scalevl2);
		g.defaultScale = rndscale;
		switch(g.TypeGear){
		case 0://weapon
			// Base value = low + |high - low| * scale / 3, rounded by formatting with "F" and
			// parsing back, both in the current culture. Example: DefaultValue [10, 40] with scale
			// 1.5 gives 10 + 30 * 0.5 = 25. The lowest tier (scale 0–1) stays in the bottom third
			// of the span. Because of Mathf.Abs, a pair with high below low still counts upward
			// from the first entry.
			g.OriValue = float.Parse((value.weapon [g.indexImage].DefaultValue [0] +
				Mathf.Abs(value.weapon [g.indexImage].DefaultValue [1]-value.weapon [g.indexImage].DefaultValue [0])*rndscale/3.0f).ToString("F"));
			// Upgrade speed applies the same formula and the same scale to speedDefault.
			g.speedUpgrade = float.Parse((value.weapon [g.indexImage].speedDefault [0] +
				Mathf.Abs(value.weapon [g.indexImage].speedDefault [1]-value.weapon [g.indexImage].speedDefault [0])*rndscale/3.0f).ToString("F"));
			// Each bonus picks its id uniformly from the entry's value list, so an id can repeat.
			// The id and its value are appended together, keeping the two lists the same length
			// and aligned by position.
			for(int i=0;i<randomEffect;i++){
				int rnd = Random.Range (0, value.weapon [g.indexImage].value.Count);
				g.indexProperties.Add (rnd);
				// Each bonus rolls its own scale within the tier range, independent of rndscale.
				var temp = float.Parse((value.weapon [g.indexImage].value [rnd].LimitValue [0] +
					Mathf.Abs(value.weapon [g.indexImage].value [rnd].LimitValue [1]-value.weapon [g.indexImage].value [rnd].LimitValue [0])*
					Random.Range (scalevl1, scalevl2) / 3.0f).ToString("F"));
				g.valueProperties.Add (temp);
			}
			break;
		// Same steps as the weapon case, read from the helmet tables.
		case 1://helmet
			g.OriValue = float.Parse((value.helmet [g.indexImage].DefaultValue [0] +
				Mathf.Abs(value.helmet [g.indexImage].DefaultValue [1]-value.helmet [g.indexImage].DefaultValue [0])*rndscale/3.0f).ToString("F"));
			g.speedUpgrade = float.Parse((value.helmet [g.indexImage].speedDefault [0] +
				Mathf.Abs(value.helmet [g.indexImage].speedDefault [1]-value.helmet [g.indexImage].speedDefault [0])*rndscale/3.0f).ToString("F"));
			for(int i=0;i<randomEffect;i++){
				int rnd = Random.Range (0, value.helmet [g.indexImage].value.Count);
				g.indexProperties.Add (rnd);
				var temp = float.Parse((value.helmet [g.indexImage].value [rnd].LimitValue [0] +
					Mathf.Abs(value.helmet [g.indexImage].value [rnd].LimitValue [1]-value.helmet [g.indexImage].value [rnd].LimitValue [0])*
					Random.Range (scalevl1, scalevl2) / 3.0f).ToString("F"));
				g.valueProperties.Add (temp);
			}
			break;
		// Same steps as the weapon case, read from the body tables.
		case 2://body
			g.OriValue = float.Parse((value.body [g.indexImage].DefaultValue [0] +
				Mathf.Abs(value.body [g.indexImage].DefaultValue [1]-value.body [g.indexImage].DefaultValue [0])*rndscale/3.0f).ToString("F"));
			g.speedUpgrade = float.Parse((value.body [g.indexImage].speedDefault [0] +
				Mathf.Abs(value.body [g.indexImage].speedDefault [1]-value.body [g.indexImage].speedDefault [0])*rndscale/3.0f).ToString("F"));
			for(int i=0;i<randomEffect;i++){
				int rnd = Random.Range (0, value.body [g.indexImage].value.Count);
				g.indexProperties.Add (rnd);
				var temp = float.Parse((value.body [g.indexImage].value [rnd].LimitValue [0] +
					Mathf.Abs(value.body [g.indexImage].value [rnd].LimitValue [1]-value.body [g.indexImage].value [rnd].LimitValue [0])*
					Random.Range (scalevl1, scalevl2) / 3.0f).ToString("F"));
				g.valueProperties.Add (temp);
			}
			break;
		// Same steps as the weapon case, read from the ring tables.
		case 3://ring
			g.OriValue = float.Parse((value.ring [g.indexImage].DefaultValue [0] +
				Mathf.Abs(value.ring [g.indexImage].DefaultValue [1]-value.ring [g.indexImage].DefaultValue [0])*rndscale/3.0f).ToString("F"));
			g.speedUpgrade = float.Parse((value.ring [g.indexImage].speedDefault [0] +
				Mathf.Abs(value.ring [g.indexImage].speedDefault [1]-value.ring [g.indexImage].speedDefault [0])*rndscale/3.0f).ToString("F"));
			for(int i=0;i<randomEffect;i++){
				int rnd = Random.Range (0, value.ring [g.indexImage].value.Count);
				g.indexProperties.Add (rnd);
				var temp = float.Parse((value.ring [g.indexImage].value [rnd].LimitValue [0] +
					Mathf.Abs(value.ring [g.indexImage].value [rnd].LimitValue [1]-value.ring [g.indexImage].value [rnd].LimitValue [0])*
					Random.Range (scalevl1, scalevl2) / 3.0f).ToString("F"));
				g.valueProperties.Add (temp);
			}
			break;
		// A TypeGear outside 0–3 leaves the base value, speed and bonuses unset, though rate,
		// image and scale are already stored.
		default:
			break;
		}
	}
	/// <summary>
	/// Builds one rich-text line for the bonus at position index: label, rolled value, then that
	/// bonus id's LimitValue range in green from the gear's image entry. index addresses the
	/// parallel lists, while the case number selects the table row, matching how CaculatorGear
	/// stored the id. Ids outside 0–10 return an empty string.
	/// </summary>
	public string ShowInfoWeaponProperties(GearBase g,int index){
		switch (g.indexProperties [index]) {
		case 0:
			return ("Damage: "+g.valueProperties [index] + "<color=green> (" + value.weapon [g.indexImage].value [0].LimitValue[0] + '-' + value.weapon [g.indexImage].value [0].LimitValue[1] + ")  </color>");
		case 1:
			return ("Damage: "+g.valueProperties[index] + " %  <color=green > (" + value.weapon [g.indexImage].value [1].LimitValue[0] + '-' + value.weapon [g.indexImage].value [1].LimitValue[1] + " %)</color>");
		case 2:
			return ("Crits Chance: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon [g.indexImage].value [2].LimitValue[0] + '-' + value.weapon [g.indexImage].value [2].LimitValue[1] +" %)  </color>");
		case 3:
			return ("Crits Damage: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon [g.indexImage].value [3].LimitValue[0] + '-' + value.weapon [g.indexImage].value [3].LimitValue[1] + " %)  </color>");
		case 4:
			return ("Life on hit: " + g.valueProperties[index] + "<color=green> (" + value.weapon [g.indexImage].value [4].LimitValue[0] + '-' + value.weapon [g.indexImage].value [4].LimitValue[1] + ")</color>");
		case 5:
			return ("Skill Damage: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon [g.indexImage].value [5].LimitValue[0] + '-' + value.weapon [g.indexImage].value [5].LimitValue[1] + " %)  </color>");
		case 6:
			return ("Damage After Skill: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon [g.indexImage].value [6].LimitValue[0] + '-' + value.weapon [g.indexImage].value [6].LimitValue[1] + " %)  </color>");
		case 7:
			// The only label that adds text after the range; the stack cap appears only in this
			// text.
			return ("Damage After Attack: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon [g.indexImage].value [7].LimitValue[0] + '-' + value.weapon [g.indexImage].value [7].LimitValue[1] + " %)  </color> (max: 15 stacks)");
		case 8:
			return ("CoolDown: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon [g.indexImage].value [8].LimitValue[0] + '-' + value.weapon [g.indexImage].value [8].LimitValue[1] + " %)  </color>");
		case 9:
			return ("Damage Boss: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon [g.indexImage].value [9].LimitValue[0] + '-' + value.weapon [g.indexImage].value [9].LimitValue[1] + " %)  </color>");
		case 10:
			return ("Increase Gold: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon [g.indexImage].value [10].LimitValue[0] + '-' + value.weapon [g.indexImage].value [10].LimitValue[1] + " % ) </color>");
		default:
			return string.Empty;
		}
	}
	/// <summary>
	/// Ids 0 and 2 are shown as percentages and ids 1 and 3 as flat values. getValueGear adds them
	/// to PerHealth, Heal, PerAmor and Amor in that order, so labels and totals match only while
	/// both switches keep this numbering.
	/// </summary>
	public string ShowInfoHelmetProperties(GearBase g,int index){
		switch (g.indexProperties [index]) {
		case 0:
			return ("Health: "+g.valueProperties [index] + " %  <color=green> (" + value.helmet[g.indexImage].value [0].LimitValue[0] + '-' + value.helmet [g.indexImage].value [0].LimitValue[1] + " % ) </color>");
		case 1:
			return ("Health: "+g.valueProperties[index] + "<color=green> (" + value.helmet [g.indexImage].value [1].LimitValue[0] + '-' + value.helmet [g.indexImage].value [1].LimitValue[1] + ")</color>");
		case 2:
			return ("Armor: " + g.valueProperties[index] + " %  <color=green> (" + value.helmet [g.indexImage].value [2].LimitValue[0] + '-' + value.helmet [g.indexImage].value [2].LimitValue[1] +" %)  </color>");
		case 3:
			return ("Armor: " + g.valueProperties[index] + " <color=green> (" + value.helmet [g.indexImage].value [3].LimitValue[0] + '-' + value.helmet [g.indexImage].value [3].LimitValue[1] + ")</color>");
		case 4:
			return ("Increase Gold: " + g.valueProperties[index] + " % <color=green> (" + value.helmet [g.indexImage].value [4].LimitValue[0] + '-' + value.helmet [g.indexImage].value [4].LimitValue[1] + " %)</color>");
		default:
			return string.Empty;
		}
	}
	/// <summary>
	/// Uses the same id numbering and stat mapping as the helmet, read from the body tables.
	/// </summary>
	public string ShowInfoBodyProperties(GearBase g,int index){
		switch (g.indexProperties [index]) {
		case 0:
			return ("Health: "+g.valueProperties [index] + " %  <color=green> (" + value.body[g.indexImage].value [0].LimitValue[0] + '-' + value.body [g.indexImage].value [0].LimitValue[1] + " %)  </color>");
		case 1:
			return ("Health: "+g.valueProperties[index] + "<color=green> (" + value.body [g.indexImage].value [1].LimitValue[0] + '-' + value.body[g.indexImage].value [1].LimitValue[1] + ")</color>");
		case 2:
			return ("Armor: " + g.valueProperties[index] + " %  <color=green> (" + value.body [g.indexImage].value [2].LimitValue[0] + '-' + value.body [g.indexImage].value [2].LimitValue[1] +" %)  </color>");
		case 3:
			return ("Armor: " + g.valueProperties[index] + " <color=green> (" + value.body [g.indexImage].value [3].LimitValue[0] + '-' + value.body[g.indexImage].value [3].LimitValue[1] + ")  </color>");
		case 4:
			return ("Increase Gold: " + g.valueProperties[index] + " % <color=green> (" + value.body [g.indexImage].value [4].LimitValue[0] + '-' + value.body [g.indexImage].value [4].LimitValue[1] + " %)</color>");
		default:
			return string.Empty;
		}
	}
	/// <summary>
	/// Ring ids 0–8 cover crit, gold, time, flat and percent health, flat and percent armor, and
	/// experience. Ids outside that range give an empty string.
	/// </summary>
	public string ShowInfoRingProperties(GearBase g,int index){
		switch (g.indexProperties [index]) {
		case 0:
			return ("Crits Chance: "+g.valueProperties [index] + " %  <color=green> (" + value.ring [g.indexImage].value [0].LimitValue[0] + '-' + value.ring [g.indexImage].value [0].LimitValue[1] + " %)  </color>");
		case 1:
			return ("Crits Damage: "+g.valueProperties[index] + " %  <color=green> (" + value.ring [g.indexImage].value [1].LimitValue[0] + '-' + value.ring [g.indexImage].value [1].LimitValue[1] + " %)  </color>");
		case 2:
			return ("Increase Gold: " + g.valueProperties[index] + " % <color=green> (" + value.ring [g.indexImage].value [2].LimitValue[0] + '-' + value.ring [g.indexImage].value [2].LimitValue[1] +" %)</color>");
		case 3:
			// Shown in seconds, but getValueGear truncates each such bonus to a whole number when
			// totalling.
			return ("Increase Time: " + g.valueProperties[index] + "s <color=green> (" + value.ring [g.indexImage].value [3].LimitValue[0] + '-' + value.ring [g.indexImage].value [3].LimitValue[1] + "s)  </color>");
		case 4:
			return ("Health: " + g.valueProperties[index] + "<color=green> (" + value.ring [g.indexImage].value [4].LimitValue[0] + '-' + value.ring [g.indexImage].value [4].LimitValue[1] + ")  </color>");
		case 5:
			return ("Health: " + g.valueProperties[index] + " %  <color=green> (" + value.ring [g.indexImage].value [5].LimitValue[0] + '-' + value.ring [g.indexImage].value [5].LimitValue[1] + " %)</color>");
		case 6:
			return ("Armor: "+g.valueProperties[index] + "<color=green> (" + value.ring [g.indexImage].value [6].LimitValue[0] + '-' + value.ring [g.indexImage].value [6].LimitValue[1] + ")  </color>");
		case 7:
			return ("Armor: " + g.valueProperties[index] + " % <color=green> (" + value.ring [g.indexImage].value [7].LimitValue[0] + '-' + value.ring [g.indexImage].value [7].LimitValue[1] +" %)  </color>");
		case 8:
			return ("EXP: "+g.valueProperties[index] + "% <color=green> (" + value.ring [g.indexImage].value [8].LimitValue[0] + '-' + value.ring [g.indexImage].value [8].LimitValue[1] + "%)  </color>");
		default:
			return string.Empty;
		}
	}
	/// <summary>
	/// Integer division groups images in fours, so indexImage 4–7 all match value 1; an empty list
	/// returns false. Inside these checks, the parameter value shadows the value field.
	/// </summary>
	public bool CheckWeapon(int value){
		for(int i=0;i<AddGearControl.listweapon.listweapon.Count;i++){
			if(AddGearControl.listweapon.listweapon[i].indexImage/4 == value){
				return true;
			}
		}
		return false;
	}
	public bool CheckHelmet(int value){
		for(int i=0;i<AddGearControl.listhelmet.listhelmet.Count;i++){
			if(AddGearControl.listhelmet.listhelmet[i].indexImage/4 == value){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Applies the same grouping rule to AddGearControl's body list.
	/// </summary>
	public bool CheckArmor(int value){
		for(int i=0;i<AddGearControl.listbody.listbody.Count;i++){
			if(AddGearControl.listbody.listbody[i].indexImage/4 == value){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Totals up to four gears into a new ReturnValueGearChar, skipping any null gear. Each type
	/// adds OriValue plus valueUpgrade to one stat: weapon to Damage, helmet to Heal, body to Amor,
	/// ring to DamageCritD. Bonuses are then added by id, so repeated ids and matching ids across
	/// gears stack by summing, and ids with no case are ignored.
	/// </summary>
	public ReturnValueGearChar getValueGear(GearBase gWeapon,GearBase gHelmet,
		GearBase gBody,GearBase gRing){
		ReturnValueGearChar r = new ReturnValueGearChar ();
		if(gWeapon!=null){
			// Example: OriValue 25, valueUpgrade 5 and a bonus id 0 worth 3.5 add 33.5 to Damage.
			r.Damage += gWeapon.OriValue+gWeapon.valueUpgrade;
			for(int i=0;i<gWeapon.indexProperties.Count;i++){
				switch(gWeapon.indexProperties[i]){
				case 0:
					r.Damage += gWeapon.valueProperties [i];
					break;
				case 1:
					r.PerDamage += gWeapon.valueProperties [i];
					break;
				case 2:
					r.PerCrit += gWeapon.valueProperties [i];
					break;
				case 3:
					r.DamageCrit += gWeapon.valueProperties [i];
					break;
				case 4:
					r.Healing += gWeapon.valueProperties [i];
					break;
				case 5:
					r.DamageSkill += gWeapon.valueProperties [i];
					break;
				case 6:
					r.DamageAfterSkill += gWeapon.valueProperties [i];
					break;
				case 7:
					r.DamageCombo += gWeapon.valueProperties [i];
					break;
				case 8:
					r.CoolDown += gWeapon.valueProperties [i];
					break;
				case 9:
					r.DamageBoss += gWeapon.valueProperties [i];
					break;
				case 10:
					r.Gold += gWeapon.valueProperties [i];
					break;
				default:
					break;
				}
			}
		}
		if(gHelmet!=null){
			// The helmet's base value goes to Heal, the same stat its flat-health bonus (id 1)
			// adds to.
			r.Heal += gHelmet.OriValue+gHelmet.valueUpgrade;
			for(int i=0;i<gHelmet.indexProperties.Count;i++){
				switch(gHelmet.indexProperties[i]){
				case 0:
					r.PerHealth += gHelmet.valueProperties [i];
					break;
				case 1:
					r.Heal += gHelmet.valueProperties [i];
					break;
				case 2:
					r.PerAmor += gHelmet.valueProperties [i];
					break;
				case 3:
					r.Amor += gHelmet.valueProperties [i];
					break;
				case 4:
					r.Gold += gHelmet.valueProperties [i];
					break;
				default:
					break;
				}
			}
		}
		if(gBody!=null){
			// The body's base value goes to Amor, alongside its flat-armor bonus (id 3).
			r.Amor += gBody.OriValue+gBody.valueUpgrade;
			for(int i=0;i<gBody.indexProperties.Count;i++){
				switch(gBody.indexProperties[i]){
				case 0:
					r.PerHealth += gBody.valueProperties [i];
					break;
				case 1:
					r.Heal += gBody.valueProperties [i];
					break;
				case 2:
					r.PerAmor += gBody.valueProperties [i];
					break;
				case 3:
					r.Amor += gBody.valueProperties [i];
					break;
				case 4:
					r.Gold += gBody.valueProperties [i];
					break;
				default:
					break;
				}
			}
		}
		if(gRing!=null){
			r.DamageCritD += gRing.OriValue+gRing.valueUpgrade;
			for(int i=0;i<gRing.indexProperties.Count;i++){
				switch(gRing.indexProperties[i]){
				case 0:
					r.PerCrit += gRing.valueProperties [i];
					break;
				case 1:
					r.DamageCrit += gRing.valueProperties [i];
					break;
				case 2:
					r.Gold += gRing.valueProperties [i];
					break;
				case 3:
					// The cast truncates each bonus before it is summed. A 2.75 s bonus adds 2,
					// and two bonuses of 1.6 add 2, not 3.
					r.TimeBonus += (int)gRing.valueProperties [i];
					break;
				case 4:
					r.Heal += gRing.valueProperties [i];
					break;
				case 5:
					r.PerHealth += gRing.valueProperties [i];
					break;
				case 6:
					r.Amor += gRing.valueProperties [i];
					break;
				case 7:
					r.PerAmor += gRing.valueProperties [i];
					break;
				case 8:
					r.Exp += gRing.valueProperties [i];
					break;
				default:
					break;
				}
			}
		}
		return r;
	}
}
