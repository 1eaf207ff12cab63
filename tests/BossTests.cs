/*
 * Drives the stage 9 boss through its charge, its trap hits and being lifted, by adding the boss,
 * four electric traps and a finish block to the stage before it starts. BossStage builds that
 * setup and returns the boss. Down then puts the boss straight into its downed state at a given
 * spot with zero velocity, so each test can begin a phase from a known place. The tests advance
 * time in fixed steps and check state on both sides of each timed change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    static readonly string[] Traps = { "EffectHorizontalL", "EffectVerticalL", "EffectHorizontalR", "EffectVerticalR" };

    /// <summary>Stage 9 as a boss stage: the boss stands still at x 10, the traps lie on the ground beyond it.</summary>
    static FirstBoss BossStage()
    {
        Stage(9, () =>
        {
            Find<StageManager>("StageManager").bossStage = true;
            GameObject boss = Game.Make("FirstBoss", 10f, 0.5f);
            Game.Add<Rigidbody2D>(boss);
            Game.Box(boss, 1f, 1f, false);
            Game.Add<Animator>(boss);
            Game.Add<_2dxFX_PlasmaRainbow>(boss);
            Game.Add<_2dxFX_BurningFX>(boss);
            Game.Add<_2dxFX_Ice>(boss);
            Game.Make("BossEye", 10f, 0.5f, boss);
            Game.Make("BossSpark", 10f, 0.5f, boss);
            Game.Add<FirstBoss>(boss, b => { b.speed = 2f; b.stopMove = true; });
            for (int i = 0; i < Traps.Length; i++)
            {
                // The traps lie at x 14, 16, 18 and 20, beyond the boss at x 10.
                GameObject trap = Game.Make(Traps[i], 14f + 2f * i, 0.1f);
                trap.tag = "ElectricHurt";
                Game.Box(trap, 1f, 0.2f, false);
            }
            // The block starts weightless; the fourth hit is expected to give it gravity 1.
            Game.Add<Rigidbody2D>(Game.Make("BossFinishBlock", 25f, 5f)).gravityScale = 0f;
        });
        return Find<FirstBoss>("FirstBoss");
    }

    static void Down(FirstBoss boss, Vector2 at)
    {
        // The flags are set directly, without playing up to a knockdown.
        boss.down = true;
        boss.stopMove = true;
        boss.GetComponent<Rigidbody2D>().position = at;
        boss.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    [Fact]
    public void TheBossChargesBothWaysAndKillsTheRobotItTouches()
    {
        FirstBoss boss = BossStage();
        GumBotLeg leg = Leg;
        boss.stopMove = false;
        Game.Run(0.5f);
        // At speed 2 for 0.5 s the boss moves 1 unit left, from 10 to 9, with a positive x scale.
        // setMovePos(2) then brings it back to 10, facing the other way.
        Assert.Equal(9f, boss.transform.position.x, 0.1f);
        Assert.True(boss.transform.localScale.x > 0f);
        boss.setMovePos(2);
        Game.Run(0.5f);
        Assert.Equal(10f, boss.transform.position.x, 0.1f);
        Assert.True(boss.transform.localScale.x < 0f);

        boss.setMovePos(1);
        Game.RunUntil(() => leg.gumbotDead, 10f);
        Assert.True(leg.gumbotDead);
        Assert.True(boss.stopMove);
    }

    [Fact]
    public void EachTrapHitRevivesTheBossFasterUntilTheFourthFreezesIt()
    {
        FirstBoss boss = BossStage();
        for (int hit = 1; hit <= 4; hit++)
        {
            // This takes the first trap still in the scene and drops the boss 1 unit above it.
            GameObject trap = Traps.Select(GameObject.Find).First(t => t != null);
            Down(boss, (Vector2)trap.transform.position + new Vector2(0f, 1f));
            Game.RunUntil(() => boss.hurt, 1f);
            Assert.True(boss.GetComponent<Rigidbody2D>().velocity.y > 2f);
            Assert.True(boss.GetComponent<_2dxFX_PlasmaRainbow>().enabled);
            Assert.Null(GameObject.Find("BossSpark"));
            // Each hit adds 2 to the speed, giving 4, 6, 8 and 10.
            Assert.Equal(2f + 2f * hit, boss.speed);
            Assert.Equal(2, Traps.Count(t => GameObject.Find(t) != null));
            // The boss is still down 2.9 s after the hit and up again by 3.1 s, except after the
            // fourth hit.
            Game.Run(2.9f);
            Assert.True(boss.down);
            Game.Run(0.2f);
            if (hit < 4)
            {
                Assert.False(boss.down);
                Assert.NotNull(GameObject.Find("BossSpark"));
                Assert.Equal(hit >= 2, boss.GetComponent<_2dxFX_BurningFX>().enabled);
            }
        }
        Assert.True(boss.GetComponent<_2dxFX_Ice>().enabled);
        Assert.Equal(1f, Find<Rigidbody2D>("BossFinishBlock").gravityScale);
        Assert.True(boss.down);
    }

    [Fact]
    public void AHeldBossBreaksFreeAfterEightSeconds()
    {
        FirstBoss boss = BossStage();
        GumBotLeg leg = Leg;
        // The boss is downed at x 1, next to the robot at x 0, so it can be picked up.
        Down(boss, new Vector2(1f, 0.5f));
        Game.Run(0.1f);
        Assert.True(Find<Gumbot>("GumBot").canPickBoss);
        Game.Press("LiftPlaceBtn");
        Game.Run(0.1f);
        Assert.True(boss.holded && leg.holding && leg.bossToss);
        Assert.True(boss.transform.position.y > 2f);
        // The hold check comes about 8.0 s after the boss went down (0.1 + 0.1 + 7.8), and the
        // release is expected by 8.2 s.
        Game.Run(7.8f);
        Assert.True(boss.holded && boss.down);
        Game.Run(0.2f);
        Assert.False(boss.holded || leg.holding || leg.bossToss || boss.down);
    }

    [Fact]
    public void AnAirborneRobotLetsGoOfTheBoss()
    {
        FirstBoss boss = BossStage();
        Down(boss, new Vector2(1f, 0.5f));
        Game.Run(0.1f);
        Game.Press("LiftPlaceBtn");
        Game.Run(0.1f);
        // Moving the leg up to y 3 lifts the robot off the ground.
        Leg.GetComponent<Rigidbody2D>().position = new Vector2(0f, 3f);
        Game.Run(0.1f);
        Assert.False(boss.holded || Leg.holding || Leg.bossToss);
        Assert.Equal(1f, boss.GetComponent<Rigidbody2D>().gravityScale);
    }
}
