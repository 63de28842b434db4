/*
 * Shows the nitro count, fuel and score multiplier the next run will start with. These come from
 * the buggy and stage stored in PlayerPrefs, plus the temporary purchased add-ons. Start registers
 * for redrawWithNewParams, so a purchase that posts it refreshes all three displays.
 */
using UnityEngine;

[System.Serializable]
public class ManagePowerUp : MonoBehaviour {

	public TextDisplay totalNitros;
	public TextDisplay totalMultiplier;
	public TextDisplay totalFuel;
	// Use this for initialization
	public virtual void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this.gameObject,"redrawWithNewParams");
		updatePowerDisplay();
	}
	
	public virtual void redrawWithNewParams(){
		updatePowerDisplay();
	}
	
	public virtual void updatePowerDisplay(){
		int newNitros=0;
		int newFuel=0;
		int newMultiplier=1;
		
		string selectedStage=PlayerPrefs.GetString("selectedStage","stage_1");
		string selectedBuggy=PlayerPrefs.GetString("selectedBuggy","buggy_1");
		
		// Unknown buggy ids fall through to the default branch, which gives 0 nitros and 100 fuel,
		// the same as buggy_1. Unknown stages likewise get multiplier 1.
		if(selectedBuggy=="buggy_1"){
			newNitros=0;
			newFuel=100;
		}
		else if(selectedBuggy=="buggy_2"){
			newNitros=1;
			newFuel=120;
		}
		else if(selectedBuggy=="buggy_3"){
			newNitros=3;
			newFuel=150;
		}
		else if(selectedBuggy=="buggy_4"){
			newNitros=4;
			newFuel=200;
		}
		else if(selectedBuggy=="buggy_5"){
			newNitros=5;
			newFuel=250;
		}
		else if(selectedBuggy=="buggy_6"){
			newNitros=1;
			newFuel=110;
		}
		else if(selectedBuggy=="buggy_7"){
			newNitros=2;
			newFuel=140;
		}
		else if(selectedBuggy=="buggy_8"){
			newNitros=3;
			newFuel=150;
		}
		else if(selectedBuggy=="buggy_9"){
			newNitros=0;
			newFuel=175;
		}
		else if(selectedBuggy=="buggy_10"){
			newNitros=6;
			newFuel=250;
		}
		else{	//default
			newNitros=0;
			newFuel=100;
		}
		
		if(selectedStage=="stage_1"){
			newMultiplier=1;
		}
		else if(selectedStage=="stage_2"){
			newMultiplier=2;
		}
		else if(selectedStage=="stage_3"){
			newMultiplier=4;
		}
		else if(selectedStage=="stage_4"){
			newMultiplier=4;
		}
		else if(selectedStage=="stage_5"){
			newMultiplier=5;
		}
		else if(selectedStage=="stage_6"){
			newMultiplier=6;
		}
		else{
			newMultiplier=1;
		}
		
		// The Temp keys are only read here, not reset; ScoreManagement.Awake clears them when a
		// run starts.
		int purchasedNitros=PlayerPrefs.GetInt("TempAddedNitros",0);
		int useNitros=newNitros+purchasedNitros;
		totalNitros.DrawText("x"+useNitros);
		
		int purchasedFuel=PlayerPrefs.GetInt("TempAddedFuel",0);
		// Nitros and multiplier add one per purchased unit and fuel adds ten. For example, buggy_3
		// with 2 fuel and 1 nitro bought shows 170 fuel and x4 nitros.
		int useFuel=newFuel+(purchasedFuel*10);
		totalFuel.DrawText(""+useFuel);
	
		int purchasedMultiplier=PlayerPrefs.GetInt("TempAddedMultiplier",0);
		int useMultiplier=newMultiplier+purchasedMultiplier;
		totalMultiplier.DrawText(""+useMultiplier);
	}
			public virtual void Main(){}
}
