// Stand-in for EtceteraAndroidManager (the Android dialogs plug-in's receiver): reports the pressed alert button's
// text to whoever listens.
using System;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour
{
    public static event Action<string> alertButtonClickedEvent;

    internal static void RaiseAlertButtonClicked(string text)
    {
        if (alertButtonClickedEvent != null)
        {
            alertButtonClickedEvent(text);
        }
    }
}
