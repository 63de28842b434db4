/*
 * Shows the average frame rate in the attached GUIText, refreshed every updateInterval seconds; it
 * disables itself if no GUIText is present.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class framespersecond : MonoBehaviour
{
    public float updateInterval;

    private float accum;

    private int frames;

    private float timeleft;

    public framespersecond()
    {
        this.updateInterval = 0.5f;
    }

    public virtual void Start()    {
        if (!this.guiText)
        {
            UnityEngine.MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
            this.enabled = false;
            return;
        }
        this.timeleft = this.updateInterval;
    }

    public virtual void Update()    {
        this.timeleft = this.timeleft - UnityEngine.Time.deltaTime;
        // Each frame adds its instantaneous rate, timeScale over deltaTime, so the shown value is
        // the mean of per-frame rates: frames of 0.01 s and 0.02 s average to 75.00.
        this.accum = this.accum + UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime;
        this.frames = checked(this.frames + 1);
        if (this.timeleft <= 0)
        {
            this.guiText.text = RuntimeServices.op_Addition(String.Empty , (this.accum / this.frames).ToString("f2"));
            this.timeleft = this.updateInterval;
            this.accum = 0;
            this.frames = 0;
        }
    }
}
