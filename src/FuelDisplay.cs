/*
 * Burns scoreManagement's fuel at one unit per second while isDriving is 1, clamps it at zero and
 * reports running out, and redraws the floored value only when its text changes.
 */
using UnityEngine;

[System.Serializable]
public class FuelDisplay : MonoBehaviour {
	
	public TextDisplay fuelDisplay;
	public float fuelAmount = 100.0f;
	public string lastFuelAmount = "";
	public ScoreManagement scoreManagement;

	/// <summary>
	/// startAmount is not read; the starting value comes from scoreManagement.
	/// </summary>
	public virtual void startFuelAmount(float startAmount)
	{
		fuelAmount = scoreManagement.fuelAmount;
		drawFuel();
	}
	
	public virtual void updateFuelAmount(int isDriving)
	{
		var amt = isDriving*1;
		fuelAmount = scoreManagement.fuelAmount - Time.deltaTime*amt;
		
		if(fuelAmount < 0)
		{
			fuelAmount = 0;
			scoreManagement.OutOfFuel();
		}
		
		scoreManagement.fuelAmount = fuelAmount;
		drawFuel ();
	}
	
	public virtual void drawFuel()
	{
		string fuelText = string.Empty + Mathf.Floor(fuelAmount);
		if(fuelText != lastFuelAmount)
		{
			fuelDisplay.DrawText(fuelText);
			lastFuelAmount = fuelText;
		}
	}

}
