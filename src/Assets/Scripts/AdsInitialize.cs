/*
 * Sets the Android app key and initializes interstitials at start. It then offers calls that show
 * interstitials, show 320x50 banners or hide banners, and logs each of them to Analytics.instance.
 */
using UnityEngine;


public class AdsInitialize : MonoBehaviour
{
    [SerializeField]
    private string _appKey;

    void Start()
    {
        AdinCube.SetAndroidAppKey(_appKey);
        AdinCube.Interstitial.Init();
    }

    private void RequestBanner(AdinCube.Banner.Position bannerPosition)
    {
        AdinCube.Banner.Load(AdinCube.Banner.Size.Banner320_50, bannerPosition);
    }

    public void Show()
    {
        AdinCube.Interstitial.Show();
        Analytics.instance.LogEvent("ShowAds");
    }

    public void ShowBanner(AdinCube.Banner.Position bannerPosition)
    {
        // The banner is loaded at the given position before it is shown there.
        RequestBanner(bannerPosition);
        AdinCube.Banner.Show(AdinCube.Banner.Size.Banner320_50, bannerPosition);

        Analytics.instance.LogEvent("ShowBanner");
        Debug.Log("Show Banner");
    }

    public void HideBanner()
    {
        AdinCube.Banner.Hide();
        Analytics.instance.LogEvent("HideBanner");
    }
}
