/*
 * Checks the Config scene and the screens it opens. Open loads Config, waits 40 frames, presses
 * one Add_ button and gives the sub-screen two frames, after which both scenes are loaded. The
 * tests then cover scene stacking, the guards on repeated link presses, web view margins, the
 * aspect keeper and the screen-size readout.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ConfigTests : AppTest
{
    static void Open(string screen)
    {
        Host.Load("Config");
        Run("frames 40", "press Config.Add_" + screen, "frames 2");
    }

    [Fact]
    public void Each_Add_opens_its_sub_screen_over_Config_until_Close_and_GoMenu_goes_to_the_menu()
    {
        // Each button name is paired with the scene it adds. Close must unload only that scene and
        // remove its Close object, leaving Config alone.
        foreach (var (button, scene) in new[] { ("User_data", "Config_User_Data"), ("Subscription", "Config_Subscription"), ("Help", "Config_Help"),
            ("Ver", "Config_ver"), ("Rule", "Config_Rule"), ("Policy", "Config_Policy"), ("Inquiry", "Config_Inquiry") })
        {
            Open(button);
            Assert.Equal(new[] { "Config", scene }, SceneManager.loaded);
            Run("press Close.Close");
            Assert.Equal(new[] { "Config" }, SceneManager.loaded);
            Assert.DoesNotContain(Player.objects, o => o.name == "Close");
        }
        Run("press Config.GoMenu", "frames 40");
        Assert.Equal(new[] { "Menu" }, SceneManager.loaded);
    }

    [Fact]
    public void WebOpen_opens_its_URL_and_ignores_a_second_press_within_a_second_and_a_half()
    {
        Open("Policy");
        // The test clears openedURL so that a refused press reads as null. 80 frames must fall
        // inside the 1.5-second guard and 100 frames beyond it, which holds for a frame step
        // between 15 and 18.75 milliseconds.
        Run("press WebOpen.OpenUrl");
        Assert.Equal("https://example.com/policy", Application.openedURL);
        Application.openedURL = null;
        Run("frames 80", "press WebOpen.OpenUrl");
        Assert.Null(Application.openedURL);
        Run("frames 20", "press WebOpen.OpenUrl");
        Assert.Equal("https://example.com/policy", Application.openedURL);
    }

    [Fact]
    public void MailOpen_opens_a_mail_with_an_encoded_subject_and_body_once_per_second_and_a_half()
    {
        Open("Inquiry");
        Run("press MailOpen.OpenMailer");
        // The mailto URL splits into address, subject and body. The body must be percent-encoded,
        // so no raw newline may appear before it is unescaped.
        string[] url = Application.openedURL.Split(new[] { '?', '&' });
        Assert.Equal(new[] { "mailto:support@example.com", "subject=Inquiry" }, url[..2]);
        Assert.DoesNotContain('\n', url[2]);
        string body = Uri.UnescapeDataString(url[2]);
        var mail = Find<MailOpen>("MailOpen");
        // Expected body: the top text, three newlines, the caution text, then device, OS, version
        // and language lines padded to one column.
        Assert.Equal("body=" + mail.top_text + "\n\n\n" + mail.caution_text + "\n\nDevice   : " + SystemInfo.deviceModel + "\nOS       : " + SystemInfo.operatingSystem
            + "\nVer      : 1.0.0\nLanguage : " + Application.systemLanguage + "\n", body);
        Application.openedURL = null;
        Run("frames 80", "press MailOpen.OpenMailer");
        Assert.Null(Application.openedURL);
        Run("frames 20", "press MailOpen.OpenMailer");
        Assert.NotNull(Application.openedURL);
    }

    [Fact]
    public void WebView_sizes_its_margins_from_the_screen_and_shows_its_URL()
    {
        Open("Help");
        var web = Find<WebViewObject>("WebView");
        Assert.True(web.initialized);
        // On a 1080-wide screen the margins are 200, 100, 200, 500; at 720 wide the left margin
        // drops to 20.
        Assert.Equal(new[] { 200, 100, 200, 500 }, web.margins);
        Assert.Equal("https://example.com/help", web.url);
        Assert.True(web.visible);

        Screen.width = 720;
        Open("Rule");
        Assert.Equal(20, Find<WebViewObject>("WebView").margins[0]);
    }

    [Fact]
    public void Aspect_Keeper_letterboxes_a_narrower_target_and_shrinks_a_wider_one()
    {
        Host.Load("Empty");
        var camera = new GameObject("Camera").AddComponent<Camera>();
        var keeper = camera.gameObject.AddComponent<Aspect_Keeper>();
        Host.Set(keeper, "targetCamera", camera);
        Host.Set(keeper, "aspect", new Vector2(9, 32));
        // On a 9:16 screen such as the 1080 by 1920 one CHECK_SCREEN reports, a 9:32 target is
        // half as wide. So the rect is 0.5 wide, full height and centred at x 0.25.
        Run("frames 1");
        Assert.Equal(new Rect(0.25f, 0, 0.5f, 1), camera.rect);

        // A 9:8 target is wider than the screen, so full width is kept and the height shrinks
        // inside the band that Y and H give, to 0.4 high at y 0.35.
        Host.Set(keeper, "aspect", new Vector2(9, 8));
        Host.Set(keeper, "Y", 0.2f);
        Host.Set(keeper, "H", 0.8f);
        keeper.Apply();
        Assert.Equal(0.4f, camera.rect.height, 5);
        Assert.Equal(0.35f, camera.rect.y, 5);
        Assert.Equal((0f, 1f), (camera.rect.x, camera.rect.width));
    }

    [Fact]
    public void CHECK_SCREEN_shows_the_screen_size()
    {
        Open("Ver");
        // The text is w: and the width, then h: and the height, with no space between them.
        Assert.Equal("w:1080h:1920", Find<Text>("CHECK_SCREEN").text);
    }
}
