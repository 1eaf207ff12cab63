/*
 * Tests the stage flow through real scenes: each test opens a level by scene path or stage number,
 * drives it with simulated button presses and game time, and checks scene, component and
 * PlayerPrefs state. The scene reads PlayerPrefs values when a stage opens, and those values
 * decide which stage is unlocked, which coins look collected and how fast the robot walks. Each
 * test therefore writes them before the Open or Stage call. Find, Open, Stage, Leg, LiftDrink,
 * WalkTo and the Game clock come from GameTest.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : GameTest
{
    /// <summary>
    /// A button counts as shown only when both its Image and its Button are enabled, so a button
    /// that is drawn but not clickable fails this check.
    /// </summary>
    static bool Shown(string button) => Find<Image>(button).enabled && Find<Button>(button).enabled;

    [Fact]
    public void LockedStagesGoBackToTheStageMenu()
    {
        // With CurLevel 1, Level3 sends the player back to StageMenu while Level2 opens.
        PlayerPrefs.SetInt("CurLevel", 1);
        Open("Scene/Level3");
        Assert.Equal("Scene/StageMenu", Scene);
        Open("Scene/Level2");
        Assert.Equal("Scene/Level2", Scene);

        // The action passed to Open sets StageManager fields before the stage decides whether to
        // open. Requiring one pass coin sends Level2 back to the menu unless devMode is on or
        // stage1coin1 has been saved.
        Open("Scene/Level2", () => Find<StageManager>("StageManager").requirePassCoin = 1);
        Assert.Equal("Scene/StageMenu", Scene);
        Open("Scene/Level2", () => { Find<StageManager>("StageManager").requirePassCoin = 1; Find<StageManager>("StageManager").devMode = true; });
        Assert.Equal("Scene/Level2", Scene);
        PlayerPrefs.SetInt("stage1coin1", 1);
        Open("Scene/Level2", () => Find<StageManager>("StageManager").requirePassCoin = 1);
        Assert.Equal("Scene/Level2", Scene);
    }

    [Fact]
    public void StageSetUpShowsTheSavedCoinsAndTheMask()
    {
        PlayerPrefs.SetInt("CurLevel", 1);
        // Only stage 2 coin 1 is saved, so CoinSpin1 gets the black-and-white controller and panel
        // 1 the coloured indicator. An unsaved coin gets the reverse.
        PlayerPrefs.SetInt("stage2coin1", 1);
        Open("Scene/Level2");
        Assert.Equal("Animation/CoinSpinBW_0", Find<Animator>("/CoinSpin/CoinSpin1").runtimeAnimatorController.name);
        Assert.Equal("Animation/CoinSpin_0", Find<Animator>("/CoinSpin/CoinSpin2").runtimeAnimatorController.name);
        Assert.Equal("btnSprites/CoinCollectIndicator", Find<Image>("CoinSpinPanel1").sprite.name);
        Assert.Equal("btnSprites/CoinCollectIndicatorBW", Find<Image>("CoinSpinPanel3").sprite.name);
        Assert.Null(GameObject.Find("BlackMask"));
        Assert.False(Find<Image>("LightBar").enabled);
        Assert.False(Find<Image>("LightFill").enabled);
        Assert.Equal(1, GlobalParam.curLevel);

        // darkMode is set only through this setup action, and only then does BlackMask with its
        // BlackMaskLight child exist.
        Open("Scene/Level2", () => Find<StageManager>("StageManager").darkMode = true);
        Assert.NotNull(GameObject.Find("/BlackMask/BlackMaskLight"));
    }

    [Fact]
    public void TheBeamDropsTheDrinkAndShowsTheButtons()
    {
        Open("Scene/Level1");
        Assert.False(Shown("LiftPlaceBtn"));
        Assert.False(Shown("RightMoveBtn"));
        // RunUntil waits at most 2 seconds of game time for startBeam to disappear. The move and
        // lift buttons stay hidden until it does.
        Game.RunUntil(() => GameObject.Find("startBeam") == null, 2f);
        Assert.Null(GameObject.Find("startHit"));
        Assert.NotNull(GameObject.Find("startDrink(Clone)"));
        Assert.True(Shown("LiftPlaceBtn") && Shown("RightMoveBtn") && Shown("LeftMoveBtn"));
        GameObject drink = GameObject.Find("Drink");
        // 0.3 s after the beam ends, the drink's collider is still off. By 0.4 s the collider is
        // on, gravity is 1, the soda is drawn and the startDrink clone is gone.
        Game.Run(0.3f);
        Assert.False(drink.GetComponent<BoxCollider2D>().enabled);

        Game.Run(0.1f);
        Assert.True(drink.GetComponent<BoxCollider2D>().enabled);
        Assert.True(Find<BoxCollider2D>("DrinkTopPlatformer").enabled);
        Assert.Equal(1f, drink.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(Find<SpriteRenderer>("Soda").enabled);
        Assert.Null(GameObject.Find("startDrink(Clone)"));
    }

    [Fact]
    public void TheRobotWalksAtTheSavedSpeedAndJumps()
    {
        // Holding right for 1.02 s moves the robot to about x 3.125 with gumbotSpeed 1, but only
        // to about 1.75 with speed 0. Status is 2 while walking and 1 once released.
        PlayerPrefs.SetInt("gumbotSpeed", 1);
        Stage(1);
        Game.Press("RightMoveBtn");
        Game.Run(1.02f);
        Assert.Equal(3.125f, Leg.transform.position.x, 0.01f);
        Assert.Equal(2, Leg.gumbotStatus);
        Game.Release("RightMoveBtn");
        Game.Press("LeftMoveBtn");
        Game.Run(0.04f);
        // A negative x scale on GumBotAnime means the robot turned to face left after a 0.04 s
        // press.
        Assert.True(Find<Transform>("GumBotAnime").localScale.x < 0f);
        Game.Release("LeftMoveBtn");
        Game.Run(0.04f);
        Assert.Equal(1, Leg.gumbotStatus);

        Game.Press("JumpBtn");
        Game.Run(0.06f);
        Assert.True(Find<AudioSource>("Jump").isPlaying);
        Assert.Equal(3, Leg.gumbotStatus);
        Assert.True(Leg.GetComponent<Rigidbody2D>().velocity.y > 10f);
        // jumpTime is true just after the jump and clears within the next 0.5 s.
        Assert.True(Leg.jumpTime);
        Game.Run(0.5f);
        Assert.False(Leg.jumpTime);
        Game.RunUntil(() => Leg.grounded);
        // After landing, interactablePlayer stays false for at least 0.2 s and is true again by
        // 0.3 s.
        Game.Run(0.2f);
        Assert.False(Leg.interactablePlayer);
        Game.Run(0.1f);
        Assert.True(Leg.interactablePlayer);

        PlayerPrefs.SetInt("gumbotSpeed", 0);
        Stage(1);
        Game.Press("RightMoveBtn");
        Game.Run(1.02f);
        Assert.Equal(1.75f, Leg.transform.position.x, 0.01f);
    }

    [Fact]
    public void TheRobotLiftsCarriesAndPlacesTheDrink()
    {
        Stage(1);
        Transform drink = GameObject.Find("Drink").transform;
        // After LiftDrink the robot is holding with status 5, and walking while holding gives
        // status 6.
        LiftDrink();
        Assert.True(Leg.holding);
        Assert.Equal(5, Leg.gumbotStatus);
        Game.Press("RightMoveBtn");
        Game.Run(0.5f);
        Assert.Equal(6, Leg.gumbotStatus);
        Game.Release("RightMoveBtn");
        Game.Run(0.04f);
        // The carried drink's x matches the robot's to one decimal place and rides above y 2.
        Assert.Equal(Leg.transform.position.x, drink.position.x, 1);
        Assert.True(drink.position.y > 2f);

        Game.Press("LiftPlaceBtn");
        Game.Run(1f);
        Assert.False(Leg.holding);
        Assert.Equal(Leg.transform.position.x, drink.position.x, 1);
        // Placing leaves the drink under the robot at about y 1.4.
        Assert.Equal(1.4f, drink.position.y, 1);
    }

    [Fact]
    public void TheDrinkDropsWhenTheRobotIsAirborne()
    {
        Stage(1);
        LiftDrink();
        // Moving the body to (2, 3) lifts it off the ground, which makes it let go and restores
        // the drink's gravity within 0.1 s.
        Leg.GetComponent<Rigidbody2D>().position = new Vector2(2f, 3f);
        Game.Run(0.1f);
        Assert.False(Leg.holding);
        Assert.Equal(1f, Find<Rigidbody2D>("Drink").gravityScale);
    }

    [Fact]
    public void DeathAndABrokenDrinkEndTheGame()
    {
        Stage(1);
        LiftDrink();
        // Kept in a local so the checks still reach this robot until its Leg object is destroyed
        // about 0.5 s later.
        GumBotLeg leg = Leg;
        leg.setDead();
        Game.Run(0.04f);
        Assert.Equal(-1, leg.gumbotStatus);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, leg.GetComponent<Rigidbody2D>().constraints);
        Assert.False(leg.holding);
        Assert.Equal(1f, Find<Rigidbody2D>("Drink").gravityScale);
        Assert.True(Find<AudioSource>("Dead").isPlaying);
        Assert.True(Find<StageManager>("StageManager").gameOver);
        // After the sound is stopped by hand it stays stopped, so death does not restart it every
        // frame.
        Find<AudioSource>("Dead").Stop();
        Game.Run(0.04f);
        Assert.False(Find<AudioSource>("Dead").isPlaying);
        Game.Run(0.5f);
        Assert.Null(GameObject.Find("Leg"));

        Stage(1);
        // A broken drink ends the game without removing the robot.
        Leg.setDrinkBreak();
        Game.Run(0.04f);
        Assert.False(Find<SpriteRenderer>("Soda").enabled);
        Assert.Equal("DynamicSprites/DrinkBreak", Find<SpriteRenderer>("Drink").sprite.name);
        Assert.True(Find<StageManager>("StageManager").gameOver);
        Assert.NotNull(GameObject.Find("Leg"));
    }

    [Fact]
    public void TouchedCoinsAreCollectedAndSavedAtTheFinish()
    {
        Stage(1);
        // Walking to x 6 touches coin 1 but not coin 2. setupFinish saves only collected coins, so
        // the stage1coin2 key is never created.
        WalkTo(6f);
        Assert.True(Find<CoinSpin>("CoinSpin1").isCollect);
        Assert.False(Find<CoinSpin>("CoinSpin2").isCollect);
        Assert.True(Find<AudioSource>("Coin").isPlaying);
        Find<StageManager>("StageManager").setupFinish();
        Assert.Equal(1, PlayerPrefs.GetInt("stage1coin1"));
        Assert.False(PlayerPrefs.HasKey("stage1coin2"));
    }

    [Fact]
    public void PlacingTheDrinkOnTheFinishPlatformEndsTheStage()
    {
        Stage(2);
        LiftDrink();
        // The drink is placed at x 10, where ArrowDown marks the finish platform. The lift button
        // hides at once and the drink is swapped for finishDrink after 0.4 s. FinishPanel appears
        // only after another 1.2 s, with time paused and CurLevel raised to 2.
        WalkTo(10f);
        Assert.NotNull(GameObject.Find("ArrowDown"));
        Game.Press("LiftPlaceBtn");
        Game.RunUntil(() => Leg.finishGame, 1f);
        Assert.True(Leg.finishGame);
        Assert.False(Shown("LiftPlaceBtn"));
        Game.Run(0.4f);
        Assert.Null(GameObject.Find("Drink"));
        Assert.NotNull(GameObject.Find("finishDrink(Clone)"));
        Assert.Null(GameObject.Find("FinishPanel"));
        Game.Run(1.2f);
        Assert.NotNull(GameObject.Find("FinishPanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("CurLevel"));

        // NextBtn loads Level3 and restores timeScale to 1.
        Game.Press("NextBtn");
        Game.Run(0.02f);
        Assert.Equal("Scene/Level3", Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HintsAreSavedForTheirStageOnly()
    {
        Stage(1);
        StageManager stage = Find<StageManager>("StageManager");
        stage.setPlayerPrefsHint();
        Assert.Equal(1, stage.getPlayerPrefsHint());
        // A hint saved for stage 1 reads back as 1 but reads as 0 once stageNum is 2, so the
        // stored hint depends on the stage number.
        stage.stageNum = 2;
        Assert.Equal(0, stage.getPlayerPrefsHint());
    }

    [Fact]
    public void UnlockAllSavesEveryCoinAndStage()
    {
        Stage(1);
        // Unlocking all sets CurLevel to 9 and all 27 keys, stage1coin1 through stage9coin3, to 1.
        Find<StageManager>("StageManager").setAllFinishCoin();
        Assert.Equal(9, PlayerPrefs.GetInt("CurLevel"));
        for (int stage = 1; stage <= 9; stage++)
            for (int coin = 1; coin <= 3; coin++)
                Assert.Equal(1, PlayerPrefs.GetInt("stage" + stage + "coin" + coin));
    }
}
