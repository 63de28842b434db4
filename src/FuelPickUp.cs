/*
 * Fuel pickup that records the fuel on the score before the shared collection steps.
 */
using System;
using UnityEngine;

[Serializable]
public class FuelPickUp : TrackPickup {
	public override void itemCollected(BuggyController buggy) {
		scoreManagement.pickUpFuel();
		base.itemCollected(buggy);
	}
	
	public FuelPickUp() {
	}
}
