/*
 * A rollover button that, when tapped, plays a click and then acts on destinationLink according to
 * linkType. It either opens the link as a URL, does nothing, or asks the object held by
 * TapjoyManager to show offers. A one-second lockout keeps repeated taps from firing it twice.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GoLinkButton : DynamicTextRolloverButton
{
    public string destinationLink;

    public LinkType linkType;

    private bool isUsed;

    public GoLinkButton()
    {
        this.destinationLink = "navigation";
        this.linkType = LinkType.OPENLINK;
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            this.isUsed = true;
            this.GoLink();
            // Unuse clears isUsed after one second, and taps that arrive before then do nothing.
            this.Invoke("Unuse", 1f);
        }
    }

    public virtual void Unuse()
    {
        this.isUsed = false;
    }

    public virtual void GoLink()
    {
        InterfaceSounds.DefaultCenter().playSmallClick();
        switch (this.linkType)
        {
        case LinkType.OPENLINK:
            Application.OpenURL(this.destinationLink);
            break;
        case LinkType.WEBVIEW:
            Application.OpenURL(this.destinationLink);
            break;
        case LinkType.NIB:
            break;
        case LinkType.TAPJOY:
            TapjoyManager.GetInstance().tapjoyConnectInstance.Call("showOffers");
            break;
        }
    }

    public override void Main()
    {
    }
}
