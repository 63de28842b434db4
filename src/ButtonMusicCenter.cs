/*
 * Starts hidden. Pressing it plays a click, shows tellButton in its place and blocks repeat
 * presses for one second. musicCanceled and musicFinished both swap back by hiding tellButton and
 * showing this button.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonMusicCenter : DynamicTextRolloverButton
{
    private bool isUsed;
    public DynamicTextRolloverButton tellButton;
    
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
            Invoke("resetUsed", 1);
            InterfaceSounds.DefaultCenter().playSmallClick();
            // tellButton has no null check, so it must be assigned in the inspector.
            tellButton.showButton();
            hideButton();
            Debug.Log("show picker");
        }
    }

    public virtual void settleButtons()
    {
    }

    public virtual void musicCanceled()
    {
        tellButton.hideButton();
        showButton();
    }

    public virtual void musicFinished()
    {
        tellButton.hideButton();
        showButton();
    }

    public virtual void resetUsed()
    {
        isUsed = false;
    }
}
