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
        Run("frames 40", "press MenuManager." + button, "press MenuManager." + (button == "GoData" ? "GoConfig" : "GoData"), "frames 5");
        Assert.True(Loaded("Menu"));
        Run("frames 40");
        Assert.Equal(new[] { scene }, SceneManager.loaded);
    }
}
