using System.Collections.Generic;
using Xunit;

// Both tests count the clicks that reach the server stand-in, so they run one after the other.
public class AdTests
{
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
            + "tap Select object_1\nframes 1\ntap LawnMower restart\ntap LawnMower restart\nframes 1\n"
            + "back\nback\nframes 1\ntap Select object_1\nback\nframes 1\nshow NorvaRixAdsCanvas(Clone)/Panel/BodyPanel/Header/headerText\n"
            + "tap NorvaRixAdsCanvas(Clone) onClose\nback\nback\nframes 1\ntap Select object_1\nback\nframes 1\ntap NorvaRixAdsCanvas(Clone) onDownload\n");

        Assert.Contains("Banner YOUR_ADMOB_BANNER_ID load at Bottom", steps[2]);
        Assert.Contains("Banner loaded and shown", steps[3]);
        Assert.DoesNotContain("Unity Ads show", steps[4]);
        Assert.Contains("Unity Ads show intersitialVideo", steps[6]);
        Assert.Contains("Scene Game_Screen", steps[7]);
        Assert.DoesNotContain("Unity Ads show", steps[8]);
        Assert.Contains("Unity Ads show intersitialVideo", steps[9]);
        Assert.Contains("Unity Ads show intersitialVideo", steps[12]);
        Assert.Contains("Scene Selection_Screen", steps[13]);
        Assert.DoesNotContain("Unity Ads show", steps[15]);
        Assert.Contains("text \"Garden Puzzle\"", steps[17]);
        Assert.Contains("Scene Game_Screen", steps[18]);
        Assert.DoesNotContain("NorvaRixAdsCanvas", steps[19]);
        Assert.Contains("Unity Ads show intersitialVideo", steps[20]);
        Assert.DoesNotContain("Unity Ads show", steps[23]);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.garden", steps[25]);
        Assert.Equal(clicks + 1, Clicks());
    }

    [Fact]
    public void NorvaRixIconOpensTheAdsGameAndReportsTheClick()
    {
        int clicks = Clicks();
        string[] steps = Session.Play("frames 4\nshow IconPlace/NorvaRixAdsIcon\ntap IconPlace/NorvaRixAdsIcon onClick\n");

        Assert.Contains("anchorMin (1.00, 1.00), anchorMax (1.00, 1.00)", steps[2]);
        Assert.Contains("anchoredPosition (-90.00, -90.00)", steps[2]);
        Assert.Contains("Image: sprite sprite 4x4", steps[2]);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.garden", steps[3]);
        Assert.Equal(clicks + 1, Clicks());
    }
}
