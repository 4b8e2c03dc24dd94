using UnityEngine;
// Stand-in for the game's sound service: there is no audio device here, so nothing is heard.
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
		Fx("button" + index);
	}
	public void OnFxSound(int index)
	{
		Fx("fx" + index);
	}
	public void OpenPlayerAttack(int index)
	{
		Fx("playerattack" + index);
	}
	public void OnJump()
	{
		Fx("jump");
	}
	public void OnDash()
	{
		Fx("dash");
	}
	public void OnPlayerHit()
	{
		Fx("playerhit");
	}
	public void OpenEnemyHit()
	{
		Fx("enemyhit");
	}
	public void OpenEnemyDie()
	{
		Fx("enemydie");
	}
	void Fx(string sound)
	{
	}
}
