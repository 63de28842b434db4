/*
 * Starts hidden. When pressed it plays a click and logs a message, then ignores further presses
 * for one second until resetUsed clears the isUsed latch.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonGameCenterLeaderboard : DynamicTextRolloverButton
{
    private bool isUsed;
    public string leaderboard;
    public ButtonGameCenterLeaderboard()
    {
        leaderboard = "YOUR_LEADERBOARD_ID";
    }

    public override void Start()
    {
        base.Start();
        hideButton();
    }

    public override void doAction()
    {
        if (!isUsed)
        {
            base.doAction();
            isUsed = true;
            InterfaceSounds.DefaultCenter().playSmallClick();
            Debug.Log("get gc");
            // resetUsed is invoked by its name as a string, so renaming the method would leave the
            // button locked.
            Invoke("resetUsed", 1);
        }
    }

    public virtual void resetUsed()
    {
        isUsed = false;
    }
}
