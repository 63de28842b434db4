/*
 * On activation, logs, sends goSelectedAd up the hierarchy without requiring a receiver, then runs
 * the standard button action.
 */
using System;

[Serializable]
public class AdButton : StandardButton
{
    public AdButton()
    {
    }

    public override void Start()    {
        base.Start();
    }

    public override void doAction()
    {
        UnityEngine.MonoBehaviour.print("do action");
        this.SendMessageUpwards("goSelectedAd", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        base.doAction();
    }
}
