// Stand-in for TapjoyManager (the offer wall plug-in): keeps the user id; its connect object records the calls
// made on it.
using UnityEngine;

public class TapjoyManager
{
    private static TapjoyManager instance;

    public string userId;
    public AndroidJavaObject tapjoyConnectInstance = new AndroidJavaObject("TapjoyConnect");

    public static TapjoyManager GetInstance()
    {
        if (instance == null)
        {
            instance = new TapjoyManager();
        }
        return instance;
    }

    public void setUserId(string userId)
    {
        this.userId = userId;
    }
}
