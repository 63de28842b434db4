// The host's part: registers every scene and prefab that the scripts load by name. Engine scenes
// are not written, so each builder makes in code what its scene or prefab file would hold.
using UnityEngine;

public static partial class Game
{
    /// <summary>Registers the builders with the stand-in host.</summary>
    public static void Register()
    {
        RegisterMenus();
        RegisterShop();
        RegisterRace();
        RegisterResults();
    }

    static partial void RegisterMenus();
    static partial void RegisterShop();
    static partial void RegisterRace();
    static partial void RegisterResults();
}
