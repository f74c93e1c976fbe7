/*
 * Checks that the music, sound and notification toggles and the author name set in the options
 * panel reach the game context and survive a restart. After HostRun.Start the panel is read again
 * and must show all three toggles off and the typed name.
 */
using Xunit;

[Collection("engine")]
public class OptionsTests
{
    [Fact]
    public void TogglesAndAuthorNameAreSavedAndShownAfterARestart()
    {
        using var run = new HostRun();
        run.Start();
        run.Do("click main_page_optionbutton");
        OptionUIManager op = MainUIManager.Instance.panelOption.GetComponent<OptionUIManager>();
        Assert.True(op.btnMusic.IsButtonOn && op.btnSfx.IsButtonOn && op.btnNotification.IsButtonOn);
        Assert.Contains("music stopped: " + SoundURL.BGM_MAINPAGE, run.Do("click option_musicpanel"));
        run.Do("click option_sfxpanel");
        run.Do("click option_notificationpanel");
        run.Do("type option_nameinput Zed Builder");
        Assert.False(GameContext.Instance.setting_music || GameContext.Instance.setting_sound || GameContext.Instance.setting_notify);
        Assert.Equal("Zed Builder", GameContext.Instance.author_name);
        Assert.Equal("Zed Builder", op.lbName.text);
        run.Do("click option_closebutton");
        run.Do("click main_page_optionbutton");
        Assert.True(MainUIManager.Instance.panelOption.active);

        // With music saved as off, the fresh start must log no music line.
        Assert.DoesNotContain("music:", run.Start());
        run.Do("click main_page_optionbutton");
        op = MainUIManager.Instance.panelOption.GetComponent<OptionUIManager>();
        Assert.False(op.btnMusic.IsButtonOn || op.btnSfx.IsButtonOn || op.btnNotification.IsButtonOn);
        Assert.True(op.btnMusic.labelOff.active && !op.btnMusic.labelOn.active);
        Assert.Equal("Zed Builder", op.lbName.text);
    }
}
