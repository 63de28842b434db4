/*
 * A rollover button that, on start, has an optional TextDisplay draw its copyText label, and then
 * runs the base button setup.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DynamicTextRolloverButton : RollOverButton
{
    public TextDisplay displayText;

    public string copyText;

    public DynamicTextRolloverButton()
    {
        // Default label, replaced by any value serialized on the component.
        this.copyText = "button";
    }

    public override void Start()
    {
        if (this.displayText != null)
        {
            this.displayText.DrawText(this.copyText);
        }
        base.Start();
    }

    public override void Main()
    {
    }
}
