/*
 * One entry in a ride or stage picker, moved and switched by ChooseRideController. Awake registers
 * for redrawWithNewParams notifications, parks the entry off screen at x 30, works out
 * availability and switches everything off. setOn shows the stats and model, then either the
 * select button, or the buy and hire buttons with a padlock, depending on availability. setOff
 * hides all of it. Availability comes from ShopCenter's unlock record for "buy_" plus the
 * GameObject name, except for the two starter names, which are always available.
 */
using System;
using UnityEngine;

[Serializable]
public class ChooseRide : MonoBehaviour
{
    public ChooseRide.ItemType itemType;
    public bool isSelected;
    public RollOverButton buyButton;
    public RollOverButton selectButton;
    public RollOverButton hireButton;
    public GameObject stats;
    public GameObject buggy;
    public GameObject padLock;
    public bool isOn;
    public bool available;
    /// <summary>
    /// Awake overwrites this with the GameObject name, so the constructor value only holds before
    /// Awake runs.
    /// </summary>
    private string itemId;
    public ChooseRide()
    {
        itemType = ChooseRide.ItemType.CAR;
        itemId = "buggy_1";
    }

    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "redrawWithNewParams");
        itemId = gameObject.name;
        int awayOffPos = 30;
        Vector3 pos = transform.position;
        // Parks the entry off screen on x; the controller moves it to the origin when it becomes
        // the current view.
        pos.x = awayOffPos;
        transform.position = pos;
        // buggy_1 and stage_1 are free starters. Any other name is checked in the shop, e.g.
        // buggy_2 looks up buy_buggy_2.
        if (itemId == "buggy_1" || itemId == "stage_1") available = true;
        else showAvailability();
        setOff();
    }

    public virtual void showAvailability()
    {
        if (ShopCenter.DefaultCenter().isAlreadyUnlocked("buy_" + itemId)) available = true;
        else available = false;
    }

    public virtual void redrawWithNewParams()
    {
        // Only the entry on display is drawn again.
        if (itemId == "buggy_1" || itemId == "stage_1") available = true;
        else showAvailability();
        if (isOn) setOn();
    }

    public virtual void setOn()
    {
        Debug.Log(gameObject.name + " set ON " + UnityEngine.Random.Range(0, 9999));
        isOn = true;
        isSelected = true;
        Vector3 lockPos;
        // Locked entries show buy and hire, with hire hidden for stages, and raise the padlock to
        // y -1.25 for stages or 0 for cars.
        if (!available)
        {
            if (buyButton != null)
            {
                Debug.Log("show b");
                buyButton.showButton();
            }
            if (hireButton != null)
            {
                if (itemType == ChooseRide.ItemType.STAGE) hireButton.hideButton();
                else hireButton.showButton();
            }
            // Unlike buy and hire, selectButton and padLock are used without null checks, so both
            // must be assigned.
            selectButton.hideButton();
            if (itemType == ChooseRide.ItemType.STAGE)
            {
                lockPos = padLock.transform.position;
                lockPos.y = -1.25f;
                padLock.transform.position = lockPos;
            }
            else {
                lockPos = padLock.transform.position;
                lockPos.y = 0;
                padLock.transform.position = lockPos;
            }
            showGO(padLock);
        } else {
            if (buyButton != null) buyButton.hideButton();
            if (hireButton != null) hireButton.hideButton();
            selectButton.showButton();
            // The padlock is moved far up to y 100 as well as having its renderers disabled.
            lockPos = padLock.transform.position;
            lockPos.y = 100;
            padLock.transform.position = lockPos;
            hideGO(padLock);
        }
        showGO(stats);
        showGO(buggy);
    }

    public virtual void setOff()
    {
        Debug.Log(gameObject.name + " set off " + UnityEngine.Random.Range(0, 9999));
        isOn = false;
        isSelected = false;
        if (buyButton != null) buyButton.hideButton();
        if (hireButton != null) hireButton.hideButton();
        selectButton.hideButton();
        hideGO(stats);
        hideGO(buggy);
        Vector3 lockPos = padLock.transform.position;
        lockPos.y = 100;
        padLock.transform.position = lockPos;
        hideGO(padLock);
    }

    public virtual void hideGO(GameObject go)
    {
        Renderer r;
        if (go != null)
        {
            int i = 0;
            // Passing true includes inactive children, so every renderer is switched off. showGO
            // passes no flag and so reaches only active children.
            Component[] renderers = go.GetComponentsInChildren(typeof(Renderer), true);
            for (int count = renderers.Length; i < count; i++)
            {
                r = (Renderer)renderers[i];
                r.enabled = false;
            }
        }
    }

    public virtual void showGO(GameObject go)
    {
        Renderer r;
        if (go != null)
        {
            int i = 0;
            Component[] renderers = go.GetComponentsInChildren(typeof(Renderer));
            for (int count = renderers.Length; i < count; i++)
            {
                r = (Renderer)renderers[i];
                r.enabled = true;
            }
        }
    }

    /// <summary>
    /// STAGE lowers the padlock further and keeps the hire button hidden.
    /// </summary>
    [Serializable]
    public enum ItemType
    {
        CAR = 0,
        STAGE = 1,
    }
}
