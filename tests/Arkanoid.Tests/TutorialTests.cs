/*
 * Plays the tutorial from step 1 to step 13, the rate prompt after a win, and the TorteNia
 * flavour, all through HostRun and PlayTests. Progress is read from GameContext's tutorialstep,
 * and restarting in the same data folder must keep it. Most steps also press Escape to check that
 * the tutorial neither skips a step nor leaves its panel. The flavour test sets UNITY_DEVICE_MODEL
 * before the host starts and clears it afterwards, so the later restart boots the normal Main
 * scene.
 */
using System;
using System.Linq;
using jalriNor.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial, the rate prompt after a win and the TorteNia flavour, run through the host.
/// </summary>
[Collection("engine")]
public class TutorialTests
{
    /// <summary>
    /// GameContext.Instance is read again on every access.
    /// </summary>
    static GameContext Ctx { get { return GameContext.Instance; } }

    static HostRun Run()
    {
        HostRun run = new HostRun();
        run.Start();
        return run;
    }

    [Fact]
    public void TheTutorialLeadsStepByStepEscapeSkipsNothingAndItEndsWithTheOffer()
    {
        using var run = Run();
        Tutorial tu = Tutorial.Instance;
        Assert.Equal(1, Ctx.tutorialstep);
        Assert.False(tu.gameObject.active);
        run.Do("click main_page_challenge");
        Assert.True(Ctx.tutorialstep == 2 && tu.goStep2.active && !tu.goStep3.active);
        // Escape here leaves the challenge panel and step 2 in place.
        run.Do("key Escape");
        Assert.True(MainUIManager.Instance.panelChallenge.active && tu.goStep2.active);
        run.Do("click challenge_01");
        Assert.True(Ctx.tutorialstep == 3 && tu.goStep3.active && !tu.goStep2.active);
        run.Do("key Escape");
        Assert.True(MainUIManager.Instance.panelLevelInfo.active);
        run.Do("click level_entry_playpanel");
        Assert.Equal(4, Ctx.tutorialstep);
        // Six seconds let the level load and show the finger hint before the skill hint appears.
        run.Do("wait 6");
        TutorialGame tg = TutorialGame.Instance;
        Assert.True(tg.goFinger.active && !tg.goSkill.active);
        run.Do("key Escape");
        // Escape while the hint shows keeps the game playing.
        Assert.True(tg.IsShowing() && GameManager.GetInstance().IsPlaying());
        run.Do("drag TouchArrow 0 0");
        // Launching the ball jumps the tutorial to step 10 and hides the hint.
        Assert.True(Ctx.tutorialstep == 10 && !tg.IsShowing());

        LoadingPanel.Instance.ShowLoading("Main");
        run.Do("wait 6");
        run.Do("click main_page_addbutton_ball");
        // Main was reloaded, so the Tutorial instance is read again.
        tu = Tutorial.Instance;
        Assert.True(Ctx.tutorialstep == 11 && tu.goBall.active);
        run.Do("key Escape");
        Assert.True(tu.goBall.active && !MainUIManager.Instance.panelExit.active);
        run.Do("click tutorial_panel/ball_button_01/ball_01/ball2_xuan");
        run.Do("click tutorial_panel/ball_button_01/ball2_extra/ball2_producepanel/ball2_producebutton");
        run.Do("click tutorial_panel/ball_produce_01/ball2_producing");
        run.Do("click tutorial_panel/ball_produce_01/ball2_finish/ball2_finish_button");
        // The four clicks walk the ball production panels in order and end the tutorial at step
        // 13, opening the special panel.
        Assert.True(Ctx.tutorialstep == 13 && !tu.gameObject.active);
        Assert.True(MainUIManager.Instance.panelSpecial.active);

        // After a restart the step is still 13, and opening the challenges no longer shows the
        // tutorial.
        run.Start();
        Assert.Equal(13, Ctx.tutorialstep);
        run.Do("click main_page_backbutton");
        run.Do("click main_page_playbutton");
        run.Do("click main_page_challenge");
        Assert.True(MainUIManager.Instance.panelChallenge.active && !Tutorial.Instance.gameObject.active);
    }

    [Fact]
    public void AfterAWinTheRatePromptAsksThePlatformAndLaterGoesHome()
    {
        using var run = PlayTests.Play("challenge_01", () =>
        {
            Ctx.showdaily = false;
            Ctx.tutorialstep = 13;
            var m = GameController.GetInstance().GlobalModel;
            // Every challenge map except the first is given all three stars and saved.
            foreach (var c in m.GetChallengeMaps().Skip(1)) { c.star1_get = c.star2_get = c.star3_get = true; m.model.InsertOrUpdate(c); }
        });
        var model = GameController.GetInstance().GlobalModel;
        ResultPage rp = PlayTests.Page();
        Assert.True(Ctx.showrate);
        rp.ShowSuccess(true, false, false, 60, 0);
        Assert.True(model.GetSpecialItem("gem_special_sale").triggered);
        run.Do("click result_returnbutton");
        // Returning from the win shows the rate panel instead of going home, and clears showrate.
        Assert.True(rp.panelRate.active && !rp.panelSuccess.active && !Ctx.showrate);
        // The rate button reports to the platform and leaves the panel open.
        Assert.Contains("platform: Rate ", run.Do("click rate_panel_btn_rate"));
        Assert.True(rp.panelRate.active);
        run.Do("click rate_panel_btn_later");
        run.Do("wait 6");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.True(MainUIManager.Instance.panelChallenge.active);
        run.Do("click main_page_special");
        // The special item triggered by the win shows up in the special row as Gem Sale.
        Assert.Equal("Gem Sale", GameObject.Find("special_row_name").GetComponent<UILabel>().text);
    }

    [Fact]
    public void EscapeUnderTheIdleAimingHintPausesResumesAndAfterAWinOpensTheRatePrompt()
    {
        // Step 13 means the tutorial is finished, so the finger that appears after 6 s is only the
        // idle aiming hint.
        using var run = PlayTests.Play("challenge_01", () => Ctx.tutorialstep = 13);
        run.Do("wait 6");
        GameManager gm = GameManager.GetInstance();
        ResultPage rp = PlayTests.Page();
        Assert.True(TutorialGame.Instance.goFinger.active);
        run.Do("key Escape");
        Assert.True(gm.IsPause() && rp.panelPauseChallenge.active);
        run.Do("key Escape");
        Assert.True(gm.IsPlaying() && !rp.panelPauseChallenge.active);
        // ToList copies the bricks first, so breaking them with 10000 damage does not change the
        // list being looped over.
        foreach (Brick b in gm.GetBricks().ToList())
            b.OnHit(b.transform.position, 10000);
        run.Do("wait 3");
        Assert.True(rp.panelSuccess.active && TutorialGame.Instance.goFinger.active);
        run.Do("key Escape");
        Assert.True(rp.panelRate.active);
        // Escape on the rate panel goes home like the later button does.
        run.Do("key Escape");
        run.Do("wait 6");
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void TheFlavourStartsInItsListOfFifteenOpenLevelsAndPlaysFromIt()
    {
        using var run = new HostRun();
        // The variable must be set before Host.Start to select the flavour, and the finally block
        // clears it.
        Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "TorteNia");
        try
        {
            run.Host.Start(run.Dir);
            var model = GameController.GetInstance().GlobalModel;
            run.Do("wait 8");
            Assert.Equal("MainTorteNia", Application.loadedLevelName);
            var list = UnityEngine.Object.FindObjectOfType(typeof(LoadChallengeMap)) as LoadChallengeMap;
            // The list shows 15 levels, while the model holds 18 challenge maps, all unlocked.
            Assert.Equal(15, list.transform.childCount);
            Assert.Equal(18, model.GetChallengeMaps().Count);
            Assert.True(model.GetChallengeMaps().All(c => !c.is_locked));
            run.Do("click challenge_03");
            run.Do("wait 6");
            Assert.Equal("BrickOut", Application.loadedLevelName);
            Assert.Equal("LEVEL 3", PlayTests.Page().lbLevel.text);
            run.Do("key Escape");
            run.Do("wait 4");
            Assert.Equal("MainTorteNia", Application.loadedLevelName);
            // Escape on the flavour's main scene quits the game.
            Assert.Contains("the game quit", run.Do("key Escape"));
        }
        finally { Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", null); }
        // With the variable cleared, a restart in the same folder boots the normal Main scene.
        run.Start();
        Assert.Equal("Main", Application.loadedLevelName);
    }
}
