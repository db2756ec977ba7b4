// Stand-ins for the outside packages that the scripts call: the ad service (ReklamScript), the
// first-person controller and image effects (UnityStandardAssets) and the touch buttons
// (CnControls). Ads only print and keep their state; the controller and the blur are plain
// switches; the touch buttons answer from the engine stand-in's input buttons.
using StandIn;
using UnityEngine;

public static class ReklamScript
{
    public static bool bannerShown;
    public static int interstitialsShown;

    public static void BannerGoster()
    {
        bannerShown = true;
        Engine.Print("ad: banner shown");
    }

    public static void BannerGizle()
    {
        bannerShown = false;
        Engine.Print("ad: banner hidden");
    }

    public static void InsterstitialGoster()
    {
        interstitialsShown++;
        Engine.Print("ad: interstitial shown");
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }
}

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour { }
}

namespace UnityStandardAssets.Utility
{
    // PlayerRay names this namespace; nothing in it is called.
    internal static class Unused { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    // PlayerRay names this namespace; nothing in it is called.
    internal static class Unused { }
}

namespace CnControls
{
    public static class CnInputManager
    {
        public static bool GetButtonDown(string buttonName) => Engine.IsDown(buttonName);
    }
}
