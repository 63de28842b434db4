/*
 * Slides a three-part instruction overlay in and out. Start records each part's on-screen position
 * and derives an off-screen one: top up 6, middle left 30, bottom down 14. It then parks the parts
 * there and shows the overlay after one second. onDisplay guards every show and hide, and
 * timeVisible lets CheckClose hide the overlay after timeLimit seconds. Hiding tweens out and
 * turns the renderers off just after the tween ends; showing again cancels that pending HideAll.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class InGameInstructionsController : MonoBehaviour
{
    private float timeVisible;
    public float timeLimit;
    public bool onDisplay;
    public float outTime;
    public float inTime;
    public GameObject topGo;
    public GameObject middleGo;
    public GameObject bottomGo;
    private Vector3 startTop;
    private Vector3 startMiddle;
    private Vector3 startBottom;
    private Vector3 endTop;
    private Vector3 endMiddle;
    private Vector3 endBottom;
    public InGameInstructionsController()
    {
        timeLimit = 2f;
        outTime = 0.1f;
        inTime = 0.1f;
    }

    public virtual void Start()
    {
        startTop = topGo.transform.position;
        startMiddle = middleGo.transform.position;
        startBottom = bottomGo.transform.position;
        endTop = startTop + new Vector3(0, 6, 0);
        endMiddle = startMiddle + new Vector3(-30, 0, 0);
        endBottom = startBottom + new Vector3(0, -14, 0);
        setAnimatedOut();
        Invoke("DisplayInstructions", 1);
    }

    public virtual void CheckClose()
    {
        // Closes only an overlay that has been up longer than timeLimit, e.g. shown at 10 s with
        // the default 2 s limit, it closes on the first call after 12 s.
        if (onDisplay && Time.time - timeVisible > timeLimit) HideInstructions();
    }

    public virtual void displayImmediate()
    {
        if (!onDisplay)
        {
            // Cancelling stops a HideAll scheduled by an earlier hide from blanking the overlay
            // that is being shown now.
            CancelInvoke("HideAll");
            timeVisible = Time.time;
            onDisplay = true;
            ToggleVisibility(true);
            // Snaps the parts straight into place without a tween, unlike DisplayInstructions.
            animateIn(true);
        }
    }

    public virtual void DisplayInstructions()
    {
        if (!onDisplay)
        {
            CancelInvoke("HideAll");
            onDisplay = true;
            timeVisible = Time.time;
            // Resets to the off-screen positions so the slide-in always starts from outside the
            // screen.
            setAnimatedOut();
            ToggleVisibility(true);
            animateIn();
        }
    }

    public virtual void HideInstructions()
    {
        if (onDisplay)
        {
            onDisplay = false;
            animateOut();
            // The delay is outTime * 1.1, e.g. 0.11 s for 0.1, so the slide-out finishes before
            // the renderers go off.
            Invoke("HideAll", outTime * 1.1f);
        }
    }

    public virtual void HideAll()
    {
        ToggleVisibility(false);
    }

    public virtual void ToggleVisibility(bool visible)
    {
        // Each part must have a Renderer on its own GameObject; child renderers are not touched.
        topGo.renderer.enabled = visible;
        middleGo.renderer.enabled = visible;
        bottomGo.renderer.enabled = visible;
    }

    public virtual void setAnimatedOut()
    {
        topGo.transform.position = endTop;
        middleGo.transform.position = endMiddle;
        bottomGo.transform.position = endBottom;
    }

    public virtual void animateIn(bool immediate)
    {
        if (immediate)
        {
            topGo.transform.position = startTop;
            middleGo.transform.position = startMiddle;
            bottomGo.transform.position = startBottom;
        } else animateIn();
    }

    public virtual void animateIn()
    {
        // Each part gets its own iTween argument table. The middle part uses easeOutBack, which
        // overshoots before it settles.
        Hashtable o = new Hash();
        o.Add("position", startTop);
        o.Add("time", inTime);
        o.Add("easeType", "easeOutExpo");
        iTween.MoveTo(topGo, o);
        Hashtable o2 = new Hash();
        o2.Add("position", startMiddle);
        o2.Add("time", inTime);
        o2.Add("easeType", "easeOutBack");
        iTween.MoveTo(middleGo, o2);
        Hashtable o3 = new Hash();
        o3.Add("position", startBottom);
        o3.Add("time", inTime);
        o3.Add("easeType", "easeOutExpo");
        iTween.MoveTo(bottomGo, o3);
    }

    public virtual void animateOut()
    {
        // All three parts leave with easeInSine over outTime and head back to the off-screen
        // positions set in Start.
        Hashtable o = new Hash();
        o.Add("position", endTop);
        o.Add("time", outTime);
        o.Add("easeType", "easeInSine");
        iTween.MoveTo(topGo, o);
        Hashtable o2 = new Hash();
        o2.Add("position", endMiddle);
        o2.Add("time", outTime);
        o2.Add("easeType", "easeInSine");
        iTween.MoveTo(middleGo, o2);
        Hashtable o3 = new Hash();
        o3.Add("position", endBottom);
        o3.Add("time", outTime);
        o3.Add("easeType", "easeInSine");
        iTween.MoveTo(bottomGo, o3);
    }
}
