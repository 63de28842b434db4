/*
 * Coin pickup that credits a coin to the score, runs the shared collection steps, then shows a
 * bonus message.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinPickup : TrackPickup {
	public override void Start() {
		base.Start();
	}
	
	public override void itemCollected(BuggyController buggy) {
		scoreManagement.pickUpCoin();
		base.itemCollected(buggy);
		buggyEngine.inGameScoreDisplay.newBonusDisplay("100 coins");
	}
	
	public CoinPickup() {
	}
}
