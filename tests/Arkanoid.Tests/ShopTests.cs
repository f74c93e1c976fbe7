/*
 * Checks gem packs and time-limited special offers through the shop and offer panels. Gem-priced
 * offers are paid at once from gem_count. Money-priced ones only log a platform Purchase call and
 * pay out when UnityHandler.onPurchaseSuccess is called with the product index. Row tells whether
 * an offer's row exists, and the tests follow offers from their start through purchase or expiry
 * until the main page's special button is gone.
 */
using jalriNor.Excel;
using jalriNor.Unity;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class ShopTests
{
    static GameContext Ctx { get { return GameContext.Instance; } }
    static ModelTest Model { get { return GameController.GetInstance().GlobalModel; } }

    static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    static bool Row(string key)
    {
        // Rows are named by the offer's index in GetSpecialItems; an unknown key gives index -1,
        // whose row name is not found, so Row returns false.
        return GameObject.Find("shop_group_003_" + Model.GetSpecialItems().FindIndex(i => i.key == key)) != null;
    }

    [Fact]
    public void AGemPackIsPaidOnlyByTheSuccessCallback()
    {
        using var run = new HostRun();
        run.Start();
        run.Do("click main_page_addbutton_gem");
        Assert.Equal("1200", run.Host.Find("shop_gem_03/shop_gem_count").GetComponent<UILabel>().text);
        Assert.Equal("$9.99", run.Host.Find("shop_gem_03/shop_gem_price").GetComponent<UILabel>().text);
        int gems = Ctx.gem_count;
        // Clicking the third pack only logs an unpaid Purchase 2; gems and the reward float change
        // only when the success callback for 2 arrives.
        Assert.Contains("platform: Purchase 2 unpaid", run.Do("click shop_gem_03"));
        Assert.Equal(gems, Ctx.gem_count);
        Assert.False(RewardFloatPanel.Instance.panelReward.active);

        UnityHandler.Instance.onPurchaseSuccess(2);
        Assert.Equal(gems + 1200, Ctx.gem_count);
        Assert.Equal("+1200", RewardFloatPanel.Instance.rewardNum.text);
        Assert.True(RewardFloatPanel.Instance.panelReward.active && RewardFloatPanel.Instance.rewardGem.gameObject.active);
    }

    [Fact]
    public void AGemOfferIsRefusedThenBoughtAndADollarOfferWaitsForThePlatform()
    {
        using var run = new HostRun();
        run.Start();
        DataMamager.Instance.StartSpecial("full_blocks");
        DataMamager.Instance.StartSpecial("new_bee");
        string started = Model.GetSpecialItem("full_blocks").start_time;
        // Starting an offer that has already started keeps its first start time.
        DataMamager.Instance.StartSpecial("full_blocks");
        Assert.Equal(started, Model.GetSpecialItem("full_blocks").start_time);
        Assert.True(MainUIManager.Instance.panelSpecial.active);
        run.Do("click main_page_backbutton");
        run.Do("click main_page_special");
        Assert.True(Row("full_blocks") && Row("new_bee") && !Row("double_gem"));
        Assert.Equal("300", Text("special_row_gemprice"));
        run.Do("wait 3");
        // About three seconds after the start, the countdown reads 23:59:5 followed by one more
        // digit.
        Assert.StartsWith("23:59:5", Text("main_page_special_time"));

        // full_blocks sits at row 3 and costs 300. With 299 gems it is refused; with 300 it is
        // bought, leaving 0 gems, unlocking wall_11 and removing the row.
        Ctx.gem_count = 299;
        run.Do("click shop_group_003_3");
        Assert.True(Row("full_blocks"));
        Assert.Equal(299, Ctx.gem_count);
        Ctx.gem_count = 300;
        run.Do("click shop_group_003_3");
        Assert.False(Row("full_blocks"));
        Assert.Equal(0, Ctx.gem_count);
        Assert.True(Model.GetBuilding("wall_11").unlock && Model.GetSpecialItem("full_blocks").is_bought);

        // new_bee at row 1 is money-priced: the click leaves gems at 0, and the row stays until
        // the success callback for 6 pays 500.
        Assert.Contains("platform: Purchase 6 unpaid", run.Do("click shop_group_003_1"));
        Assert.True(Row("new_bee"));
        Assert.Equal(0, Ctx.gem_count);
        UnityHandler.Instance.onPurchaseSuccess(6);
        run.Do("wait 0.5");
        Assert.False(Row("new_bee"));
        Assert.Equal(500, Ctx.gem_count);
        // With no offer left, the main page's special button is gone.
        Assert.False(GameObject.Find("main_page_special"));
    }

    [Fact]
    public void OffersInTheirLastMinutesArePaidOrLeaveTheListWhenTimeRunsOut()
    {
        using var run = new HostRun();
        run.Start();
        foreach (string key in new[] { "gem_special_sale", "double_gem" })
        {
            LtoInfo o = Model.GetSpecialItem(key);
            o.triggered = true;
            // Backdates the start by time hours less 30 seconds, converted at 10,000,000 ticks per
            // second, so 30 seconds remain; for example, time 24 puts the start 86,370 seconds
            // ago.
            o.start_time = (WSTimer.CurrentTimeTicks() - (o.time * 3600 - 30) * 10000000L).ToString();
            Model.model.InsertOrUpdate(o);
        }
        run.Start();
        run.Do("click main_page_special");
        Assert.True(Row("gem_special_sale") && Row("double_gem"));
        Assert.StartsWith("00:00:", Text("main_page_special_time"));
        Assert.Contains("platform: Purchase 6 unpaid", run.Do("click shop_group_003_0"));
        var log = new System.IO.StringWriter();
        // Captures console output so the test can check that the success callback prints exactly
        // one gem sound line.
        System.Console.SetOut(log);
        UnityHandler.Instance.onPurchaseSuccess(6);
        Assert.Equal("sound: gem\n", log.ToString().Replace("\r", ""));
        Assert.True(Ctx.double_gem);
        // Waiting out the last 30 seconds expires both offers and removes the special button.
        run.Do("wait 30");
        Assert.False(Row("gem_special_sale") || Row("double_gem"));
        Assert.False(GameObject.Find("main_page_special"));
    }

    [Fact]
    public void TheOfferPopupShowsOnceOnALaterStartAndHidesWhenBought()
    {
        using var run = new HostRun();
        run.Start();
        // Tutorial step 11 makes the next start show the Starter Pack popup, whose countdown drops
        // by exactly three seconds over a three-second wait.
        Ctx.tutorialstep = 11;
        run.Start();
        Assert.True(MainUIManager.Instance.panelSpecial.active);
        Assert.Equal("Starter Pack", Text("special_name"));
        Assert.Equal("80%", Text("special_off1"));
        System.TimeSpan left = System.TimeSpan.Parse(Text("special_time"));
        run.Do("wait 3");
        Assert.Equal(3, (left - System.TimeSpan.Parse(Text("special_time"))).TotalSeconds);
        // Closing the popup logs ShowFeatureviewRect 11, and later starts skip the popup until
        // showspecial is set again.
        Assert.Contains("platform: ShowFeatureviewRect 11", run.Do("click main_page_backbutton"));
        Assert.False(MainUIManager.Instance.panelSpecial.active);
        run.Start();
        Assert.False(MainUIManager.Instance.panelSpecial.active);

        Ctx.showspecial = true;
        run.Start();
        // Buying from the popup logs Purchase 6 and keeps the popup open; the success callback
        // closes it and adds 500 gems.
        Assert.Contains("platform: Purchase 6 unpaid", run.Do("click special_buybutton"));
        Assert.True(MainUIManager.Instance.panelSpecial.active);
        int gems = Ctx.gem_count;
        UnityHandler.Instance.onPurchaseSuccess(6);
        Assert.False(MainUIManager.Instance.panelSpecial.active);
        Assert.Equal(gems + 500, Ctx.gem_count);
    }
}
