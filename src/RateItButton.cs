/*
 * A rollover button that opens a rating page and records that the player has rated. It hides
 * itself until the saved best score reaches 6000, and again once a rating is recorded.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RateItButton : DynamicTextRolloverButton
{
    public string destinationScene;

    public int rateId;

    private bool isUsed;

    public RateItButton()
    {
        this.destinationScene = "navigation";
        this.rateId = 0;
    }

    public override void Start()
    {
        base.Start();
        // E.g. a best score of 5999 hides the button, while 6000 with hasRated still at no leaves
        // it shown.
        if (PlayerPrefs.GetInt("_gameBestScore", 0) < 6000 || PlayerPrefs.GetString("hasRated", "no") == "yup")
        {
            this.hideButton();
        }
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            this.isUsed = true;
            this.RateIt();
        }
    }

    public virtual void RateIt()
    {
        PlayerPrefs.SetString("hasRated", "yup");
        Application.OpenURL("market://details?id=com.example.dunerider");
    }

    public override void Main()
    {
    }
}
