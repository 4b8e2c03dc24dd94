using UnityEngine;
using UnityEngine.SceneManagement;

// The game's start: registers the scenes and the Resources assets, then runs the host on the first scene.
public static class Program
{
    public static void Main(string[] args)
    {
        Register();
        Host.Run("Loading");
    }

    public static void Register()
    {
        SceneManager.Register("Loading", Loading.Build);
        Loading.Register();
        SceneManager.Register("Menu", Menu.Build);
        Menu.Register();
        foreach (string scene in new[] { "GamePlay", "GamePlay 1", "GamePlay 2", "GamePlayTur", "GamePlayTry" })
            SceneManager.Register(scene, GamePlay.Build);
        GamePlayHud.Register();
    }
}
