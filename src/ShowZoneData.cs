/*
 * Fills a zone panel from zoneId. Awake points the select, buy and leaderboard buttons at ids
 * built from the zone number. Start draws the zone title, a multiplier and the best score saved in
 * PlayerPrefs.
 */
using System;
using System.Resources;
using UnityEngine;

[Serializable]
public class ShowZoneData : MonoBehaviour
{
	
   
    public TextDisplay bestScore;
    public TextDisplay multiplierDisplay;
    public TextDisplay zoneTitle;
    public ButtonGameCenterLeaderboard leaderboardButton;
    public int zoneId ;


    public BuyItemButton buyButton ;

    public SelectObject selectButton;

	public ShowZoneData()
    {
        zoneId = 1;
    }

    public virtual void Awake()
    {

        // The select and buy buttons are optional, but leaderboardButton must be assigned or this
        // method throws. Zone 3 gives "stage_3" and "zone3".
        if (selectButton != null) selectButton.objectId = "stage_" + zoneId;
        if (buyButton != null)  buyButton.purchaseID = "stage_" + zoneId;

        leaderboardButton.leaderboard = "zone" + zoneId;

    }

    public virtual void Start()
    {
        zoneTitle.DrawText("Zone " + zoneId);

        string stageKey = "stage_" + zoneId;

        int multiplier = 1;
        // Zone 1 gives 1, zone 2 gives 2, zones 3 and 4 give 4, zone 5 gives 5, zone 6 gives 6,
        // and any other zone gives 1.
        switch (stageKey)
        {
			case "stage_1": multiplier = 1;break;
            case "stage_2": multiplier = 2; break;
            case "stage_3": multiplier = 4; break;
            case "stage_4": multiplier = 4; break;
            case "stage_5": multiplier = 5; break;
            case "stage_6": multiplier = 6; break;
            default :	multiplier = 1; break;
        }

        multiplierDisplay.DrawText("a" + multiplier);

        // A zone with no saved score shows "best 0".
        int storedScore =  PlayerPrefs.GetInt("bestscore_zone_" + zoneId,0);
        bestScore.DrawText("best " + storedScore );
		
    }
}
