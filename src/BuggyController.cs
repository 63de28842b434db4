/*
 * Simulates a four-wheeled buggy on top of Unity WheelColliders and a Rigidbody. Start builds
 * front and back friction curves, creates one collider child, tyre track and optional dust emitter
 * per wheel, and shifts the centre of mass. Each BuggyFixedUpdate reads CarInteraction input and,
 * for every wheel, sets steering, motor torque, braking and sideways stiffness from speed,
 * steering and uprightness. It also applies air-control torque. The inair flag is set at the start
 * of every step and cleared by grounded, which wheel ground hits and body collisions call, so it
 * stays true only while nothing touches. getAirTime and getAirSpin measure a jump from that state,
 * and BuggyLateUpdate draws tracks and feeds the camera.
 */
using UnityEngine;

public class BuggyController : MonoBehaviour {

	public RaceEffects raceEffects;
	
	public DriveType driveType = DriveType.FRONTWHEEL;
	public float trackWidth = 0.7f;
	public string trailPre = "_TyreTrack";
	public string dustPre = "TireSpraySand";
	public string impactPre = "HitFloorSand";
	
	public bool hasLeftRightGuard;
	public bool wheelUseZ;
	public Transform leftGuard;
	public Transform rightGuard;
	
	public Transform wheelFR;
	public Transform wheelFL;
	public Transform wheelBR;
	public Transform wheelBL;
	
	public float suspensionDistance = 0.2f;
	public float springs = 1000.0f;
	public float dampers = 200.0f;
	
	public float wheelRadius = 0.25f;
	public float torque = 400f;
	public float brakeTorque = 80f;
	public float wheelWeight = 2f;
	public Vector3 shiftCenter = new Vector3(0,-1,0);
	public Transform shiftLocation;
	public float maxSteerAngle = 10;
	
	public BuggyCamera buggyCamera;
	
	private BuggyStuntController stuntController;
	private WheelFrictionCurve sideFriction;
	private WheelFrictionCurve fwdFriction;
	
	private WheelFrictionCurve sideFrictionB;
	private WheelFrictionCurve fwdFrictionB;
	public float frontForwardFriction = 0.09f;
	public float frontSideFriction = 0.01f;
	public float backForwardFriction = 0.05f;
	public float backSideFriction = 0.01f;
	public float stiffen = 0.1f;
	
	private float airTime;
	public int fuelConsumption;
	
	private bool inair = false;
	
	private Quaternion airTransform;
	private Vector3 airForward;
	private Vector3 airRight;
	private Vector3 airUp;
	
	
	
	private Vector3 airEular;
	private Vector3 jumpChange = new Vector3();
	private Vector3 angleChange = new Vector3(0,0,0);
	
	private float steer = 0;
	private float wheelSmoke;
	
	public bool recordJump;
	
	public float NOS = 1;
	
	
	public bool invalid;
	public bool sucessfulLanding;
	
	public float slipThreshold = 6;
	
	public float stuntXtra;
	
	public bool renderSuspension = true;
	
	
	
	
	private float speedFactor;
	
	/// <summary>
	/// Creates a child WheelCollider object at the wheel mesh's position on layer 3. Start
	/// overwrites the friction assigned here with each wheel's own curves.
	/// </summary>
	public virtual MyWheelData SetWheelParams(Transform wheel, float maxSteer, float torque){
		
		GameObject go = null;
		WheelCollider col = null;
		MyWheelData data = null;
		
		go = new GameObject("WheelCollider");
		go.transform.parent = transform;
		go.transform.position = wheel.position;
		col = go.AddComponent(typeof(WheelCollider)) as WheelCollider;
		col.motorTorque = 0;
		col.sidewaysFriction = sideFriction;
		col.forwardFriction = fwdFriction;
		
		data = new MyWheelData();
		data.trans = wheel;
		data.go = go;
		data.col = col;
		data.startPos = go.transform.localPosition;
		data.maxSteer = maxSteer;
		data.torque = torque;
		
		go.layer = 3;
		return data;
	}
	
	private float groundedToWheel;
	
	
	
	
	private MyWheelData[] wheels;
	private bool allowFWDTorque;
	
	public CarInteraction carInteraction;
	
	public DriveSoundsController driveSounds;
	
	private InGameInstructionsController instructionsController;
	
	public virtual void makeSounds(){
		
		GameObject driveSoundsObject = GameObject.Find("DriveSounds");
		if (driveSoundsObject == null){
			driveSoundsObject = Instantiate(Resources.Load("DriveSounds")) as GameObject;
		}
		
		driveSoundsObject.transform.position = transform.position;
		driveSoundsObject.transform.rotation = transform.rotation;
		driveSoundsObject.transform.parent = transform;
		driveSounds = (DriveSoundsController)driveSoundsObject.GetComponent(typeof(DriveSoundsController));
		
		driveSounds.startSounds();
	}
	
	
	public virtual void swipeHappened () {
		driveSounds.playSwipe();
	}
	
	public virtual void Start () {
		// groundedToWheel holds the last time a wheel touched ground or a collision began;
		// OnCollisionStay compares against it.
		groundedToWheel = Time.time;
		
		GameObject instructionsCanvas = GameObject.Find("instructionsController");
		instructionsController = (InGameInstructionsController)instructionsCanvas.GetComponent(typeof(InGameInstructionsController));
		
		stuntController = (BuggyStuntController)gameObject.AddComponent(typeof(BuggyStuntController));
		stuntController.cameraTransform = buggyCamera.transform;
		
		raceEffects = (RaceEffects)gameObject.AddComponent(typeof(RaceEffects));
		raceEffects.initialize(dustPre,impactPre);

		// The front and back curves differ only in stiffness, which BuggyFixedUpdate rescales
		// every step for sideways friction.
		sideFriction = new WheelFrictionCurve();
			sideFriction.extremumSlip = 1;
			sideFriction.extremumValue = 20000;
			sideFriction.asymptoteSlip = 2;
			sideFriction.asymptoteValue = 10000;
			sideFriction.stiffness = frontSideFriction;
			
		fwdFriction = new WheelFrictionCurve();
			fwdFriction.extremumSlip = 1;
			fwdFriction.extremumValue = 20000;
			fwdFriction.asymptoteSlip = 2;
			fwdFriction.asymptoteValue = 10000;
			fwdFriction.stiffness = frontForwardFriction;
		
		sideFrictionB = new WheelFrictionCurve();
			sideFrictionB.extremumSlip = 1;
			sideFrictionB.extremumValue = 20000;
			sideFrictionB.asymptoteSlip = 2;
			sideFrictionB.asymptoteValue = 10000;
			sideFrictionB.stiffness = backSideFriction;
			
		fwdFrictionB = new WheelFrictionCurve();
			fwdFrictionB.extremumSlip = 1;
			fwdFrictionB.extremumValue = 20000;
			fwdFrictionB.asymptoteSlip = 2;
			fwdFrictionB.asymptoteValue = 10000;
			fwdFrictionB.stiffness = backForwardFriction;
		
		// Order matters: BuggyFixedUpdate treats entries 0 and 1 as front wheels. Front wheels get
		// 1.5x and rear 0.5x of torque, and only front wheels can steer.
		wheels = new MyWheelData[]{
			SetWheelParams(wheelFR,maxSteerAngle,torque*1.5f),
			SetWheelParams(wheelFL,maxSteerAngle,torque*1.5f),
			SetWheelParams(wheelBL,0,torque*0.5f),
			SetWheelParams(wheelBR,0,torque*0.5f)};
		
		wheels[0].sideFriction = sideFriction;
		wheels[1].sideFriction = sideFriction;
		
		wheels[0].fwFriction = fwdFriction;
		wheels[1].fwFriction = fwdFriction;
		
		wheels[2].sideFriction = sideFrictionB;
		wheels[3].sideFriction = sideFrictionB;
		
		wheels[2].fwFriction = fwdFrictionB;
		wheels[3].fwFriction = fwdFrictionB;
		
		bool ignore = false;
		// At low display quality no dust emitters are created, so dustObject stays null and the
		// smoke update is skipped.
		if (QualityController.DefaultController().getQuality() == DisplayQuality.LOW){
			ignore = true;
		}
		
		foreach (MyWheelData data in wheels){
			WheelCollider col = data.col;
			col.suspensionDistance = suspensionDistance;
			JointSpring suspensionSpring = col.suspensionSpring;
			suspensionSpring.spring = springs;
			suspensionSpring.damper = dampers;
			col.suspensionSpring = suspensionSpring;
			col.radius = wheelRadius;
			col.mass = wheelWeight;
			col.sidewaysFriction = data.sideFriction;
			col.forwardFriction = data.fwFriction;
			
			GameObject go = (GameObject)Instantiate(Resources.Load(trailPre));
			TyreTrack track = (TyreTrack)go.GetComponent(typeof(TyreTrack));
			data.tyretrack = track;
			track.tyreWidth = trackWidth;
			
			if (!ignore){
				data.dustObject = raceEffects.createTyreDust();
				data.dustObject.StartLocation(data.trans);
			}
			
			track.tyreWidth = trackWidth;
		}
		
		Debug.Log("center of mass "+rigidbody.centerOfMass);
		// A shiftLocation replaces the centre of mass outright; otherwise shiftCenter is added to
		// the physics-computed one, lowering it by 1 with the default.
		if (shiftLocation != null){
			rigidbody.centerOfMass = shiftLocation.localPosition;
			
		}else{
			rigidbody.centerOfMass += shiftCenter;
		}
		Debug.Log("center of mass "+rigidbody.centerOfMass);
		
		carInteraction = (CarInteraction) GameObject.FindObjectOfType(typeof(CarInteraction));
		if (carInteraction == null){
			Debug.Log ("warning not found car interaction");
		}
	}
	
	public virtual void OnCollisionEnter (Collision collision) {
		groundedToWheel = Time.time;
		grounded(true);
    }
	
	public virtual void OnCollisionStay (Collision collision){
		grounded();
		// The body has been touching something without any wheel on the ground for over 3 s, such
		// as lying on its roof, so the buggy is respawned.
		if (Time.time - groundedToWheel > 3){
			groundedToWheel = Time.time;
			resetVehicule();
		}
	}
	
	public virtual void resetVehicule () {
		GameObject respawnWarning = GameObject.Find("RespawnWarning");
		if (respawnWarning != null){
			respawnWarning.SendMessage("showMessage", SendMessageOptions.DontRequireReceiver);
		}
		
		GameObject startPosition = GameObject.Find("StartPosition");
		if (startPosition != null){
			transform.position = startPosition.transform.position;
			transform.rotation = startPosition.transform.rotation;
		}else{
			// Without a StartPosition object the buggy is dropped at height 50 and keeps its
			// current rotation.
			transform.position = new Vector3(0,50,0);
		}
	}
	
	public virtual void BuggyFixedUpdate(float xa, float ya, float za){
		float delta = Time.fixedDeltaTime;
		carInteraction.UpdateInteraction();
		
		// This is distance travelled per physics step. speedFactor divides it by 1.5 and caps it
		// at 1; with a 0.02 s step, 30 m/s gives 0.6/1.5 = 0.4.
		float speed = delta*rigidbody.velocity.magnitude;
		Vector3 velocityDir = rigidbody.velocity.normalized;
		
		speedFactor = speed / 1.5f;
		speedFactor = speedFactor <= 1 ? speedFactor : 1;
		
		// Steering decays toward 0 faster at speed, and input pulls it toward -1 or 1 more slowly
		// at speed. At rest with a 0.02 s step, one step of left input moves steer from 0 to -0.2.
		steer += -steer*delta*(5+speedFactor*3);
		
		if (carInteraction.leftSelected){
			steer += (-steer-1)*delta*(10-9*speedFactor);
		}
		if (carInteraction.rightSelected){
			steer += (-steer+1)*delta*(10-9*speedFactor);
		}
		
		if (carInteraction.hasInteraction){
			instructionsController.CheckClose();
		}
		
		float driveAmount = 0;
		
		bool invert = false;
		
		// Up alone gives 0.3, down alone -0.1, and both 0.2.
		if (carInteraction.upSelected){
			driveAmount = 0.3f;
		}
		if (carInteraction.downSelected){
			driveAmount = driveAmount-0.1f;
		}
		if ((driveAmount != 0) && speedFactor > 0.2f){
			fuelConsumption = 1;
		}else{
			fuelConsumption = 0;
		}
		
		float torq = 0;
		float brakeT = 0;
		
		torq = driveAmount;
		
		// While grounded, the step's start pose and time are recorded as the jump baseline and
		// inair is set. Any wheel ground hit below, or a collision, clears it again through
		// grounded.
		if (!inair){
			airTime = Time.time;
			angleChange = new Vector3(0,0,0);
			airTransform = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);
			airEular = transform.rotation.eulerAngles;
			airForward = transform.forward;
			airRight = transform.right;
			airUp = transform.up;
			jumpChange = new Vector3(0,0,0);
			inair = true;
		}
		
		
		
		int i = 0;
		bool frontFlag = true;
		stuntController.swipeAvailable = true;
		foreach (MyWheelData data in wheels){
			DustObject smokeObj = data.dustObject;
			
			i++;
			if (i <= 2) frontFlag = true; else frontFlag = false;
			
			WheelHit hit = new WheelHit();
			WheelCollider col = data.col;
			
			// The rpm converts to degrees per second; the wheel mesh angle is kept in 0..360.
			data.rot = Mathf.Repeat(data.rot + delta*col.rpm*360/60,360);
			
			if (!wheelUseZ){
				data.trans.localRotation = Quaternion.Euler(data.rot,col.steerAngle,0);
			}else{
				data.trans.localRotation = Quaternion.Euler(0,col.steerAngle,data.rot);
			}
			
			if (hasLeftRightGuard){
				if (frontFlag){
					// The first front entry (wheelFR) turns leftGuard and the second (wheelFL)
					// turns rightGuard.
					if (i == 1){
						leftGuard.localRotation = Quaternion.Euler(0,col.steerAngle,0);
					}else{
						rightGuard.localRotation = Quaternion.Euler(0,col.steerAngle,0);
					}
				}
			}
			
			
			
			Vector3 wHit = new Vector3(0,0,0);
			if (col.GetGroundHit(out hit)){
				
				wHit = hit.point;
				
				if (renderSuspension){
					// Moves the wheel mesh so its bottom sits on the contact point: its distance
					// from the hit along the body's up axis, less the radius, is taken off its
					// local height.
					float nhit = data.trans.localPosition.y - (Vector3.Dot(data.trans.position-hit.point,transform.up) - col.radius);
					Vector3 bvect = data.trans.localPosition;
					bvect.y = nhit;
					data.trans.localPosition = bvect;
				}
				stuntController.swipeAvailable = false;
				grounded();
				wheelSmoke = col.rpm;
				if (wheelSmoke < 0) wheelSmoke = -wheelSmoke;
				// |rpm|/600 minus 0.3, capped at 1 and weighted by how sideways the wheel moves:
				// 600 rpm gives 0.7, and 0.35 when the velocity is 60 degrees off the wheel's
				// forward.
				wheelSmoke = wheelSmoke*0.0016666667f;
				
				wheelSmoke -= 0.3f;
				wheelSmoke = wheelSmoke <= 1 ? wheelSmoke : 1;
				float sidewaysFactor = Vector3.Dot(data.trans.right,velocityDir);
				sidewaysFactor = sidewaysFactor >= 0 ? sidewaysFactor : -sidewaysFactor;
				wheelSmoke = wheelSmoke*sidewaysFactor;
				
				groundedToWheel = Time.time;
				
			}else{
				wheelSmoke = -1;
			}
			
			// A wheel spinning against the requested drive direction turns on braking. brakeT and
			// invert live outside the loop, so once set they also hold for every later wheel this
			// step.
			if (col.rpm > 0 && torq < 0){
				invert = true;
				brakeT = brakeTorque;
			}
			if (col.rpm < 0 && torq > 0){
				invert = true;
				brakeT = brakeTorque;
			}
			
			float powerFactor = 1;
			bool fourbyfourMode = false;
			bool addBraking = true;
			
			// FRONTWHEEL powers only the front wheels and brakes only the rear. REARWHEEL powers
			// the rear at 2x without braking and the front at 0.3x with braking. FOURBYFOUR powers
			// and brakes all four. Wheels not powered keep their previous motorTorque.
			switch (driveType){
				case DriveType.FRONTWHEEL:
				if (frontFlag){
					fourbyfourMode = true;
					addBraking = false;
				}
				break;
				case DriveType.REARWHEEL:
					if (frontFlag == false){
						powerFactor = 2;
						fourbyfourMode = true;
						addBraking = false;
					}else{
						powerFactor = 0.3f;
						fourbyfourMode = true;
					}
				break;
				case DriveType.FOURBYFOUR:
					fourbyfourMode = true;
				break;
			}
			
			if (fourbyfourMode){
				// Two speed-dependent terms are summed: at speedFactor 0 they give 1+1 = 2, at 0.5
				// they give 0.2+1 = 1.2, and at 1 they give 0+0.5 = 0.5.
				float torqueFront = 1-(speedFactor*1.6f);
				if (!(torqueFront >= 0)) torqueFront = 0;
				
				float torqueBack = 1.5f-speedFactor; if (!(torqueBack >= 0)) torqueBack = 0; if (!(torqueBack <= 1)) torqueBack = 1;
				
				data.col.motorTorque = torqueBack*torq*data.torque*powerFactor*NOS 
							+ torqueFront*torq*data.torque*powerFactor*NOS;
			}
			
			if (addBraking)
				if (frontFlag)
					data.col.brakeTorque = brakeT*0.5f;else
					data.col.brakeTorque = brakeT;
			
			if (frontFlag || driveType == DriveType.FOURBYFOUR)
				data.col.steerAngle = steer*data.maxSteer;
			else if (driveType == DriveType.REARWHEEL)
				data.col.steerAngle = steer*data.maxSteer*0.5f;
			
			
			float slipPoint = 1;
			// When braking or coasting while steering, grip drops with speed: at speedFactor 0.1
			// with slipThreshold 6 it is 0.005+0.4*0.5 = 0.205. Braking against the spin overrides
			// this with a 0.001 base, and the result is clamped to 0.001..1.
			if (brakeT != 0 || torq == 0)
				if (steer > 0.1f || steer < -0.1f)
					slipPoint = 0.005f + (1-speedFactor*slipThreshold)*0.5f;
					
			if (invert)
				slipPoint = 0.001f + (1-speedFactor*slipThreshold)*0.5f;
				
			slipPoint = slipPoint <= 1 ? slipPoint : 1;
			slipPoint = slipPoint >= 0.001f ? slipPoint : 0.001f;
			
			// The cube of how upright the body is; on its side or upside down this is 0, which
			// removes all sideways grip.
			float uprightness = Vector3.Dot(new Vector3(0,1,0),transform.up);
			uprightness = uprightness >= 0 ? uprightness : 0;
			uprightness = uprightness*uprightness*uprightness;
			uprightness = uprightness <= 1 ? uprightness : 1;
			
			float steerDeadAffect = steer >= 0 ? steer : -steer;
			
			// Side grip also falls with speed and with steering; at full speed and full steer
			// sDown clamps to 0.
			float sDown = 0.1f*(1-steerDeadAffect*3)+(1-speedFactor)*0.9f;
			sDown = sDown >= 0 ? sDown : 0;
			
			if (frontFlag){
				WheelFrictionCurve fc = data.col.sidewaysFriction;
				// Front wheels keep at least a fifth of their base stiffness, scaled by
				// uprightness and slipPoint; rear wheels have no such floor.
				fc.stiffness = uprightness*slipPoint*(frontSideFriction*0.2f+frontSideFriction*sDown*0.8f);
				data.col.sidewaysFriction = fc;
			}else{
				WheelFrictionCurve fc = data.col.sidewaysFriction;
				fc.stiffness = uprightness*slipPoint*(backSideFriction*sDown*0.99f);
				data.col.sidewaysFriction = fc;
			}
			
			
			if (smokeObj != null){
				// Negative means the wheel is off the ground, so the dust only follows the wheel.
				// Otherwise, lost grip (1-slipPoint) adds to the smoke amount.
				if (wheelSmoke < 0){
					smokeObj.updateLocation();
				}else{
					wheelSmoke += 1-slipPoint;
					
					smokeObj.updateLocation(wheelSmoke,wHit);
				}
			}
		} //end wheels foreach loop
		
		
		if (!inair){
			// Holding up while grounded disarms forward pitch torque. Up must be released in the
			// air before it pitches the buggy, so holding throttle through a jump doesn't flip it.
			if (carInteraction.upSelected){
				allowFWDTorque = false;
			}
		}
		
		if (inair || speedFactor < 0.6f || invert){
			
			float stopSpinning = 1;
			if (!inair){
				// On the ground the yaw torque fades to 0 at speedFactor 0.5; in the air it always
				// applies at full strength.
				stopSpinning = 1-speedFactor*2;
				stopSpinning = stopSpinning >= 0 ? stopSpinning : 0;
			}
			
			if (stopSpinning > 0){
				if (carInteraction.leftSelected){
					rigidbody.AddRelativeTorque(-Vector3.up*2000*stopSpinning);
				}
				if (carInteraction.rightSelected){
					rigidbody.AddRelativeTorque(Vector3.up*2000*stopSpinning);
				}				
				if (inair){
					if (carInteraction.upSelected){
						if (allowFWDTorque){
							rigidbody.AddRelativeTorque(Vector3.right*2000*stopSpinning);
						}
					}else{
						allowFWDTorque = true;
					}					
					if (carInteraction.downSelected){
						rigidbody.AddRelativeTorque(-Vector3.right*2000*stopSpinning);
					}
				}
			}
			// Clearing the landing flags here makes the next grounded call judge the landing
			// again.
			sucessfulLanding = false;
			invalid = false;
		}
		
		bool revAmount = false;
		if (driveAmount != 0) revAmount = true;
		driveSounds.updateSounds(revAmount,speedFactor,inair);
		
	}
	
	
	public virtual int getAirTime () {
		if (inair){
			// Counts hundredths of a second since the last grounded step, less a 50 (0.5 s) grace
			// period: 1.2 s airborne returns 70.
			int total = (int)Mathf.Floor((Time.time - airTime)*100);
			return total > 50 ? total-50 : 0;
		}
		return 0;
	}
	
	public virtual Vector3 getAirSpin () {
		if (inair){
			Vector3 rots = transform.rotation.eulerAngles;
			
			// Each call adds the rotation since the previous call, wrapped to -180..180, so spin
			// can be summed past 360. A yaw from 350 to 10 gives -340, which wraps to +20. The
			// result depends on being called repeatedly during the jump.
			float ax = -airEular.x+rots.x;
			float ay = -airEular.y+rots.y;
			float az = -airEular.z+rots.z;
			
			ax = ax <= 180 ? ax : ax-360;
			ax = ax >= -180 ? ax : ax+360;
			
			ay = ay <= 180 ? ay : ay-360;
			ay = ay >= -180 ? ay : ay+360;
			
			az = az <= 180 ? az : az-360;
			az = az >= -180 ? az : az+360;
			
			jumpChange.x += ax;
			jumpChange.y += ay;
			jumpChange.z += az;
			
			recordJump = true;
			
			airEular.x = rots.x;
			airEular.y = rots.y;
			airEular.z = rots.z;
			
			return jumpChange;
		}
		return new Vector3(0,0,0);
	}
	
	public virtual void moveBy (Vector3 vect){
		
	}
	
	public virtual void grounded () {
		grounded (false);
	}
	
	public virtual void grounded(bool playSound){
		// Only the first contact after the flags were cleared is judged. Landing with the body's
		// up nearly horizontal or downward marks the jump invalid, and only OnCollisionEnter asks
		// for the impact sound.
		if (!sucessfulLanding){
			
			if (Vector3.Dot(new Vector3(0,1,0),transform.up) < 0.1f) invalid = true;
			sucessfulLanding = true;
			if (playSound){
				driveSounds.hitFloor(speedFactor);
				
			}
		}
		
		recordJump = false;
		
		inair = false;
	}
	
	
	public virtual void BuggyLateUpdate(){
	
		foreach (MyWheelData data in wheels){
			WheelHit hit = new WheelHit();
			WheelCollider col = data.col;
			TyreTrack track = data.tyretrack;
			
			if (col.GetGroundHit(out hit)){
				// The track point is placed just above the bottom of the wheel's collider, along
				// the contact's sideways direction. Losing contact ends the current track segment.
				track.updateVerts(data.trans.position+new Vector3(0,-col.radius+0.1f,0),hit.sidewaysDir);
			}else{
				track.closeDraw();
			}
		}
		
		float speed = rigidbody.velocity.magnitude;
		bool isInAir = inair;
		
		// For the camera, the first second off the ground counts as grounded, so small bumps don't
		// change the view.
		if (isInAir && (Time.time-airTime) < 1){
			isInAir = false;
		}
		buggyCamera.CameraLateUpdate(speed,isInAir,steer);
		
	}
}
