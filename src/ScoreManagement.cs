/*
 * Holds one run's score, fuel, nitros and multiplier, and spawns pickups. Awake sets the starting
 * values from the selected buggy and stage, adds the purchased Temp add-ons and then zeroes those
 * keys, so a purchase counts for one run only. Pickup handlers raise the counts, and jump scores
 * are scaled by multiplier. createBonusPickup rolls which pickup to spawn and caps live pickups at
 * five through displayPowerUps and removeFromList.
 */
using UnityEngine;

[System.Serializable]
public class ScoreManagement : MonoBehaviour {
	public TextDisplay scoreDisplay;
	public TextDisplay cogDisplay;
	
	private int myScore=0;
	
	public float fuelAmount=100;
	public int nitros=0;
	public int multiplier=1;
	public string nitroPrefab="pickupNOS";
	public string multiplierPrefab="pickupMultiplier";
	public string fuelPrefab="pickupFuel";
	
	public string coin50Prefab = "pickupCoin";
	
	public EnvironmentsTiler environment;
	
	public HashArray displayPowerUps=new HashArray();
	public NitroButton nitroButton;
	
	public DriveSoundsController driveSounds;
		
	// Use this for initialization
	public virtual void Awake () {
		nitros=0;
			
		string selectedStage=PlayerPrefs.GetString("selectedStage","stage_1");
		string selectedBuggy=PlayerPrefs.GetString("selectedBuggy","buggy_1");
		
		// These starting values must stay in step with ManagePowerUp.updatePowerDisplay, which
		// shows them before the run.
		if(selectedBuggy=="buggy_1"){
			nitros=0;
			fuelAmount=100;
		}
		else if(selectedBuggy=="buggy_2"){
			nitros=1;
			fuelAmount=120;
		}
		else if(selectedBuggy=="buggy_3"){
			nitros=3;
			fuelAmount=150;
		}
		else if(selectedBuggy=="buggy_4"){
			nitros=4;
			fuelAmount=200;
		}
		else if(selectedBuggy=="buggy_5"){
			nitros=5;
			fuelAmount=250;
		}
		else if(selectedBuggy=="buggy_6"){
			nitros=1;
			fuelAmount=110;
		}
		else if(selectedBuggy=="buggy_7"){
			nitros=2;
			fuelAmount=140;
		}
		else if(selectedBuggy=="buggy_8"){
			nitros=3;
			fuelAmount=150;
		}
		else if(selectedBuggy=="buggy_9"){
			nitros=0;
			fuelAmount=175;
		}
		else if(selectedBuggy=="buggy_10"){
			nitros=6;
			fuelAmount=250;
		}
		else{	//default
			nitros=0;
			fuelAmount=100;
		}
		
		if(selectedStage=="stage_1"){
			multiplier=1;
		}
		else if(selectedStage=="stage_2"){
			multiplier=2;
		}
		else if(selectedStage=="stage_3"){
			multiplier=4;
		}
		else if(selectedStage=="stage_4"){
			multiplier=4;
		}
		else if(selectedStage=="stage_5"){
			multiplier=5;
		}
		else if(selectedStage=="stage_6"){
			multiplier=6;
		}
		else{
			multiplier=1;
		}
		
		// new add ons
		int purchasedNitros=PlayerPrefs.GetInt("TempAddedNitros",0);nitros+=purchasedNitros;
		// Each purchased fuel unit adds 10, so buggy_2 (120) with 3 bought starts at 150.
		int purchasedFuel=PlayerPrefs.GetInt("TempAddedFuel",0);fuelAmount+=(purchasedFuel*10);
		int purchasedMultiplier=PlayerPrefs.GetInt("TempAddedMultiplier",0);multiplier+=purchasedMultiplier;
		//clear temp variables
		
		PlayerPrefs.SetInt("TempAddedNitros",0);
		PlayerPrefs.SetInt("TempAddedFuel",0);
		PlayerPrefs.SetInt("TempAddedMultiplier",0);
		// Zeroing _gameCoinCollected starts this run's coin tally, which pickUpCoin then adds to.
		PlayerPrefs.SetInt("_gameCoinCollected",0);
	}
	
	public virtual int getScore(){
		return myScore;
	}
	
	public virtual void Start () {
		scoreDisplay.DrawText("0");
		
		
		// Falls back to the EnvironmentsTiler on the object named _GameEngine, which
		// setPickupLocation needs to place pickups.
		if(environment==null){
			GameObject gameEngine=GameObject.Find("_GameEngine");
			environment=(EnvironmentsTiler)gameEngine.GetComponent(typeof(EnvironmentsTiler));
		}
		cogDisplay.DrawText("a"+multiplier);
	}
	
	public virtual void pickUpMultiplier(){
		multiplier++;
		NotificationCenter.DefaultCenter().PostNotification(this.gameObject,"onUpdateMultiplier");
		cogDisplay.DrawText("a"+multiplier);
	}
	
	public virtual void pickUpNOS(){
		nitros++;
		nitroButton.updateNitroDisplay();
	}
	
	public virtual void pickUpCoin(){
		// Each coin adds 100 both to this run's tally and to the ShopCenter balance.
		int totalFound=PlayerPrefs.GetInt("_gameCoinCollected",0);
		totalFound+=100;
		PlayerPrefs.SetInt("_gameCoinCollected",totalFound);
		
		ShopCenter.DefaultCenter().addCoins(100);
		
	}
	
	public virtual void pickUpFuel(){
		// A fuel pickup adds 15, more than the 10 each purchased unit gave at Awake.
		fuelAmount+=15;
	}
	
	public virtual void useNOS(){
		nitros--;
	}
	
	public virtual void OutOfFuel(){
		NotificationCenter.DefaultCenter().PostNotification(this.gameObject,"OnGameOver");
	}
	
	
	public virtual void addJumpScore(int ascore){
		Debug.Log("registered a jump score "+ascore);
		// A jump score above 1000 triggers the congratulation sound. The score added is the raw
		// jump score times multiplier; for example, 1200 at multiplier 4 adds 4800.
		if(ascore>1000){
			driveSounds.congrats();
		}
		
		myScore+=ascore*multiplier;
		scoreDisplay.DrawText(""+myScore);
	}

	public virtual bool createBonusPickup(int bonusCount){
		bool isCreated=false;
		// Nothing spawns while five or more pickups are tracked, and false is returned.
		if(displayPowerUps.length<5){
			// With bonusCount above 3 a pickup is always made. Range(0,20) gives 0..19, so 15 in
			// 20 rolls go to multiplier-or-fuel (1 in 3 of those is a multiplier). The other 5 in
			// 20 split evenly between coin and NOS.
			if(bonusCount>3){
				//create
				if(UnityEngine.Random.Range(0,20)>=5){
					if(UnityEngine.Random.Range(0,3)>=2){
						createMultiplier();
					}
					else{
						createFuel();
					}
				}
				else{
					if(UnityEngine.Random.Range(0,20)>=10){
						createCoin();
					}
					else{
						createNOS();
					}
				}
				isCreated=true;
				
			}
			else{
				// Range(0,30) gives 0..29. Values 0-6 spawn nothing, 7-21 give a coin or NOS,
				// 22-26 give fuel and 27-29 give a multiplier. This branch returns false whether
				// or not it spawns.
				int testNow=UnityEngine.Random.Range(0,30);
				if(testNow<7){
					isCreated=false;
				}
				else if(testNow<22){
					if(UnityEngine.Random.Range(0,20)>=10){
						createCoin();
					}
					else{
						createNOS();
					}
				}
				else if(testNow<27){
					createFuel();
				}
				else{
					createMultiplier();
				}
				
			}
		}
		return isCreated;
	}
	
	public virtual void createCoin(){
		GameObject newPickup=(GameObject)Instantiate(Resources.Load(coin50Prefab));
		newPickup.name="pickupCoin";
		setPickupLocation(newPickup);
	}
	
	public virtual void createFuel(){
		GameObject newPickup=(GameObject)Instantiate(Resources.Load(fuelPrefab));
		newPickup.name="pickupFuel";
		setPickupLocation(newPickup);
	}
	public virtual void createNOS(){
		GameObject newPickup=(GameObject)Instantiate(Resources.Load(nitroPrefab));
		newPickup.name="pickupNOS";
		setPickupLocation(newPickup);
	}
	
	public virtual void createMultiplier(){
		GameObject newPickup=(GameObject)Instantiate(Resources.Load(multiplierPrefab));
		newPickup.name="pickupCog";
		setPickupLocation(newPickup);
	}
	
	public virtual void removeFromList(TrackPickup pickup){
		displayPowerUps.Remove(pickup);
	}
	
	public virtual void setPickupLocation(GameObject pickup){
		// Each spawned prefab must carry a TrackPickup. It counts toward the five-pickup cap until
		// removeFromList drops it, and environment chooses its position.
		TrackPickup newPickup=(TrackPickup)pickup.GetComponent(typeof(TrackPickup));
		newPickup.forceLocation=false;
		displayPowerUps.Add(newPickup);
		
		environment.setNewRandomLocation(pickup);
		
	}
	
			public virtual void Main(){}
}
