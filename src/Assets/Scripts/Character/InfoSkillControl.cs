/*
 * Fills a skill detail panel in one of two states. The first ChangeUI overload shows an upgradable
 * skill with its cost and an enabled button. The second shows a locked skill with its condition
 * text and a disabled button. Both redraw a 20-slot level strip using the sprite pair chosen by
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoSkillControl : MonoBehaviour
{
    public Image ava;
    public Text NameSkill;
    public Text InforSkill;
	public Text Level;
	public GameObject[] LevelImg;
	public Text CurrentText;
	public Text goldText;
	public Button Goldbt;

	public Image[] plevel;
	public Image[] thisLvel;

	public Sprite[] sprlvp;
	public Sprite[] sprthislv;

	public void ChangeUI(Sprite _ava, string nameSkill, string inforSkill, int level,string currentText, string targetText,float _gold,int index)

	{
		ava.sprite=_ava;
		NameSkill.text=nameSkill;
		InforSkill.text=inforSkill;
		// level is zero-based, so level 0 displays as Lv.1.
		Level.text ="Lv."+(level+1);
		// LevelImg, plevel and thisLvel need at least 20 entries. Slots 0 to level are switched
		// on, so level 4 lights five slots.
		for(int i=0; i<20;i++)
		{
			if(i<=level)
			{
				LevelImg[i].SetActive(true);
			}
			else 
			{
				LevelImg[i].SetActive(false);
			}
			plevel[i].sprite=sprlvp[index];
			thisLvel[i].sprite=sprthislv[index];
		}
		CurrentText.text=currentText+targetText;
		// Level 19 lights all 20 slots, so it is the cap and the cost becomes Max.
		if(level>=19)
		{
			goldText.text ="Max";
		}
		else goldText.text =GetString(_gold);
		Goldbt.interactable=true;
	}

	public void ChangeUI(Sprite _ava, string nameSkill, string inforSkill, int level, string dieukien,int index)
	{
		ava.sprite=_ava;
		NameSkill.text=nameSkill;
		InforSkill.text=inforSkill;
		Level.text ="Lv."+(level+1);
		for(int i=0; i<20;i++)
		{
			if(i<=level)
			{
				LevelImg[i].SetActive(true);
			}
			else 
			{
				LevelImg[i].SetActive(false);
			}
			plevel[i].sprite=sprlvp[index];
			thisLvel[i].sprite=sprthislv[index];
		}
		CurrentText.text=dieukien;
		goldText.text ="Locked";
		Goldbt.interactable=false;
	}


			string GetString(float value)
		{
			// Below 10000 the value is truncated, not rounded, so 9999.7 shows 9999. Larger values
			// get one decimal, so 25000 becomes 25.0K and 1500000 becomes 1.5M.
			if (value< 10000)
			{
				return ((int)value).ToString();
			}else if(value<1000000)
			{
				value /=1000;
				return value.ToString("F1")+"K";
			}
			else if(value<1000000000)
			{
				value /=1000000;
				return value.ToString("F1")+"M";
			}
			else if(value<1000000000000)
			{
				value /=1000000000;
				return value.ToString("F1")+"B";
			}
			else
			{
				value /=1000000000000;
				return value.ToString("F1")+"T";
			}
		}
}
