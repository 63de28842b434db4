// Stand-in for EtceteraAndroid (the Android native dialogs plug-in's calls): showAlert records the open alert and
// prints it; pressAlertButton is the user's part, done by the host or a test.
using UnityEngine;

public static class EtceteraAndroid
{
    public static bool isAlertOpen;
    public static string alertTitle;
    public static string alertMessage;
    public static string[] alertButtons;

    public static void showAlert(string title, string message, string button)
    {
        Open(title, message, new string[] { button });
    }

    public static void showAlert(string title, string message, string negativeButton, string positiveButton)
    {
        Open(title, message, new string[] { negativeButton, positiveButton });
    }

    // Stand-in only: the user presses the button with this text; the alert closes and the manager reports the
    // text. Nothing happens without an open alert or such a button.
    public static void pressAlertButton(string text)
    {
        if (!isAlertOpen || System.Array.IndexOf(alertButtons, text) < 0)
        {
            return;
        }
        isAlertOpen = false;
        EtceteraAndroidManager.RaiseAlertButtonClicked(text);
    }

    private static void Open(string title, string message, string[] buttons)
    {
        alertTitle = title;
        alertMessage = message;
        alertButtons = buttons;
        isAlertOpen = true;
        Debug.Log("[alert] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
    }
}
