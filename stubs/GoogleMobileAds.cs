// Stand-in for the AdMob SDK's API types that the vendored files in src/GoogleMobileAds and the game use
// (GoogleMobileAds.Api; not the SDK): no ad network is reached. A banner prints its loads, shows and
// hides, and raises OnAdLoaded one frame after LoadAd.
using System;
using System.Collections;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class InterstitialAd
    {
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning disable CS0067 // raised when the player taps the ad, which no phone here does
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Banner " + adUnitId + " load at " + position);
            Host.StartCoroutine(null, Loaded());
        }

        IEnumerator Loaded()
        {
            yield return null;
            Console.WriteLine("Banner loaded and shown");
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            Console.WriteLine("Banner show");
        }

        public void Hide()
        {
            Console.WriteLine("Banner hide");
        }
    }
}
