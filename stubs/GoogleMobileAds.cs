// Stand-in for the AdMob SDK's API types that the vendored files in src/GoogleMobileAds and the game use
// (GoogleMobileAds.Api; not the SDK): no ad network is reached. A banner prints its loads, shows and
// hides, and raises OnAdLoaded one frame after LoadAd; the player's tap on a banner on screen raises
// OnAdLeavingApplication.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
        static readonly List<BannerView> banners = new List<BannerView>();
        readonly string adUnitId;
        readonly AdPosition position;
        bool loaded;
        bool hidden;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
            banners.Add(this);
        }

        /// <summary>
        /// The user's tap on the last banner that is loaded and not hidden, which leaves the app; false
        /// when none is on screen.
        /// </summary>
        public static bool Tap()
        {
            BannerView banner = banners.LastOrDefault(b => b.loaded && !b.hidden);
            if (banner == null) return false;
            if (banner.OnAdLeavingApplication != null) banner.OnAdLeavingApplication(banner, EventArgs.Empty);
            return true;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Banner " + adUnitId + " load at " + position);
            Host.StartCoroutine(null, Loaded());
        }

        IEnumerator Loaded()
        {
            yield return null;
            loaded = true;
            Console.WriteLine("Banner loaded and shown");
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            hidden = false;
            Console.WriteLine("Banner show");
        }

        public void Hide()
        {
            hidden = true;
            Console.WriteLine("Banner hide");
        }
    }
}
