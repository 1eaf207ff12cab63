/*
 * Tests single stage pieces (spring pad, elevator, gate, fill sensor, ending sensor, level grid)
 * plus the ending sequence and the sound controller. Each piece is added to a stage from the
 * builder's callback at positions chosen relative to the robot at x 0 and the drink at x 3. The
 * tests then press buttons or call the piece's methods, run frames, and read positions, flags and
 * components found by name. The timed sequences are checked on both sides of each expected moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PieceTests : GameTest
{
    [Fact]
    public void TheSpringPadLaunchesTheLegAndGetsReady()
    {
        Stage(1, () =>
        {
            // The pad lies on the ground at x 1.5, so walking right from x 0 steps onto it.
            GameObject pad = Game.Make("JumpPad", 1.5f, 0.1f);
            Game.Box(pad, 0.6f, 0.2f, true);
            Game.Add<Animator>(pad).enabled = false;
            Game.Add<SpriteRenderer>(pad);
            Game.Add<SpringObject>(pad);
        });
        Rigidbody2D leg = Leg.GetComponent<Rigidbody2D>();
        Game.Press("RightMoveBtn");
        Game.RunUntil(() => leg.velocity.y > 30f, 1f);
        // The launch gives the leg about 40.5 units per second upward, and player control is cut
        // while it flies.
        Assert.Equal(40.5f, leg.velocity.y, 0.5f);
        Assert.False(Leg.interactablePlayer);
        Assert.True(Find<Animator>("JumpPad").enabled);
        Game.Run(0.6f);
        Assert.False(Find<Animator>("JumpPad").enabled);
        Assert.Equal("DynamicSprites/JumpPad", Find<SpriteRenderer>("JumpPad").sprite.name);
        Assert.True(leg.position.y > 10f);
    }

    [Fact]
    public void TheElevatorScansTheDrinkAndCarriesTheRobotUp()
    {
        Stage(1, () =>
        {
            // The elevator's top is at y 0 (centre -0.25, height 0.5), level with the ground. It
            // rises to 3 and returns to -0.25.
            GameObject body = Game.Make("Elevator", 5f, -0.25f);
            body.layer = LayerMask.NameToLayer("Ground");
            Game.Add<Rigidbody2D>(body).gravityScale = 0f;
            Game.Box(body, 2f, 0.5f, false);
            Game.Add<SpriteRenderer>(body);
            Game.Add<SliderJoint2D>(body);
            Game.Add<Elevator>(body);
            Game.Box(Game.Make("ElevatorSensor", 5f, 0.5f, body), 2f, 1f, true);
            Game.Add<ElevatorSensor>(GameObject.Find("ElevatorSensor"), e => { e.iniTargetPos = 3f; e.iniRePos = -0.25f; });
            Game.Box(Game.Make("ElevatorTrigger", 5f, 1f, body), 0.4f, 0.4f, true);
            Game.Add<ElevatorTrigger>(GameObject.Find("ElevatorTrigger"));
            GameObject scan = Game.Make("SodaScan", 5f, 2f, body);
            Game.Add<Animator>(scan);
            Game.Add<SpriteRenderer>(scan).enabled = false;
            Game.Add<SodaScan>(scan);
            Game.Add<SpriteRenderer>(Game.Make("ElevatorSoda", 5f, 1f, body));
            Game.Add<SpriteRenderer>(Game.Make("ElevatorCover", 5f, 1f, body));
        });
        LiftDrink();
        Game.Press("RightMoveBtn");
        // The move button is disabled while the drink is scanned, and that is when the ride
        // starts.
        Game.RunUntil(() => !Find<Button>("RightMoveBtn").enabled, 3f);
        Assert.True(Find<SpriteRenderer>("SodaScan").enabled);
        Assert.False(Find<SpriteRenderer>("ElevatorSoda").enabled);
        Transform elevator = GameObject.Find("Elevator").transform;
        // 2.6 s later the elevator is rising with the leg held by the joint. After another second
        // it is exactly at 3 and the joint has let go.
        Game.Run(2.6f);
        Assert.True(elevator.position.y > 0.5f);
        Assert.Same(Leg.GetComponent<Rigidbody2D>(), Find<SliderJoint2D>("Elevator").connectedBody);
        Game.Run(1f);
        Assert.Equal(3f, elevator.position.y);
        Assert.Null(Find<SliderJoint2D>("Elevator").connectedBody);
        Assert.True(Leg.transform.position.y > 3.5f);
        Assert.True(Leg.holding);
        Assert.True(Find<Button>("RightMoveBtn").enabled);
    }

    [Fact]
    public void TheGateOpensOnlyToItsThreeDigits()
    {
        Stage(1, () =>
        {
            Find<StageManager>("StageManager").darkMode = true;
            Game.Make("LightBox", 0f, 0f);
            GameObject gate = Game.Make("RandomGate", 8f, 0f);
            Game.Add<Rigidbody2D>(Game.Make("PlayerGateOpenObj", 8f, 3f, gate)).gravityScale = 0f;
            Game.Add<RandomGate>(gate);
        });
        RandomGate gate = Find<RandomGate>("RandomGate");
        Rigidbody2D door = Find<Rigidbody2D>("PlayerGateOpenObj");
        gate.setHackNum(1, gate.getRandomNum(1));
        gate.setHackNum(2, gate.getRandomNum(2));
        // For any non-negative digit d, d % 4 + 1 differs from d (0 gives 1, 3 gives 4, 4 gives
        // 1), so only the third digit is wrong here.
        gate.setHackNum(3, gate.getRandomNum(3) % 4 + 1);
        Game.Run(0.1f);
        Assert.NotNull(GameObject.Find("LightBox"));
        Assert.Equal(0f, door.gravityScale);

        gate.setHackNum(3, gate.getRandomNum(3));
        Game.Run(0.1f);
        Assert.Null(GameObject.Find("LightBox"));
        Assert.Null(GameObject.Find("BlackMask"));
        // The right code removes the dark mask and light box and lets the door fall with gravity
        // 2.
        Assert.Equal(2f, door.gravityScale);
        Assert.True(door.position.y < 3f);
    }

    [Fact]
    public void TheFillGroundSensorFollowsTheDrinkAndTheRobot()
    {
        Stage(1, () =>
        {
            GameObject zone = Game.Make("FillGround", 3f, 1f);
            // The zone spans x from 2.5 to 3.5, so the robot at x 0 starts outside it and is
            // outside again after walking back.
            Game.Box(zone, 1f, 2f, true);
            Game.Add<FillGroundDrinkColl>(zone);
        });
        FillGroundDrinkColl fill = Find<FillGroundDrinkColl>("FillGround");
        Assert.True(fill.drinkOnTouch);
        Assert.False(fill.gumbotOnTouch);
        LiftDrink();
        Assert.False(fill.drinkOnTouch);
        Assert.True(fill.gumbotOnTouch);
        WalkTo(0f);
        Assert.False(fill.gumbotOnTouch);
    }

    [Fact]
    public void AnythingEnteringTheEndingSensorOpensTheEnding()
    {
        Open("Scene/Level1", () =>
        {
            GameObject sensor = Game.Make("EndingSensor", 3f, 0.5f);
            Game.Box(sensor, 0.2f, 1f, true);
            Game.Add<EndingSensor>(sensor);
        });
        // No input is given; the ending opens within 2 s.
        Game.Run(2f);
        Assert.Equal("Scene/Ending", Scene);
    }

    [Fact]
    public void TheEndingPlaysItsTimedSequenceAndGoesToTheRobot()
    {
        // 21 coins keep the ending robot in the scene for the camera to reach.
        SaveCoins(21);
        Open("Scene/Ending");
        Transform ending = GameObject.Find("EndingMovement").transform, robot = GameObject.Find("gumBotEnding").transform;
        Transform camera = GameObject.Find("Camera").transform;
        // The expected times are: can sound between 1.4 s and 1.6 s, animator back between 5.4 s
        // and 5.6 s, text shown by 8.1 s and hidden by 13.6 s, and the camera on the robot by 14.7
        // s.
        Game.Run(1.4f);
        Assert.False(Find<AudioSource>("EndingCan").isPlaying);
        Game.Run(0.2f);
        Assert.True(Find<AudioSource>("EndingCan").isPlaying);
        Game.Run(3.8f);
        Assert.False(ending.GetComponent<Animator>().enabled);
        Game.Run(0.2f);
        Assert.True(ending.GetComponent<Animator>().enabled);
        Assert.False(Find<Text>("EndingText").enabled);
        Game.Run(2.5f);
        Assert.True(Find<Text>("EndingText").enabled && Find<Image>("EndingTextImage").enabled && Find<Image>("SettingButton").enabled);
        Assert.Equal(1, ending.GetComponent<Animator>().GetInteger("stage"));
        Assert.True(ending.position.x < 0f);
        Game.Run(5.5f);
        Assert.False(Find<Text>("EndingText").enabled);
        Game.Run(0.6f);
        Assert.True(camera.position.x < robot.position.x - 0.01f);
        Game.Run(0.5f);
        Assert.Equal(robot.position.x, camera.position.x, 0.01f);
        Assert.Equal(robot.position.y, camera.position.y, 0.01f);

        Game.Press("TitleBtn");
        Game.Run(0.02f);
        Assert.Equal("Scene/Title", Scene);
    }

    [Fact]
    public void TheSoundControllerPlaysItsThemeAtTheSavedVolumes()
    {
        PlayerPrefs.SetFloat("bgmVolumn", 0.5f);
        PlayerPrefs.SetFloat("sfxVolumn", 0.25f);
        Open("Scene/Level1");
        SoundController sound = Find<SoundController>("SoundController");
        Assert.True(sound.themeA.isPlaying);
        Assert.Equal(0.5f, sound.themeC.volume);
        Assert.Equal(0.25f, sound.endingCanEffect.volume);
        sound.stopTheme();
        Assert.False(sound.themeA.isPlaying);
    }

    [Fact]
    public void ThemeNamesWithOrWithoutThemeSelectTheirSource()
    {
        Open(GlobalParam.resetSceneName);
        // The theme is found with or without its "Theme" prefix; "Theme" alone plays none of the
        // five.
        foreach (var (themePlay, source) in new[] { ("ThemeB", "ThemeB"), ("C", "ThemeC"), ("Boss", "ThemeBoss"), ("ThemeT", "ThemeT"), ("Theme", null) })
        {
            SoundController sound = Game.Sound(themePlay);
            Game.Run(0.02f);
            AudioSource[] themes = { sound.themeA, sound.themeB, sound.themeC, sound.themeBoss, sound.themeT };
            Assert.Equal(source, themes.Where(t => t.isPlaying).Select(t => t.name).SingleOrDefault());
        }
    }

    [Fact]
    public void TheLevelGridKeepsObjectsAtRoundedPositions()
    {
        Application.targetFrameRate = -1;
        Open("Scene/Level1", () => Game.Add<LevelBlockControl>(Game.Make("LevelBlockControl", 0f, 0f)));
        // Opening the grid sets the frame rate from -1 to 60.
        Assert.Equal(60, Application.targetFrameRate);
        LevelBlockControl grid = Find<LevelBlockControl>("LevelBlockControl");
        GameObject block = Game.Make("Block", 0f, 0f);
        // The block is stored at (2, 4) because halves go to the even number: 2.5 becomes 2 and
        // 3.5 becomes 4. (3, 3) stays empty.
        grid.setGridValue(new Vector2(2.5f, 3.5f), block);
        Assert.Same(block, grid.getGridValue(new Vector2(2f, 4f)));
        Assert.Null(grid.getGridValue(new Vector2(3f, 3f)));
    }
}
