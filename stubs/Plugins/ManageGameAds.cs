// Stand-in for the ads service. No ad is fetched or shown: the banner is a flag and a log line.
using UnityEngine;

public class ManageGameAds : MonoBehaviour
{
    public static ManageGameAds control;
    public bool bannerShown;

    void Awake()
    {
        control = this;
    }

    public void ShowBanner()
    {
        bannerShown = true;
        Debug.Log("ads: banner shown");
    }

    public void HideBanner()
    {
        bannerShown = false;
        Debug.Log("ads: banner hidden");
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Only the namespace is imported by the shops; no ad service is here.</summary>
    public static class Advertisement
    {
    }
}
