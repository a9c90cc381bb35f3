/*
 * Plays whole sessions through the console player and checks the game's screens: unlocking a
 * locked lawn with a rewarded video, mowing every cell to reach the finish window, when the rating
 * prompt opens, and sharing the screenshot. Plays given the same data folder share what the player
 * saved there, so an unlock or a rating outlives its session.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class GameTests
{
    [Fact]
    public void SelectionScreenUnlocksALockedLawnByTheVideoOnly()
    {
        string data = Session.NewDataFolder();
        // Before the 50 frames the video is not ready, so Yes at step 5 only shows a toast. After
        // them, Yes at step 10 plays the video, step 11 (the next frame) reports it finished, and
        // the lock is hidden.
        string[] steps = Session.Play("frames 2\ntap Menu start\ntap Select object_4\nshow ADV\ntap Select Yes\ntap Select No\nshow ADV\n"
            + "frames 50\ntap Select object_4\ntap Select Yes\nframes 1\nshow lock_4\nshow ADV\n", data);

        Assert.Contains("Scene Selection_Screen", steps[2]);
        Assert.Contains("ADV: active True", steps[4]);
        Assert.Contains("Toast: Advertising is loading...", steps[5]);
        Assert.DoesNotContain("Unity Ads show", steps[5]);
        Assert.Contains("ADV: active False", steps[7]);
        Assert.Contains("Unity Ads show rewardedVideo", steps[10]);
        Assert.Contains("Analytics Видеореклама Финиш=Элемент_4", steps[11]);
        Assert.Contains("Image: sprite none, enabled False", steps[12]);
        Assert.Contains("ADV: active False", steps[13]);

        // On the same data folder lock_4 is already disabled at boot, and picking lawn 4 records
        // the choice and shows its gamescreen4_2 mask.
        steps = Session.Play("frames 2\ntap Menu start\nframes 1\nshow lock_4\ntap Select object_4\nframes 1\nshow Mask\n", data);

        Assert.Contains("enabled False", steps[4]);
        Assert.Contains("Analytics ВыборКонтента Трава=Элемент_4", steps[5]);
        Assert.Contains("sprite gamescreen4_2", steps[7]);

        data = Session.NewDataFolder();
        string video = "frames 2\ntap Menu start\nframes 60\ntap Select object_3\ntap Select Yes\nframes 1\nshow lock_3\nshow ADV\n";
        // A failed video keeps the lock and the ADV dialog and writes no PlayerPrefs.txt. A
        // skipped one, on the same folder, still unlocks lawn 3 and saves the unlock to that file.
        steps = Session.Play(video, data, setting: "UNITY_ADS_RESULT=Failed");

        Assert.Contains("Unity Ads result Failed", steps[6]);
        Assert.Contains("Image: sprite none, enabled True", steps[7]);
        Assert.Contains("ADV: active True", steps[8]);
        Assert.False(File.Exists(Path.Combine(data, "PlayerPrefs.txt")));

        steps = Session.Play(video, data, setting: "UNITY_ADS_RESULT=Skipped");

        Assert.Contains("Analytics Видеореклама Пропуск=Элемент_3", steps[6]);
        Assert.Contains("Image: sprite none, enabled False", steps[7]);
        Assert.Contains("ADV: active False", steps[8]);
        Assert.Contains("unlock_object_3\ts:True", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }

    [Fact]
    public void MowingTheWholeLawnOpensTheFinishWindow()
    {
        string[] steps = Session.Play("frames 2\ntap Menu start\ntap Select object_1\nframes 1\nshow Mask\nshow Mask_2\n"
            + "tap LawnMower click_down\nshow image1_0\nshow SteamMobile\n" + Session.MowAll
            + "show finish_wind\nshow SteamMobile\nshow Canvas/Mask/fon_maska_1(Clone)\ntap LawnMower restart\nframes 1\nshow finish_wind\n");

        Assert.Contains("sprite gamescreen1_2", steps[5]);
        Assert.Contains("sprite gamescreen1_1", steps[6]);
        Assert.Contains("SpriteRenderer: sprite none, enabled True", steps[8]);
        Assert.Contains("startLifetime 6", steps[9]);
        // Collects each output line that is exactly False followed by a number. Comparing the
        // sorted sequences with 0 to 46 fails on a missing cell, an extra one or a duplicate. The
        // \r? accepts CRLF line ends.
        string[] cells = Regex.Matches(string.Join("\n", steps), @"^False(\d+)\r?$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(Enumerable.Range(0, 47).Select(i => i.ToString()).OrderBy(c => c), cells.OrderBy(c => c));
        // The last six steps belong to the six commands after MowAll. The reload after restart may
        // print in the restart step or in the next frame's step, because LoadScene only takes
        // effect at the end of a frame.
        Assert.Contains("finish_wind: active True", steps[steps.Length - 6]);
        Assert.Contains("startLifetime 1", steps[steps.Length - 5]);
        Assert.Contains("fon_maska_1(Clone): active True", steps[steps.Length - 4]);
        Assert.Contains("Scene Game_Screen", steps[steps.Length - 3] + steps[steps.Length - 2]);
        Assert.Contains("finish_wind: active False", steps[steps.Length - 1]);
    }

    [Fact]
    public void RatingPromptOpensOnTheFourthLawnUntilALowRating()
    {
        string data = Session.NewDataFolder();
        int port = Session.StartServer(new string[0]);
        // Lawn 1 is picked three times, with a back after each, then a fourth time. In the first
        // play star_1 is the last command, so steps.Length - 2 is the show of fon_rate.
        string picks = "frames 2\ntap Menu start\n" + string.Concat(Enumerable.Repeat("tap Select object_1\nframes 1\nback\nframes 1\n", 3))
            + "tap Select object_1\nframes 1\nshow fon_rate\n";
        string[] steps = Session.Play(picks + "tap fon_rate star_1\n", data, port);

        Assert.Contains("fon_rate: active True", steps[steps.Length - 2]);

        // After that low rating, the same picks on the same data still reach Game_Screen on the
        // fourth pick (Length - 3), but fon_rate stays closed.
        steps = Session.Play(picks, data, port);

        Assert.Contains("Scene Game_Screen", steps[steps.Length - 3]);
        Assert.Contains("fon_rate: active False", steps[steps.Length - 1]);
    }

    [Fact]
    public void ShareScreenPreviewsTheScreenshotAndSendsItToEachTarget()
    {
        string data = Session.NewDataFolder();
        string[] steps = Session.Play("frames 2\ntap Menu start\ntap Select object_2\nframes 1\ntap LawnMower click_down\n" + Session.MowAll
            + "tap LawnMower btn_share\nframes 2\nshow ScreenShot\ntap Share share_choice\ntap Share inst_choice\ntap Share vk_choice\ntap Share fb_choice\n", data);

        byte[] png = File.ReadAllBytes(Path.Combine(data, "My lawn"));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        // Bytes 16 to 23 of a PNG are the IHDR width and height as big-endian 32-bit numbers:
        // 0x2D0 = 720 and 0x400 = 1024, the same size the preview reports at Length - 5.
        Assert.Equal(new byte[] { 0, 0, 2, 208, 0, 0, 4, 0 }, png.Skip(16).Take(8));
        Assert.Contains("Scene Share_Screen", steps[steps.Length - 6]);
        Assert.Contains("Image: sprite sprite 720x1024", steps[steps.Length - 5]);
        // Each share target gets this same intent with the screenshot's file URI in the data
        // folder. share_choice sends it unchanged, and the other three add one setPackage each.
        string intent = "startActivity android.content.Intent {setAction(android.content.Intent.ACTION_SEND); "
            + "putExtra(android.content.Intent.EXTRA_TEXT, My lawn with Lawnmower: writing on grass #Norvarix); "
            + "putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri(file://" + data + "/My lawn)); setType(image/jpeg)";
        Assert.Contains(intent + "}", steps[steps.Length - 4]);
        Assert.Contains(intent + "; setPackage(com.instagram.android)}", steps[steps.Length - 3]);
        Assert.Contains(intent + "; setPackage(com.vkontakte.android)}", steps[steps.Length - 2]);
        Assert.Contains(intent + "; setPackage(com.facebook.android)}", steps[steps.Length - 1]);
    }
}
