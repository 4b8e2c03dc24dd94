/*
 * Skill screen: on enable it loads every SkillObjControl and selects the first. clickinforSkill
 * builds the current and next-level texts for the chosen skill and hands them, with the upgrade
 * price, to inforControl. BuyGold upgrades the selected skill and redraws it, and _indexSelect
 * carries the selection between the two.
 */
using UnityEngine;

public class SkillUIControl : MonoBehaviour
{

	public SkillObjControl[] skillObj;

	public InfoSkillControl inforControl;

	public GameObject arrow;

	public GameObject checkObj;

	int _indexSelect;

	void OnEnable()
	{
		_indexSelect = 0;
		for (int i = 0; i < skillObj.Length; i++)
		{
			skillObj[i].Init();
		}
		clickinforSkill(0);
	}

	public void clickinforSkill(int indexSelect)
	{
		string title;
		string nextUi = string.Empty;
		_indexSelect = indexSelect;
		// For example, TextValue "" with value 15 and ValueOfSkill "Damage" gives "+15% Damage";
		// level 0 shows "+0% Damage".
		title = (skillObj[indexSelect].level == 0 ? "+0" : ("+" + skillObj[indexSelect].TextValue + skillObj[indexSelect].value[skillObj[indexSelect].level - 1].ToString())) + "% " + skillObj[indexSelect].ValueOfSkill;
		// Below the cap of 20, the next value value[level] is shown with the arrow; at 20 both are
		// dropped.
		if (skillObj[indexSelect].level < 20)
		{
			nextUi = "\n \n+" + skillObj[indexSelect].TextValue + skillObj[indexSelect].value[skillObj[indexSelect].level].ToString() + "% " + skillObj[indexSelect].ValueOfSkill;
			arrow.SetActive(true);
		}
		else
		{
			nextUi = string.Empty;
			arrow.SetActive(false);
		}
		if (!skillObj[indexSelect].isPassive)
		{
			// Active skills add cooldown lines; at level 0 the current cooldown comes from the
			// stored name+"countdown" key instead of the table.
			title += "\n Cooldown " + (skillObj[indexSelect].level == 0 ? PlayerPrefs.GetFloat(skillObj[indexSelect].name + "countdown") : skillObj[indexSelect].countDown[skillObj[indexSelect].level - 1]) + " s";
			if (skillObj[indexSelect].level < 20)
			{
				nextUi += "\n Cooldown " + skillObj[indexSelect].countDown[skillObj[indexSelect].level] + " s";
			}
			else
			{
				nextUi = string.Empty;
			}
		}
		// Locked skills use the other ChangeUI overload, with level -1 and the dieukien text, and
		// never show the arrow.
		if (PlayerPrefs.GetInt("ul" + skillObj[indexSelect].name) == 0)
		{
			arrow.SetActive(false);
			inforControl.ChangeUI(skillObj[indexSelect].ava, skillObj[indexSelect].nameSkill, skillObj[indexSelect].infor, -1, skillObj[indexSelect].dieukien,indexSelect);

		}
		else
		{
			inforControl.ChangeUI(skillObj[indexSelect].ava, skillObj[indexSelect].nameSkill, skillObj[indexSelect].infor, skillObj[indexSelect].level - 1, title, nextUi, skillObj[indexSelect].CalculatorPrice(skillObj[indexSelect].level, skillObj[indexSelect].FirstGold), indexSelect);
		}

		for (int i = 0; i < skillObj.Length; i++)
		{
			if (i == indexSelect)
			{
				skillObj[i].Eff.SetActive(true);
			}
			else
			{
				skillObj[i].Eff.SetActive(false);
			}
		}
		GAControl.Instance.CheckEventScreenAction("Skill Screen Action", "Select Skill");
	}

	public void BuyGold()
	{

		// Only unlocked skills can be bought; on success the panel is rebuilt so the new level,
		// texts and price appear.
		if (PlayerPrefs.GetInt("ul" + skillObj[_indexSelect].name) != 0)
		{
			if (skillObj[_indexSelect].BuyGold())
			{
				AudioControl.Instance.OnButton(1);
				clickinforSkill(_indexSelect);
				AudioControl.Instance.OnButton(0);
			}
		}

	}
}
