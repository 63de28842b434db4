/*
 * Pickup labelled with the next multiplier, the current value plus one. It observes
 * onUpdateMultiplier to redraw that label, and removes the observer when collected, before the
 * score records the multiplier.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiplierPickup : TrackPickup {
	public override void Start() {
		base.Start();
		NotificationCenter.DefaultCenter().AddObserver(this.gameObject, "onUpdateMultiplier");
		int nextMultiplier = scoreManagement.multiplier + 1;
		multiplierDisplay.DrawText("a" + nextMultiplier);
	}
	
	public virtual void onUpdateMultiplier() {
		int nextMultiplier = scoreManagement.multiplier + 1;
		multiplierDisplay.DrawText("a" + nextMultiplier);
	}
	
	public override void itemCollected(BuggyController buggy) {
		NotificationCenter.DefaultCenter().RemoveObserver(this.gameObject, "onUpdateMultiplier");
		scoreManagement.pickUpMultiplier();
		base.itemCollected(buggy);
	}
	
	public MultiplierPickup() {
	}
	public TextDisplay multiplierDisplay;
}
