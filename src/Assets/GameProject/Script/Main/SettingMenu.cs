/*
 * Settings panel that loads the volumes and the effect and vibration switches from PlayerPrefs
 * when shown, writes them back on change, and picks the button sprite by the Fbcontrol login
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingMenu : MonoBehaviour {

	public Slider Music;
	public Slider Fx;
	public Toggle Efff;
	public Toggle Vibra;
	public Image bt;
	public Sprite[] imgBt;
	
	void OnEnable()
	{
		Music.value = PlayerPrefs.GetFloat("volumnMusic");
		Fx.value = PlayerPrefs.GetFloat("volumnFX");
		// Stored flags are inverted: 0 means the switch is on, so with no saved key both switches
		// show on.
		Efff.isOn = PlayerPrefs.GetInt("enableEff") == 0 ? true : false;
		Vibra.isOn = PlayerPrefs.GetInt("enableVibra") == 0 ? true : false;
		// imgBt[1] is shown while logged in and imgBt[0] otherwise.
		if (Fbcontrol.Instance.CheckLogin())
		{
			bt.sprite = imgBt[1];
		}
		else
		{
			bt.sprite = imgBt[0];
		}
	}
	public void changeImg()
	{
		if (Fbcontrol.Instance.CheckLogin())
		{
			bt.sprite = imgBt[1];
		}
		else
		{
			bt.sprite = imgBt[0];
		}
	}
	public void ChangetoLogin()
	{
		bt.sprite = imgBt[0];
	}
	public void OnChangeMusic()
	{
		AudioControl.Instance.ChangeVolumnMusic(Music.value);
	}
	public void OnChangeFX()
	{
		AudioControl.Instance.ChangeVolumnFX(Fx.value);
	}
	public void ChangeEnableEff()
	{
		if (Efff.isOn)
		{
			PlayerPrefs.SetInt("enableEff", 0);
		}
		else
		{
			PlayerPrefs.SetInt("enableEff", 1);
		}
	}
	public void ChangeEnableVibra()
	{
		if (Vibra.isOn)
		{
			PlayerPrefs.SetInt("enableVibra", 0);
		}
		else
		{
			PlayerPrefs.SetInt("enableVibra", 1);
		}
		Debug.Log("x");
	}
	public void commingsoon()
	{
		MenuControl.Instance.notiEndless.Init(9);
	}
	public void Login()
	{
		// Toggles between login and logout; it does not change the button sprite itself.
		if (!Fbcontrol.Instance.CheckLogin())
		{
			Fbcontrol.Instance.FbLogin();
		}
		else
		{
			Fbcontrol.Instance.FbLogout();
		}
	}
	public void saveGame()
	{
	}
}
