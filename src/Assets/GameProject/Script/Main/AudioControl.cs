using UnityEngine;
// Stand-in for the game's sound service: there is no audio device here, so nothing is played or heard.
// It saves the volumes that SettingMenu shows (PlayerPrefs volumnMusic/volumnFX).
public class AudioControl : MonoBehaviour {

	public static AudioControl Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	public void OpenMusic(int index)
	{
	}
	public void ChangeVolumnMusic(float v)
	{
		PlayerPrefs.SetFloat("volumnMusic", v);
	}
	public void ChangeVolumnFX(float v)
	{
		PlayerPrefs.SetFloat("volumnFX", v);
	}
	public void OnButton(int index)
	{
	}
	public void OnFxSound(int index)
	{
	}
	public void OpenPlayerAttack(int index)
	{
	}
	public void OnJump()
	{
	}
	public void OnDash()
	{
	}
	public void OnPlayerHit()
	{
	}
	public void OpenEnemyHit()
	{
	}
	public void OpenEnemyDie()
	{
	}
}
