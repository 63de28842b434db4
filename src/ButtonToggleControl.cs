/*
 * A two-renderer toggle: setOn shows onState and hides offState, setOff does the reverse, and each
 * sets isOn and isSelected together. Start always begins in the off state.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonToggleControl : MonoBehaviour
{
    public bool isSelected;
    public Renderer onState;
    public Renderer offState;
    public bool isOn;
    public virtual void Start()
    {
        setOff();
    }

    public virtual void setOn()
    {
        isOn = true;
        isSelected = true;
        onState.enabled = true;
        offState.enabled = false;
    }

    public virtual void setOff()
    {
        isOn = false;
        isSelected = false;
        onState.enabled = false;
        offState.enabled = true;
    }
}
