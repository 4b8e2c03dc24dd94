/*
 * Exposes the current map's name, index and mode through the static Instace set in Awake.
 */
using UnityEngine;

public class WaveInfo : MonoBehaviour {
    public static WaveInfo Instace;
    public string mapName;
    public int indexMap;
    public string modeMap;

    private void Awake()
    {
        Instace = this;
    }
}
