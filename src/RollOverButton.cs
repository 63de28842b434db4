/*
 * A touch button that lights while pressed and acts when released over it. onBeginTouch turns it
 * on, onLostTouch and onCancelTouch turn it off, and onEndTouch calls doAction only if it is still
 * on. When both onState and offState renderers are set, turning on and off also swaps which of
 * them is shown. showButton and hideButton toggle the whole object and its renderers.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RollOverButton : InteractiveGameObject
{
    public Renderer onState;

    public Renderer offState;

    private bool useMesh;

    public bool isOn;

    private bool hidden;

    public bool oneTouch;

    private bool useTrigger;

    public RollOverButton()
    {
        this.oneTouch = true;
        this.useTrigger = true;
    }

    public override void Start()
    {
        // The mesh swap is used only when both renderers are assigned, so setOn and setOff don't
        // touch a missing one.
        if (this.onState != null && this.offState != null)
        {
            this.useMesh = true;
        }
        if (this.collider != null && this.useTrigger)
        {
            this.collider.isTrigger = true;
        }
        // Each button starts in the off state, showing offState when the mesh swap is in use.
        this.setOff();
        base.Start();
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
        // A finger that slid off was already turned off by onLostTouch, and onMoveTouch does not
        // turn it back on, so lifting the finger elsewhere does nothing.
        if (this.isOn)
        {
            this.setOff();
            bool shouldAct = true;
            if (this.oneTouch)
            {
                // Input.touchCount counts real touches only and still includes the ending one this
                // frame; e.g. lifting one of two fingers sees 2 and the action is skipped.
                if (Input.touchCount > 1)
                {
                    shouldAct = false;
                }
            }
            if (shouldAct)
            {
                this.doAction();
            }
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
        AudioSource sound = this.gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
        if (sound != null)
        {
            sound.Play();
        }
    }

    public virtual void setOn()
    {
        this.isOn = true;
        if (this.useMesh)
        {
            this.onState.enabled = true;
            this.offState.enabled = false;
        }
    }

    public virtual void setOff()
    {
        this.isOn = false;
        if (this.useMesh)
        {
            this.onState.enabled = false;
            this.offState.enabled = true;
        }
    }

    public virtual void showButton()
    {
        if (this.hidden)
        {
            this.gameObject.active = true;
            // includeInactive is true so that renderers hidden by hideButton are found again.
            Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                Renderer renderer = componentsInChildren[i] as Renderer;
                renderer.gameObject.active = true;
                renderer.enabled = true;
            }
            this.hidden = false;
        }
        // showButton always resets the pressed state, even when the button was not hidden.
        this.setOff();
    }

    public virtual void hideButton()
    {
        if (!this.hidden)
        {
            Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                Renderer renderer = componentsInChildren[i] as Renderer;
                renderer.enabled = false;
            }
            // Renderers are disabled before the object is deactivated, and the hidden flag keeps
            // repeated hide or show calls from redoing this.
            this.gameObject.active = false;
            this.hidden = true;
        }
    }

    public override void Main()
    {
    }
}
