/*
 * Runs once when the results screen starts. It reads the last run's score and coin figures from
 * PlayerPrefs, grants the coin award once and shows coin totals. It then maps the selected stage
 * to a zone key, leaderboard name and title, and updates and shows the zone and overall best
 * scores.
 */
using UnityEngine;
using System;

[Serializable]
public class DuneGameOverDIsplay : MonoBehaviour {
	
	public TextDisplay bestScoreDisplay;
	public TextDisplay bestZoneScoreDisplay;
	public TextDisplay bestZoneScoreTitle;
	
	public TextDisplay finalScoreDisplay;
	public TextDisplay coinAwardedDisplay;
	public TextDisplay coinCollectedDisplay;
	public TextDisplay coinTotalDisplay;
	
	public ButtonGameCenterLeaderboard zoneleader;

	public virtual void Start()
	{
		var score = PlayerPrefs.GetInt ("_gameFinalScore",0);
		var bestscore = PlayerPrefs.GetInt ("_gameBestScore",0);
		var coinaward = PlayerPrefs.GetInt ("_gameCoinAward",0);
		var coinCollected = PlayerPrefs.GetInt ("_gameCoinCollected",0);
		
		// The grant only happens while _gameCoinAwarded is 0. The flag is set to 1 below, so a
		// later Start with the flag still set shows the coins without adding them again.
		if (PlayerPrefs.GetInt ("_gameCoinAwarded",0) == 0) 
			ShopCenter.DefaultCenter ().addCoins (coinaward);
							
		// The n0 format gives group separators and no decimals, such as 12,345 in an English
		// culture.
		coinAwardedDisplay.DrawText (string.Empty + coinaward.ToString("n0"));
		coinCollectedDisplay.DrawText (string.Empty + coinCollected.ToString("n0"));
		var cointotal = coinaward + coinCollected;
		coinTotalDisplay.DrawText(string.Empty + cointotal.ToString("n0"));
		
		PlayerPrefs.SetInt ("_gameCoinAwarded",1);
		
	// craete level best core
		string keystr = PlayerPrefs.GetString("selectedStage","stage_1");
		var scoreBoard = "com.renrorel.dunerider.zone1";
		// A stage name outside stage_1 to stage_6 leaves keystr as it is, so the best-score key
		// uses the raw stage name and no zone title is drawn.
		switch(keystr)
		{
			case "stage_1":
				keystr = "zone_1";
				scoreBoard = "com.renrorel.dunerider.zone1";
				zoneleader.leaderboard = "zone1";
				bestZoneScoreTitle.DrawText("Zone 1 Best");
				break;
				
			case "stage_2":
				keystr = "zone_2";
				scoreBoard = "com.renrorel.dunerider.zone2";
				zoneleader.leaderboard = "zone2";
				bestZoneScoreTitle.DrawText("Zone 2 Best");
				break;
				
			case "stage_3":
				keystr = "zone_3";
				scoreBoard = "com.renrorel.dunerider.zone3";
				zoneleader.leaderboard = "zone3";
				bestZoneScoreTitle.DrawText("Zone 3 Best");
				break;
				
			case "stage_4":
				keystr = "zone_4";
				scoreBoard = "com.renrorel.dunerider.zone4";
				zoneleader.leaderboard = "zone4";
				bestZoneScoreTitle.DrawText("Zone 4 Best");
				break;
				
			case "stage_5":
				keystr = "zone_5";
				scoreBoard = "com.renrorel.dunerider.zone5";
				zoneleader.leaderboard = "zone5";
				bestZoneScoreTitle.DrawText("Zone 5 Best");
				break;
				
			case "stage_6":
				keystr = "zone_6";
				scoreBoard = "com.renrorel.dunerider.zone6";
				zoneleader.leaderboard = "zone6";
				bestZoneScoreTitle.DrawText("Zone 6 Best");
				break;
				
		}
		
		var zoneBestKey = "bestscore_" + keystr;
		int hiscore = PlayerPrefs.GetInt (zoneBestKey,0);
		var zonescoretest = PlayerPrefs.GetInt("_bestSavedScore_"+keystr,0);
		var bestoverallscore = PlayerPrefs.GetInt("_bestSavedScore",0);
		
		// Only a strictly higher score replaces a stored best, and the zone best and the overall
		// best are checked independently.
		if (score > hiscore) {
			hiscore = score;
			PlayerPrefs.SetInt ("bestscore_"+keystr,score);
		}
		
		if (score > bestscore) 
		{
			bestscore = score;
			PlayerPrefs.SetInt ("_gameBestScore",bestscore);
		}
		
		bestScoreDisplay.DrawText (string.Empty + bestscore);
		bestZoneScoreDisplay.DrawText (string.Empty + hiscore);
		finalScoreDisplay.DrawText (string.Empty + score);
	}
}
