// The start-up, menu, loading and splash scenes and the prefabs only they load: what their scene
// and prefab files would hold.
using UnityEngine;

public static partial class Game
{
    /// <summary>
    /// This is declared without a body; ResultsScenes.cs gives it one. Because it is a partial
    /// void, the compiler would drop the call in BuildMenu if no part implemented it.
    /// </summary>
    static partial void AddAds(Transform parent);

    /// <summary>
    /// Each name here must match exactly the string the scripts or Program pass when they load it,
    /// such as FirstLoadScene, which Program loads first.
    /// </summary>
    static partial void RegisterMenus()
    {
        Host.RegisterScene("FirstLoadScene", () => Parts.Add<SceneHopperBegin>("SceneHopperBegin"));
        Host.RegisterScene("HWFirstPersistent", BuildPersistent);
        Host.RegisterScene("FirstScreenMainGame", BuildMenu);
        Host.RegisterScene("LoadingScene", BuildLoading);
        Host.RegisterScene("DuneRiderSplash", BuildSplash);
        Host.RegisterPrefab("MoneySounds", BuildMoneySounds);
        Host.RegisterPrefab("_textDisplay", () => Parts.Obj("_textDisplay").AddComponent<TextManager>().gameObject);
    }

    /// <summary>
    /// clickSound and bigClickSound are two separate AudioSources on the same object, and each has
    /// its own blank clip. SoundImports gets a one-element clip array.
    /// </summary>
    static void BuildPersistent()
    {
        var go = Parts.Add<MainPersistent>("_Persistent").gameObject;
        var sounds = go.AddComponent<InterfaceSounds>();
        sounds.clickSound = Parts.Sound(go);
        sounds.bigClickSound = Parts.Sound(go);
        go.AddComponent<MaintainMusic>().myMusic = Parts.Sound(go);
        go.AddComponent<SoundImports>().sounds = new[] { new AudioClip() };
    }

    /// <summary>The parts every interface scene holds: the interface camera and the scene script.</summary>
    static Transform InterfaceScene()
    {
        Parts.InterfaceCamera();
        // The scene manager sits at the world origin and is returned as the parent. Parts.Button
        // sets world positions, so children placed under it use the 480x320 screen coordinates
        // directly.
        return Parts.Add<DuneRiderInteractiveScene>("_SceneManager").transform;
    }

    static void BuildMenu()
    {
        Transform s = InterfaceScene();
        var fit = Parts.Add<ScaleToFitInterface>("_ScaleToFit", s);
        fit.displayMode = ScaleDisplayMode.LANDSCAPE;
        // The five reference points mark the corners and centre of the 480x320 area: bottom left
        // at the origin, top right at (480, 320), centre at (240, 160).
        fit.topLeft = Parts.Obj("topLeft", fit.transform, new Vector3(0, 320, 0)).transform;
        fit.topRight = Parts.Obj("topRight", fit.transform, new Vector3(480, 320, 0)).transform;
        fit.bottomLeft = Parts.Obj("bottomLeft", fit.transform).transform;
        fit.bottomRight = Parts.Obj("bottomRight", fit.transform, new Vector3(480, 0, 0)).transform;
        fit.centerLoc = Parts.Obj("center", fit.transform, new Vector3(240, 160, 0)).transform;

        // playButton sits at the screen centre (240, 160) and leads to the buggy carousel, which
        // ShopScenes.cs registers as navigation.
        SceneButton("playButton", s, new Vector3(240, 160, 0), "navigation");
        SceneButton("coinsButton", s, new Vector3(240, 90, 0), "DuneRiderBuyCoins");
        // Align gives a button an InterfaceAlignment naming its corner. Buttons built without one
        // keep only their fixed position.
        Align(Parts.Button<RateItButton>("rateButton", s, new Vector3(40, 40, 0)), ScaleAlignment.BOTTOMLEFT);
        var link = Parts.Button<GoLinkButton>("moreGamesButton", s, new Vector3(440, 40, 0));
        link.destinationLink = "http://www.example.com/games";
        Align(link, ScaleAlignment.BOTTOMRIGHT);
        Parts.Button<GoLinkButton>("freeCoinsButton", s, new Vector3(440, 100, 0)).linkType = LinkType.TAPJOY;
        var help = Parts.Button<HowToPlayButton>("howToPlayButton", s, new Vector3(40, 280, 0));
        help.displayText = Parts.Text("label", help.transform, Vector3.zero);
        Align(help, ScaleAlignment.TOPLEFT);
        // The music and stop buttons occupy the same spot and are linked both ways through
        // tellButton.
        var music = Parts.Button<ButtonMusicCenter>("musicButton", s, new Vector3(440, 280, 0));
        var stop = Parts.Button<ButtonMusicStop>("musicStopButton", s, new Vector3(440, 280, 0));
        music.tellButton = stop;
        stop.tellButton = music;
        Parts.Button<ButtonGameCenterLeaderboard>("leaderboardButton", s, new Vector3(40, 100, 0));
        var coins = Parts.Add<CoinDisplayNumber>("coinDisplay", s, new Vector3(400, 240, 0));
        coins.coinDisplay = Parts.Text("coinText", coins.transform, Vector3.zero);
        AddAds(s);
    }

    /// <summary>
    /// This makes a 60-unit square instead of Parts.Button's default of 40. It returns the button
    /// so that callers can set further fields.
    /// </summary>
    static GoSceneButton SceneButton(string name, Transform parent, Vector3 pos, string destination)
    {
        var b = Parts.Button<GoSceneButton>(name, parent, pos, 60);
        b.destinationScene = destination;
        return b;
    }

    static void Align(Component c, ScaleAlignment alignment)
    {
        c.gameObject.AddComponent<InterfaceAlignment>().scaleAlignment = alignment;
    }

    /// <summary>
    /// The loading scene gets the interface camera but no DuneRiderInteractiveScene. Its tip text
    /// sits at (240, 60), at the bottom centre of the screen.
    /// </summary>
    static void BuildLoading()
    {
        Parts.InterfaceCamera();
        Parts.Add<SceneHopperHelper>("_SceneHopperHelper");
        var tips = Parts.Add<TipDisplayer>("tipDisplay");
        tips.tips = new[] { "Flick in the air to do stunts", "Land on your wheels to keep the multiplier" };
        tips.display = Parts.Text("tipText", tips.transform, new Vector3(240, 60, 0));
    }

    static void BuildSplash()
    {
        Transform s = InterfaceScene();
        var help = Parts.Button<HowToPlayButton>("howToPlayButton", s, new Vector3(40, 280, 0));
        help.displayText = Parts.Text("label", help.transform, Vector3.zero);
        SceneButton("menuButton", s, new Vector3(240, 60, 0), "FirstScreenMainGame");
    }

    /// <summary>
    /// All three sounds are AudioSources on the single prefab object, each with its own blank clip.
    /// </summary>
    static GameObject BuildMoneySounds()
    {
        var board = Parts.Add<MoneySoundBoard>("MoneySounds");
        board.spendSound = Parts.Sound(board.gameObject);
        board.gainMoney = Parts.Sound(board.gameObject);
        board.buyGainSound = Parts.Sound(board.gameObject);
        return board.gameObject;
    }
}
