/*
 * On the first launch, detected by TheFirst reading 0 (the PlayerPrefs default for a missing key),
 * Awake writes the starting save. That covers level, skills and cooldowns, unlock flags, zero gold
 * and gem, full volume and equipment indices. Later launches set ftur to 7 and fill in the
 * equipment indices only if firtInven is still 0.
 */
using UnityEngine;
public class InitNewPlayer : MonoBehaviour
{
	void Awake()
	{
		if(PlayerPrefs.GetInt("TheFirst") ==0)
		{
			#region TheFirst
			//tutorial
			PlayerPrefs.SetInt("tur",0);
			// Setting this to 1 sends every later launch to the else branch.
			PlayerPrefs.SetInt("TheFirst",1);
			PlayerPrefs.SetString("selectmap","mapnormal1");
			PlayerPrefs.SetInt("unlockleveleasy",90);
			PlayerPrefs.SetInt("levelnv",1);
			PlayerPrefs.SetFloat("exp",0);
			PlayerPrefs.SetString("name","Dark Legend");
			PlayerPrefs.SetInt("skill1",1);
			PlayerPrefs.SetInt("skill2",1);
			PlayerPrefs.SetInt("skill3",1);
			PlayerPrefs.SetInt("Passiveskill1",1);
			PlayerPrefs.SetInt("Passiveskill2",1);
			PlayerPrefs.SetInt("Passiveskill3",1);
			PlayerPrefs.SetInt("attack1",1);
			PlayerPrefs.SetFloat("skill1countdown",30);
			PlayerPrefs.SetFloat("skill2countdown",25);
			PlayerPrefs.SetFloat("skill3countdown",40);
			//Equiment
			PlayerPrefs.SetInt("indexweapon",0);
			PlayerPrefs.SetInt("indexhelmet",0);
			PlayerPrefs.SetInt("indexbody",0);
			//update towner
			PlayerPrefs.SetInt("ulattack1",1);
			PlayerPrefs.SetInt("ulskill1",1);
			PlayerPrefs.SetInt("ulskill2",0);
			PlayerPrefs.SetInt("ulskill3",0);
			PlayerPrefs.SetInt("ulPassiveskill1",0);
			PlayerPrefs.SetInt("ulPassiveskill2",0);
			PlayerPrefs.SetInt("ulPassiveskill3",0);
			//money
			PlayerPrefs.SetFloat("gold",0);
			PlayerPrefs.SetFloat("gem",0);
			//stage
			PlayerPrefs.SetInt("unlocklevelnormal",1);
			//setting
			PlayerPrefs.SetFloat("volumnMusic",1);
			PlayerPrefs.SetFloat("volumnFX",1);

			// The stored equipment indices end at 100, the same values the else branch writes when
			// firtInven is 0.
			PlayerPrefs.SetInt("indexbody",100);
			PlayerPrefs.SetInt("indexhelmet",100);
			PlayerPrefs.SetInt("indexweapon",100);

			PlayerPrefs.SetInt("firtInven",1);

			PlayerPrefs.SetInt("ftur",0);
			#endregion
			
		}else
		{
			// This is written on every later launch and replaces the 0 set on the first run.
			PlayerPrefs.SetInt("ftur",7);
			if(PlayerPrefs.GetInt("firtInven") ==0)
			{
				PlayerPrefs.SetInt("firtInven",1);
				PlayerPrefs.SetInt("indexbody",100);
				PlayerPrefs.SetInt("indexhelmet",100);
				PlayerPrefs.SetInt("indexweapon",100);

			}
		}
	}
}
