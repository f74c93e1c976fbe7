/*
 * Tests the daily login bonus and the free balls in the shop tab by restarting the same HostRun
 * with the saved last-login time moved back, so the game sees a new day without real time passing.
 * Day(i) reads the reward row "Day" + i from the global model, Text reads a label found by its
 * global object name, and Red tells whether the shop's red dot object exists. Each Restart waits 2
 * seconds so the menu is up before the test clicks.
 */
using System;
using jalriNor.Excel;
using jalriNor.Unity;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class DailyTests
{
    static GameContext Ctx { get { return GameContext.Instance; } }
    static DailyRewardInfo Day(int i) { return GameController.GetInstance().GlobalModel.GetDailyInfo("Day" + i); }
    static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
    static bool Red { get { return GameObject.Find("main_page_shop_red") != null; } }

    // A later start: the menu after the tutorial, with the saved last login moved back by the given days.
    static void Restart(HostRun run, int days = 0)
    {
        // A day is TimeSpan.TicksPerDay ticks, so days = 1 puts the last login exactly one day
        // earlier; with days = 0 the restart falls on the same day.
        Ctx.lastlogintime -= days * TimeSpan.TicksPerDay;
        run.Start();
        run.Do("wait 2");
    }

    [Fact]
    public void ANewDayAdvancesTheBonusOnceAndEachReachedDayIsClaimedOnce()
    {
        using var run = new HostRun();
        run.Start();
        Assert.Equal(1, Ctx.dailycount);
        Restart(run);
        Assert.Equal(1, Ctx.dailycount);
        Assert.True(MainUIManager.Instance.panelDaily.active);
        int gems = Ctx.gem_count;
        // Day 2 has not been reached, so its click pays nothing, and a second click on day 1 pays
        // nothing either; the gems go up by day 1's reward only once.
        run.Do("click daily_day2");
        run.Do("click daily_day1");
        run.Do("click daily_day1");
        Assert.Equal(gems + Day(1).reward_count, Ctx.gem_count);
        Assert.True(Day(1).claimed && !Day(2).claimed && !DataMamager.Instance.HasDailyBonus());

        Restart(run, 1);
        Assert.Equal(2, Ctx.dailycount);
        Assert.True(MainUIManager.Instance.panelDaily.active);
        Restart(run);
        Assert.Equal(2, Ctx.dailycount);
        run.Do("click main_page_shopbutton");
        // With the platform login time cleared, the claim of day 2 does not go through, as the
        // next assert shows; after a Restart the same click claims it.
        WSTimer.loginPlatTime = 0;
        run.Do("click daily_day2");
        Assert.False(Day(2).claimed);
        Restart(run);
        gems = Ctx.gem_count;
        run.Do("click main_page_shopbutton");
        run.Do("click daily_day2");
        Assert.True(Day(2).claimed);
        // On a high or mid system level, day 2 unlocks skill_03 and gives no gems; on other
        // systems it pays its gems.
        Assert.True(SysInfoManager.IsSysLevelHighOrMid ? Ctx.skill_03_unlock && Ctx.gem_count == gems : Ctx.gem_count == gems + Day(2).reward_count);
    }

    [Fact]
    public void AfterTheSeventhDayTheWeekStartsAgain()
    {
        using var run = new HostRun();
        run.Start();
        DataMamager.Instance.ClaimDailyBonus(Day(1));
        Ctx.dailycount = 7;
        // A new day after day 7 starts the count again at 1, clears the claimed flags and ends the
        // first week.
        Restart(run, 1);
        Assert.Equal(1, Ctx.dailycount);
        Assert.False(Day(1).claimed);
        Assert.False(Ctx.isfirstweek);
    }

    [Fact]
    public void FreeBallsAccrueUpToFiveAndAreCollected()
    {
        using var run = new HostRun();
        run.Start();
        Restart(run);
        run.Do("click main_page_shopbutton");
        Assert.Equal("x5", Text("daily_ball_count"));
        int balls = Ctx.ball_01_count;
        run.Do("click daily_ball_collect");
        // Five balls wait at the start; the second click adds nothing, so the count rises by 5
        // only.
        run.Do("click daily_ball_collect");
        Assert.Equal(balls + 5, Ctx.ball_01_count);
        Assert.Equal("x0", Text("daily_ball_count"));

        Ctx.lastcollecttime -= 1000 * TimeSpan.TicksPerSecond;
        run.Do("click main_page_playbutton");
        run.Do("click main_page_shopbutton");
        run.Do("wait 1");
        // From the numbers here, one ball comes every 360 s: 1000 s gives 2 balls, the third is
        // due at 1080 s, and after the 1 s wait 79 s are left, shown as 01:19.
        Assert.Equal("x2", Text("daily_ball_count"));
        Assert.Matches(@"^01:[01]\d$", Text("daily_ball_nexttime"));
        run.Do("click daily_ball_collect");
        Assert.Equal(balls + 7, Ctx.ball_01_count);

        // The fifth ball comes while the tab is away; collecting then starts a whole interval.
        Ctx.lastcollecttime = WSTimer.CurrentTimeTicks() - 1785 * TimeSpan.TicksPerSecond;
        run.Do("click main_page_playbutton");
        run.Do("click main_page_shopbutton");
        Assert.Equal("x4", Text("daily_ball_count"));
        run.Do("click main_page_playbutton");
        run.Do("wait 20");
        run.Do("click main_page_shopbutton");
        run.Do("click daily_ball_collect");
        run.Do("wait 1");
        Assert.Equal(balls + 12, Ctx.ball_01_count);
        Assert.Matches(@"^(06:00|05:5\d)$", Text("daily_ball_nexttime"));
    }

    [Fact]
    public void TheRedDotShowsWhileABonusOrFreeBallsWait()
    {
        using var run = new HostRun();
        run.Start();
        Restart(run);
        Assert.True(Red);
        run.Do("click daily_day1");
        Assert.True(Red);
        run.Do("click daily_ball_collect");
        // The dot stays after day 1 is claimed because free balls still wait, and it goes only
        // when both are cleared.
        Assert.False(Red);
        // 400 s is past one 360 s interval, so a ball is waiting again within the 6 s wait.
        Ctx.lastcollecttime -= 400 * TimeSpan.TicksPerSecond;
        run.Do("wait 6");
        Assert.True(Red);
    }
}
