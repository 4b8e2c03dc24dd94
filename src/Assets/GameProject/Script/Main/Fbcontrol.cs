using UnityEngine;
// Stand-in for the game's Facebook sign-in: there is no sign-in service here, so the player
// is never logged in; a login attempt is printed and stays logged out.
public class Fbcontrol : MonoBehaviour {

	public static Fbcontrol Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	public bool CheckLogin()
	{
		return false;
	}
	public void FbLogin()
	{
		Debug.Log("Facebook login: no sign-in service here, still logged out");
	}
	public void FbLogout()
	{
		Debug.Log("Facebook: logged out");
	}
}
