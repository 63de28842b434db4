/*
 * Base scene controller that sets up touch ray casting and holds back game start for a few frames.
 * Awake finds the main camera, optionally adds a scene RayCastManager, subscribes to
 * "OnResourceLoaded", sets up the interface ray caster through StartPostLoad and arms startup.
 * Update then calls StartGameReady each frame until it posts "OnStartGameReady" and sets
 * GameReady. From then on GameUpdate runs every frame, passing the current touches through the
 * interface caster and, if useSceneRayCast is on, the scene caster, then counting the new touches
 * that remain.
 */
using UnityEngine;
using System;

[Serializable]
public class InteractiveScene : MonoBehaviour
{
	
	
    public Transform mainCamera;
	public bool syncCameras = true;
	public RayCastManager interfaceRayCastmanager;
	public RayCastManager mainRayCastManager;
	public bool useSceneRayCast;
	
	
	
	protected bool GameReady;
	
	/// <summary>
	/// Number of Began-phase touches left after the ray cast managers in the latest GameUpdate; it
	/// is reset to 0 on each call.
	/// </summary>
	protected int excessTouches;
	




	
	/// <summary>
	/// Set by Awake and OnResourceLoaded; until it is true, Update never calls StartGameReady.
	/// </summary>
	bool forceStartGame = false;
	
	int gameStartCount = 0;// the game is not ready until the scene update has run at least once. (some actions are done in update)
	int framewait = 1;

	virtual public void OnResourceLoaded(Notification notification ){
		
		StartPostLoad();
		forceStartGame=true;
	}
	
	virtual public void StartGameReady()
	{

		// With framewait 1 the count goes from 0 to 1 to 2 over the first two calls, so the third
		// call posts the notification, and GameUpdate starts on the following frame.
		if (gameStartCount>framewait)
		{
			Debug.Log("start everything");
			NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnStartGameReady");
			GameReady=true;
		}else
			gameStartCount++;
	}
	
	virtual public  void Awake(){
		// A scene object named _MainCamera takes precedence over a mainCamera assigned in the
		// inspector.
		GameObject cam = GameObject.Find("_MainCamera");
		if (cam!=null)
			mainCamera  = cam.transform;
		
		// The component is added to mainCamera, found as "_MainCamera" or assigned; when
		// useSceneRayCast is off no scene ray cast manager is created here.
		if (mainCamera!=null && useSceneRayCast ){
			mainRayCastManager = mainCamera.gameObject.AddComponent(typeof(RayCastManager)) as RayCastManager;
			
			mainRayCastManager.layerMask = 1;
			useSceneRayCast=true;
		}
		
		NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnResourceLoaded");
		
		StartPostLoad();

		forceStartGame=true;
		
	}
	virtual public void  StartPostLoad (){
		
		GameObject interfaceCamera = GameObject.Find("InterfaceCamera");
		if (interfaceCamera==null){
			interfaceCamera = new GameObject("InterfaceCamera");
			interfaceRayCastmanager = interfaceCamera.AddComponent(typeof(RayCastManager)) as RayCastManager;
		}else{
			interfaceRayCastmanager = interfaceCamera.GetComponent(typeof(RayCastManager)) as RayCastManager;
			if (interfaceRayCastmanager==null)
				interfaceRayCastmanager = interfaceCamera.AddComponent(typeof(RayCastManager)) as RayCastManager;
		}
		// Layer mask for interface ray casts; an InterfaceCamera without the manager gets it added.
		interfaceRayCastmanager.layerMask=5120;
		
	}
	
	virtual public void Update () {
		
		EnvironmentCenter.DefaultCenter().orientateDevice();
		if (GameReady)
			GameUpdate();
		else{
			if (forceStartGame)
				StartGameReady();
		}
	}
	
	virtual public void GameUpdate(){
		
		bool useInterfaceCamera = true;
		
		ProxyTouch[] touches = ProxyTouchManager.DefaultManager().touches();
		
		Debug.Log("touches " + touches.Length);
		if (useInterfaceCamera)
			touches = interfaceRayCastmanager.updateTouch(touches);
		if (useSceneRayCast)
			touches = mainRayCastManager.updateTouch(touches);
		
		excessTouches = 0;
		foreach (ProxyTouch  proxyTouch in touches){
			if (proxyTouch.phase == ProxyTouchPhase.Began)
				excessTouches++;
		}
		
	}
	
	virtual public void FixedUpdate() {
	
		if (GameReady)
		{
		}
}
	
	virtual public void LateUpdate(){
		if (GameReady && mainCamera!=null)
		{
		}
	}
	
	virtual public void Start(){}
	virtual public void OnApplicationPause(bool pauseStatus){}
	/// <summary>
	/// These defaults return the raw Input.acceleration, pass the accelerometer argument through
	/// and report a score of 0; the other hooks do nothing.
	/// </summary>
	virtual public Vector3 processAccelerometer(){ return Input.acceleration; }
	virtual public void calibrateAccelerometer(){}
	virtual public void createCalibrationMatrix(Vector3 wantedDeadZone){}
	virtual public Vector3 getAccelerometer(Vector3 accelerator){ return accelerator; }
	virtual public void pauseGame(){}
	virtual public void goNextScene(){}
	virtual public int getScore(){ return 0; }
	virtual public void endGame(){}
	virtual public void actualGameOver(){}
	virtual public void OnGameOver(){}
	
}
