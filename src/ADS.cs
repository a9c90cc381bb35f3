/*
 * Keeps one ad controller alive across scenes. It shows an AdMob banner, puts Unity Ads
 * interstitials or NorvaRixAds house ads between scene changes, and logs ad events to Firebase
 * Analytics. Scene changes go through Show or ShowBack, which store the target in the static
 * nextScene. They then either load it at once or show an ad, and the ad's callback
 * (HandleShowResultInter or NorvaRixListener.onClose) loads it. The static countADS limits ads to
 * at most every other transition.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class ADS : MonoBehaviour
{
    /// <summary>
    /// Static so that the nested NorvaRixListener and the ad callbacks can read the target set by
    /// the latest Show or ShowBack call.
    /// </summary>
    static string nextScene = "Start";
    public string NameParentForIcon;

    public float BannerPositionX;
    public float BannerPositionY;
    public Vector2 AnchorMin;
    public Vector2 AnchorMax;

#region AdMob
    [Header("UnityAds")]
    [Header("AdMobAds")]
    public string BannerId = "YOUR_ADMOB_BANNER_ID";
    private InterstitialAd interstitial;
    static BannerView bannerView;
    /// <summary>
    /// Counts transitions since the last ad. An ad is only tried while this is above zero.
    /// </summary>
    public static int countADS;
    public static string currentScene;
    public bool FirstLoadBannerHidden = true;
    /// <summary>
    /// Picks which network ShowBack tries first: true means Unity Ads and false means NorvaRixAds.
    /// It flips only when the preferred network actually showed an ad.
    /// </summary>
    bool isGoogleADS;
    public string InterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
#endregion

#region NorvaRix
    [Header("NorvarixAds")]
    public string NorvarixId = "YOUR_NORVARIX_ID";
#endregion

#region TestDevice
    const string TestDeviceID = "YOUR_TEST_DEVICE_ID_0";
    const string TestDeviceID1 = "YOUR_TEST_DEVICE_ID_1";
    const string TestDeviceID2 = "YOUR_TEST_DEVICE_ID_2";
    const string TestDeviceID3 = "YOUR_TEST_DEVICE_ID_3";
    const string TestDeviceID4 = "YOUR_TEST_DEVICE_ID_4";
    const string TestDeviceID5 = "YOUR_TEST_DEVICE_ID_5";
    const string TestDeviceID6 = "YOUR_TEST_DEVICE_ID_6";
    const string TestDeviceID7 = "YOUR_TEST_DEVICE_ID_7";
    const string TestDeviceID8 = "YOUR_TEST_DEVICE_ID_8";
    const string TestDeviceID9 = "YOUR_TEST_DEVICE_ID_9";
#endregion


    void Awake()
    {
        // Only one instance may exist. This object survives scene loads, so a copy placed in a
        // reloaded scene destroys itself before it can reset the shared counters.
        ADS[] instances = FindObjectsOfType<ADS>();
        if (instances.Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }

        countADS = 0;
        isGoogleADS = true;

        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // GetInt returns 0 for a missing key, so no banner is requested until the value 1 has been
        // saved.
        if (PlayerPrefs.GetInt("PrivacyPolicyApplyWindow.Appear") == 1)
        {
            RequestBanner();
        }        

        RequestNorvaRixAds();
        RequestNorvaRixIcon();

        NorvaRixAds.Listener = new NorvaRixListener();
    }


#region admob
    /// <summary>
    /// Admob ads
    /// </summary>
    public void RequestBanner()
    {
        // bannerView is only assigned here, so ShowBanner and HideBanner need this method to have
        // run first.
        bannerView = new BannerView(BannerId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().AddTestDevice(TestDeviceID).AddTestDevice(TestDeviceID1).AddTestDevice(TestDeviceID2).AddTestDevice(TestDeviceID3).AddTestDevice(TestDeviceID4).AddTestDevice(TestDeviceID5).AddTestDevice(TestDeviceID6).AddTestDevice(TestDeviceID7).AddTestDevice(TestDeviceID8).AddTestDevice(TestDeviceID9).Build();
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        bannerView.LoadAd(request);
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        // Hides only the first banner that loads. Later loads leave visibility to ShowBanner and
        // HideBanner.
        if (FirstLoadBannerHidden)
        {
            FirstLoadBannerHidden = false;
            bannerView.Hide();
        }
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        FirebaseAnalytics.LogEvent("Баннер", "Клик", SceneManager.GetActiveScene().name);
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }
#endregion

#region UnityAds

    void ShowADS()
    {
        // The scene change waits for the result callback, so the next scene loads only after the
        // ad ends. The placement name must match the one checked by IsReady.
        ShowOptions options = new ShowOptions { resultCallback = HandleShowResultInter };
        Advertisement.Show("intersitialVideo", options);
        // The parameter value joins both scene names, for example "Menu_Level1" for a move from
        // Menu to Level1.
        FirebaseAnalytics.LogEvent("МежстраничкаЮнити", "Показ", currentScene + "_" + nextScene);
    }

    void HandleShowResultInter(ShowResult result)
    {
        // Every result loads nextScene, so a skipped or failed ad never blocks the transition.
        // Only a finished view is logged.
        switch (result)
        {
            case ShowResult.Finished:
                FirebaseAnalytics.LogEvent("МежстраничкаЮнити", "Финиш", currentScene + "_" + nextScene);
                SceneManager.LoadScene(nextScene);
                break;
            case ShowResult.Skipped:
                SceneManager.LoadScene(nextScene);
                break;
            case ShowResult.Failed:
                SceneManager.LoadScene(nextScene);
                break;
        }
    }
#endregion

#region NorvaRix
    void RequestNorvaRixAds()
    {
        NorvaRixAds.LoadAd(NorvarixId, this);
    }

    void RequestNorvaRixIcon()
    {
        NorvaRixAdsIcon.LoadAd(NorvarixId, this);
    }
#endregion

    public void Show(string scene)
    {
        Debug.Log("Scene - " + scene);
        nextScene = scene;
        currentScene = SceneManager.GetActiveScene().name;

        // Starting from countADS 0, the first call loads the scene directly and sets the count to
        // 1. The next call shows the interstitial if it is ready and resets the count to 0;
        // otherwise the count grows to 2.
        if (Advertisement.IsReady("intersitialVideo") && (countADS > 0))
        {
            ShowADS();
            countADS = 0;
        }
        else
        {
            countADS++;
            SceneManager.LoadScene(nextScene);
        }
    }

    public void ShowBack(string scene)
    {
        nextScene = scene;
        currentScene = SceneManager.GetActiveScene().name;

        // The network chosen by isGoogleADS is tried first and the other one is the fallback. If
        // neither is ready, the scene loads with no ad and countADS stays the same, so the next
        // call tries again.
        if (countADS > 0)
        {
            if (isGoogleADS)
            {
                if (Advertisement.IsReady("intersitialVideo"))
                {
                    ShowADS();
                    countADS = 0;
                    isGoogleADS = !isGoogleADS;
                }
                else
                {
                    if (NorvaRixAds.IsLoaded)
                    {
                        NorvaRixAds.Show();
                        countADS = 0;
                    }
                    else
                    {
                        SceneManager.LoadScene(nextScene);
                    }
                }
            }
            else
            {
                if (NorvaRixAds.IsLoaded)
                {
                    NorvaRixAds.Show();
                    countADS = 0;
                    isGoogleADS = !isGoogleADS;
                }
                else
                {
                    if (Advertisement.IsReady("intersitialVideo"))
                    {
                        ShowADS();
                        countADS = 0;
                    }
                    else
                    {
                        SceneManager.LoadScene(nextScene);
                    }
                }
            }
        }
        else
        {
            SceneManager.LoadScene(nextScene);
            countADS++;
        }
    }


    /// <summary>
    /// Receives NorvaRixAds callbacks. Only closing matters here: it continues to the scene stored
    /// by the last Show or ShowBack call.
    /// </summary>
    public class NorvaRixListener : INorvaRixAdsListener
    {
        public NorvaRixListener() { }

        public void onClose()
        {
            SceneManager.LoadScene(nextScene);
        }

        public void onFail() { }

        public void onLoad() { }
    }
}
