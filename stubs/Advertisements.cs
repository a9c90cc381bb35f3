// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements; not the SDK): no ad network is reached.
// An ad is ready one second of frame time after Initialize; Show prints the placement and reports the
// result in the next frame, when the ad has played: Finished, or what UNITY_ADS_RESULT names (Skipped,
// Failed).
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static float readyAt;

        static readonly ShowResult result = Enum.Parse<ShowResult>(Environment.GetEnvironmentVariable("UNITY_ADS_RESULT") ?? "Finished");

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            readyAt = Host.time + 1;
            Console.WriteLine("Unity Ads initialized");
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && Host.time >= readyAt;
        }

        public static void Show(ShowOptions options)
        {
            Show("rewardedVideo", options);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads show " + placementId);
            Host.StartCoroutine(null, Played(options));
        }

        static IEnumerator Played(ShowOptions options)
        {
            yield return null;
            Console.WriteLine("Unity Ads result " + result);
            options.resultCallback(result);
        }
    }
}
