/*
 * A rollover button that queues a scene change through SceneHopper when tapped, resolving the
 * special name last_selected to SceneHopper's last chosen scene; pressing Escape triggers the same
 * hop toward last_selected.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GoSceneButton : DynamicTextRolloverButton
{
    public string destinationScene;

    private bool isUsed;

    public GoSceneButton()
    {
        this.destinationScene = "navigation";
    }

    public override void doAction()
    {
        // isUsed is private and nothing here clears it, so a tap fires the hop at most once per
        // button instance.
        if (!this.isUsed)
        {
            base.doAction();
            InterfaceSounds.DefaultCenter().playSmallClick();
            this.isUsed = true;
            this.GoScene();
        }
    }

    public virtual void GoScene()
    {
        string stageSelected = this.destinationScene;
        if (stageSelected != Application.loadedLevelName)
        {
            if (this.destinationScene == "last_selected")
            {
                stageSelected = SceneHopper.DefaultCenter().lastSceneSelected;
            }
            // If last_selected resolves to the scene already loaded, the hop goes to
            // DuneRiderSplash instead; e.g. on RockyMountains with lastSceneSelected
            // RockyMountains, the splash scene is queued.
            if (stageSelected == Application.loadedLevelName)
            {
                stageSelected = "DuneRiderSplash";
            }
            MonoBehaviour.print("go level scene " + stageSelected + " " + this.destinationScene + " " + this.gameObject.name);
            SceneHopper.DefaultCenter().QueueNextScene(stageSelected);
        }
    }

    public virtual void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding it hops once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Overwrites destinationScene for good and calls GoScene directly, skipping the isUsed
            // latch and the click sound.
            this.destinationScene = "last_selected";
            this.GoScene();
        }
    }

    public override void Main()
    {
    }
}
