// The race: one builder serves the six stage scenes; the buggies and the effects, sounds and
// pickups only the race loads are prefabs.
using UnityEngine;

public static partial class Game
{
    /// <summary>The race's interface lies far above the landscape, out of the buggy's way.</summary>
    public static readonly Vector3 RaceUI = new Vector3(0, 5000, 0);

    /// <summary>
    /// The same BuildRace builder is registered under all six stage names, so every stage gets an
    /// identical layout; nothing in the builder depends on which name was loaded.
    /// </summary>
    static partial void RegisterRace()
    {
        foreach (string scene in new[] { "DuneDesert", "NightDesert", "RockyMountains", "RockyRaceTrack", "StackMap", "snowFieldScene" })
            Host.RegisterScene(scene, BuildRace);
        for (int i = 1; i <= 10; i++)
        {
            // The counter is copied because a C# for loop has a single shared variable. A lambda
            // capturing i directly would see its final value, 11, for every buggy.
            int n = i;
            Host.RegisterPrefab("buggy_" + n, () => BuildBuggy(n));
        }
        Host.RegisterPrefab("DriveSounds", BuildDriveSounds);
        Host.RegisterPrefab("_TyreTrack", () => Parts.Add<TyreTrack>("_TyreTrack").gameObject);
        Host.RegisterPrefab("TireSpraySand", BuildDust);
        Host.RegisterPrefab("HitFloorSand", () => Parts.Add<ParticleEmitter>("HitFloorSand").gameObject);
        Host.RegisterPrefab("ballBoostPre", BuildBoost);
        Host.RegisterPrefab("NitroBoosterDisplay", BuildNitroDisplay);
        // The pickup prefabs are built at the origin by the same helper that places four live
        // pickups in BuildRace. The multiplier prefab's object is named pickupCog.
        Host.RegisterPrefab("pickupCoin", () => RacePickup<CoinPickup>("pickupCoin", Vector3.zero));
        Host.RegisterPrefab("pickupFuel", () => RacePickup<FuelPickUp>("pickupFuel", Vector3.zero));
        Host.RegisterPrefab("pickupNOS", () => RacePickup<NitroPickup>("pickupNOS", Vector3.zero));
        Host.RegisterPrefab("pickupMultiplier", () => RacePickup<MultiplierPickup>("pickupCog", Vector3.zero));
        Host.RegisterPrefab("gamecomponents/_GameInstructions_Asset", () => Parts.Blank("_GameInstructions_Asset").gameObject);
        Host.RegisterPrefab("gamecomponents/_GameInstructions_Asset_low", () => Parts.Blank("_GameInstructions_Asset_low").gameObject);
    }

    static void BuildRace()
    {
        // Shifting the interface camera by RaceUI moves its view centre from (240, 160) to (240,
        // 5160). Every interface part below adds RaceUI to its screen position, so an arrow at
        // RaceUI + (40, 40) still shows at screen point (40, 40).
        Parts.InterfaceCamera().transform.position += RaceUI;
        var follow = Parts.Add<Camera>("_MainCamera").gameObject.AddComponent<BuggyCamera>();
        follow.skyCamera = Parts.Add<Camera>("SkyCamera", follow.transform).transform;
        // The start point is 0.6 units above y = 0, which is the ground's top face.
        Parts.Obj("StartPosition", null, new Vector3(0, 0.6f, 0));

        var land = Parts.Add<LandScapeController>("Landscape");
        var ground = land.gameObject.AddComponent<BoxCollider>();
        // With its centre at -5 and a height of 10, the ground box spans y from -10 to 0, so its
        // top face is the plane y = 0.
        ground.center = new Vector3(0, -5, 0);
        ground.size = new Vector3(1088.487f, 10, 1088.487f);
        var extra = Parts.Obj("ExtraBits");
        // The ramp is a trigger 60 units along z, placed under ExtraBits, the transform that is
        // handed to the tiler below.
        var ramp = Parts.Obj("ramp", extra.transform, new Vector3(0, 1, 60));
        ramp.AddComponent<BoxCollider>().isTrigger = true;
        ramp.AddComponent<ExplosivePickup>();

        // The engine object carries both BuggyEngine and EnvironmentsTiler. The tiler gets the
        // ground's LandScapeController and the ExtraBits parent.
        var engine = Parts.Add<BuggyEngine>("_GameEngine");
        engine.buggyCamera = follow;
        var tiler = engine.gameObject.AddComponent<EnvironmentsTiler>();
        tiler.centerLandscape = land;
        tiler.extraBits = extra.transform;

        // The three instruction panels sit at the top, middle and bottom of the screen at z 10,
        // which puts them farther from the interface camera than the z 0 parts.
        var ins = Parts.Add<InGameInstructionsController>("instructionsController");
        ins.topGo = Parts.Blank("top", null, RaceUI + new Vector3(240, 280, 10)).gameObject;
        ins.middleGo = Parts.Blank("middle", null, RaceUI + new Vector3(240, 160, 10)).gameObject;
        ins.bottomGo = Parts.Blank("bottom", null, RaceUI + new Vector3(240, 40, 10)).gameObject;

        // ScoreManagement is the hub: the nitro button, fuel display and jump score display each
        // hold it, and it holds the nitro button in return.
        var score = Parts.Add<ScoreManagement>("ScoreManagement", null, RaceUI + new Vector3(240, 300, 0));
        score.scoreDisplay = RaceText<TextDisplay>("score", score.transform);
        score.cogDisplay = RaceText<TextDisplay>("cogs", score.transform);
        var nitro = Parts.Button<NitroButton>("NitroButton", null, RaceUI + new Vector3(440, 120, 0));
        nitro.nitroDisplay = RaceText<TextDisplay>("count", nitro.transform);
        nitro.scoreManagement = score;
        score.nitroButton = nitro;
        var fuel = Parts.Add<FuelDisplay>("FuelDisplay", null, RaceUI + new Vector3(400, 300, 0));
        fuel.fuelDisplay = RaceText<TextDisplay>("fuel", fuel.transform);
        fuel.scoreManagement = score;

        var jump = Parts.Add<InGameScoreDisplay>("_JumpScoreHolder");
        jump.scoreManagement = score;
        jump.airScore = RaceText<TextDisplay>("air", jump.transform);
        jump.stuntScore = RaceText<TextDisplay>("stunt", jump.transform);
        jump.multiplierDisplay = RaceText<TextDisplay>("multiplier", jump.transform);
        jump.stuntMultiplier = RaceText<TextDisplay>("stuntMultiplier", jump.transform);
        // The bonus list has three fixed slots, bonus0 to bonus2, and each is a TimedTextDisplay.
        jump.bonusList = new TimedTextDisplay[3];
        for (int i = 0; i < 3; i++) jump.bonusList[i] = RaceText<TimedTextDisplay>("bonus" + i, jump.transform);
        jump.stuntOmeter = Parts.Obj("stuntOmeter", jump.transform);
        jump.stuntEmitter = jump.stuntOmeter.AddComponent<ParticleEmitter>();
        jump.loseStuntAudio = Parts.Sound(jump.gameObject);
        jump.swipeRender = Parts.Blank("swipe", jump.transform);

        // The four arrows sit along the bottom at y 40: left and right at x 40 and 110, down and
        // up at x 370 and 440.
        var car = Parts.Add<CarInteraction>("CarInteraction");
        car.leftInput = RaceBump("left", car.transform, 40);
        car.rightInput = RaceBump("right", car.transform, 110);
        car.downInput = RaceBump("down", car.transform, 370);
        car.upInput = RaceBump("up", car.transform, 440);

        Parts.Blank("RespawnWarning", null, RaceUI + new Vector3(240, 200, 0)).gameObject.AddComponent<RespawnMessageController>();
        // The exit button's object also carries the alert listener. Its SendMessage calls, such as
        // confirmExit and onlyCancel, therefore reach the scripts on this object.
        var exit = Parts.Button<ResetSceneButton>("ExitButton", null, RaceUI + new Vector3(30, 290, 0));
        exit.displayText = RaceText<TextDisplay>("label", exit.transform);
        exit.gameObject.AddComponent<EtceteraAndroidEventListener>();
        var help = Parts.Button<HowToPlayButton>("HelpButton", null, RaceUI + new Vector3(80, 290, 0));
        help.displayText = RaceText<TextDisplay>("label", help.transform);

        // The four live pickups stand in a row on x at 0, 10, 20 and 30, each at y 1 and z 30.
        RacePickup<CoinPickup>("pickupCoin", new Vector3(0, 1, 30));
        RacePickup<FuelPickUp>("pickupFuel", new Vector3(10, 1, 30));
        RacePickup<NitroPickup>("pickupNOS", new Vector3(20, 1, 30));
        RacePickup<MultiplierPickup>("pickupCog", new Vector3(30, 1, 30));
    }

    /// <summary>
    /// This works like Parts.Text with no text argument, but it is generic so the bonus lines can
    /// be TimedTextDisplay. It never sets displayText or drawOnAwake.
    /// </summary>
    static T RaceText<T>(string name, Transform parent) where T : TextDisplay
    {
        var text = Parts.Add<T>(name, parent);
        text.material = new Material();
        return text;
    }

    /// <summary>An on-screen arrow along the bottom edge: a bump button BuggyEngine lights.</summary>
    static ButtonToggleControl RaceBump(string name, Transform parent, float x)
    {
        // This repeats Parts.Button's steps by hand for a ButtonToggleControl: a 60-unit box on
        // the interface layer, screen position offset by RaceUI, and on/off renderers.
        var go = Parts.Obj(name, parent);
        go.transform.position = RaceUI + new Vector3(x, 40, 0);
        go.layer = Parts.InterfaceLayer;
        go.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
        var bump = go.AddComponent<ButtonToggleControl>();
        bump.onState = Parts.Blank("on", go.transform);
        bump.offState = Parts.Blank("off", go.transform);
        return bump;
    }

    /// <summary>
    /// Each pickup is a trigger sphere of radius 2 with a blank model, an AudioSource, a
    /// CoinRotation and the pickup script T.
    /// </summary>
    static GameObject RacePickup<T>(string name, Vector3 position) where T : TrackPickup
    {
        var go = Parts.Obj(name, null, position);
        Parts.Blank("model", go.transform);
        var trigger = go.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = 2;
        Parts.Sound(go);
        go.AddComponent<CoinRotation>();
        // Only a MultiplierPickup gets the extra label text; for the other pickup types the
        // pattern match fails and nothing more is added.
        if (go.AddComponent<T>() is MultiplierPickup cog) cog.multiplierDisplay = RaceText<TextDisplay>("label", go.transform);
        return go;
    }

    /// <summary>Buggies differ in drive type; the tank and nitros come from ScoreManagement.</summary>
    static GameObject BuildBuggy(int n)
    {
        var go = Parts.Obj("buggy_" + n);
        go.AddComponent<Rigidbody>();
        var body = go.AddComponent<BoxCollider>();
        // The body box spans y 0 to 0.6 and x -0.8 to 0.8. The wheels sit at x ±0.7, y -0.3 and z
        // ±1.1, within the box's 3-unit length.
        body.center = new Vector3(0, 0.3f, 0);
        body.size = new Vector3(1.6f, 0.6f, 3);
        Parts.Blank("body", go.transform, body.center);
        var buggy = go.AddComponent<BuggyController>();
        // n % 3 cycles through 0, 1 and 2: buggy_1 gets 1, buggy_2 gets 2, buggy_3 gets 0, and
        // buggy_10 gets 1. The enum's declared order decides which drive type each value is.
        buggy.driveType = (DriveType)(n % 3);
        buggy.wheelFR = Parts.Blank("wheelFR", go.transform, new Vector3(0.7f, -0.3f, 1.1f)).transform;
        buggy.wheelFL = Parts.Blank("wheelFL", go.transform, new Vector3(-0.7f, -0.3f, 1.1f)).transform;
        buggy.wheelBR = Parts.Blank("wheelBR", go.transform, new Vector3(0.7f, -0.3f, -1.1f)).transform;
        buggy.wheelBL = Parts.Blank("wheelBL", go.transform, new Vector3(-0.7f, -0.3f, -1.1f)).transform;
        go.AddComponent<NitroBehaviour>();
        return go;
    }

    /// <summary>
    /// There is one AudioSource per sound on the prefab object. The crash and congratulation arrays
    /// each hold a single source.
    /// </summary>
    static GameObject BuildDriveSounds()
    {
        var go = Parts.Obj("DriveSounds");
        var d = go.AddComponent<DriveSoundsController>();
        d.engineIdle = Parts.Sound(go);
        d.engineLoop = Parts.Sound(go);
        d.engineStart = Parts.Sound(go);
        d.floorSound = Parts.Sound(go);
        d.pickUp = Parts.Sound(go);
        d.boostSound = Parts.Sound(go);
        d.coinSound = Parts.Sound(go);
        d.swipeSound = Parts.Sound(go);
        d.crashSounds = new[] { Parts.Sound(go) };
        d.congratsSounds = new[] { Parts.Sound(go) };
        return go;
    }

    /// <summary>
    /// The dust prefab's emitter sits on the same object as its DustObject.
    /// </summary>
    static GameObject BuildDust()
    {
        var dust = Parts.Add<DustObject>("TireSpraySand");
        dust.emitter = dust.gameObject.AddComponent<ParticleEmitter>();
        return dust.gameObject;
    }

    static GameObject BuildBoost()
    {
        var boost = Parts.Add<BoostController>("ballBoostPre");
        boost.boostInnerCore = Parts.Blank("innerCore", boost.transform).transform;
        boost.boostOuterCore = Parts.Blank("outerCore", boost.transform).transform;
        boost.boostAnimatedMaterial = new Material();
        return boost.gameObject;
    }

    /// <summary>
    /// Each nitro level's emitter is a child, and its transform is stored alongside it.
    /// </summary>
    static GameObject BuildNitroDisplay()
    {
        var nitro = Parts.Add<NitroDisplay>("NitroBoosterDisplay");
        nitro.level1 = Parts.Add<ParticleEmitter>("level1", nitro.transform);
        nitro.trans1 = nitro.level1.transform;
        nitro.level2 = Parts.Add<ParticleEmitter>("level2", nitro.transform);
        nitro.trans2 = nitro.level2.transform;
        return nitro.gameObject;
    }
}
