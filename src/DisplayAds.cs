/*
 * Starts the shared advertising center's ads when its scene starts.
 */
using System;

[Serializable]
public class DisplayAds : UnityEngine.MonoBehaviour
{
    public DisplayAds()
    {
    }

    public virtual void Start()
    {
        AdvertizingCenter.DefaultCenter().startAds();
    }
}
