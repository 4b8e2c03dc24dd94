using UnityEngine;
// Stand-in for the game's Firebase analytics service: there is no analytics service here,
// so each user property and event is printed.
public class FireBaseControl : MonoBehaviour {
    public static FireBaseControl Instance;
    private void Awake () {
        Instance = this;
        DontDestroyOnLoad (gameObject);
    }
    public void SetUserProperties (string name, string value) {
        Debug.Log ("Firebase user property: " + name + " = " + value);
    }
    public void LogEvent (string name) {
        Debug.Log ("Firebase event: " + name);
    }
}
