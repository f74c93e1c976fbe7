/*
 * Tests the skill gauge, the skill button, magic items and towers inside a challenge level opened
 * through PlayTests.Play with all four skills unlocked. Each test drives the level with host
 * commands through HostRun.Do, and sometimes calls game objects directly to skip physics. Gauge
 * reads the skill circle's fill amount, where 25 skill points fill it from 0 to 1. Scene objects
 * are found by type with All. The "engine" collection keeps these tests from running in parallel
 * with the other engine test classes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SkillsTests
{
    // Starts the game with every skill unlocked and SKILL chosen, and opens a challenge level.
    static HostRun Play(string id, string skill = "skill_04")
    {
        return PlayTests.Play(id, () =>
        {
            GameContext c = GameContext.Instance;
            // The chained assignment sets all four unlock flags to true in one statement.
            c.skill_01_unlock = c.skill_02_unlock = c.skill_03_unlock = c.skill_04_unlock = true;
            // skill_name picks which skill the button fires; the theory below maps skill_01 to
            // skill_04 and an unknown name to the four skill types and None.
            c.skill_name = skill;
        });
    }

    /// <summary>
    /// The value is a fraction of 25 points, so 18 points reads as 0.72.
    /// </summary>
    static float Gauge() { return SkillManager.GetInstance().circleProgress.sprite.fillAmount; }

    /// <summary>
    /// FindObjectsOfType returns untyped objects, so they are cast back to T.
    /// </summary>
    static T[] All<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

    static Ball Ball0() { return GameManager.GetInstance().GetBalls()[0]; }

    [Fact]
    public void ABrokenBrickDropsASkillPointThatThePaddleCatchesIntoTheGauge()
    {
        using var run = Play("challenge_04");
        GameManager gm = GameManager.GetInstance();
        // challenge_04 starts with 18 of 25 points, so the gauge reads 0.72.
        Assert.Equal(18f / 25, Gauge(), 3);
        Brick b = gm.GetBricks().First(x => x.brickType == BrickType.Brick);
        // A damage of 100 is meant to break the brick, which drops exactly one skill point.
        b.OnHit(b.transform.position, 100);
        ItemSkillPoint p = Assert.Single(All<ItemSkillPoint>());
        // The point is placed at paddle height near z -14, so the paddle catches it within the 1.5
        // s wait.
        p.transform.position = new Vector3(0, 0.5f, -14);
        string log = run.Do("wait 1.5");
        Assert.Contains("sound: skill_point", log);
        // For example, a point worth 2 moves the gauge from 18/25 = 0.72 to 20/25 = 0.8.
        Assert.Equal((18f + p.Point) / 25, Gauge(), 3);
        Assert.False(p.gameObject.active);

        float g = Gauge();
        // A point at x 9 misses the paddle. After 4 s it is deactivated and parked at 1000, 1000,
        // 1000, and the gauge is unchanged.
        gm.CreateSkillPoint(new Vector3(9, 0.5f, -14), 1);
        p = Assert.Single(All<ItemSkillPoint>());
        run.Do("wait 4");
        Assert.False(p.gameObject.active);
        Assert.Equal(new Vector3(1000, 1000, 1000), p.transform.position);
        Assert.Equal(g, Gauge());
    }

    [Fact]
    public void TheGaugeGrowsWhileABallFliesAndTheButtonFiresOnlyWhenFull()
    {
        using var run = Play("challenge_04", "skill_02");
        // Clicking before the gauge is full does nothing, so the gauge stays at 18/25.
        run.Do("click skill_btn");
        Assert.Equal(18f / 25, Gauge(), 3);
        // Launching the ball lets the gauge grow: one second of flight adds 2 points, giving
        // 20/25.
        run.Do("drag TouchArrow 0 0");
        run.Do("wait 1");
        Assert.Equal(20f / 25, Gauge(), 3);
        run.Do("click skill_btn");
        Assert.Equal(1, BallUtilsInPlay());
        // 20 + 5 = 25 points fill the gauge to exactly 1, so the next click fires.
        SkillManager.GetInstance().OnCatchSkillPoint(5);
        Assert.Equal(1, Gauge());
        string log = run.Do("click skill_btn");
        Assert.Contains("sound: skill_split", log);
        // Firing empties the gauge. The 0.1 margin allows for regrowth while the ball keeps
        // flying.
        Assert.True(Gauge() < 0.1f);
    }

    /// <summary>
    /// Counting only active balls in play leaves out balls that exist but are deactivated.
    /// </summary>
    static int BallUtilsInPlay() { return GameManager.GetInstance().GetBalls().Count(b => b.isBallInPlay() && b.gameObject.active); }

    [Theory]
    [InlineData("skill_01", SkillManager.SkillType.Bomb)]
    [InlineData("skill_02", SkillManager.SkillType.MultiBalls)]
    [InlineData("skill_03", SkillManager.SkillType.Smash)]
    [InlineData("skill_04", SkillManager.SkillType.Flash)]
    [InlineData("skill_09", SkillManager.SkillType.None)]
    public void TheSkillButtonFiresTheSkillNamedInSkillName(string name, SkillManager.SkillType type)
    {
        using var run = Play("challenge_04", name);
        GameManager gm = GameManager.GetInstance();
        SkillManager sm = SkillManager.GetInstance();
        Assert.Equal(type, sm.CurrentSkill.Type);
        // 18 + 10 = 28 points is more than 25, so the button can fire.
        sm.OnCatchSkillPoint(10);
        run.Do("drag TouchArrow 0 0");
        int bricks = gm.GetBrickCount();
        // Durability is snapshotted per brick. A destroyed brick later tests false through Unity's
        // object bool, so it counts as damaged.
        var hp = gm.GetBricks().ToDictionary(b => b, b => b.GetDurability());
        Ball ball = Ball0();
        run.Do("click skill_btn");
        switch (type)
        {
            case SkillManager.SkillType.Bomb:
                run.Do("wait 0.5");
                Assert.False(gm.IsBombBall);
                // At least three bricks must be destroyed or weakened, and the bomb flag must be
                // cleared again.
                Assert.True(hp.Count(h => !h.Key || h.Key.GetDurability() < h.Value) >= 3);
                break;
            case SkillManager.SkillType.MultiBalls:
                Assert.Equal(3, BallUtilsInPlay());
                break;
            case SkillManager.SkillType.Smash:
                run.Do("wait 0.5");
                Assert.False(gm.IsSmashBall);
                Assert.True(bricks > gm.GetBrickCount());
                // No enabled TweenPosition of tween group 1 may remain on the main camera after
                // the smash.
                Assert.DoesNotContain(Camera.main.GetComponents<TweenPosition>(), t => t.tweenGroup == 1 && t.enabled);
                break;
            case SkillManager.SkillType.Flash:
                Assert.False(ball.gameObject.active);
                run.Do("wait 1");
                Assert.True(ball.gameObject.active);
                // The ball reappears where a 0.5 radius sphere at y 0 overlaps nothing on layer 9,
                // the layer selected by the mask 1 << 9.
                Assert.Empty(Physics.OverlapSphere(new Vector3(ball.transform.position.x, 0, ball.transform.position.z), 0.5f, 1 << 9));
                break;
            default:
                Assert.Equal(bricks, gm.GetBrickCount());
                break;
        }
    }

    [Fact]
    public void AnItemTowerDropsAPowerUpWhoseEffectEndsAfterItsTime()
    {
        using var run = Play("challenge_04");
        GameManager gm = GameManager.GetInstance();
        Brick t = gm.GetBricks().First(x => x is ItemTower);
        // A hit for 1 on the ItemTower drops one MagicItem within 0.6 s.
        t.OnHit(t.transform.position, 1);
        run.Do("wait 0.6");
        Assert.Single(All<MagicItem>());
        Transform paddle = Object.FindObjectOfType(typeof(Paddle)) is Paddle p ? p.transform : null;
        foreach (string n in new[] { "Item", "WeakItem" })
            Object.Instantiate(Resources.Load("Prefabs/Prefabs_HXF/MagicItems/" + n), new Vector3(0, 0.5f, -16), Quaternion.identity);
        string log = run.Do("wait 1");
        Assert.Contains("sound: debuff", log);
        Assert.Equal(2, gm.GetInProgressItems().Count);
        // Together the items halve the paddle's width and the ball's damage rate, and the pickup
        // plays the debuff sound.
        Assert.Equal(0.5f, paddle.localScale.x);
        Assert.Equal(0.5f, Ball0().DamageRate);
        // Dragging the touch from x 240 to x 470 moves the paddle to x 8.75.
        run.Do("touch 240 700 470 700");
        Assert.Equal(8.75f, paddle.position.x, 2);
        // Ten seconds later both effects have expired, and the scale and damage rate are back at
        // 1.
        run.Do("wait 10");
        Assert.Empty(gm.GetInProgressItems());
        Assert.Equal(1f, paddle.localScale.x);
        Assert.Equal(1f, Ball0().DamageRate);
    }

    [Fact]
    public void ASecondEqualItemExtendsTheFirstInsteadOfStacking()
    {
        using var run = Play("challenge_04");
        GameManager gm = GameManager.GetInstance();
        // Two identical WeakItems are spawned at z -16 and z -15.
        for (int i = 0; i < 2; i++) Object.Instantiate(Resources.Load("Prefabs/Prefabs_HXF/MagicItems/WeakItem"), new Vector3(0, 0.5f, -16 + i), Quaternion.identity);
        run.Do("wait 1");
        MagicItem m = Assert.Single(gm.GetInProgressItems());
        Assert.Equal(0.5f, Ball0().DamageRate);
        // Only one effect is in progress, and its countdown above 18 shows that the second pickup
        // was added to the first one's time.
        Assert.True(m.EffectingCountDown > 18);
    }

    [Fact]
    public void ASpeedTowerSpeedsTheBallUpAndAMagnetPushesItAway()
    {
        // The using block disposes the first run, which resets the engine loop, before
        // challenge_06 starts.
        using (var run = Play("challenge_05"))
        {
            Ball b = Ball0();
            float speed = b.ballSpeed;
            // The tower's effect is applied directly instead of waiting for a real collision.
            GameManager.GetInstance().GetBricks().First(x => x is SpeedTower).ActOnBallWhileHit(b);
            run.Do("wait 0.1");
            Assert.Equal(speed + 5, b.ballSpeed);
            Assert.Contains("label UIRoot/speed_up/speed_up_label \"SPEED UP\"", run.Do("show"));
            run.Do("wait 1");
            // The SPEED UP label disappears from the show output within a second.
            Assert.DoesNotContain("SPEED UP", run.Do("show"));
        }
        using var run6 = Play("challenge_06");
        GameManager gm = GameManager.GetInstance();
        Ball ball = Ball0();
        run6.Do("drag TouchArrow 0 0");
        Brick m = gm.GetBricks().First(x => x is MagneticTower);
        // The ball is placed 2 units toward -z from the magnet and moves sideways. After one
        // frame, a z velocity below -1 means it was pushed away along -z.
        ball.transform.position = m.transform.position + new Vector3(0, 0, -2);
        ball.rigidbody.velocity = new Vector3(10, 0, 0);
        EngineLoop.Frame();
        Assert.True(ball.rigidbody.velocity.z < -1);
    }
}
