/*
 * Plays challenge levels in the BrickOut scene and checks bricks, stars, balls, gems and the
 * result page. Play starts a HostRun and runs an optional setup step. It then turns the game
 * tutorial off, hands the chosen challenge to the scene manager as a scene parameter, and lets the
 * loading panel open it, waiting six seconds. The caller owns and disposes the returned run. Tests
 * launch the ball by dragging TouchArrow or hit bricks and the collector directly, then read the
 * result page that Page finds.
 */
using System.Globalization;
using System.Linq;
using jalriNor.Unity;
using jalriNor.Unity.Scenes;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class PlayTests
{
    // Starts the game and plays a challenge level as the loading panel opens it.
    internal static HostRun Play(string id, System.Action before = null)
    {
        var run = new HostRun();
        run.Start();
        // Runs after Start but before the level loads, so a test can queue work that must carry
        // into the level.
        before?.Invoke();
        GameContext.Instance.showgametutorial = false;
        SceneManager.Instance.SetSceneParam("BrickOut", new MySceneParam("ChallengeMap", Level(id)));
        LoadingPanel.Instance.ShowLoading("BrickOut");
        run.Do("wait 6");
        Assert.Equal("BrickOut", Application.loadedLevelName);
        return run;
    }

    /// <summary>
    /// First throws if no challenge has that id.
    /// </summary>
    static jalriNor.Excel.ChallengeInfo Level(string id) { return GameController.GetInstance().GlobalModel.GetChallengeMaps().First(c => c.id == id); }

    /// <summary>
    /// Returns null if no ResultPage exists in the current scene.
    /// </summary>
    internal static ResultPage Page() { return (ResultPage)Object.FindObjectOfType(typeof(ResultPage)); }

    [Fact]
    public void ALaunchedBallBreaksBricksAndBreakingTheBaseEarnsTheSecondStar()
    {
        using var run = Play("challenge_01");
        GameManager gm = GameManager.GetInstance();
        Assert.Equal(49, gm.GetBrickCount());
        // A straight launch (0 0) breaks two bricks in two seconds, taking 49 to 47, so the damage
        // rate is 2 × 100 / 49 ≈ 4.082, checked to three decimals.
        run.Do("drag TouchArrow 0 0");
        run.Do("wait 2");
        Assert.Equal(47, gm.GetBrickCount());
        Assert.Equal(200f / 49, gm.CalcDamageRate(), 3);
        Assert.False(gm.star1 || gm.star2);
        Brick b = gm.GetBricks().First(x => x.brickType == BrickType.BaseTower);
        // Hitting the base tower for 100 earns the second star on its own, without the first.
        b.OnHit(b.transform.position, 100);
        Assert.True(gm.star2 && !gm.star1);
        Assert.True(Page().gameStar2.active);
        // A map pushed through PlayerPrefs during play must leave the level's brick count
        // unchanged.
        PlayerPrefs.SetString("Map", "[{\"id\":\"wall_01\",\"x\":0,\"y\":0.5,\"z\":0}]");
        gm.LoadMapFromServer();
        Assert.Equal(47, gm.GetBrickCount());
    }

    [Fact]
    public void TheBallsSpeedRiseReadsTheSameUnderACommaLocale()
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, but the speed rise must still read as 0.5; the
        // finally block restores the culture even when the assertion fails.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            using var run = Play("challenge_01");
            Assert.Equal(0.5f, GameManager.GetInstance().GetBalls()[0].SpeedRisePerCollision);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void LosingTheLastBallShowsTheFailPageAndAFreeContinueGivesABall()
    {
        using var run = Play("challenge_01");
        GameContext.Instance.ball_01_count = 1;
        // With one ball in stock, a launch at 120 loses it; on challenge_01 continuing is free and
        // gives one unfired ball.
        run.Do("drag TouchArrow 120 0");
        run.Do("wait 4");
        ResultPage rp = Page();
        Assert.True(rp.panelFail.active);
        Assert.Equal(0, BallUtils.GetCurBallCount());
        Assert.StartsWith("TOTAL DAMAGE:", rp.lbFailDamage.text);
        Assert.Equal("FREE", rp.ballPrice.text);
        run.Do("click result_fail_continue_gem");
        Assert.False(rp.panelFail.active);
        Assert.Equal(1, BallUtils.GetCurBallCount());
        Assert.False(GameManager.GetInstance().IsBallFired());
    }

    [Fact]
    public void ABuildQueuedBeforeALevelArrivesWhileItIsPlayed()
    {
        // A zero-cost ball_01 build queued before loading completes during 60 seconds of play,
        // adding one ball to stock without leaving the level.
        using var run = Play("challenge_01", () => DataMamager.Instance.ProduceBall("ball_01", 0));
        int balls = GameContext.Instance.ball_01_count;
        run.Do("wait 60");
        Assert.Equal("BrickOut", Application.loadedLevelName);
        Assert.Equal(balls + 1, GameContext.Instance.ball_01_count);
    }

    [Fact]
    public void ClearingALevelSavesItsStarsUnlocksTheNextAndRestartIsClean()
    {
        using var run = Play("challenge_01");
        GameManager gm = GameManager.GetInstance();
        run.Do("drag TouchArrow 0 0");
        // Hitting every brick for 100 clears the level with three stars, saves star3 and unlocks
        // only the next challenge.
        foreach (Brick b in gm.GetBricks().ToArray()) b.OnHit(b.transform.position, 100);
        run.Do("wait 3.5");
        ResultPage rp = Page();
        Assert.True(rp.panelSuccess.active && rp.goStar1.active && rp.goStar2.active && rp.goStar3.active);
        Assert.True(Level("challenge_01").star3_get);
        Assert.False(Level("challenge_02").is_locked);
        Assert.True(Level("challenge_03").is_locked);
        // ReStart rebuilds 49 bricks and five Ball objects and clears the end and star flags. The
        // restart button instead reloads the scene, leaving a single GameManager, so gm is fetched
        // again.
        gm.ReStart();
        run.Do("wait 0.1");
        Assert.Equal(49, Object.FindObjectsOfType(typeof(Brick)).Length);
        Assert.Equal(5, Object.FindObjectsOfType(typeof(Ball)).Length);
        Assert.False(gm.isGameEnd || gm.star1 || gm.star3);

        run.Do("click result_restartbutton");
        run.Do("wait 4");
        gm = GameManager.GetInstance();
        Assert.Single(Object.FindObjectsOfType(typeof(GameManager)));
        Assert.Equal(49, gm.GetBrickCount());
        Assert.False(gm.star1 || Page().panelSuccess.active || Page().gameStar1.active);
        run.Do("click main_page_backbutton_game");
        // Pausing stops time with timeScale 0, and resuming sets it back to 1.
        Assert.True(Page().panelPauseChallenge.active && gm.IsPause() && Time.timeScale == 0);
        run.Do("click pause_challenge_resume");
        Assert.True(gm.IsPlaying() && Time.timeScale == 1 && !Page().panelPauseChallenge.active);
    }

    [Fact]
    public void CollectorHitsPayGemsInProportionAndDoubleGemDoublesThem()
    {
        using var run = Play("challenge_03");
        GameManager gm = GameManager.GetInstance();
        int gems = GameContext.Instance.gem_count;
        // Collector hits of 6, then 6 with double gems, then 100 add 3, 6 and 48 gems, giving
        // running totals of 3, 9 and 57 above the start.
        gm.HitCollector(6);
        Assert.Equal(gems + 3, GameContext.Instance.gem_count);
        Assert.Equal("27", GameObject.Find("gem_loot_num").GetComponent<UILabel>().text);
        GameContext.Instance.double_gem = true;
        gm.HitCollector(6);
        Assert.Equal(gems + 9, GameContext.Instance.gem_count);
        Assert.Equal("48", GameObject.Find("gem_loot_num").GetComponent<UILabel>().text);
        gm.HitCollector(100);
        Assert.Equal(gems + 57, GameContext.Instance.gem_count);
        Assert.Equal(0, Level("challenge_03").reward);
    }

    [Fact]
    public void ContinuingPastLevelTwoCostsGemsOrOpensTheShop()
    {
        using var run = Play("challenge_03");
        GameContext.Instance.ball_01_count = 1;
        GameContext.Instance.gem_count = 5;
        run.Do("drag TouchArrow 120 0");
        run.Do("wait 4");
        ResultPage rp = Page();
        // From challenge_03 onward continuing costs 6. With 5 gems the shop opens over the fail
        // page and no ball is added; with 50 it leaves 44 and gives one ball.
        Assert.Equal("6", rp.ballPrice.text);
        run.Do("click result_fail_continue_gem");
        Assert.True(rp.panelShop.active && rp.panelFail.active);
        Assert.Equal(0, BallUtils.GetCurBallCount());
        GameContext.Instance.gem_count = 50;
        run.Do("click result_fail_continue_gem");
        Assert.Equal(44, GameContext.Instance.gem_count);
        Assert.False(rp.panelFail.active);
        Assert.Equal(1, BallUtils.GetCurBallCount());
    }
}
