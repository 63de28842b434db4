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

        if (selectButton != null) selectButton.objectId = "stage_" + zoneId;
        if (buyButton != null)  buyButton.purchaseID = "stage_" + zoneId;

        leaderboardButton.leaderboard = "zone" + zoneId;

    }

    public virtual void Start()
    {
        zoneTitle.DrawText("Zone " + zoneId);

        string txt = "stage_" + zoneId;

        int m = 1;
        switch (txt)
        {
			case "stage_1": m = 1;break;
            case "stage_2": m = 2; break;
            case "stage_3": m = 4; break;
            case "stage_4": m = 4; break;
            case "stage_5": m = 5; break;
            case "stage_6": m = 6; break;
            default :	m = 1; break;
        }

        multiplierDisplay.DrawText("a" + m);

        int storedScore =  PlayerPrefs.GetInt("bestscore_zone_" + zoneId,0);
        bestScore.DrawText("best " + storedScore );
		
    }
}
