/*
 * Requests a banner at the top or bottom of the screen at start, then keeps showing interstitials
 * through the AdsInitialize found in the scene.
 */
using System.Collections;
using UnityEngine;

public class AddsShower : MonoBehaviour
{
    [SerializeField]
    private bool _topBanner;

    private AdsInitialize _ads;
    [SerializeField]
    private float _adsDelay = 30;
    [SerializeField]

    private float _adsRandomError = 2;

    void Start()
    {
        _ads = FindObjectOfType<AdsInitialize>();

        RequestBanner();
        StartCoroutine(ShowAds());
    }

    IEnumerator ShowAds()
    {
        // With the defaults of 30 and 2, each wait lasts between 28 and 32 seconds.
        yield return new WaitForSeconds(_adsDelay + Random.Range(-_adsRandomError, _adsRandomError));
        _ads.Show();
        // Restarting itself keeps the cycle going for as long as this object lives.
        StartCoroutine(ShowAds());
    }

    private void RequestBanner()
    {
        if (_topBanner)
        {
            ShowBanner(AdinCube.Banner.Position.Top);
        }
        else
        {
            ShowBanner(AdinCube.Banner.Position.Bottom);
        }
    }

    void ShowBanner(AdinCube.Banner.Position bannerPosition)
    {
        Debug.Log("AdsShower - Start Banner");
        _ads.ShowBanner(bannerPosition);
    }
}
