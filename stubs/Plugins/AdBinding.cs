// Stand-in for AdBinding (the iOS ad banner plug-in): records whether a banner shows, where and its orientation.
using UnityEngine;

public static class AdBinding
{
    public static bool bannerShowing;
    public static bool bannerOnBottom;
    public static DeviceOrientation orientation;

    public static void createAdBanner(bool bannerOnBottom)
    {
        bannerShowing = true;
        AdBinding.bannerOnBottom = bannerOnBottom;
    }

    public static void destroyAdBanner()
    {
        bannerShowing = false;
    }

    public static void rotateToOrientation(DeviceOrientation orientation)
    {
        AdBinding.orientation = orientation;
    }
}
