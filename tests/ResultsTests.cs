/*
 * xUnit tests that drive game scenes through the Host harness and check what players see and what
 * is saved: run results and coin awards, the exit and help alerts, link and rating buttons, music
 * and leaderboard buttons, ad turns, and coins reported by a purchases server. The nested Server
 * class answers the game's web requests on a free local port. Its address is published in the
 * WWW_REDIRECT environment variable while it lives. Await lets real time pass between short frames
 * so answers from the server thread can arrive. Plug-in static flags are cleared on entry and exit
 * because they survive Host resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class ResultsTests : GameTest, IDisposable
{
    // Answers the game's web requests on this machine by path (others get 404) and records them.
    sealed class Server : IDisposable
    {
        /// <summary>
        /// Started in the constructor and closed in Dispose, which also ends the Serve loop.
        /// </summary>
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Keyed by absolute URL path such as "/ad.png"; a path with no entry is answered with 404.
        /// Tests fill it through Page or directly with raw bytes.
        /// </summary>
        public readonly Dictionary<string, byte[]> pages = new Dictionary<string, byte[]>();
        /// <summary>
        /// One entry per request, written as path, a space, then the request body. It is guarded by
        /// its own lock because Serve adds entries from its thread while tests read them.
        /// </summary>
        readonly List<string> requests = new List<string>();

        public Server()
        {
            // Binding port 0 lets the system pick a free port. The probe is stopped before the
            // listener takes that port, and the prefix ends in "/" as HttpListener requires.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(address);
            listener.Start();
            // Dispose clears this variable again before closing the listener.
            Environment.SetEnvironmentVariable("WWW_REDIRECT", address);
            // A background thread, so a server left running does not keep the test process alive.
            new System.Threading.Thread(Serve) { IsBackground = true }.Start();
        }

        public void Page(string path, string text) { pages[path] = Encoding.UTF8.GetBytes(text); }

        // Requests for one path only: a fetch left over from an earlier test may come here too.
        public string[] Asked(string path)
        {
            // The trailing space stops "/a" from also matching "/ab". For example "/config/ads.xml
            // " matches only entries for that exact path.
            lock (requests) return requests.Where(r => r.StartsWith(path + " ")).ToArray();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                // A test may close the listener while a request is still being answered.
                try
                {
                    // GetContext throws once the listener is closed, and the catch below then ends
                    // the thread.
                    HttpListenerContext c = listener.GetContext();
                    // The body is read before the entry is recorded, so a form post such as
                    // "user_id=...&game_id=2" appears in what Asked returns.
                    string body = new System.IO.StreamReader(c.Request.InputStream).ReadToEnd();
                    lock (requests) requests.Add(c.Request.Url.AbsolutePath + " " + body);
                    byte[] page;
                    lock (pages) pages.TryGetValue(c.Request.Url.AbsolutePath, out page);
                    // A path with no page leaves page null, giving a 404 with an empty body.
                    c.Response.StatusCode = page == null ? 404 : 200;
                    c.Response.OutputStream.Write(page ?? new byte[0]);
                    c.Response.Close();
                }
                catch (Exception) { return; }
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WWW_REDIRECT", null);
            listener.Close();
        }
    }

    // The plug-ins' static state outlives Host.Reset: each test starts and ends with it clear.
    public ResultsTests()
    {
        ClearPlugins();
    }

    /// <summary>
    /// Because the class lists IDisposable again, this method and not the base one is what a
    /// Dispose through the interface calls. It must therefore call base.Dispose itself.
    /// </summary>
    public new void Dispose()
    {
        ClearPlugins();
        base.Dispose();
    }

    static void ClearPlugins()
    {
        EtceteraAndroid.isAlertOpen = false;
        EtceteraAndroid.alertTitle = null;
        AdBinding.bannerShowing = false;
        // Emptied so a test can assert that exactly one Tapjoy call was made during its own run.
        TapjoyManager.GetInstance().tapjoyConnectInstance.calls.Clear();
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        // Gives null when the scene has no such object, which the rating test relies on.
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    static string Shown(string name)
    {
        return GameObject.Find(name).GetComponent<TextDisplay>().displayText;
    }

    static void Load(string scene)
    {
        Host.LoadLevel(scene);
        // Steps 0.2 s so the new scene's start-up code has run before the test inspects it.
        Host.Step(0.2f);
    }

    // Runs short frames a little real time apart, as a web answer takes real time to come.
    static bool Await(Func<bool> condition)
    {
        // Gives up after 10 s of real time. Each pass sleeps 10 ms and advances the game by only 1
        // ms, so game time barely moves while waiting.
        for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end && !condition();)
        {
            System.Threading.Thread.Sleep(10);
            Host.Frame(0.001f);
        }
        // The condition is checked once more, so a result that lands right at the deadline still
        // counts.
        return condition();
    }

    // A hidden object too, as scripts keep references to them.
    static T Any<T>() where T : Component
    {
        // Throws if no object in the scene has the component.
        return Host.AllObjects().Select(go => go.GetComponent<T>()).First(c => c != null);
    }

    static ScoreManagement Race(string stage, string scene)
    {
        // The race scene reads this stage when it loads, so it must be set before Load.
        PlayerPrefs.SetString("selectedStage", stage);
        Load(scene);
        return Find<ScoreManagement>();
    }

    static int Clicks()
    {
        return InterfaceSounds.DefaultCenter().clickSound.playCount;
    }

    static int Coins()
    {
        return PlayerPrefs.GetInt("_localCoinBank");
    }

    [Fact]
    public void RunningOutOfFuelSavesTheRunAndTheResultsPayTheAwardOnce()
    {
        PlayerPrefs.SetInt("_gameBestScore", 9000);
        PlayerPrefs.SetInt("bestscore_zone_3", 1000);
        var score = Race("stage_3", "RockyMountains");
        score.addJumpScore(610);
        score.pickUpCoin();
        score.fuelAmount = 0.01f;
        // The buggy is given speed and almost no fuel, so it runs dry within the 0.2 s step after
        // the touch.
        Find<BuggyController>().rigidbody.velocity = new Vector3(0, 0, 30);
        // The touch goes at the "up" object's position projected through the interface camera,
        // which is where a finger would land on it.
        Vector3 up = GameObject.Find("InterfaceCamera").camera.WorldToScreenPoint(GameObject.Find("up").transform.position);
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = up } };
        Host.Step(0.2f);
        Input.touches = new Touch[0];
        // Both values are saved as soon as the run ends, before any scene change.
        Assert.Equal(2440, PlayerPrefs.GetInt("_gameFinalScore"));
        Assert.Equal(24, PlayerPrefs.GetInt("_gameCoinAward"));
        // After 1.2 s the race scene is still shown, and by 1.5 s the results scene has loaded.
        Host.Step(1.2f);
        Assert.Equal("RockyMountains", Application.loadedLevelName);
        Host.Step(0.3f);
        Assert.Equal("GameOverScene", Application.loadedLevelName);
        // 124 is the 100 coins shown as collected plus the 24 awarded.
        Assert.Equal(124, Coins());
        string[] names = { "coinAwarded", "coinCollected", "coinTotal", "finalScore", "bestScore", "zoneBest", "zoneBestTitle" };
        Assert.Equal(new[] { "24", "100", "124", "2440", "9000", "2440", "Zone 3 Best" }, names.Select(Shown));
        Assert.Equal("zone3", Any<ButtonGameCenterLeaderboard>().leaderboard);
        // The 2440 run beat the zone best of 1000, so that best is replaced, while the overall
        // best of 9000 stays.
        Assert.Equal(2440, PlayerPrefs.GetInt("bestscore_zone_3"));
        Assert.Equal(9000, PlayerPrefs.GetInt("_gameBestScore"));
        Load("GameOverScene");
        // Loading the results again leaves the bank at 124, so the award is paid only once.
        Assert.Equal(124, Coins());
    }

    [Fact]
    public void ExitGameOnTheExitAlertEndsTheRaceAndResumeDoesNot()
    {
        var score = Race("stage_1", "DuneDesert");
        score.addJumpScore(500);
        var exit = Find<ResetSceneButton>();
        Tap(exit);
        Assert.Equal("Exit Game", EtceteraAndroid.alertTitle);
        EtceteraAndroid.pressAlertButton("Resume");
        // Two seconds after Resume there is still no final score, so the race did not end.
        Host.Step(2);
        Assert.False(PlayerPrefs.HasKey("_gameFinalScore"));
        Tap(exit);
        EtceteraAndroid.pressAlertButton("Exit Game");
        Host.Step(1.6f);
        Assert.Equal("GameOverScene", Application.loadedLevelName);
        Assert.Equal(500, PlayerPrefs.GetInt("_gameFinalScore"));
        Assert.Equal(5, Coins());
    }

    [Fact]
    public void HelpShowsItsScenesAlertSlidesTheRaceInstructionsInAndIsOffOnTheSplash()
    {
        Load("DuneRiderSelectStage");
        Tap(Find<HowToPlayButton>());
        // On stage select the help button opens an alert titled for that scene.
        Assert.Equal("Stage Select", EtceteraAndroid.alertTitle);
        Race("stage_1", "DuneDesert");
        var ins = Find<InGameInstructionsController>();
        Vector3 hidden = ins.topGo.transform.position;
        Tap(Find<HowToPlayButton>());
        Assert.Equal("How To Play", EtceteraAndroid.alertTitle);
        Assert.True(ins.onDisplay);
        // In a race it instead slides the instructions 6 units down from where they were hidden.
        Assert.Equal(hidden - new Vector3(0, 6, 0), ins.topGo.transform.position);
        // Cleared so the splash check below sees only an alert raised there.
        EtceteraAndroid.alertTitle = null;
        Load("DuneRiderSplash");
        var help = Find<HowToPlayButton>();
        Tap(help);
        Assert.Null(EtceteraAndroid.alertTitle);
        Assert.Equal("", help.displayText.displayText);
    }

    [Fact]
    public void LinksOpenOnceASecondAndRatingShowsFromABestOf6000AndOpensTheStoreOnce()
    {
        PlayerPrefs.SetInt("_gameBestScore", 5999);
        Load("FirstScreenMainGame");
        Assert.Null(Find<RateItButton>());
        var link = GameObject.Find("moreGamesButton").transform;
        // Of the two quick taps only the first opens the link, and the tap a second later opens it
        // again, giving two URLs.
        Tap(link);
        Tap(link);
        Host.Step(1);
        Tap(link);
        Assert.Equal(new[] { "http://www.example.com/games", "http://www.example.com/games" }, Application.openedURLs);
        Tap(GameObject.Find("freeCoinsButton").transform);
        Assert.Equal("showOffers", TapjoyManager.GetInstance().tapjoyConnectInstance.calls.Single().method);
        // Cleared so the store check below counts only what the rate button opens.
        Application.openedURLs.Clear();
        PlayerPrefs.SetInt("_gameBestScore", 6000);
        Load("FirstScreenMainGame");
        var rate = Find<RateItButton>();
        Tap(rate);
        Host.Step(1);
        Tap(rate);
        // Two taps a second apart still open the store only once.
        Assert.Single(Application.openedURLs, u => u.StartsWith("market://"));
        Load("FirstScreenMainGame");
        // After rating, the button no longer appears even though the best stays at 6000.
        Assert.Null(Find<RateItButton>());
    }

    [Fact]
    public void MusicButtonsSwapLeaderboardWaitsASecondButtonsClickAndResumesCountOnceOver12()
    {
        // The server is started first so the scene's web requests come here and not to the
        // network.
        using var server = new Server();
        Load("FirstLoadScene");
        Host.Step(4);
        var music = Any<ButtonMusicCenter>();
        var stop = Any<ButtonMusicStop>();
        Assert.False(music.gameObject.active || stop.gameObject.active);
        // Calling musicFinished brings back the music button, which was hidden after the 4 s wait.
        music.musicFinished();
        int clicks = Clicks();
        Tap(music);
        Assert.True(stop.gameObject.active);
        Assert.False(music.gameObject.active);
        Assert.Equal(clicks + 1, Clicks());
        var board = Any<ButtonGameCenterLeaderboard>();
        board.showButton();
        Tap(board);
        Tap(board);
        // The second quick tap on the leaderboard makes no click sound, and the tap one second
        // later does.
        Assert.Equal(clicks + 2, Clicks());
        Host.Step(1);
        Tap(board);
        Assert.Equal(clicks + 3, Clicks());
        Host.ApplicationPause(false);
        PlayerPrefs.SetString("hasOver12", "yes");
        // Only the two resumes after hasOver12 is set are counted, which gives askRR 2.
        Host.ApplicationPause(false);
        Host.ApplicationPause(false);
        Assert.Equal(2, PlayerPrefs.GetInt("askRR"));
    }

    [Fact]
    public void AScoreTyingTheBestKeepsItAndOnlyTheBeatenZoneBestChanges()
    {
        PlayerPrefs.SetString("selectedStage", "stage_2");
        PlayerPrefs.SetInt("_gameFinalScore", 5000);
        // The final score ties the best of 5000, so the best display keeps 5000. Only the zone
        // best of 4000 is beaten and saved.
        PlayerPrefs.SetInt("_gameBestScore", 5000);
        PlayerPrefs.SetInt("bestscore_zone_2", 4000);
        Load("GameOverScene");
        Assert.Equal("5000", Shown("bestScore"));
        Assert.Equal("5000", Shown("zoneBest"));
        Assert.Equal(5000, PlayerPrefs.GetInt("bestscore_zone_2"));
        Assert.Equal("Zone 2 Best", Shown("zoneBestTitle"));
    }

    [Fact]
    public void NextAdServerSwapsOnlyToASideWithTurns()
    {
        var ads = AdvertizingCenter.DefaultCenter();
        // Cases: from local it moves to iAd only when the third argument is above zero. From iAd
        // it moves to local only when the second is above zero. Any other name gives local.
        Assert.Equal("iAd", ads.getNextServer("local", 2, 1));
        Assert.Equal("local", ads.getNextServer("local", 2, 0));
        Assert.Equal("local", ads.getNextServer("iAd", 1, 3));
        Assert.Equal("iAd", ads.getNextServer("iAd", 0, 3));
        Assert.Equal("local", ads.getNextServer("none", 0, 0));
    }

    /// <summary>
    /// The profile gives freq 2, ifreq 1 and interval 3, which the loop below expects as two local
    /// turns per iAd turn, one every 3 s.
    /// </summary>
    const string AdList = "<ads><profile name='test' order='order' freq='2' ifreq='1' interval='3'/>"
        + "<ad url='http://www.example.com/app' image='http://ads.example/ad.png' view='direct'/></ads>";

    // The head of a 64x16 PNG image.
    static readonly byte[] AdImage = { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 16 };

    [Fact]
    public void AdsFromTheServedListTakeTurnsSlideInOpenTheirLinkAndStopInARace()
    {
        using var server = new Server();
        server.Page("/config/ads.xml", AdList);
        server.pages["/ad.png"] = AdImage;
        Load("FirstScreenMainGame");
        // The profile name is saved only once the list has been fetched and read, so this waits
        // for the server answer.
        Assert.True(Await(() => PlayerPrefs.GetString("iAdProfile") == "test"));
        Assert.Equal(3, PlayerPrefs.GetInt("iAdInterval"));
        var ad = Find<AdDisplayer>();
        // A local ad is counted as shown when it has slid 3.5 units below its starting height.
        float shown = ad.transform.position.y - 3.5f;
        Assert.False(ad.rend.enabled);
        // The first turn comes after the default 30 s, then one every 3 s: local twice per iAd. The
        // texture is cleared before each turn to tell when a local turn's image has come.
        var turns = new List<string>();
        for (int i = 0; i < 5; i++)
        {
            ad.mat.mainTexture = null;
            // Steps to just after turn i, which starts at 30 + 3i s.
            Host.Step(30.1f + 3 * i - Time.time);
            Assert.True(Await(() => AdBinding.bannerShowing || ad.mat.mainTexture != null));
            // Then steps to 2.5 s into the turn, before the next one at 33 + 3i s, so the slide-in
            // has finished.
            Host.Step(32.5f + 3 * i - Time.time);
            turns.Add(AdBinding.bannerShowing ? "iAd" : ad.rend.enabled && ad.transform.position.y == shown ? "local" : "-");
            if (i == 0)
            {
                Assert.Equal(64, ad.mat.mainTexture.width);
                Tap(ad);
                Assert.Equal(new[] { "http://www.example.com/app" }, Application.openedURLs);
            }
        }
        Assert.Equal(new[] { "local", "iAd", "local", "local", "iAd" }, turns);
        Load("DuneDesert");
        Assert.False(AdBinding.bannerShowing);
        Assert.False(ad.rend.enabled);
        // Entering a race hides the banner and the local ad and moves the ad back up by the 3.5
        // units.
        Assert.Equal(shown + 3.5f, ad.transform.position.y);
    }

    [Fact]
    public void AFailedAdListFetchStopsTheSavedTurns()
    {
        // Turns saved by an earlier run give a banner at once; without a list they must end.
        PlayerPrefs.SetInt("locFreq", 1);
        PlayerPrefs.SetInt("iAdFreq", 1);
        PlayerPrefs.SetInt("iAdInterval", 2);
        // The server has no pages, so the ads list fetch gets a 404.
        using var server = new Server();
        Load("FirstScreenMainGame");
        Assert.True(AdBinding.bannerShowing);
        Assert.True(Await(() => server.Asked("/config/ads.xml").Length > 0));
        // Gives the failed answer time to reach the game before frames run.
        System.Threading.Thread.Sleep(100);
        for (int i = 0; i < 3; i++)
        {
            // Two-second steps match the saved interval of 2, so each pass covers a turn that must
            // not show.
            Host.Step(2);
            Assert.False(AdBinding.bannerShowing);
        }
        Assert.False(Find<AdDisplayer>().rend.enabled);
    }

    const string Purchases = "/mobile/currency/purchase_get2.php";

    [Fact]
    public void ResumingAddsTheCoinsThePurchasesServerReports()
    {
        Load("FirstLoadScene");
        // The 6 s step comes before the server starts, so the scene's start-up requests are done
        // before it.
        Host.Step(6);
        int coins = Coins();
        using var server = new Server();
        server.Page(Purchases, "250");
        Host.ApplicationPause(false);
        Assert.True(Await(() => Coins() == coins + 250));
        Assert.Equal("Congratulations", EtceteraAndroid.alertTitle);
        // The purchases request posts the device id with game_id=2, and it is the only request
        // made to that path.
        Assert.Equal(new[] { Purchases + " user_id=" + iPhoneSettings.uniqueIdentifier + "&game_id=2" }, server.Asked(Purchases));
    }

    [Fact]
    public void ANoneAnswerOrAServerErrorAddsNoCoins()
    {
        Load("FirstLoadScene");
        Host.Step(6);
        int coins = Coins();
        using var server = new Server();
        server.Page(Purchases, "none");
        Host.ApplicationPause(false);
        Assert.True(Await(() => server.Asked(Purchases).Length == 1));
        // With no pages the second fetch gets a 404, which must add nothing either.
        server.pages.Clear();
        Host.ApplicationPause(false);
        Assert.True(Await(() => server.Asked(Purchases).Length == 2));
        // The sleep and frame let the second answer be handled before the bank is checked.
        System.Threading.Thread.Sleep(100);
        Host.Frame();
        Assert.Equal(coins, Coins());
    }
}
