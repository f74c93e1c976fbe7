using System;
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity;

/// <summary>
/// The only writer of the economy: gems, ball stock and builds, skills, offers and daily rewards.
/// Spending is refused when gems are short. After every change GameContext is posted.
/// </summary>
public class DataMamager
{
    public static readonly DataMamager Instance = new DataMamager();

    private static GameContext Ctx { get { return GameContext.Instance; } }
    private static ModelTest Model { get { return GameController.GetInstance().GlobalModel; } }

    private static void Changed()
    {
        EventManager.Instance.Post(GameContext.Instance);
    }

    private static void Show(string type, string icon, int num)
    {
        if (SingletonScript<RewardFloatPanel>.Instance)
        {
            SingletonScript<RewardFloatPanel>.Instance.ShowReward(type, icon, num);
        }
    }

    private static bool Spend(int price)
    {
        if (Ctx.gem_count < price)
        {
            return false;
        }
        Ctx.gem_count -= price;
        return true;
    }

    public void AddGem(int n)
    {
        ChangeGemCount(n);
        Changed();
    }

    // The count alone: the callers inside post GameContext once, when all their changes are made.
    private static void ChangeGemCount(int n)
    {
        Ctx.gem_count = Math.Max(0, Ctx.gem_count + n);
    }

    public bool IsGemEnough(int n)
    {
        return Ctx.gem_count >= n;
    }

    /// <summary>
    /// Levels outside 1..5 count as 5, as BallUtils.GetBallCountByLevel reads them. Never below 0.
    /// </summary>
    public void AddBall(int lv, int n)
    {
        ChangeBallCount(lv, n);
        Changed();
    }

    private static void ChangeBallCount(int lv, int n)
    {
        int count = Math.Max(0, BallUtils.GetBallCountByLevel(lv) + n);
        Ctx.SetKvPref("ball_0" + (lv >= 1 && lv <= 4 ? lv : 5) + "_count", count);
    }

    public void AddCurBall(int d)
    {
        AddBall(Ctx.ball_level, d);
    }

    public void SetBallLevel(int lv)
    {
        Ctx.ball_level = lv;
        Changed();
    }

    public void UnlockBall(string id, int price)
    {
        if (!Spend(price))
        {
            return;
        }
        UnlockBallRow(id);
        Changed();
    }

    private static void UnlockBallRow(string id)
    {
        Model.UnlockBall(id);
        EventManager.Instance.Post(Model.GetBallInfo(id));
    }

    /// <summary>
    /// Queues one build; the first of a queue starts the clock.
    /// </summary>
    public void ProduceBall(string id, int price)
    {
        ProduceInfo info = Model.GetProducrInfo(id);
        if (!Spend(price))
        {
            return;
        }
        if (info.count == 0)
        {
            info.startTime = WSTimer.CurrentTimeTicks().ToString();
        }
        info.count++;
        SaveProduce(info);
    }

    /// <summary>
    /// Moves n finished builds into stock; the next build's clock starts where these ended.
    /// </summary>
    public void CompleteBall(string id, int n)
    {
        ProduceInfo info = Model.GetProducrInfo(id);
        n = Math.Min(n, info.count);
        ChangeBallCount(BallUtils.GetBallLevelById(id), n);
        info.count -= n;
        info.startTime = (WSTimer.GetTimeFromStr(info.startTime) + n * info.time * 10000000L).ToString();
        SaveProduce(info);
    }

    public void FinishAllBall(string id, int price)
    {
        ProduceInfo info = Model.GetProducrInfo(id);
        if (!Spend(price))
        {
            return;
        }
        ChangeBallCount(BallUtils.GetBallLevelById(id), info.count);
        info.count = 0;
        SaveProduce(info);
    }

    private static void SaveProduce(ProduceInfo info)
    {
        Model.model.InsertOrUpdate(info);
        EventManager.Instance.Post(info);
        Changed();
    }

    public void UseSkill(string s)
    {
        Ctx.skill_name = s;
        Changed();
    }

    public void UnlockSkill(string s, int price)
    {
        if (Spend(price))
        {
            Ctx.SetKvPref(s + "_unlock", true);
            Changed();
        }
    }

    /// <summary>
    /// A gem-priced offer: false, and nothing spent, when gems are short.
    /// </summary>
    public bool BuySpecialItem(LtoInfo item)
    {
        if (!Spend((int)item.price_count))
        {
            return false;
        }
        BuySpecialItemByDollar(item);
        return true;
    }

    /// <summary>
    /// Grants the offer's goods (the RewardInfo rows with its key) and marks it bought.
    /// </summary>
    public void BuySpecialItemByDollar(LtoInfo item)
    {
        foreach (RewardInfo r in Model.model.SelectAll<RewardInfo>())
        {
            if (r.key == item.key)
            {
                Grant(r.item_id, r.item_count);
            }
        }
        item.is_bought = true;
        Model.model.InsertOrUpdate(item);
        EventManager.Instance.Post("SpecialRed");
        Changed();
        Show("lto", item.icon, 1);
    }

    /// <summary>
    /// item_id "gem" gives gems, "ball_0N" stock, "ball_0N_unlock" the ball, "skill_0N" the skill,
    /// a building id the building, "double_gem" doubled gem income.
    /// </summary>
    private void Grant(string id, int n)
    {
        if (id == "gem")
        {
            ChangeGemCount(n);
        }
        else if (id == "double_gem")
        {
            Ctx.double_gem = true;
        }
        else if (id.StartsWith("skill"))
        {
            Ctx.SetKvPref(id.Substring(0, 8) + "_unlock", true);
        }
        else if (id.StartsWith("ball"))
        {
            if (id.EndsWith("_unlock"))
            {
                UnlockBallRow(id.Substring(0, 7));
            }
            else
            {
                ChangeBallCount(BallUtils.GetBallLevelById(id.Substring(0, 7)), n);
            }
        }
        else
        {
            UnlockBuilding(id);
        }
    }

    public void UnlockBuilding(string id, int price)
    {
        if (Spend(price))
        {
            UnlockBuilding(id);
            Changed();
        }
    }

    private static void UnlockBuilding(string id)
    {
        Building b = Model.GetBuilding(id);
        if (b != null)
        {
            b.unlock = true;
            Model.model.InsertOrUpdate(b);
        }
    }

    /// <summary>
    /// Starts an offer's clock once: never again after it was triggered or bought.
    /// </summary>
    public void StartSpecial(string key)
    {
        LtoInfo item = Model.GetSpecialItem(key);
        if (item == null || item.triggered || item.is_bought)
        {
            return;
        }
        item.triggered = true;
        item.start_time = WSTimer.CurrentTimeTicks().ToString();
        Model.model.InsertOrUpdate(item);
        EventManager.Instance.Post(key == "new_bee" ? "NewBee" : "ShowSpecial");
        EventManager.Instance.Post("SpecialRed");
    }

    /// <summary>
    /// Unlocks the star reward's item. What is owned already, and skills and buildings on a low
    /// tier device, pay 80% of the item's price in gems instead (as ChallengeReward previews).
    /// </summary>
    public void CollectReward(StarReward r)
    {
        string id = r.item_id;
        bool highOrMid = SysInfoManager.IsSysLevelHighOrMid;
        if (id.Contains("skill") && !SkillUtils.IsSkillUnlock(id) && highOrMid)
        {
            Ctx.SetKvPref(id + "_unlock", true);
            Show("skill", SkillUtils.GetSkillIcon(id), 1);
        }
        else if (id.Contains("ball") && !Model.GetBallInfo(id.Substring(0, 7)).unlock)
        {
            UnlockBallRow(id.Substring(0, 7));
            Show("ball", BallUtils.GetBallIconByLevel(BallUtils.GetBallLevelById(id.Substring(0, 7))), 1);
        }
        else if ((id.Contains("wall") || id.Contains("tower")) && !Model.GetBuilding(id).unlock && highOrMid)
        {
            UnlockBuilding(id);
            Show("building", id, 1);
        }
        else
        {
            int num = Model.GetItemInfo(id).price_count * 8 / 10;
            ChangeGemCount(num);
            Show("gem", "gem2", num);
        }
        Changed();
    }

    /// <summary>
    /// A new login day. After day 7 a new week starts at day 1 with every reward unclaimed.
    /// </summary>
    public void UpdateDailyBonus(int c, long ticks)
    {
        if (c > 7)
        {
            Model.ClearDailyBonus();
            c = 1;
            Ctx.isfirstweek = false;
            Ctx.showdailyskill = false;
            Ctx.showdailybuilding = false;
        }
        Ctx.dailycount = c;
        Ctx.lastlogintime = ticks;
        Changed();
        EventManager.Instance.Post("DailyRed");
    }

    /// <summary>
    /// Pays a day's gems; on high and mid tier, Day2 gives skill_03 and Day7 the gem collector
    /// instead while they are not owned.
    /// </summary>
    public void ClaimDailyBonus(DailyRewardInfo info)
    {
        info.claimed = true;
        Model.UpdateDaily(info);
        bool highOrMid = SysInfoManager.IsSysLevelHighOrMid;
        if (highOrMid && info.name == "Day2" && !Ctx.skill_03_unlock)
        {
            Ctx.skill_03_unlock = true;
            Ctx.showdailyskill = true;
            Show("skill", SkillUtils.GetSkillIcon("skill_03"), 1);
        }
        else if (highOrMid && info.name == "Day7" && !Model.GetBuilding("collector_01").unlock)
        {
            UnlockBuilding("collector_01");
            Ctx.showdailybuilding = true;
            Show("building", "collector_01", 1);
        }
        else
        {
            ChangeGemCount(info.reward_count);
            Show("gem", "gem2", info.reward_count);
        }
        Changed();
    }

    /// <summary>
    /// Whether a day already reached (Day1..Day{dailycount}) is unclaimed.
    /// </summary>
    public bool HasDailyBonus()
    {
        for (int i = 1; i <= Math.Min(Ctx.dailycount, 7); i++)
        {
            DailyRewardInfo info = Model.GetDailyInfo("Day" + i);
            if (info != null && !info.claimed)
            {
                return true;
            }
        }
        return false;
    }
}
