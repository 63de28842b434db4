/*
 * Plays the game's own levels end to end: each test loads a scene, usually DuneDesert through
 * Race, which first stores the chosen buggy in PlayerPrefs. It then advances time with Host.Step
 * or Host.Frame and feeds input by replacing Input.touches or holding keys before frames run. The
 * touch helpers share static input state, so each one runs a frame itself and Release must clear
 * the touches, or the last finger stays down into later frames. Lookups by object name rely on the
 * loaded scene holding those objects, and the buggy, score and jump fields are valid only after
 * Race.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// Set by Race; tests that load another scene assign buggy themselves.
    /// </summary>
    BuggyController buggy;
    ScoreManagement score;
    InGameScoreDisplay jump;

    /// <summary>
    /// Stores the buggy choice before loading so the level can spawn it, then steps 1.1 s so the
    /// spawned objects exist before they are looked up.
    /// </summary>
    void Race(string buggyName = "buggy_1")
    {
        PlayerPrefs.SetString("selectedBuggy", buggyName);
        Host.LoadLevel("DuneDesert");
        Host.Step(1.1f);
        buggy = Find<BuggyController>();
        score = Find<ScoreManagement>();
        jump = Find<InGameScoreDisplay>();
    }

    static T Find<T>() where T : Object
    {
        return (T)Object.FindObjectOfType(typeof(T));
    }

    static T[] FindAll<T>() where T : Object
    {
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    static Vector3 Start
    {
        get { return GameObject.Find("StartPosition").transform.position; }
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    /// <summary>
    /// Projects the named object's world position through the interface camera, giving the screen
    /// point a touch must land on to hit that on-screen control.
    /// </summary>
    static Vector2 At(string name)
    {
        return GameObject.Find("InterfaceCamera").camera.WorldToScreenPoint(GameObject.Find(name).transform.position);
    }

    /// <summary>
    /// Replaces every touch with a single finger (id 0) and runs one frame so scripts read it; the
    /// array stays as set until the next Touch or Release.
    /// </summary>
    static void Touch(TouchPhase phase, Vector2 position, Vector2 delta = default(Vector2))
    {
        Input.touches = new[] { new Touch { fingerId = 0, phase = phase, position = position, deltaPosition = delta } };
        Host.Frame();
    }

    static void Release()
    {
        Input.touches = new Touch[0];
        Host.Frame();
    }

    /// <summary>
    /// Began and Ended on the same point make a tap; Release then runs a frame with no touches so
    /// the finger is not still seen later.
    /// </summary>
    static void Tap(string name)
    {
        Touch(TouchPhase.Began, At(name));
        Touch(TouchPhase.Ended, At(name));
        Release();
    }

    /// <summary>A finger moving over nothing: begins, moves twice, lifts.</summary>
    Vector3 Swipe()
    {
        // Starts at (240, 200), away from the on-screen controls, and moves 53 pixels up on each
        // of two frames, 106 in all.
        var p = new Vector2(240, 200);
        var d = new Vector2(0, 53);
        Touch(TouchPhase.Began, p);
        Touch(TouchPhase.Moved, p + d, d);
        Touch(TouchPhase.Moved, p + d * 2, d);
        // Sampled after the second move and before the lifting frame, so the returned torque is
        // the one present at that point.
        Vector3 torque = buggy.rigidbody.addedTorque;
        Touch(TouchPhase.Ended, p + d * 2);
        Release();
        return torque;
    }

    /// <summary>
    /// Puts the buggy 20 units up at the origin and steps 0.05 s so it is airborne when the test
    /// goes on.
    /// </summary>
    void Lift()
    {
        buggy.transform.position = new Vector3(0, 20, 0);
        Host.Step(0.05f);
    }

    /// <summary>
    /// Sets height 0.6 upright, or 0.3 when rolled 180 degrees about z onto its roof; no step runs
    /// here, so callers step afterward.
    /// </summary>
    void Land(bool upsideDown = false)
    {
        buggy.transform.rotation = Quaternion.Euler(0, 0, upsideDown ? 180 : 0);
        buggy.transform.position = new Vector3(0, upsideDown ? 0.3f : 0.6f, 0);
    }

    [Fact]
    public void GoButtonHopsToTheStageSceneWhereTheChosenBuggyStartsReady()
    {
        PlayerPrefs.SetString("selectedStage", "stage_3");
        PlayerPrefs.SetString("selectedBuggy", "buggy_2");
        PlayerPrefs.SetInt("TempAddedFuel", 3);
        Host.LoadLevel("powerUpSelectScene");
        Host.Step(0.1f);
        Tap("go");
        float tapped = Time.time;
        // stage_3 leads to RockyMountains, which is reached only after more than 1.95 s of game
        // time from the tap.
        Assert.True(StepUntil(() => Application.loadedLevelName == "RockyMountains", 3));
        Assert.True(Time.time - tapped > 1.95f);
        // Gives the new level 1.2 s to spawn buggy_2 and its parts: four wheel colliders, each
        // with a tyre track and a dust object.
        Host.Step(1.2f);
        buggy = Find<BuggyController>();
        Assert.Equal("buggy_2(Clone)", buggy.name);
        Near(Start, buggy.transform.position);
        Assert.Equal(4, buggy.GetComponentsInChildren(typeof(WheelCollider)).Length);
        Assert.Equal(4, FindAll<TyreTrack>().Length);
        Assert.Equal(4, FindAll<DustObject>().Length);
        Assert.True(buggy.driveSounds.engineStart.isPlaying);
        Assert.Same(buggy.transform, buggy.driveSounds.transform.parent);
        Assert.NotNull(buggy.raceEffects.boostController);
        Assert.NotNull(buggy.GetComponent<BuggyStuntController>());
        Assert.Same(buggy.transform, Find<BuggyCamera>().target);
        Assert.Equal("150", Find<FuelDisplay>().fuelDisplay.displayText);
        var ins = Find<InGameInstructionsController>();
        Assert.True(ins.onDisplay && ins.topGo.renderer.enabled);
        Near(Game.RaceUI + new Vector3(240, 280, 10), ins.topGo.transform.position);
    }

    [Fact]
    public void OnScreenArrowsLightTheirBumpsAndSetTorqueBrakesSteeringAndGripByDriveType()
    {
        Race();
        var car = Find<CarInteraction>();
        var wheels = buggy.GetComponentsInChildren(typeof(WheelCollider)).Cast<WheelCollider>().ToArray();
        // Speed 30 along z gives the speed factor 0.4 used in the torque note below.
        buggy.rigidbody.velocity = new Vector3(0, 0, 30);
        Touch(TouchPhase.Began, At("up"));
        Host.Step(0.1f);
        Assert.True(car.upInput.isOn && car.upSelected && !car.downInput.isOn);
        // Rear wheel drive at speed factor 0.4: front 1.36*0.3*600*0.3, rear 1.36*0.3*200*2.
        Assert.Equal(new[] { 73.44f, 73.44f, 163.2f, 163.2f }, wheels.Select(w => (float)System.Math.Round(w.motorTorque, 2)));
        Assert.All(wheels, w => Assert.True(w.brakeTorque == 0 && w.steerAngle == 0));
        // Wheels run front pair then rear pair, as the torque array shows, and sideways stiffness
        // differs between them: 0.00712 on wheel 0 against 0.006336 on wheel 3.
        Assert.Equal(0.00712f, wheels[0].sidewaysFriction.stiffness, 5);
        Assert.Equal(0.006336f, wheels[3].sidewaysFriction.stiffness, 5);
        // Each Touch replaces the previous finger, so up is no longer held; right steers only the
        // front wheels and adds a yaw torque of 400 about world up.
        Touch(TouchPhase.Began, At("right"));
        Host.Step(0.1f);
        Assert.True(wheels[0].steerAngle > 0 && wheels[2].steerAngle == 0);
        Near(new Vector3(0, 400, 0), buggy.rigidbody.addedTorque);
        Touch(TouchPhase.Began, At("down"));
        Host.Step(0.1f);
        // Down brakes only the front pair, with 40 each, while the rear brake torque stays 0.
        Assert.Equal(new[] { 40f, 40f, 0f, 0f }, wheels.Select(w => w.brakeTorque));
        Release();
        Host.Step(0.1f);
        Assert.False(car.hasInteraction || car.upInput.isOn);
    }

    [Fact]
    public void ArrowKeysInTheEditorDriveWithFuelBurningSoundCameraAndInstructionsFollowing()
    {
        // Editor mode lets held arrow keys drive; this buggy_3 race spawns no dust objects.
        Application.isEditor = true;
        Race("buggy_3");
        Assert.Empty(FindAll<DustObject>());
        var ins = Find<InGameInstructionsController>();
        Assert.True(ins.onDisplay);
        Input.keysHeld.Add(KeyCode.UpArrow);
        buggy.rigidbody.velocity = new Vector3(0, 0, 30);
        // Placed at z 200 so the camera check below can tell it trails behind, under z 200, while
        // staying within 60 units.
        buggy.transform.position = new Vector3(0, 0.6f, 200);
        Host.Step(1f);
        Assert.True(Find<CarInteraction>().upInput.isOn);
        // 244.8 = 1.36*0.3*600, the front-wheel term of the earlier torque note without its
        // trailing factor of 0.3.
        Assert.Equal(244.8f, ((WheelCollider)buggy.GetComponentsInChildren(typeof(WheelCollider))[0]).motorTorque, 2);
        // One second of throttle takes the displayed fuel from 150 to 149.
        Assert.Equal("149", Find<FuelDisplay>().fuelDisplay.displayText);
        Assert.Equal(0.4f, buggy.driveSounds.engineLoop.volume, 4);
        Transform cam = Find<BuggyCamera>().transform;
        Assert.True(cam.position.z < 200 && Vector3.Distance(cam.position, buggy.transform.position) < 60);
        // By 2.5 s into the drive the instructions have hidden themselves.
        Host.Step(1.5f);
        Assert.False(ins.onDisplay || ins.topGo.renderer.enabled);
    }

    [Fact]
    public void AnEmptyTankStaysAtZeroAndEndsTheRace()
    {
        Race();
        // A tank of 0.01 runs dry within 0.2 s of throttle; display and score both stop at 0
        // rather than going negative, and the race end writes _gameFinalScore.
        score.fuelAmount = 0.01f;
        buggy.rigidbody.velocity = new Vector3(0, 0, 30);
        Touch(TouchPhase.Began, At("up"));
        Host.Step(0.2f);
        Assert.Equal(0f, Find<FuelDisplay>().fuelAmount);
        Assert.Equal(0f, score.fuelAmount);
        Assert.Equal("0", Find<FuelDisplay>().fuelDisplay.displayText);
        Assert.True(PlayerPrefs.HasKey("_gameFinalScore"));
    }

    [Fact]
    public void SpinningJumpLandedUprightBanksItTimesTheMultiplierAndSpawnsABonusPickup()
    {
        PlayerPrefs.SetString("selectedStage", "stage_2");
        Race();
        Lift();
        // Twelve frames of 60-degree yaw give 720 degrees of air spin, which the bonus list
        // reports as 720> and which raises the stunt multiplier to 5.
        for (int i = 0; i < 12; i++)
        {
            buggy.transform.Rotate(0, 60, 0);
            Host.Frame();
        }
        Host.Step(1f);
        Assert.Equal("5", jump.stuntMultiplier.displayText);
        Land();
        Host.Step(0.1f);
        // Landing upright banks the jump: the total becomes twice the shown air score, and one
        // bonus pickup appears at height 1.
        int air = int.Parse(jump.airScore.displayText);
        Assert.True(air > 0);
        Assert.Equal(air * 2, score.getScore());
        Assert.Equal("" + air * 2, score.scoreDisplay.displayText);
        Assert.Equal(new[] { "bonus", "720>" }, jump.bonusList.Take(2).Select(b => b.displayText));
        Assert.Equal(1, score.displayPowerUps.length);
        Assert.Equal(1f, ((TrackPickup)score.displayPowerUps.Get(0)).transform.position.y, 3);
    }

    [Fact]
    public void AJumpSoonAfterABankedOneIsAComboAndAnUpsideDownLandingLosesItAndTheMultiplier()
    {
        Race();
        Lift();
        Host.Step(1.5f);
        Land();
        Host.Step(0.1f);
        // The score after the first upright landing; the roof landing later must leave it
        // unchanged.
        int banked = score.getScore();
        Lift();
        // Taking off again 0.1 s after banking counts as a combo and starts the multiplier at 2.
        Host.Step(0.1f);
        Assert.Equal("combo", jump.bonusList[0].displayText);
        Assert.Equal("2", jump.stuntMultiplier.displayText);
        Host.Step(1f);
        // Landing on the roof loses the pending jump: air score back to 0, multiplier back to 1,
        // first bonus entry cleared, and the lose-stunt sound plays once.
        Land(true);
        Host.Step(0.1f);
        Assert.Equal(banked, score.getScore());
        Assert.Equal(new[] { "0", "eee", "1", "" }, new[] { jump.airScore, jump.multiplierDisplay, jump.stuntMultiplier, jump.bonusList[0] }.Select(t => t.displayText));
        Assert.Equal(1, jump.loseStuntAudio.playCount);
    }

    [Fact]
    public void AirTimeSkipsTheFirstHalfSecondAndAirSpinAddsUpPastAFullTurn()
    {
        Race();
        Lift();
        Host.Step(0.4f);
        // After 0.45 s airborne (0.05 from Lift plus 0.4) air time still reads 0, inside the half
        // second that is skipped.
        Assert.Equal(0, buggy.getAirTime());
        // Nine 50-degree turns, one per frame, sum to 450 degrees, so the spin keeps counting past
        // 360 instead of wrapping.
        for (int i = 0; i < 9; i++)
        {
            buggy.transform.Rotate(0, 50, 0);
            Host.Frame();
        }
        Assert.Equal(450f, buggy.getAirSpin().y, 1);
        Host.Step(0.21f);
        // A range is asserted because the frames run in the loop above add their own time to the
        // 0.21 s step.
        Assert.InRange(buggy.getAirTime(), 27, 31);
    }

    [Fact]
    public void SwipeTurnsTheBuggyPushesOnReleaseAtMostEveryHalfSecondAndInAJumpTellsTheScore()
    {
        Race();
        // On its roof no wheel is down and no jump is recorded, so a swipe may push it.
        Land(true);
        Host.Step(0.1f);
        Vector3 torque = Swipe();
        // (150 * 50 / 60) * 1500 about the camera's right axis, for 53 of the 530 pixel swipe height.
        Near(Find<BuggyCamera>().transform.right * 18750, torque);
        Assert.True(buggy.rigidbody.addedForce.magnitude > 0);
        Assert.Equal(1, buggy.driveSounds.swipeSound.playCount);
        // A second swipe straight after plays no sound and adds no force, since pushes come at
        // most once per half second.
        Swipe();
        Assert.Equal(1, buggy.driveSounds.swipeSound.playCount);
        Assert.Equal(Vector3.zero, buggy.rigidbody.addedForce);
        // Back upright and lifted for 1 s, the buggy is in a recorded jump and the swipe hint
        // shows; a swipe then plays its sound and hides the hint but gives no push.
        Land();
        Lift();
        Host.Step(1f);
        Assert.True(jump.swipeRender.enabled);
        Swipe();
        Assert.Equal(2, buggy.driveSounds.swipeSound.playCount);
        Assert.Equal(Vector3.zero, buggy.rigidbody.addedForce);
        Assert.False(jump.swipeRender.enabled);
    }

    [Fact]
    public void DrivingThroughPickupsCollectsEachOnceAndTheyShrinkAndGo()
    {
        Race();
        // createMultiplier adds a bonus cog that is not pinned to a fixed spot (forceLocation
        // false); it shows a2 before any cog is taken.
        score.createMultiplier();
        Host.Frame();
        var bonusCog = FindAll<MultiplierPickup>().Single(c => !c.forceLocation);
        Assert.Equal("a2", bonusCog.multiplierDisplay.displayText);
        int bank = PlayerPrefs.GetInt("_localCoinBank");
        string[] names = { "pickupCoin", "pickupFuel", "pickupNOS", "pickupCog" };
        GameObject[] pickups = names.Select(GameObject.Find).ToArray();
        // A stray body passing through first collects nothing and leaves each pickup for the buggy.
        var rock = new GameObject("rock");
        rock.AddComponent<BoxCollider>();
        rock.AddComponent<Rigidbody>();
        foreach (GameObject p in pickups.Append(GameObject.Find("ramp")))
        {
            rock.transform.position = p.transform.position;
            Host.Step(0.1f);
        }
        Object.Destroy(rock);
        // Console output is captured while the buggy collects, so the test can assert that two
        // specific messages never appear.
        System.IO.TextWriter console = System.Console.Out;
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        foreach (GameObject p in pickups)
        {
            buggy.transform.position = p.transform.position;
            Host.Step(0.1f);
        }
        // Driving back to the coin after all four are taken must not collect it again: the bank
        // rises by exactly 100.
        buggy.transform.position = pickups[0].transform.position;
        Host.Step(0.1f);
        Assert.Equal(bank + 100, PlayerPrefs.GetInt("_localCoinBank"));
        Assert.Equal(100, PlayerPrefs.GetInt("_gameCoinCollected"));
        Assert.Equal(115f, score.fuelAmount);
        // Each pickup counts once: nitros show 1, cogs show 2, and the bonus cog's count rises
        // from a2 to a3 along with the cog.
        Assert.Equal("a1", score.nitroButton.nitroDisplay.displayText);
        Assert.Equal("a2", score.cogDisplay.displayText);
        Assert.Equal("a3", bonusCog.multiplierDisplay.displayText);
        // Collected pickups shrink before they are removed; one second later all four are gone.
        Assert.True(pickups[3].transform.localScale.x < 1);
        Host.Step(1f);
        System.Console.SetOut(console);
        Assert.All(pickups, p => Assert.True(p == null));
        Assert.DoesNotContain("DestroyMe has no receiver", log.ToString());
        Assert.DoesNotContain("go was null", log.ToString());
        // The ramp still pushes the buggy 7500 along z once the pickups are gone.
        buggy.transform.position = GameObject.Find("ramp").transform.position;
        Host.Step(0.1f);
        Near(new Vector3(0, 0, 7500), buggy.rigidbody.addedForce);
    }

    [Fact]
    public void NitroButtonSpendsOneNitroOnABoostThatPushesEachStepAndShowsItsEffect()
    {
        Race("buggy_2");
        var nitro = buggy.GetComponent<NitroBehaviour>();
        Renderer effect = buggy.raceEffects.boostController.boostInnerCore.renderer;
        // buggy_2 starts this race with one nitro, so one tap leaves zero.
        Tap("NitroButton");
        Assert.Equal(0, score.nitros);
        Assert.Equal("a0", score.nitroButton.nitroDisplay.displayText);
        Host.Step(0.25f);
        // 0.25 s into the boost the push is 3750 along z and the boost core renders.
        Near(new Vector3(0, 0, 3750), buggy.rigidbody.addedForce);
        Assert.True(effect.enabled);
        // NOS is sampled at 0.25, 0.7 and 1.2 s: it rises, peaks above 3.9 and falls back.
        float rising = buggy.NOS;
        Host.Step(0.45f);
        float peak = buggy.NOS;
        Host.Step(0.5f);
        Assert.True(rising < peak && buggy.NOS < peak && peak > 3.9f);
        // By 2.7 s the boost has ended; a second tap with no nitros left starts nothing.
        Host.Step(1.5f);
        Assert.False(nitro.useFixedUpdate || effect.enabled);
        Tap("NitroButton");
        Host.Step(0.2f);
        Assert.False(nitro.useFixedUpdate || effect.enabled);
        Assert.Equal(0, score.nitros);

        // A ramp boost again within a second of the last one's end keeps the effect on.
        Vector3 ramp = GameObject.Find("ramp").transform.position;
        buggy.transform.position = ramp;
        Host.Step(0.1f);
        buggy.transform.position = Start;
        Host.Step(1.1f);
        buggy.transform.position = ramp;
        Host.Step(0.4f);
        Assert.True(nitro.useFixedUpdate && effect.enabled);
    }

    [Fact]
    public void DrivingPastHalfATileRecentresTheTilesAndPutsEachPickupInTheNearestCopy()
    {
        Race();
        score.createCoin();
        var coin = FindAll<CoinPickup>().Single(c => !c.forceLocation);
        // z 600 is past half the tile length d (1088.487 / 2 = 544.24), so one frame recentres
        // Landscape and ExtraBits on the tile at (0, 0, d).
        buggy.transform.position = new Vector3(0, 0.6f, 600);
        Host.Frame();
        var d = 1088.487f;
        var centre = new Vector3(0, 0, d);
        Near(centre, GameObject.Find("Landscape").transform.position);
        Near(centre, GameObject.Find("ExtraBits").transform.position);
        Vector3[] tiles = FindAll<LandScapeController>().Select(t => t.transform.position).ToArray();
        // The four tiles form a 2 by 2 block: the centre tile, plus the ones one d back in z, one
        // d back in x, and one d back in both.
        Vector3[] around = { centre, centre + new Vector3(0, 0, -d), centre + new Vector3(-d, 0, -d), centre + new Vector3(-d, 0, 0) };
        Assert.All(around, a => Assert.Contains(tiles, t => Vector3.Distance(a, t) < 0.01f));
        // The coin's start offset is tried in every tile copy, and the coin must sit in the copy
        // nearest the buggy.
        Vector3 nearest = tiles.Select(t => t + coin.startLoc).OrderBy(p => (p - buggy.transform.position).sqrMagnitude).First();
        Near(nearest, coin.transform.position);
    }

    [Fact]
    public void FallingBelowMinus60OrLyingStuckThreeSecondsRespawnsAtTheStartWithAWarning()
    {
        Race();
        Renderer warning = GameObject.Find("RespawnWarning").renderer;
        Assert.False(warning.enabled);
        // Below -60 in y the buggy respawns at the start within 0.1 s and the warning shows, then
        // hides again within 6 s.
        buggy.transform.position = new Vector3(50, -61, 50);
        Host.Step(0.1f);
        Near(Start, buggy.transform.position);
        Assert.True(warning.enabled);
        Host.Step(6f);
        Assert.False(warning.enabled);
        // On its roof the buggy counts as stuck: no respawn at 2.9 s, one by 3.2 s.
        Land(true);
        Host.Step(2.9f);
        Assert.False(warning.enabled);
        Host.Step(0.3f);
        Near(Start, buggy.transform.position);
        Assert.True(warning.enabled);
    }

    [Fact]
    public void BonusPickupsStopAtFiveUntilOneIsCollected()
    {
        Race();
        // Seven requests with argument 4: the first five succeed, and later ones return false
        // while five bonus pickups exist.
        bool[] made = Enumerable.Range(0, 7).Select(i => score.createBonusPickup(4)).ToArray();
        Assert.Equal(new[] { true, true, true, true, true, false, false }, made);
        Assert.Equal(5, score.displayPowerUps.length);
        Host.Frame();
        // Collecting the first drops the count to 4, which lets a new request succeed again.
        buggy.transform.position = ((TrackPickup)score.displayPowerUps.Get(0)).transform.position;
        Host.Step(0.1f);
        Assert.Equal(4, score.displayPowerUps.length);
        Assert.True(score.createBonusPickup(4));
    }
}
