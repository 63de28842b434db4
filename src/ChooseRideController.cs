/*
 * A carousel over the rides array that shows one ChooseRide at a time and stores the choice in
 * PlayerPrefs under prefId. changeView slides the current entry out, wraps the index and, 0.8 s
 * later, slides the new entry in. inTransition refuses changes until makeAvail clears it 0.8 s
 * after each showCurrentView. Start shows the saved entry straight away.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ChooseRideController : MonoBehaviour
{
    public ChooseRide[] rides;
    private int currentId;
    private int maxId;
    public float exitTime;
    public float displaytime;
    private bool viewActive;
    private int hideVal;
    private bool inTransition;
    public string prefId;
    public AudioSource soundIn;
    public AudioSource soundOut;
    public ChooseRideController()
    {
        maxId = 3;
        exitTime = 0.8f;
        displaytime = 0.8f;
        prefId = "lastSelectedCar";
    }

    public virtual void Start()
    {
        GameObject swishOut = GameObject.Find("SoundSwishOut");
        GameObject swishIn = GameObject.Find("SoundSwishIn");
        // The lookups are crossed: SoundSwishIn feeds soundOut, and SoundSwishOut feeds soundIn.
        if (swishIn != null) soundOut = (AudioSource)swishIn.GetComponent(typeof(AudioSource));
        if (swishOut != null) soundIn = (AudioSource)swishOut.GetComponent(typeof(AudioSource));
        currentId = PlayerPrefs.GetInt(prefId, 0);
        // maxId follows the array length, replacing the constructor value of 3.
        maxId = rides.Length - 1;
        inTransition = true;
        showCurrentView();
        if (soundIn != null) soundIn.Play();
    }

    public virtual bool changeView(int incr)
    {
        bool changed = false;
        if (!inTransition)
        {
            changed = true;
            int previousId = currentId;
            currentId = currentId + incr;
            Debug.Log("new id " + currentId + " " + maxId);
            // Wraps both ways, e.g. with 4 rides, stepping -1 from 0 gives 3 and stepping +1 from
            // 3 gives 0.
            if (currentId < 0) currentId = maxId;
            if (currentId > maxId) currentId = 0;
            PlayerPrefs.SetInt(prefId, currentId);
            hideView(previousId);
            Invoke("showCurrentView", 0.8f);
        }
        return changed;
    }

    public virtual void showCurrentView()
    {
        Debug.Log("attempt to sho " + currentId);
        rides[currentId].transform.position = new Vector3(0, 0, 0);
        // soundOut is played without the null check used for soundIn, so it must be set.
        soundOut.Play();
        Hashtable o = new Hash();
        o.Add("position", new Vector3(30, 0, 0));
        o.Add("time", 0.5f);
        o.Add("easeType", "easeOutBack");
        // MoveFrom starts the entry at x 30 and eases it back to the origin that was set just
        // above.
        iTween.MoveFrom(rides[currentId].gameObject, o);
        rides[currentId].setOn();
        viewActive = true;
        inTransition = true;
        Invoke("makeAvail", 0.8f);
    }

    public virtual void makeAvail()
    {
        inTransition = false;
    }

    public virtual void hideView(int id)
    {
        inTransition = true;
        // hideVal keeps the outgoing index, so turnOff, run 0.8 s later, switches off that entry
        // and not the new currentId.
        hideVal = id;
        if (soundIn != null) soundIn.Play();
        Hashtable o = new Hash();
        o.Add("position", new Vector3(30, 0, 0));
        o.Add("time", 0.4f);
        o.Add("easeType", "easeInSine");
        iTween.MoveTo(rides[hideVal].gameObject, o);
        Invoke("turnOff", 0.8f);
    }

    public virtual void turnOff()
    {
        rides[hideVal].setOff();
        viewActive = false;
    }
}
