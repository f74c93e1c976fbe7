/*
 * Checks main-menu navigation and star rewards through simulated clicks and key presses on a
 * HostRun. The first test walks the bottom tabs, the challenge and scan panels, the back button,
 * the Escape key and the exit panel, checking which panels are active after each step. The second
 * claims every star reward in turn and then tries one more with none left. Both tests set
 * tutorialstep to 13 before navigating.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MenuTests
{
    [Fact]
    public void TabsBackKeyAndExitPanelNavigateTheMenu()
    {
        using var run = new HostRun();
        run.Start();
        MainUIManager ui = MainUIManager.Instance;
        int max = GameController.GetInstance().GlobalModel.GetMaxStarNum();
        // The star label is colour-tagged, with zero stars earned, then the maximum padded to
        // three digits; for example 45 shows as 045.
        Assert.Equal("[FBB71D]0[FFFFFF]/" + max.ToString("D3"), GameObject.Find("main_page_challenge_star").GetComponent<UILabel>().text);
        GameContext.Instance.tutorialstep = 13;

        run.Do("click main_page_ballbutton");
        Assert.True(ui.panelBall.active);
        Assert.False(ui.panelPlay.active);
        // The selected tab's background switches to the other sprite name, while the remaining
        // tabs keep mainbutton.
        Assert.Equal("mainbuttoy", ui.Tabs[1].GetComponent<MainButton>().buttonBg.spriteName);
        Assert.Equal("mainbutton", ui.Tabs[2].GetComponent<MainButton>().buttonBg.spriteName);
        run.Do("click main_page_optionbutton");
        Assert.True(ui.panelOption.active && !ui.panelBall.active);
        run.Do("click main_page_playbutton");
        Assert.True(ui.panelPlay.active && !ui.panelOption.active);

        run.Do("click main_page_challenge");
        Assert.True(ui.panelChallenge.active && ui.btnBack.active && !ui.BottomBar.active);
        run.Do("click main_page_backbutton");
        Assert.True(ui.panelPlay.active && !ui.panelChallenge.active && !ui.btnBack.active);
        run.Do("click main_page_challenge");
        // Escape on an open sub-panel closes only that panel and does not show the exit prompt; on
        // the plain play page it opens the exit panel.
        run.Do("key Escape");
        Assert.True(ui.panelPlay.active && !ui.panelChallenge.active && !ui.panelExit.active);
        run.Do("click main_page_levelbutton");
        run.Do("click scan_level_campanel");
        run.Do("key Escape");
        Assert.True(ui.panelScanLevel.active && !ui.panelScan.active);
        run.Do("click level_backbutton");
        Assert.True(ui.panelPlay.active && ui.BottomBar.active && !ui.panelScanLevel.active);

        run.Do("key Escape");
        Assert.True(ui.panelExit.active);
        run.Do("click exit_panel_no");
        Assert.False(ui.panelExit.active);
        Assert.Contains("platform: MoreGames", run.Do("click main_page_moregamebutton"));
        Assert.Null(GameObject.Find("main_page_moregame_red"));
        run.Do("key Escape");
        // Confirming exit makes Execute return false and sets the quit request.
        Assert.False(run.Host.Execute("click exit_panel_yes"));
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void EveryStarRewardIsClaimedInTurnAndNoneLeftThrowsNothing()
    {
        using var run = new HostRun();
        run.Start();
        ModelTest m = GameController.GetInstance().GlobalModel;
        foreach (var c in m.GetChallengeMaps()) { c.star1_get = c.star2_get = c.star3_get = true; m.model.InsertOrUpdate(c); }
        GameContext.Instance.tutorialstep = 13;
        run.Do("click main_page_challenge");
        string log = "";
        // With every star earned, seven claim-and-OK rounds total 24 star rewards and unlock
        // skill_02 and ball_03.
        for (int i = 0; i < 7; i++) log += run.Do("click challenge_reward_icon") + run.Do("click reward_okbutton");
        Assert.Equal(24, GameContext.Instance.star_reward_num);
        Assert.True(GameContext.Instance.skill_02_unlock && m.GetBallInfo("ball_03").unlock);
        // After a restart, one more claim with nothing left must keep the panel open and log no
        // exception.
        log += run.Start() + run.Do("click main_page_playbutton") + run.Do("click main_page_challenge") + run.Do("click challenge_reward_icon");
        Assert.True(MainUIManager.Instance.panelChallenge.active);
        Assert.DoesNotContain("Exception", log);
    }
}
