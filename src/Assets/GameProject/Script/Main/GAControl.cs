using UnityEngine;
// Stand-in for the game's Google Analytics service: there is no analytics service here,
// so each event is printed.
public class GAControl : MonoBehaviour {

	public static GAControl Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	public void CheckEventScreenAction(string screen, string action, string label = "", long value = 0)
	{
		Debug.Log("GA event: " + screen + " / " + action + " / " + label + " / " + value);
	}
}
