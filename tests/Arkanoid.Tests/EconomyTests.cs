/*
 * Checks the game's spending and reward rules by calling the data manager directly: unlocking a
 * skill, buying a gem offer, queuing and finishing ball production, the daily bonus and the
 * purchase callback. Each test sets fields on the shared game context and model singletons, calls
 * one rule, then checks both the fields that should change and those that should not. The
 * constructor and Dispose reset the engine loop around every test. The constructor also points the
 * persistent data path at a fresh temporary folder, so one test's saved data is not read by the
 * next.
 */
using System;
using System.IO;
using jalriNor.Excel;
using jalriNor.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// The economy rules the jobs rest on. Each test gets its own data folder.
/// </summary>
[Collection("engine")]
public class EconomyTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder; the "N" Guid
    /// format gives 32 hex digits without dashes.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "economy-" + Guid.NewGuid().ToString("N"));

    static GameContext Ctx { get { return GameContext.Instance; } }
    static ModelTest Model { get { return GameController.GetInstance().GlobalModel; } }
    static DataMamager Data { get { return DataMamager.Instance; } }

    public EconomyTests()
    {
        EngineLoop.Reset();
        Directory.CreateDirectory(dir);
        // Set after the folder exists so anything the game saves during the test lands inside it.
        Application.SetPersistentDataPath(dir);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        // An IOException here, such as from a file still held open, is swallowed so cleanup does
        // not fail a test that passed; the folder then stays in the temp path.
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    [Fact]
    public void UnlockSkillWithTooFewGemsIsRefused()
    {
        // A cost of 10 with 9 gems must change nothing, while the same call with exactly 10 gems
        // unlocks the skill and leaves 0, so the check is gems at least equal to the cost.
        Ctx.skill_01_unlock = false;
        Ctx.gem_count = 9;
        Data.UnlockSkill("skill_01", 10);
        Assert.False(Ctx.skill_01_unlock);
        Assert.Equal(9, Ctx.gem_count);
        Ctx.gem_count = 10;
        Data.UnlockSkill("skill_01", 10);
        Assert.True(Ctx.skill_01_unlock);
        Assert.Equal(0, Ctx.gem_count);
    }

    [Fact]
    public void BuySpecialItemSpendsGemsAndMarksTheOfferBought()
    {
        LtoInfo offer = Model.GetSpecialItem("full_blocks");
        offer.price = "gem";
        offer.price_count = 30;
        offer.is_bought = false;
        Ctx.gem_count = 29;
        Assert.False(Data.BuySpecialItem(offer));
        Assert.False(offer.is_bought);
        Ctx.gem_count = 30;
        Assert.True(Data.BuySpecialItem(offer));
        Assert.True(Model.GetSpecialItem("full_blocks").is_bought);
        Assert.Equal(0, Ctx.gem_count);
    }

    [Fact]
    public void ProducedBallsMoveIntoStockWhenComplete()
    {
        ProduceInfo p = Model.GetProducrInfo("ball_02");
        p.count = 0;
        Ctx.gem_count = 100;
        int stock = Ctx.ball_02_count;
        ProduceInfo posted = null;
        Action<ProduceInfo> h = e => posted = e;
        EventManager.Instance.Register(h);
        // Two queued builds at 10 gems each take 100 gems down to 80 and the queue count up to 2;
        // the event handler must receive the same ProduceInfo object that the model holds.
        Data.ProduceBall("ball_02", 10);
        Data.ProduceBall("ball_02", 10);
        EventManager.Instance.Unregister(h);
        Assert.Same(p, posted);
        Assert.Equal(2, p.count);
        Assert.Equal(80, Ctx.gem_count);
        long start = WSTimer.GetTimeFromStr(p.startTime);
        Data.CompleteBall("ball_02", 1);
        Assert.Equal(1, Model.GetProducrInfo("ball_02").count);
        Assert.Equal(stock + 1, Ctx.ball_02_count);
        // Completing one ball moves it into stock and pushes startTime forward by one build time,
        // that is time seconds × 10,000,000 ticks per second.
        Assert.Equal(start + p.time * 10000000L, WSTimer.GetTimeFromStr(p.startTime));
        Data.FinishAllBall("ball_02", 0);
        Assert.Equal(0, p.count);
        Assert.Equal(stock + 2, Ctx.ball_02_count);
    }

    [Fact]
    public void ANewDayBringsANewDailyBonus()
    {
        Model.ClearDailyBonus();
        Ctx.dailycount = 0;
        long day1 = new DateTime(2024, 3, 1, 10, 0, 0).Ticks;
        WSTimer.loginPlatTime = day1;
        Assert.False(Data.HasDailyBonus());
        // Passing dailycount + 1 with the login time grants the bonus. After Day1 is claimed, gems
        // rise by its reward and lastlogintime counts as today. One TicksPerDay later it no longer
        // does, so the next update makes dailycount 2.
        Data.UpdateDailyBonus(Ctx.dailycount + 1, WSTimer.loginPlatTime);
        Assert.True(Data.HasDailyBonus());
        int gems = Ctx.gem_count;
        DailyRewardInfo day = Model.GetDailyInfo("Day1");
        day.claimed = true;
        Data.ClaimDailyBonus(day);
        Assert.Equal(gems + day.reward_count, Ctx.gem_count);
        Assert.False(Data.HasDailyBonus());
        Assert.True(WSTimer.IsPlatToday(Ctx.lastlogintime));
        WSTimer.loginPlatTime = day1 + TimeSpan.TicksPerDay;
        Assert.False(WSTimer.IsPlatToday(Ctx.lastlogintime));
        Data.UpdateDailyBonus(Ctx.dailycount + 1, WSTimer.loginPlatTime);
        Assert.Equal(2, Ctx.dailycount);
        Assert.True(Data.HasDailyBonus());
    }

    [Fact]
    public void AnUnpaidPurchasePaysNothingAndOnlyASuccessPays()
    {
        // Zeroed so that the assertion after the first frame proves the handlers filled in the
        // platform time.
        WSTimer.loginPlatTime = 0;
        GameObject go = new GameObject("_Handler");
        go.AddComponent<UnityHandler>();
        go.AddComponent<ArkanoidUnityHandler>();
        EngineLoop.Frame();
        Assert.True(WSTimer.loginPlatTime > 0);
        Ctx.gem_count = 5;
        // Purchase(0) followed by a frame pays nothing; only onPurchaseSuccess(0) adds the
        // Golds_01 pack's count.
        DoodlePlatform.Purchase(0);
        EngineLoop.Frame();
        Assert.Equal(5, Ctx.gem_count);
        UnityHandler.Instance.onPurchaseSuccess(0);
        Assert.Equal(5 + Model.GetGemItem("Golds_01").count, Ctx.gem_count);
    }
}
