/*
 * One upgradable skill whose state lives in PlayerPrefs under its name field. The key name holds
 * the level (0 to 20), "ul"+name the unlock flag, and name+"value" and name+"countdown" the
 * current effect and cooldown. Check and BuyGold both price the next upgrade with CalculatorPrice
 * from the current level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillObjControl : MonoBehaviour
{
	public Sprite ava;
	/// <summary>
	/// This field, not the GameObject's name, is the key prefix.
	/// </summary>
	public string name;
	public string nameSkill;
	public string infor;
	public string dieukien;
	public string ValueOfSkill;
	public bool isPassive;
	public int level;

	/// <summary>
	/// Per-level tables: entry level-1 is the current value and entry level is the next one, so 20
	/// entries are read at most.
	/// </summary>
	public int[] value;
	public float[] countDown;
	public string TextValue;

	public float FirstGold;
	public float VPrice;
	public float scalePrice;

	public GameObject Eff;
	public Animator animator;

	public Image img;
	public Sprite[] spr;
	public GameObject effAnimator;

	public void Init()
	{
		level = PlayerPrefs.GetInt(name);
		if (PlayerPrefs.GetInt("ul" + name) == 0)
		{
			img.sprite = spr[0];
		}
		else
		{
			img.sprite = spr[1];
			// An unlocked skill needs a stored level of at least 1, since value[level-1] is read.
			PlayerPrefs.SetFloat(name + "value", value[level - 1]);
		}
	}

	public bool Check()
	{
		if (PlayerPrefs.GetInt("ul" + name) == 0)
		{
			return false;
		}
		level = PlayerPrefs.GetInt(name);
		if (PlayerPrefs.GetFloat("gold") >= CalculatorPrice(level,FirstGold) && level < 20)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public int CalculatorPrice(int level, float fi)
	{
		// Price = ((level-1)^VPrice * scalePrice + level) * fi, rounded by Convert.ToInt32. For
		// example, level 3 with VPrice 2, scalePrice 1.5 and fi 100 gives (4*1.5+3)*100 = 900.
		return Convert.ToInt32(((Mathf.Pow(level - 1, VPrice) * scalePrice + level))*fi);
	}

	public void ActiceAnimator()
	{
		if (!effAnimator.activeInHierarchy)
		{
			effAnimator.SetActive(true);
		}
	}
		
	public bool BuyGold()
	{
		if (PlayerPrefs.GetFloat("gold") >= CalculatorPrice(level,FirstGold) &&level < 20)
		{
			// Gold is reduced through MenuControl.Gold from the stored amount. The next level's
			// value and cooldown are saved before the level is raised and written back.
			MenuControl.Instance.Gold = (PlayerPrefs.GetFloat("gold") - CalculatorPrice(level, FirstGold) );
			PlayerPrefs.SetFloat(name + "value", value[level]);
			if (!isPassive)
			{
				PlayerPrefs.SetFloat(name + "countdown", countDown[level]);
			}
			PlayerControl.Instance.ChangePush();
			level++;
			PlayerPrefs.SetInt(name, level);
			GAControl.Instance.CheckEventScreenAction("Skill Screen Action", "Upgrade Skill Gold", "Success");
			FireBaseControl.Instance.SetUserProperties("Level_" + nameSkill +"_Skill", "" + level);
			return true;
		}
		else
		{
			// At level 20 the purchase fails silently; below it, lack of gold opens outOff panel
			// 1.
			if (level < 20)
			{
				MenuControl.Instance.outOff.InitGameObj(1);
				GAControl.Instance.CheckEventScreenAction("Skill Screen Action", "Upgrade Skill Gold", "Fail");
			}
		}
		return false;
	}
}
