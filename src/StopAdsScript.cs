/*
 * Stops the shared advertising center's ads as soon as it awakens.
 */
using System;

[Serializable]
public class StopAdsScript : UnityEngine.MonoBehaviour
{
    public StopAdsScript()
    {
    }

    public virtual void Awake()
    {
        AdvertizingCenter.DefaultCenter().stopAds();
    }
}
