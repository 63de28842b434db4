/*
 * Picks the race scene from the selectedStage preference, which defaults to stage_1, and hands it
 * to the scene-hopping base button. That base button then calls this class's GoScene to queue the
 * load.
 */
using System;
using UnityEngine;

[Serializable]
public class GoRaceSceneButton : GoSceneButton
{
    public GoRaceSceneButton()
    {
    }

    public override void doAction()
    {
        string selectedStage = PlayerPrefs.GetString("selectedStage", "stage_1");
        // A stage value with no case leaves destinationScene as it was, so the scene set on the
        // component is used.
        switch (selectedStage)
        {
        case "stage_1":
            this.destinationScene = "DuneDesert";
            break;
        case "stage_2":
            this.destinationScene = "NightDesert";
            break;
        case "stage_3":
            this.destinationScene = "RockyMountains";
            break;
        case "stage_4":
            this.destinationScene = "RockyRaceTrack";
            break;
        case "stage_5":
            this.destinationScene = "StackMap";
            break;
        case "stage_6":
            this.destinationScene = "snowFieldScene";
            break;
        }
        base.doAction();
    }

    /// <summary>
    /// Unlike the base version, this queues the scene even when it is the one already loaded, and
    /// it passes 2f as QueueNextScene's second argument.
    /// </summary>
    public override void GoScene()
    {
        string stageSelected = this.destinationScene;
        if (this.destinationScene == "last_selected")
        {
            stageSelected = SceneHopper.DefaultCenter().lastSceneSelected;
        }
        MonoBehaviour.print("go level scene " + stageSelected + " " + this.destinationScene + " " + this.gameObject.name);
        SceneHopper.DefaultCenter().QueueNextScene(stageSelected, 2f);
    }

    public override void Main()
    {
    }
}
