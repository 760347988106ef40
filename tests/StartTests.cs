/*
 * Drives the Title and Menu scenes through script lines passed to Host and checks the fade overlay
 * and which scenes stay loaded: a tap leaves Title for Menu, each menu button loads one scene, and
 * presses during a fade are dropped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : AppTest
{
    [Fact]
    public void Title_fades_in_then_a_touch_goes_to_the_menu()
    {
        Host.Load("Title");
        Run("frames 40");
        Assert.Equal(0f, Find<Image>("Overlay").color.a);
        Run("tap 540 960", "frames 40");
        Assert.True(Loaded("Menu"));
        Assert.False(Loaded("Title"));
    }

    [Theory]
    [InlineData("GoPhoto", "Capture")]
    [InlineData("GoData", "Photo_View")]
    [InlineData("GoConfig", "Config")]
    public void Menu_buttons_fade_to_their_scene_and_a_second_press_is_ignored(string button, string scene)
    {
        Host.Load("Menu");
        // The second press names a different button (GoConfig when the first is GoData, else
        // GoData), so the exact scene list checked later shows whether it was dropped.
        Run("frames 40", "press MenuManager." + button, "press MenuManager." + (button == "GoData" ? "GoConfig" : "GoData"), "frames 5");
        Assert.True(Loaded("Menu"));
        Run("frames 40");
        Assert.Equal(new[] { scene }, SceneManager.loaded);
    }

    [Fact]
    public void A_press_while_the_scene_fades_in_is_ignored_and_the_fade_out_ends_on_a_shown_black_overlay()
    {
        Host.Load("Menu");
        // Five frames in, the fade-in is still running, so this press is expected to load nothing.
        Run("frames 5", "press MenuManager.GoPhoto", "frames 40");
        Assert.Equal(new[] { "Menu" }, SceneManager.loaded);
        var overlay = Find<Image>("Overlay");
        Assert.False(overlay.gameObject.activeSelf);
        Run("press MenuManager.GoPhoto", "frames 40");
        Assert.Equal(new[] { "Capture" }, SceneManager.loaded);
        Assert.True(overlay.gameObject.activeSelf);
        Assert.Equal(new Color(0, 0, 0, 1), overlay.color);
    }
}
