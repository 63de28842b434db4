// The results scene and the ad display prefab: what their scene and prefab files would hold.
using UnityEngine;

public static partial class Game
{
    static partial void RegisterResults()
    {
        Host.RegisterScene("GameOverScene", BuildGameOver);
        Host.RegisterPrefab("adDisplayer", BuildAdDisplayer);
    }

    /// <summary>
    /// The results display hangs off the interface scene's manager, so its texts use screen
    /// coordinates, stacked at x 240 from y 280 down to 60.
    /// </summary>
    static void BuildGameOver()
    {
        var d = Parts.Add<DuneGameOverDIsplay>("gameOverDisplay", InterfaceScene());
        Transform t = d.transform;
        d.finalScoreDisplay = ResultText("finalScore", t, 280);
        d.bestScoreDisplay = ResultText("bestScore", t, 240);
        d.bestZoneScoreTitle = ResultText("zoneBestTitle", t, 200);
        d.bestZoneScoreDisplay = ResultText("zoneBest", t, 160);
        d.coinAwardedDisplay = ResultText("coinAwarded", t, 120);
        d.coinCollectedDisplay = ResultText("coinCollected", t, 90);
        d.coinTotalDisplay = ResultText("coinTotal", t, 60);
        // The leaderboard and menu buttons share the bottom row at y 30, on the left and the
        // right.
        d.zoneleader = Parts.Button<ButtonGameCenterLeaderboard>("zoneLeaderboard", t, new Vector3(60, 30, 0));
        Parts.Button<GoSceneButton>("menuButton", t, new Vector3(420, 30, 0)).destinationScene = "FirstScreenMainGame";
    }

    static TextDisplay ResultText(string name, Transform parent, float y)
    {
        return Parts.Text(name, parent, new Vector3(240, y, 0));
    }

    /// <summary>
    /// This is the body for the partial declared in MenuScenes.cs, so the main menu gets a
    /// DisplayAds child.
    /// </summary>
    static partial void AddAds(Transform parent)
    {
        Parts.Add<DisplayAds>("_Ads", parent);
    }

    static GameObject BuildAdDisplayer()
    {
        // The button starts as a 50-unit square, and its collider is then widened to 320 by 50 to
        // cover a banner centred at (240, 295). The image renderer starts disabled, and mat holds
        // its material.
        var ad = Parts.Button<AdDisplayer>("adDisplayer", null, new Vector3(240, 295, 0), 50);
        ad.GetComponent<BoxCollider>().size = new Vector3(320, 50, 1);
        ad.rend = Parts.Blank("adImage", ad.transform);
        ad.rend.enabled = false;
        ad.mat = ad.rend.material;
        return ad.gameObject;
    }
}
