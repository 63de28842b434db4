// Starts the game as the engine would: registers the scenes and prefabs, loads the first scene
// and runs the frames, printing the log, until the main menu is up.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Game.Register();
        Host.LoadLevel("FirstLoadScene");
        Host.Step(6f);
        Debug.Log("Scene: " + Application.loadedLevelName + ", coins: " + PlayerPrefs.GetInt("_localCoinBank"));
    }
}
