/*
 * An arrow button that asks ChooseRideController to step the picker left (-1) or right (+1),
 * according to selectDirection. A press that changes the view plays a click and locks the button
 * for one second. A refused change unlocks it at once, so the player can retry as soon as the
 * transition ends.
 */
using System;
using UnityEngine;

[Serializable]
public class ChooseRideArrowButton : RollOverButton
{
    public string selectDirection;
    public ChooseRideController chooseRideController;
    private bool isUsed;
    public ChooseRideArrowButton()
    {
        selectDirection = "left";
    }

    public override void doAction()
    {
        if (!isUsed)
        {
            base.doAction();
            isUsed = true;
            if (changeCar())
            {
                InterfaceSounds.DefaultCenter().playSmallClick();
                Invoke("unuse", 1f);
            } else {
                CancelInvoke("unuse");
                unuse();
            }
        }
    }

    public virtual void unuse()
    {
        isUsed = false;
    }

    public virtual bool changeCar()
    {
        bool changed = false;
        // Any selectDirection other than "left" or "right" changes nothing and returns false.
        if (selectDirection == "left") changed = chooseRideController.changeView(-1);
        else if (selectDirection == "right") changed = chooseRideController.changeView(1);
        return changed;
    }
}
