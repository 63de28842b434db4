/*
 * A touch button that turns on when a touch begins on it and turns off when the touch is lost or
 * cancelled. On release, if it was still on, it plays its AudioSource, if any. Unlike
 * RollOverButton, it swaps no renderers and ignores how many fingers are down.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StandardButton : InteractiveGameObject
{
    public bool isOn;

    public StandardButton()
    {
    }

    public override void Start()
    {
        base.Start();
        this.setOff();
    }

    public override void onBeginTouch(InteractionObject io)
    {
        if (!this.isOn)
        {
            MonoBehaviour.print("set him on");
            this.setOn();
        }
    }

    public override void onMoveTouch(InteractionObject io)
    {
    }

    public override void onStationaryTouch(InteractionObject io)
    {
    }

    public override void onEndTouch(InteractionObject io)
    {
        // A touch that slid off was already turned off by onLostTouch, so releasing it elsewhere
        // triggers nothing.
        if (this.isOn)
        {
            this.setOff();
            this.doAction();
        }
    }

    public override void onLostTouch(InteractionObject io)
    {
        this.setOff();
    }

    public override void onCancelTouch(InteractionObject io)
    {
        this.setOff();
    }

    public virtual void doAction()
    {
        AudioSource clickSound = this.gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
        if (clickSound != null)
        {
            clickSound.Play();
        }
    }

    public virtual void setOn()
    {
        this.isOn = true;
    }

    public virtual void setOff()
    {
        this.isOn = false;
    }

    public override void Main()
    {
    }
}
