// Stand-in for UnityEngine.QualitySettings and iPhoneSettings (the engine's quality and device settings): plain
// state that scripts read and set and the host may change.
namespace UnityEngine
{
    public enum QualityLevel
    {
        Fastest,
        Fast,
        Simple,
        Good,
        Beautiful,
        Fantastic
    }

    public enum AnisotropicFiltering
    {
        Disable,
        Enable,
        ForceEnable
    }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Fantastic;
        public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
    }

    public enum iPhoneGeneration
    {
        Unknown = 0,
        iPhone = 1,
        iPhone3G = 2,
        iPhone3GS = 3,
        iPodTouch1Gen = 4,
        iPodTouch2Gen = 5,
        iPodTouch3Gen = 6,
        iPad1Gen = 7,
        iPhone4 = 8,
        iPodTouch4Gen = 9
    }

    public enum iPhoneNetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaWiFiNetwork
    }

    public static class iPhoneSettings
    {
        // Set by the host; an Android device reports Unknown.
        public static iPhoneGeneration generation = iPhoneGeneration.Unknown;
        // A made-up device id that stays the same for the whole run.
        public static string uniqueIdentifier = "5f3c2a1e9b7d4c6a8e0f1b2d3c4e5f6a7b8c9d0e";
        public static iPhoneNetworkReachability internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
    }
}
