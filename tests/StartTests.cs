/*
 * Drives the game's start-up, scene hopping, buttons and input through the simulated host, with
 * every step in game time. The helpers replace the whole touch list or key set, then run one
 * frame, so each synthetic event is seen for exactly that frame. Assertions read the loaded level
 * name through `Level` after each frame or `Host.Step`. The tests depend on the coin bank and
 * scene state that `GameTest` resets before each test.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    /// <summary>
    /// Loaded in this order by the last test with no reset between them, so each scene starts after
    /// the previous scene's frames.
    /// </summary>
    static readonly string[] Scenes =
    {
        "FirstLoadScene", "HWFirstPersistent", "FirstScreenMainGame", "LoadingScene", "DuneRiderSplash",
        "navigation", "DuneRiderSelectStage", "powerUpSelectScene", "DuneRiderBuyCoins", "DuneDesert",
        "NightDesert", "RockyMountains", "RockyRaceTrack", "StackMap", "snowFieldScene", "GameOverScene",
    };

    /// <summary>
    /// Replaces any earlier touches with a single finger 0 touch, so only this phase is seen in
    /// this frame.
    /// </summary>
    static void Touch(float x, float y, TouchPhase phase)
    {
        Input.touches = new[] { new Touch { fingerId = 0, phase = phase, position = new Vector2(x, y) } };
        Host.Frame();
    }

    static void Lift()
    {
        Input.touches = new Touch[0];
        Host.Frame();
    }

    /// <summary>
    /// Three frames: press, release at the same point, then a frame with no finger, as a real tap
    /// leaves the screen.
    /// </summary>
    static void Tap(float x, float y)
    {
        Touch(x, y, TouchPhase.Began);
        Touch(x, y, TouchPhase.Ended);
        Lift();
    }

    /// <summary>
    /// The key is held for exactly one frame and then cleared, unlike the held key later in the hop
    /// test.
    /// </summary>
    static void Escape()
    {
        Input.keysHeld.Add(KeyCode.Escape);
        Host.Frame();
        Input.keysHeld.Clear();
    }

    /// <summary>
    /// The 0.1 s step lets the scene's start-up frames run before a test looks up its objects.
    /// </summary>
    static void Open(string scene)
    {
        Host.LoadLevel(scene);
        Host.Step(0.1f);
    }

    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static string Level => Application.loadedLevelName;

    [Fact]
    public void StartUpReachesTheMenuWithBillingUpAndPaysTheFirstRunBonusOnce()
    {
        // These preset values are ones start-up is expected to change, so the later asserts prove
        // it changed them.
        QualitySettings.currentLevel = QualityLevel.Fantastic;
        TapjoyManager.GetInstance().userId = null;
        EtceteraAndroid.isAlertOpen = false;
        Host.LoadLevel("FirstLoadScene");
        Host.Step(3.2f);
        Assert.Equal("HWFirstPersistent", Level);
        // Start-up lowered the quality from Fantastic to Fast.
        Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
        Assert.True(GameObject.Find("AndroidPurchaseManager").GetComponent<AndroidPurchaseManager>().isInAppBillingAvailable);
        Assert.Equal(iPhoneSettings.uniqueIdentifier, TapjoyManager.GetInstance().userId);
        Host.Step(0.2f);
        Assert.Equal("FirstScreenMainGame", Level);
        Assert.NotNull(GameObject.Find("_Persistent"));
        Assert.False(EtceteraAndroid.isAlertOpen);
        Host.Step(2f);
        // After 2 s on the menu, the first-run alert is open and 5000 coins are in the bank.
        Assert.Equal("Bonus Coins!", EtceteraAndroid.alertTitle);
        Assert.Equal(5000, PlayerPrefs.GetInt("_localCoinBank"));

        EtceteraAndroid.pressAlertButton("Awesome!");
        // Start-up is rerun with the same PlayerPrefs. After 6 s no alert opens and the bank is
        // still 5000, so the bonus is paid only once.
        Host.LoadLevel("FirstLoadScene");
        Host.Step(6f);
        Assert.Equal("FirstScreenMainGame", Level);
        Assert.False(EtceteraAndroid.isAlertOpen);
        Assert.Equal(5000, PlayerPrefs.GetInt("_localCoinBank"));
    }

    [Fact]
    public void SceneButtonHopsThroughLoadingAndEscapeGoesBack()
    {
        Open("DuneRiderSplash");
        Tap(240, 60);
        // The hop to LoadingScene happens within the tap's frames, before its tip text has any
        // letters.
        Assert.Equal("LoadingScene", Level);
        Assert.Null(Find<TipDisplayer>("tipDisplay").display.GetComponent<TextModel>().letters);
        Host.Step(0.5f);
        Assert.Equal("FirstScreenMainGame", Level);
        Escape();
        Assert.Equal("LoadingScene", Level);
        Host.Step(0.5f);
        Assert.Equal("DuneRiderSplash", Level);

        // Held down, Escape still hops only once.
        Input.keysHeld.Add(KeyCode.Escape);
        Host.Step(1.5f);
        // A single hop from the splash lands on the menu, while a second hop would have left it
        // elsewhere.
        Assert.Equal("FirstScreenMainGame", Level);
    }

    [Fact]
    public void DelayedHopShowsATipAndNoHopLeadsToTheLoadedScene()
    {
        Open("FirstScreenMainGame");
        Find<GoSceneButton>("playButton").destinationScene = "FirstScreenMainGame";
        Tap(240, 160);
        // A button aimed at the scene already loaded leaves the level unchanged.
        Assert.Equal("FirstScreenMainGame", Level);

        SceneHopper.DefaultCenter().QueueNextScene("FirstScreenMainGame", 1f);
        Host.Step(0.05f);
        var tips = Find<TipDisplayer>("tipDisplay");
        // Within 0.05 s of queueing, the tip shown is one of the displayer's own tips.
        Assert.Contains(tips.display.displayText, tips.tips);
        Host.Step(0.6f);
        Assert.Equal("LoadingScene", Level);
        Host.Step(0.5f);
        Assert.Equal("FirstScreenMainGame", Level);

        // The remembered scene is the menu itself, so Escape goes to the splash.
        Escape();
        Host.Step(0.5f);
        Assert.Equal("DuneRiderSplash", Level);
    }

    [Fact]
    public void TouchLightsAButtonAndOnlyAReleaseOnItWithOneFingerActs()
    {
        Open("FirstScreenMainGame");
        var link = Find<GoLinkButton>("moreGamesButton");
        Touch(440, 40, TouchPhase.Began);
        // The press alone lights the button, showing the on sprite and hiding the off sprite, but
        // opens nothing.
        Assert.True(link.isOn && link.onState.enabled && !link.offState.enabled);
        Touch(440, 40, TouchPhase.Ended);
        Lift();
        Assert.False(link.onState.enabled);
        Assert.Equal(new[] { link.destinationLink }, Application.openedURLs);
        Host.Step(1.1f);

        Touch(440, 40, TouchPhase.Began);
        // Sliding off the button turns it off, so the later release opens no link.
        Touch(300, 40, TouchPhase.Moved);
        Assert.False(link.isOn);
        Touch(300, 40, TouchPhase.Ended);
        Lift();

        Touch(440, 40, TouchPhase.Began);
        // Finger 0 ends in the same frame that a second finger begins. The single URL asserted
        // below shows this release does not act.
        Input.touches = new[]
        {
            new Touch { fingerId = 0, phase = TouchPhase.Ended, position = new Vector2(440, 40) },
            new Touch { fingerId = 1, phase = TouchPhase.Began, position = new Vector2(240, 250) },
        };
        Host.Frame();
        Lift();
        Assert.Single(Application.openedURLs);
    }

    [Fact]
    public void ASceneRayCastsThroughItsAssignedCameraAndAFoundInterfaceCameraWithoutAManager()
    {
        // The `global::` prefix is needed because the static `Scenes` field in this class hides
        // the `Scenes` type.
        global::Scenes.Build(() =>
        {
            new GameObject("InterfaceCamera");
            var scene = new GameObject("_SceneManager").AddComponent<InteractiveScene>();
            scene.mainCamera = new GameObject("sceneCamera").transform;
            scene.useSceneRayCast = true;
        });
        Host.Step(0.1f);
        // After 0.1 s, both cameras have a `RayCastManager`. The interface camera got one with no
        // manager placed on it.
        Assert.Equal(1, GameObject.Find("sceneCamera").GetComponent<RayCastManager>().layerMask);
        Assert.Equal(5120, GameObject.Find("InterfaceCamera").GetComponent<RayCastManager>().layerMask);
    }

    [Fact]
    public void AnIdleMouseReportsOneEndAndThenNothing()
    {
        var mouse = ProxyTouchManager.DefaultManager();
        Input.mouseHeld[0] = true;
        Host.Frame();
        Assert.Equal(ProxyTouchPhase.Began, mouse.getMouseTouch(0).phase);
        Input.mouseHeld[0] = false;
        Host.Frame();
        Assert.Equal(ProxyTouchPhase.Ended, mouse.getMouseTouch(0).phase);
        // After the single Ended, each idle frame reports Null, not repeated Ends.
        for (int i = 0; i < 3; i++)
        {
            Host.Frame();
            Assert.Equal(ProxyTouchPhase.Null, mouse.getMouseTouch(0).phase);
        }
    }

    [Fact]
    public void EveryRegisteredSceneLoadsAndRunsItsFirstFrames()
    {
        foreach (string scene in Scenes)
        {
            Host.LoadLevel(scene);
            // The level name changes as soon as `LoadLevel` returns, before any frame runs.
            Assert.Equal(scene, Level);
            Host.Step(0.2f);
        }
    }
}
