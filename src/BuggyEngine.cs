/*
 * Runs the buggy game scene: it sets gravity, spawns or resets the selected buggy, and wires it to
 * the camera, touch handling, score and fuel displays. Update reads the calibrated accelerometer,
 * FixedUpdate clamps tilt and passes it to the buggy physics, and LateUpdate feeds air time, spin
 * and fuel to the displays and advances the environment tiler. A game-over notification stores the
 * score and coin award in player prefs and loads the game over scene 1.5 seconds later. The
 * gameOver flag stops all per-frame driving.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BuggyEngine : InteractiveScene
{
    public BuggyController buggyController;

    public BuggyCamera buggyCamera;

    private bool isPaused;

    private bool gameOver;

    private UnityEngine.Vector3 accel;

    /// <summary>
    /// Inverse of the rotation taking (0,0,-1) onto the resting direction; applied to each
    /// normalized accelerometer reading.
    /// </summary>
    private UnityEngine.Matrix4x4 calibrationMatrix;

    /// <summary>
    /// On-screen buttons driven by removeBumpButtons; touches landing on them are consumed there.
    /// </summary>
    public ButtonToggleControl[] bumpButtons;

    public String trailPre;

    public EnvironmentsTiler environmentTiler;

    public String dustPre;

    public String impactPre;

    /// <summary>
    /// True only when an environment tiler was found in Start; gates per-frame tiling in
    /// LateUpdate.
    /// </summary>
    private bool useEnvUpdate;

    public InGameScoreDisplay inGameScoreDisplay;

    public FuelDisplay fuelDisplay;

    public float torqueMult;

    public float gravMult;

    private bool searchGameOver;

    public HashArray pickups;

    public BuggyEngine()
    {
        this.trailPre = "_TyreTrack";
        this.dustPre = "TireSpraySand";
        this.impactPre = "HitFloorSand";
        this.torqueMult = 1f;
        this.gravMult = 1f;
        this.pickups = new HashArray();
    }

    public override void Awake()    {
        // Ads are stopped before gameplay. Gravity y is set absolutely to -60 times gravMult, so a
        // gravMult of 0.5 gives -30 whatever the prior setting.
        AdvertizingCenter.DefaultCenter().stopAds();
        UnityEngine.Vector3 gravity = UnityEngine.Physics.gravity;
        gravity.y = -60 * this.gravMult;
        UnityEngine.Physics.gravity = gravity;
        this.calibrateAccelerometer();
        base.Awake();
        NotificationCenter.DefaultCenter().AddObserver(this.gameObject, "OnGameOver");
        UnityEngine.GameObject startPosition = UnityEngine.GameObject.Find("StartPosition");
        // A buggy already in the scene is reused and reset. Otherwise the prefab named by the
        // selectedBuggy pref (default buggy_1) is loaded from Resources at StartPosition, or at
        // the prefab's own pose if that marker is absent.
        if (this.buggyController == null)
        {
            this.buggyController = (BuggyController)UnityEngine.Object.FindObjectOfType(typeof(BuggyController));
        }
        String buggyName = "buggy_1";
        if (this.buggyController == null)
        {
            buggyName = UnityEngine.PlayerPrefs.GetString("selectedBuggy", "buggy_1");
            UnityEngine.Debug.Log(RuntimeServices.op_Addition("selected buggy ", buggyName));
            UnityEngine.GameObject buggy = null;
            if (startPosition != null)
            {
                buggy = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(buggyName), startPosition.transform.position, startPosition.transform.rotation);
            }
            else
            {
                buggy = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(buggyName));
            }
            this.buggyController = (BuggyController)buggy.GetComponent(typeof(BuggyController));
        }
        else
        {
            this.buggyController.resetVehicule();
        }
        // torqueMult multiplies the buggy's current torque, e.g. 1.5 turns 200 into 300.
        this.buggyController.torque = this.buggyController.torque * this.torqueMult;
        this.buggyController.trailPre = this.trailPre;
        this.buggyController.dustPre = this.dustPre;
        this.buggyController.impactPre = this.impactPre;
        // Camera and buggy are linked both ways: the camera targets the buggy, and the buggy holds
        // the camera.
        this.buggyCamera.target = this.buggyController.transform;
        this.buggyController.buggyCamera = this.buggyCamera;
        if (this.inGameScoreDisplay == null)
        {
            this.inGameScoreDisplay = (InGameScoreDisplay)UnityEngine.Object.FindObjectOfType(typeof(InGameScoreDisplay));
        }
        if (this.fuelDisplay == null)
        {
            this.fuelDisplay = (FuelDisplay)UnityEngine.Object.FindObjectOfType(typeof(FuelDisplay));
        }
        UnityEngine.Debug.Log(this.interfaceRayCastmanager);
        this.interfaceRayCastmanager.swipeController = this.buggyController.gameObject;
        this.buggyController.makeSounds();
        // makeSounds runs before its drive sounds are handed to the score manager.
        this.inGameScoreDisplay.scoreManagement.driveSounds = this.buggyController.driveSounds;
    }

    public override void StartPostLoad()
    {
        base.StartPostLoad();
    }

    public override void Start()    {
        if (this.environmentTiler == null)
        {
            this.environmentTiler = (EnvironmentsTiler)UnityEngine.Object.FindObjectOfType(typeof(EnvironmentsTiler));
        }
        if (this.environmentTiler != null)
        {
            this.useEnvUpdate = true;
            this.environmentTiler.Initialize();
        }
        this.fuelDisplay.startFuelAmount(100f);
    }

    public override void OnGameOver()
    {
        this.actualGameOver();
    }

    public override void actualGameOver()
    {
        // gameOver makes this run once even if several game-over notifications arrive.
        if (!this.gameOver)
        {
            int totalScore = this.inGameScoreDisplay.getScore();
            UnityEngine.PlayerPrefs.SetInt("_gameFinalScore", totalScore);
            // Coins are one per full 100 points, so a score of 2550 awards 25; _gameCoinAwarded is
            // reset to 0.
            int gameCoinAward = (int)UnityEngine.Mathf.Floor(totalScore / 100f);
            UnityEngine.PlayerPrefs.SetInt("_gameCoinAward", gameCoinAward);
            UnityEngine.PlayerPrefs.SetInt("_gameCoinAwarded", 0);
            UnityEngine.Debug.Log("game done");
            // Clearing GameReady stops Update, FixedUpdate and LateUpdate from driving the buggy;
            // the scene change follows 1.5 seconds later.
            this.GameReady = false;
            this.Invoke("goNextScene", 1.5f);
            this.endGame();
            this.gameOver = true;
        }
    }

    public override void goNextScene()
    {
        UnityEngine.Application.LoadLevel("GameOverScene");
    }

    public override void OnApplicationPause(System.Boolean pauseStatus)
    {
        if (pauseStatus)
        {
        }
    }

    public override void pauseGame()
    {
    }

    public override void GameUpdate()
    {
        // Touches pass through bump buttons, then the interface ray caster, then the scene ray
        // caster when enabled; each stage receives only what the previous one returned.
        bool touchOverride = true;
        ProxyTouch[] touches = ProxyTouchManager.DefaultManager().touches();
        if (touchOverride)
        {
            touches = this.removeBumpButtons(touches);
            touches = this.interfaceRayCastmanager.updateTouch(touches);
        }
        if (this.useSceneRayCast)
        {
            touches = this.mainRayCastManager.updateTouch(touches);
        }
        // Every remaining touch that has just begun increments excessTouches.
        foreach (ProxyTouch thetouch in touches)
        {
            if (thetouch.phase == ProxyTouchPhase.Began)
            {
                this.excessTouches = checked(this.excessTouches + 1);
            }
        }
    }

    public virtual ProxyTouch[] removeBumpButtons(ProxyTouch[] remainingTouches)
    {
        // Outside the editor every bump button is first switched off, so a button stays on only
        // while a touch currently hits it.
        if (!UnityEngine.Application.isEditor)
        {
            foreach (ButtonToggleControl btn in this.bumpButtons)
            {
                btn.setOff();
            }
        }
        HashArray keptTouches = new HashArray();
        int index = 0;
        int length = remainingTouches.Length;
        while (index < length)
        {
            // Each touch is ray cast from the interface camera against the interface layer mask; a
            // hit on a ButtonToggleControl turns that button on and drops the touch.
            UnityEngine.Ray ray = this.interfaceRayCastmanager.camera.ScreenPointToRay(new UnityEngine.Vector3(remainingTouches[index].position.x, remainingTouches[index].position.y));
            UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
            System.Boolean hitObject = false;
            if (UnityEngine.Physics.Raycast(ray, out hit, float.PositiveInfinity, this.interfaceRayCastmanager.layerMask))
            {
                ButtonToggleControl bumpControllerReference = (ButtonToggleControl)hit.collider.gameObject.GetComponent(typeof(ButtonToggleControl));
                if (bumpControllerReference != null)
                {
                    hitObject = true;
                    bumpControllerReference.setOn();
                }
            }
            if (!hitObject)
            {
                keptTouches.Add(remainingTouches[index]);
            }
            index++;
        }
        // Copies the kept touches into a plain array; if none were kept, the result is empty.
        int number = keptTouches.length;
        ProxyTouch[] results = new ProxyTouch[number];
        int i = 0;
        while (i < number)
        {
            results[i] = keptTouches.Get(i) as ProxyTouch;
            i++;
        }
        return results;
    }

    public override void endGame()
    {
    }

    public override void StartGameReady()
    {
        base.StartGameReady();
    }

    public override void Update()
    {
        if (this.GameReady && !this.gameOver)
        {
            // accel is sampled here and consumed in FixedUpdate, so physics uses the latest
            // frame's reading.
            this.accel = this.processAccelerometer();
        }
        base.Update();
    }

    public override void FixedUpdate()
    {
        if (this.GameReady && !this.gameOver && this.buggyController != null)
        {
            float rawAX = this.accel.x;
            float rawAY = this.accel.y;
            float rawAZ = this.accel.z;
            // Tilt on x and y is clamped to ±0.25, e.g. 0.4 becomes 0.25 and -0.3 becomes -0.25; z
            // passes through unclamped.
            float maxTilt = 0.25f;
            rawAX = rawAX <= maxTilt ? rawAX : maxTilt;
            rawAX = rawAX >= - maxTilt ? rawAX : - maxTilt;
            rawAY = rawAY <= maxTilt ? rawAY : maxTilt;
            rawAY = rawAY >= - maxTilt ? rawAY : - maxTilt;
            if (this.buggyController.transform.position.y < -60)
            {
                this.buggyController.resetVehicule();
            }
            this.buggyController.BuggyFixedUpdate(rawAX, rawAY, rawAZ);
        }
        base.FixedUpdate();
    }

    public override int getScore()
    {
        return 0;
    }

    public override void LateUpdate()
    {
        if (this.GameReady && this.buggyController != null && !this.gameOver)
        {
            this.buggyController.BuggyLateUpdate();
            float airTime = this.buggyController.getAirTime();
            UnityEngine.Vector3 airSpin = this.buggyController.getAirSpin();
            this.inGameScoreDisplay.updateScore((int)airTime, airSpin, this.buggyController.recordJump, this.buggyController.invalid);
            UnityEngine.Vector3 buggyPos = this.mainCamera.gameObject.camera.WorldToViewportPoint(this.buggyController.transform.position);
            this.inGameScoreDisplay.setLoc(buggyPos);
            this.fuelDisplay.updateFuelAmount(this.buggyController.fuelConsumption);
            if (this.useEnvUpdate)
            {
                this.environmentTiler.EnvironmentUpdate(this.pickups);
            }
        }
        base.LateUpdate();
    }

    public override UnityEngine.Vector3 processAccelerometer()
    {
        UnityEngine.Vector3 accelerator = UnityEngine.Input.acceleration;
        // Normalizing keeps only the tilt direction, so how hard the device is shaken does not
        // change the result; a near-zero reading becomes zero.
        accelerator.Normalize();
        return this.getAccelerometer(accelerator);
    }

    public override void calibrateAccelerometer()
    {
        UnityEngine.Vector3 wantedDeadZone = new UnityEngine.Vector3(-0.7f, 0, -0.7f);
        UnityEngine.MonoBehaviour.print("deadzone :" + wantedDeadZone.x + " " + wantedDeadZone.y + " " + wantedDeadZone.z);
        this.createCalibrationMatrix(wantedDeadZone);
    }

    public override void createCalibrationMatrix(UnityEngine.Vector3 wantedDeadZone)
    {
        UnityEngine.Quaternion targetOrientation = UnityEngine.Quaternion.FromToRotation(new UnityEngine.Vector3(0, 0, -1f), wantedDeadZone);
        UnityEngine.Matrix4x4 matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, targetOrientation, new UnityEngine.Vector3(1f, 1f, 1f));
        // Storing the inverse undoes the resting tilt: a normalized reading along (-0.7, 0, -0.7)
        // becomes (0, 0, -1), so x and y are near 0 when the device is held at rest.
        this.calibrationMatrix = matrix.inverse;
    }

    public override UnityEngine.Vector3 getAccelerometer(UnityEngine.Vector3 accelerator)
    {
        UnityEngine.Vector3 result = default(UnityEngine.Vector3);
        result = this.calibrationMatrix.MultiplyVector(accelerator);
        return result;
    }
}
