/*
 * Drives the console player through scripted taps, backs and frames, and checks which ads each
 * step reports: the banner once the policy is accepted, the Unity interstitial on some moves and
 * backs, the NorvaRixAdsCanvas and icon between them, and the clicks the server counts for the ad
 * id. Step N is the output of the N-th command in the script, counting from 1.
 */
using System.Collections.Generic;
using Xunit;

// Both tests count the clicks that reach the server stand-in, so they run one after the other.
public class AdTests
{
    /// <summary>
    /// Reads under a lock on the dictionary itself and gives 0 while no click is recorded; each
    /// test compares against the value it read before playing, so clicks from earlier plays do not
    /// count.
    /// </summary>
    static int Clicks()
    {
        lock (Servers.Clicks)
        {
            return Servers.Clicks.GetValueOrDefault("YOUR_NORVARIX_ID");
        }
    }

    [Fact]
    public void InterstitialEveryOtherMoveAndBackAlternatesWithTheNorvaRixAd()
    {
        int clicks = Clicks();
        string[] steps = Session.Play("frames 2\ntap PrivacyPolicyWindow ApplyPolicy\nframes 1\ntap Menu start\nframes 60\n"
            + "tap Select object_1\nframes 1\ntap LawnMower restart\ntap LawnMower restart\nframes 1\nback\nframes 1\nback\nframes 1\n"
            + "tap Menu start\nback\nframes 1\nshow NorvaRixAdsCanvas(Clone)/Panel/BodyPanel/Header/headerText\ntap NorvaRixAdsCanvas(Clone) onClose\n"
            + "tap Menu start\nback\nframes 1\ntap Menu start\nback\nframes 1\ntap NorvaRixAdsCanvas(Clone) onDownload\n"
            + "banner\ntap Reclama ShowBanner\nbanner\n");

        Assert.Contains("Banner YOUR_ADMOB_BANNER_ID load at Bottom", steps[2]);
        Assert.Contains("Banner loaded and shown", steps[3]);
        // The interstitial is expected on steps 6, 9, 13 and 21 and absent on 4, 8, 11, 16 and 24,
        // so only every other restart or back shows it; after the backs at 16 and 24, steps 18, 19
        // and 26 work the NorvaRixAdsCanvas instead.
        Assert.DoesNotContain("Unity Ads show", steps[4]);
        Assert.Contains("Unity Ads show intersitialVideo", steps[6]);
        Assert.Contains("Scene Game_Screen", steps[7]);
        Assert.DoesNotContain("Unity Ads show", steps[8]);
        Assert.Contains("Unity Ads show intersitialVideo", steps[9]);
        Assert.DoesNotContain("Unity Ads show", steps[11]);
        Assert.Contains("Scene Selection_Screen", steps[11]);
        Assert.Contains("Unity Ads show intersitialVideo", steps[13]);
        Assert.Contains("Scene Start_Screen", steps[14]);
        Assert.DoesNotContain("Unity Ads show", steps[16]);
        Assert.Contains("text \"Garden Puzzle\"", steps[18]);
        Assert.Contains("Scene Start_Screen", steps[19]);
        Assert.Contains("Unity Ads show intersitialVideo", steps[21]);
        Assert.DoesNotContain("Unity Ads show", steps[24]);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.garden", steps[26]);
        Assert.Contains("Scene Start_Screen", steps[26]);
        Assert.Equal(clicks + 1, Clicks());
        Assert.DoesNotContain("Analytics Баннер", steps[27]);
        Assert.Contains("Analytics Баннер Клик=Start_Screen", steps[29]);

        // In a fresh data folder, step 5 is the frame after the lawn is picked: the interstitial
        // reports Failed and Game_Screen still loads.
        steps = Session.Play("frames 2\ntap Menu start\nframes 60\ntap Select object_1\nframes 1\n", setting: "UNITY_ADS_RESULT=Failed");

        Assert.Contains("Unity Ads result Failed", steps[5]);
        Assert.Contains("Scene Game_Screen", steps[5]);
    }

    [Fact]
    public void NorvaRixIconOpensTheAdsGameAndReportsTheClick()
    {
        int clicks = Clicks();
        string[] steps = Session.Play("frames 4\nshow IconPlace/NorvaRixAdsIcon\ntap IconPlace/NorvaRixAdsIcon onClick\n");

        // Both anchors at (1, 1) pin the icon to the top-right corner, and the anchored position
        // puts its pivot 90 units left of and 90 below that corner.
        Assert.Contains("anchorMin (1.00, 1.00), anchorMax (1.00, 1.00)", steps[2]);
        Assert.Contains("anchoredPosition (-90.00, -90.00)", steps[2]);
        Assert.Contains("Image: sprite sprite 4x4", steps[2]);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.garden", steps[3]);
        Assert.Equal(clicks + 1, Clicks());
    }
}
