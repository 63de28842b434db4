using System;
using UnityEngine;

[Serializable]
public class NitroPickup : TrackPickup {
	public override void itemCollected(BuggyController buggy) {
		// NOS is counted before the base class destroys the pickup.
		scoreManagement.pickUpNOS();
		base.itemCollected(buggy);
	}
	
	public NitroPickup() {
	}
}
