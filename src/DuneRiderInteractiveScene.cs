/*
 * Scene controller that, while the game is ready, reads the calibrated accelerometer each Update,
 * and that filters touches through the interface ray caster and, when enabled, the scene ray
 * caster. Calibration runs in Awake before the base setup. It builds a matrix that maps the
 * resting tilt (-0.7, 0, -0.7) onto (0, 0, -1). FixedUpdate and LateUpdate only defer to the base.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class DuneRiderInteractiveScene : InteractiveScene
{
    private UnityEngine.Vector3 accel;

    private UnityEngine.Matrix4x4 calibrationMatrix;

    public DuneRiderInteractiveScene()
    {
    }

    public override void Awake()    {
        this.calibrateAccelerometer();
        base.Awake();
    }

    /// <summary>
    /// Overrides Start with nothing and does not call the base, so base start-up logic does not run
    /// for this scene.
    /// </summary>
    public override void Start()    {
    }

    public override void OnApplicationPause(System.Boolean pauseStatus)
    {
        if (pauseStatus)
        {
        }
    }

    public override void GameUpdate()
    {
        // Touches go through the interface ray caster first, then through the scene ray caster if
        // useSceneRayCast is set; each newly begun touch that remains increments excessTouches.
        bool touchOverride = true;
        ProxyTouch[] touches = ProxyTouchManager.DefaultManager().touches();
        if (touchOverride)
        {
            touches = this.interfaceRayCastmanager.updateTouch(touches);
        }
        if (this.useSceneRayCast)
        {
            touches = this.mainRayCastManager.updateTouch(touches);
        }
        foreach (ProxyTouch thetouch in touches)
        {
            if (thetouch.phase == ProxyTouchPhase.Began)
            {
                this.excessTouches = checked(this.excessTouches + 1);
            }
        }
    }

    public override void StartPostLoad()
    {
        base.StartPostLoad();
    }

    public override void StartGameReady()
    {
        base.StartGameReady();
    }

    public override void Update()
    {
        if (this.GameReady)
        {
            this.accel = this.processAccelerometer();
        }
        base.Update();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
    }

    public override UnityEngine.Vector3 processAccelerometer()
    {
        UnityEngine.Vector3 accelerator = UnityEngine.Input.acceleration;
        // Normalizing makes the result depend on tilt direction only; a near-zero reading becomes
        // zero.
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
        // The inverse rotation turns readings along the resting direction into (0, 0, -1), so
        // tilting away from rest shows up as nonzero x and y.
        this.calibrationMatrix = matrix.inverse;
    }

    public override UnityEngine.Vector3 getAccelerometer(UnityEngine.Vector3 accelerator)
    {
        UnityEngine.Vector3 result = default(UnityEngine.Vector3);
        result = this.calibrationMatrix.MultiplyVector(accelerator);
        return result;
    }
}
