/*
 * A button that hides itself on Start; its empty doAction override replaces the base press
 * behaviour with nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonMusicStop : DynamicTextRolloverButton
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
    }

    public virtual void resetUsed()
    {
        isUsed = false;
    }
}
