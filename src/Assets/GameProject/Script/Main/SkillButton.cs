/*
 * Shows the ObjCheck marker at start when at least one skill in skillUI can be upgraded now;
 * CheckMe hides it.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{

	public GameObject ObjCheck;

	public SkillUIControl skillUI;

	public void Start()
	{
		for (int i = 0; i < skillUI.skillObj.Length; i++)
		{
			if (skillUI.skillObj[i].Check())
			{
				ObjCheck.SetActive(true);
				break;
			}
		}
	}

	public void CheckMe()
	{
		ObjCheck.SetActive(false);
	}
}
