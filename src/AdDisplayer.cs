/*
 * Ad panel that survives scene loads and slides between a resting height and a spot 3.5 units
 * above it. Start records the resting y and then parks the panel high. showMe enables the renderer
 * and tweens down, hideMe tweens back up, and hideFull snaps up at once. doAction runs the base
 * action and asks the advertising center for a local ad, ignoring repeat presses for one second.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class AdDisplayer : DynamicTextRolloverButton
{
    public UnityEngine.Renderer rend;

    public UnityEngine.Material mat;

    public UnityEngine.Texture tex;

    private bool isUsed;

    /// <summary>
    /// Resting y captured in Start before the panel is moved up; every show and hide position is
    /// derived from it.
    /// </summary>
    private float displayLoc;

    public AdDisplayer()
    {
    }

    public override void Start()    {
        this.displayLoc = this.transform.position.y;
        base.Start();
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        UnityEngine.Vector3 position = this.transform.position;
        position.y = this.displayLoc + 3.5f;
        this.transform.position = position;
    }

    public virtual void showMe()
    {
        this.rend.enabled = true;
        Hashtable moveArgs = new Hash();
        moveArgs.Add("delay", 1f);
        moveArgs.Add("position", new UnityEngine.Vector3(this.transform.position.x, this.displayLoc, this.transform.position.z));
        moveArgs.Add("time", 0.8f);
        iTween.MoveTo(this.gameObject, moveArgs);
    }

    public virtual void hideFull()
    {
        this.rend.enabled = false;
        UnityEngine.Vector3 position = this.transform.position;
        position.y = this.displayLoc + 3.5f;
        this.transform.position = position;
    }

    public virtual System.Collections.IEnumerator hideMe()
    {
        Hashtable moveArgs = new Hash();
        moveArgs.Add("delay", 1f);
        moveArgs.Add("position", new UnityEngine.Vector3(this.transform.position.x, this.displayLoc + 3.5f, this.transform.position.z));
        moveArgs.Add("time", 0.8f);
        iTween.MoveTo(this.gameObject, moveArgs);
        // A caller yielding on this resumes after 0.8 s, while the tween waits its 1 s delay and
        // ends about 1.8 s in.
        yield return new UnityEngine.WaitForSeconds(0.8f);
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            UnityEngine.Debug.Log("do action");
            this.isUsed = true;
            AdvertizingCenter.DefaultCenter().goLocalAd();
            this.Invoke("Unuse", 1);
        }
    }

    public virtual void Unuse()
    {
        this.isUsed = false;
    }
}
