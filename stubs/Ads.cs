// Stand-ins for the ad services: each exists without any scene, shows nothing and logs what was asked.
using UnityEngine;

public class AdsController
{
    public static AdsController instance = new AdsController();
    public void ShowIntertestial() => Debug.Log("Ads: interstitial asked for");
    public void ShowBannerTL() => Debug.Log("Ads: top-left banner asked for");
}

public class AdmobScript
{
    public static AdmobScript instance = new AdmobScript();
    public void HideBannerView() => Debug.Log("Ads: banner hidden");
}

public class UnityAdsHelper
{
    public static UnityAdsHelper instance = new UnityAdsHelper();
    public void ShowAd() => Debug.Log("Ads: video ad asked for");
}
