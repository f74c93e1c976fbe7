/*
 * Each test starts a fresh HostRun, drives it with text commands such as "click <object path>" and
 * "wait <seconds>", and then checks the UI labels it finds by path as well as the counters kept in
 * the shared GameContext. The "engine" collection makes xUnit run these tests one after another,
 * which matters because GameContext.Instance and the UI singletons are shared static state. Tests
 * rely on the values a new run starts with, such as 50 gems and five of ball_01 (the "x5" label).
 * Setting a GameContext field directly, as with gem_count = 500, is how a test prepares a case the
 * starting values do not cover.
 */
using jalriNor.Unity.Scenes;
using UnityEngine;
using Xunit;

/// <summary>
/// The ball tab: balls, builds, skills, and the ways into it, run through the host.
/// </summary>
[Collection("engine")]
public class BallsTests
{
    static GameContext Ctx { get { return GameContext.Instance; } }

    /// <summary>
    /// The caller owns the returned run and ends it with a using declaration.
    /// </summary>
    static HostRun Run()
    {
        HostRun run = new HostRun();
        run.Start();
        return run;
    }

    /// <summary>
    /// The found object is tested as a bool, as Unity objects are, so a missing object gives null
    /// rather than throwing; a null result therefore also proves that an element was removed.
    /// </summary>
    static string L(HostRun run, string name)
    {
        GameObject go = run.Host.Find(name);
        return go ? go.GetComponent<UILabel>().text : null;
    }

    [Fact]
    public void BallsUnlockBuildFinishAndUse()
    {
        using var run = Run();
        run.Do("click main_page_ballbutton");
        Assert.Equal("x5", L(run, "ball_01/ball2_ball_num"));
        Assert.Equal("LOCKED", L(run, "ball_button_02/ball2_lock/ball2_lock_label"));
        run.Do("click ball_02/ball2_xuan");
        // Ball_02 costs 100 gems but only 50 are held, so the unlock below opens the shop instead
        // and spends nothing.
        Assert.Equal("100", L(run, "ball2_unlock_price"));
        run.Do("click ball2_unlock");
        Assert.True(MainUIManager.Instance.panelShop.active);
        Assert.Equal(50, Ctx.gem_count);
        run.Do("click main_page_backbutton");

        Ctx.gem_count = 500;
        run.Do("click ball_02/ball2_xuan");
        run.Do("click ball2_unlock");
        // The unlock takes 500 - 100 = 400 gems and makes ball_02 the ball in use at once.
        Assert.Equal(400, Ctx.gem_count);
        Assert.Equal("ball_02", BallUtils.GetCurBallId());
        Assert.Null(run.Host.Find("ball_button_02/ball2_lock"));
        Assert.Equal("USING", L(run, "ball2_using"));
        run.Do("click ball_01/ball2_xuan");
        Assert.Equal("2", L(run, "ball2_produce_price"));
        run.Do("click ball2_usebutton");
        Assert.Equal("ball_01", BallUtils.GetCurBallId());
        Assert.NotNull(run.Host.Find("ball_button_01/ball2_using"));

        // Each click queues one ball at the produce price of 2, so two clicks leave 400 - 4 = 396
        // gems.
        run.Do("click ball2_producebutton");
        run.Do("click ball2_producebutton");
        run.Do("wait 1");
        Assert.Equal(396, Ctx.gem_count);
        Assert.Equal("x2", L(run, "ball_produce_01/ball2_producing/ball2_produce_num"));
        // The timer counts the whole queue: two balls at 60 s each, less the second just waited,
        // shows 00:01:59 or a little under.
        Assert.Matches("00:01:5[0-9]", L(run, "ball_produce_01/ball2_producing/ball2_time"));
        run.Do("wait 60");
        // One ball is done after 60 s, so the count goes from 5 to 6 and one ball is left in the
        // queue.
        Assert.Equal(6, Ctx.ball_01_count);
        Assert.Equal("x1", L(run, "ball_produce_01/ball2_producing/ball2_produce_num"));
        run.Do("click ball_produce_01/ball2_producing");
        // Finishing early costs the cooldown price for about a minute left, which is 2 gems
        // (GetCooldownPrice(60) below); 396 - 2 = 394.
        Assert.Equal("2", L(run, "ball2_num_gold"));
        run.Do("click ball2_finish_button");
        Assert.Equal(7, Ctx.ball_01_count);
        Assert.Equal(394, Ctx.gem_count);
        Assert.Null(run.Host.Find("ball_produce_01"));

        run.Do("click ball_03/ball2_xuan");
        run.Do("click ball2_info");
        Assert.Equal(new[] { "Fire Ball", "3", "52", "200" }, new[] { L(run, "ball_info_name"), L(run, "ball_info_damage"), L(run, "ball_info_speed"), L(run, "ball_info_unlockprice") });
        run.Do("click ball_info_unlockbutton");
        // Fire Ball's unlock price of 200 leaves 394 - 200 = 194, and producing one ball at 6
        // leaves 188.
        Assert.Equal(194, Ctx.gem_count);
        Assert.Equal("6", L(run, "ball_info_produceprice"));
        run.Do("click ball_info_producebutton");
        Assert.Equal(188, Ctx.gem_count);
        Assert.Equal(1, GameController.GetInstance().GlobalModel.GetProducrInfo("ball_03").count);
        LoadingPanel p = LoadingPanel.Instance;
        // The rush price steps up just past a minute (60 s costs 2, 61 s costs 5) and stays at 50
        // from a day on.
        Assert.Equal(new[] { 2, 5, 10, 50, 50 }, new[] { p.GetCooldownPrice(60), p.GetCooldownPrice(61), p.GetCooldownPrice(360), p.GetCooldownPrice(86400), p.GetCooldownPrice(90000) });
    }

    [Fact]
    public void TheTutorialsFirstBallIsFree()
    {
        using var run = Run();
        // Step 10 makes the add-ball button open the tutorial's own ball panel, so the paths below
        // start at tutorial_panel.
        Ctx.tutorialstep = 10;
        run.Do("click main_page_addbutton_ball");
        Assert.True(Tutorial.Instance.goBall.active);
        run.Do("click tutorial_panel/ball_button_01/ball_01/ball2_xuan");
        Assert.Equal("FREE", L(run, "tutorial_panel/ball_button_01/ball2_extra/ball2_producepanel/ball2_producebutton/ball2_produce_price"));
        run.Do("click tutorial_panel/ball_button_01/ball2_extra/ball2_producepanel/ball2_producebutton");
        // The free produce moves the tutorial from step 10 to 12 and leaves the gems at 50.
        Assert.Equal(12, Ctx.tutorialstep);
        Assert.Equal(50, Ctx.gem_count);
        run.Do("click tutorial_panel/ball_produce_01/ball2_producing");
        Assert.Equal("FREE", L(run, "tutorial_panel/ball_produce_01/ball2_finish/ball2_num_gold"));
        run.Do("wait 60");
        // Once the ball arrives the tutorial ends at step 13 and hides itself, while the gems stay
        // at 50.
        Assert.Equal(13, Ctx.tutorialstep);
        Assert.False(Tutorial.Instance.gameObject.active);
        Assert.Equal(6, Ctx.ball_01_count);
        Assert.Equal(50, Ctx.gem_count);
    }

    [Fact]
    public void SkillsUnlockUseAndShowTheirInfo()
    {
        using var run = Run();
        run.Do("click main_page_ballbutton");
        Assert.Equal("LOCKED", L(run, "skill_04/skill_lock"));
        run.Do("click skill_04/skill_unselect");
        // Skill_04 costs 60 with only 50 gems held, so the unlock goes to the shop and the skill
        // stays locked.
        Assert.Equal("60", L(run, "skill_unlock_price"));
        run.Do("click skill_unlockbutton");
        Assert.True(MainUIManager.Instance.panelShop.active);
        Assert.False(Ctx.skill_04_unlock);
        run.Do("click main_page_backbutton");

        Ctx.gem_count = 200;
        run.Do("click skill_04/skill_unselect");
        run.Do("click skill_unlockbutton");
        run.Do("click skill_01/skill_unselect");
        run.Do("click skill_unlockbutton");
        // The two unlocks take 60 and 80, so 200 - 140 = 60 is left, and the skill unlocked last
        // becomes the one in use.
        Assert.Equal(60, Ctx.gem_count);
        Assert.Equal("skill_01", Ctx.skill_name);
        Assert.Equal("USING", L(run, "skill_01/skill_using"));
        run.Do("click skill_04/skill_unselect");
        run.Do("click skill_usebutton");
        Assert.Equal("skill_04", Ctx.skill_name);
        Assert.Null(run.Host.Find("skill_01/skill_using"));

        run.Do("click skill_02/skill_unselect");
        run.Do("click skill_info");
        Assert.Equal("Skill MultiBalls", L(run, "skill_info_name"));
        Assert.Equal("The ball splits into three.", L(run, "skill_info_description"));
        Assert.Equal("120", L(run, "skill_info_unlockprice"));
    }

    [Fact]
    public void ProduceButtonsBringThePlayerToTheBallTab()
    {
        using var run = Run();
        MainUIManager ui = MainUIManager.Instance;
        Ctx.ball_01_count = 0;
        run.Do("click main_page_challenge");
        run.Do("click challenge_01");
        // With no balls of the ball in use, the level entry shows a produce button instead of the
        // play panel.
        Assert.Null(run.Host.Find("level_entry_playpanel"));
        run.Do("click level_entry_produce");
        Assert.True(ui.panelBall.active && ui.btnBack.active && !ui.panelLevelInfo.active);
        run.Do("click main_page_playbutton");
        run.Do("click main_page_addbutton_ball");
        Assert.True(ui.panelBall.active && !ui.panelPlay.active);

        // A lost level returns home to the ball tab with the ball in use expanded.
        Ctx.ball_01_count = 5;
        Ctx.ball_level = 1;
        Ctx.showdaily = false;
        SceneManager.Instance.SetSceneParam("Main", new MySceneParam("produce"));
        LoadingPanel.Instance.ShowLoading("Main", 0.5f, 2f, false);
        run.Do("wait 8");
        BallButton[] balls = BallFactoryUI.Instance.btnBalls;
        Assert.True(MainUIManager.Instance.panelBall.active);
        // Only the first ball's select button is open, which shows the ball in use is expanded and
        // the others are not.
        Assert.Equal(new[] { true, false }, new[] { balls[0].btnSelect.active, balls[1].btnSelect.active });
    }
}
