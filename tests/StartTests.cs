/*
 * Plays the opening of the game through the console player and checks each part of it. It covers
 * start screen text in the phone's language, canvas scaling, loading, retrying and accepting the
 * privacy policy, the start screen buttons and back, and the rating dialog. Tests that start their
 * own server choose which hosts it answers, and that is how a policy request is made to fail.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootShowsTheStartScreenInThePhonesLanguage()
    {
        string[] steps = Session.Play("frames 1\nshow PolicyEnterText\nshow StartText\nshow ApplyText\nshow Canvas\ntap Menu rate\nframes 1\nshow fon_rate\n", lang: "ru_RU.UTF-8");

        Assert.Contains("Scene Start_Screen", steps[1]);
        Assert.Contains("text \"Загрузка...\"", steps[2]);
        Assert.Contains("text \"СТАРТ\"", steps[3]);
        Assert.Contains("text \"ПРИНЯТЬ\"", steps[4]);
        // The comma after 1 keeps the check from matching a scale factor such as 1.25. With
        // SCREEN_SIZE=720x960 the factor becomes 0.75.
        Assert.Contains("scaleFactor 1,", steps[5]);
        Assert.Contains("sprite bcg2", steps[8]);

        steps = Session.Play("frames 2\nshow Canvas\n", setting: "SCREEN_SIZE=720x960");

        Assert.Contains("scaleFactor 0.75,", steps[2]);
    }

    [Fact]
    public void PrivacyWindowLoadsThePolicyAndIsAcceptedOnce()
    {
        string data = Session.NewDataFolder();
        string[] steps = Session.Play("frames 1\nshow Policy\nshow PolicyEnterText\nshow PolicyText\nshow Apply\n"
            + "tap PrivacyPolicyWindow CheckBoxChanged\nshow Apply\ntap PrivacyPolicyWindow ApplyPolicy\nshow PrivacyPolicyWindow\n", data);

        // Apply is shown but stays disabled until the checkbox is toggled, and accepting starts
        // the banner. A second play on the same data loads the banner in the boot frame and keeps
        // the window closed.
        Assert.Contains("Policy: active False", steps[2]);
        Assert.Contains("text \"I accept the privacy policy\"", steps[3]);
        Assert.Contains("No personal data is sold.", steps[4]);
        Assert.Contains("Apply: active True", steps[5]);
        Assert.Contains("interactable False", steps[5]);
        Assert.Contains("interactable True", steps[7]);
        Assert.Contains("Banner YOUR_ADMOB_BANNER_ID load at Bottom", steps[8]);
        Assert.Contains("PrivacyPolicyWindow: active False", steps[9]);

        steps = Session.Play("frames 1\nshow PrivacyPolicyWindow\n", data);

        Assert.Contains("Banner YOUR_ADMOB_BANNER_ID load at Bottom", steps[1]);
        Assert.Contains("PrivacyPolicyWindow: active False", steps[2]);
    }

    [Fact]
    public void PrivacyWindowTurnsToTheNextServerWhenOneIsDown()
    {
        int port = Session.StartServer(new[] { "www.norvarix.me", "privacy-text.example" });

        // With only these two hosts answered, a request in the first three frames fails with 502
        // and the policy text still loads.
        string[] steps = Session.Play("frames 3\nshow PolicyText\nshow Apply\n", port: port);

        Assert.Contains("WWW Error: 502 Bad Gateway", steps[1]);
        Assert.Contains("No personal data is sold.", steps[2]);
        Assert.Contains("Apply: active True", steps[3]);
    }

    [Fact]
    public void PrivacyWindowShowsTheLostConnectionAndRetriesEveryServer()
    {
        int port = Session.StartServer(new[] { "www.norvarix.me" });

        string[] steps = Session.Play("frames 3\nshow PolicyEnterText\nshow Check\ntap PrivacyPolicyWindow CheckConnection\nframes 3\nshow PolicyEnterText\n", port: port);

        // Splitting on the message and subtracting one counts how often it occurs. Both the boot
        // and the retry after CheckConnection must fail exactly twice before No internet
        // connection shows.
        Assert.Equal(2, steps[1].Split("WWW Error: 502").Length - 1);
        Assert.Contains("text \"No internet connection\"", steps[2]);
        Assert.Contains("Check: active True", steps[3]);
        Assert.Equal(2, (steps[4] + steps[5]).Split("WWW Error: 502").Length - 1);
        Assert.Contains("text \"No internet connection\"", steps[6]);

        // With OFFLINE=1 no request reaches the server at all, yet the same message appears.
        steps = Session.Play("frames 3\nshow PolicyEnterText\ntap PrivacyPolicyWindow CheckConnection\nframes 3\nshow PolicyEnterText\n", port: port, setting: "OFFLINE=1");

        Assert.DoesNotContain("WWW Error: 502", string.Join("\n", steps));
        Assert.Contains("text \"No internet connection\"", steps[2]);
        Assert.Contains("text \"No internet connection\"", steps[5]);
    }

    [Fact]
    public void StartScreenButtonsAndBack()
    {
        // The first back closes the rating dialog and the second, on the start screen, quits. The
        // player prints nothing after Application.Quit, so the output splits into eight steps and
        // the final show Menu gets none.
        string[] steps = Session.Play("frames 2\ntap Menu more_games\ntap Menu vk\ntap Menu rate\nback\nshow fon_rate\nback\nshow Menu\n");

        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=DEVELOPER_ID", steps[2]);
        Assert.Contains("OpenURL https://social.example/gamegroup", steps[3]);
        Assert.Contains("Analytics Кнопка_Оценить(StartScreen)", steps[4]);
        Assert.Contains("fon_rate: active False", steps[6]);
        Assert.Contains("Application.Quit", steps[7]);
        Assert.Equal(8, steps.Length);
    }

    [Fact]
    public void RatingDialogSendsALowRatingOpensTheStoreForAHighOneAndCancels()
    {
        string[] steps = Session.Play("frames 2\ntap Menu rate\ntap fon_rate star_2\nshow star_2\nshow star_3\nshow InputField\n"
            + "tap fon_rate send\nframes 50\nshow fon_rate\nshow star_2\n"
            + "tap Menu rate\ntap fon_rate star_45\nshow fon_rate\ntap Menu rate\ntap fon_rate cancel\nshow fon_rate\n");

        // A low star (star_2) is pressed down, rises from y 20 to 180, opens an empty input field
        // and is reset after sending. star_45 opens the store page and cancel logs Оценка_закрыть,
        // and each of the three closes the dialog.
        Assert.Contains("anchoredPosition (-85.00, 180.00)", steps[4]);
        Assert.Contains("sprite star_down", steps[4]);
        Assert.Contains("sprite star_up", steps[5]);
        Assert.Contains("InputField: text \"\", enabled True", steps[6]);
        Assert.Contains("Toast: Message sent", steps[8]);
        Assert.Contains("fon_rate: active False", steps[9]);
        Assert.Contains("anchoredPosition (-85.00, 20.00)", steps[10]);
        Assert.Contains("sprite star_up", steps[10]);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.lawn", steps[12]);
        Assert.Contains("fon_rate: active False", steps[13]);
        Assert.Contains("Analytics Оценка_закрыть", steps[15]);
        Assert.Contains("fon_rate: active False", steps[16]);
    }
}
