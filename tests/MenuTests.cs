/*
 * Drives the menu scene through the shared Player helpers and checks loading, the paid no-ads
 * purchase, store errors, restore support by platform, ad suppression and screen setup. Each test
 * starts from the state the Player constructor resets: cleared prefs, a declining store, a Linux
 * platform, zeroed ad counters and an empty log. A test therefore sets only the flags it needs,
 * such as testPays or removeads, before opening the scene, and reads results through Said and the
 * static fields on ReklamScript.
 */
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Player
{
    [Fact]
    public void PlayShowsLoadingAndLoadsTheGameOnce()
    {
        Open("Menu");
        // The second StartGame comes 0.3 seconds in, while the loading text is fading. The alpha
        // change shows the fade runs, and the single scene log at the end shows the repeated call
        // did not load the game twice.
        Do("call Play StartGame");
        Assert.Equal("Loading...", Text("LoadingText"));
        Assert.True(ReklamScript.bannerShown);
        float alpha = Obj("LoadingText").GetComponent<Text>().color.a;
        Do("wait 0.3", "call Play StartGame");
        Assert.NotEqual(alpha, Obj("LoadingText").GetComponent<Text>().color.a);
        // The menu's Play object must still exist after 2.9 seconds in total, and the game's
        // PlayerRay must exist after 3.1, which pins the load between those two times.
        Do("wait 2.6");
        Assert.NotNull(Obj("Play"));
        Do("wait 0.2");
        Assert.NotNull(Find<PlayerRay>());
        Assert.Single(Engine.Log, "scene: Game");
    }

    [Fact]
    public void PaidNoAdsIsStoredAndHidesTheAds()
    {
        // With testPays set the store accepts the purchase; the constructor resets it to false, so
        // the other tests get PaymentDeclined.
        UnityPurchasing.testPays = true;
        Open("Menu");
        Do("call IAPManager BuyNoAds");
        Assert.True(Said("You Buy No ads"));
        Assert.Equal(50, PlayerPrefs.GetInt("removeads"));
        // Buying must hide the banner at once, and the later StartGame must not show it again.
        Assert.False(ReklamScript.bannerShown);
        Do("call Play StartGame");
        Assert.False(ReklamScript.bannerShown);
    }

    [Fact]
    public void UnpaidOrUnknownPurchasesStoreNothing()
    {
        Open("Menu");
        Do("call IAPManager BuyNoAds");
        Assert.True(Said("OnPurchaseFailed: FAIL. Product: 'removeads', PurchaseFailureReason: PaymentDeclined"));
        // A product other than removeads is sent straight to ProcessPurchase to check that an
        // unknown id is refused.
        Find<IAPManager>().ProcessPurchase(new PurchaseEventArgs(new Product("coins")));
        Assert.True(Said("ProcessPurchase: FAIL. Unrecognized product: 'coins'"));
        // Neither the declined payment nor the unknown product may write removeads, and the banner
        // stays shown.
        Assert.Equal(0, PlayerPrefs.GetInt("removeads"));
        Assert.True(ReklamScript.bannerShown);
    }

    [Fact]
    public void StoreRefusesUntilInitialised()
    {
        // Engine.Open is used instead of Open so that no frame runs before reflection sets the
        // private static m_StoreController to null, leaving the store uninitialised.
        Engine.Open("Menu");
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Find<IAPManager>().BuyNoAds();
        Find<IAPManager>().RestorePurchases();
        Assert.True(Said("BuyProductID FAIL. Not initialized."));
        Assert.True(Said("RestorePurchases FAIL. Not initialized."));
        // One frame later the log reports initialisation, so the refusals above depend on this
        // order: clear the controller, call, then run the frame.
        Engine.Frame();
        Assert.True(Said("OnInitialized: PASS"));
    }

    [Fact]
    public void RestoreIsAskedOnlyOnApplePlatforms()
    {
        Open("Menu");
        Do("call IAPManager RestorePurchases");
        // The constructor sets the platform to LinuxPlayer, so restore is refused until the test
        // switches to IPhonePlayer.
        Assert.True(Said("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Do("call IAPManager RestorePurchases");
        Assert.True(Said("RestorePurchases continuing: True. If no further messages, no purchases available to restore."));
    }

    [Fact]
    public void NoAdsStopsBannerAndInterstitials()
    {
        // Setting removeads before the menu opens acts as an earlier purchase. After the game
        // starts at 3.1 seconds and is restarted, four more seconds must show neither a banner nor
        // an interstitial.
        PlayerPrefs.SetInt("removeads", 5);
        Open("Menu");
        Do("call Play StartGame", "wait 3.1");
        GameManager.Instance.Game_Restart();
        Do("wait 4");
        Assert.False(ReklamScript.bannerShown);
        Assert.Equal(0, ReklamScript.interstitialsShown);
    }

    [Fact]
    public void ScreenIsSetAndCameraKeepsTheNativeAspect()
    {
        // The aspect is read before the menu sets the screen to 800 by 500, and the camera must
        // keep that earlier ratio rather than 800/500 = 1.6.
        float native = (float)Screen.width / Screen.height;
        Open("Menu");
        Assert.Equal((800, 500, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal(native, Camera.main.aspect);
    }
}
