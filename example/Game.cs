// The engine's part, played on the stand-in engine: builds each scene in code with the objects, names,
// tags, layers, components and inspector values that the scripts look up, wires the on-screen buttons
// to the public methods they run, presses them and runs frames.
using System;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Game keeps one table of button actions for the whole run, and Build empties it on every scene
/// load, so a name registered in an earlier scene cannot run in the next one.
/// </summary>
public static class Game
{
    /// <summary>
    /// Keys are GameObject names; a held button's release action is stored under the name plus "
    /// up". Registering the same name twice in one scene keeps only the last action.
    /// </summary>
    static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    /// <summary>Registers the editor assets and opens the title scene.</summary>
    public static void Start()
    {
        // This is set before the first Open so that the title scene loaded below is also created
        // by Build.
        Engine.BuildScene = Build;
        // The startDrink prefab carries the startDrink script, while finishDrink is a bare object;
        // both are registered under the Resources paths the scripts load from.
        GameObject startDrinkPrefab = Make("startDrink", 0f, 0f);
        startDrinkPrefab.AddComponent<startDrink>();
        Resources.Register("prefabs/startDrink", startDrinkPrefab);
        Resources.Register("prefabs/finishDrink", Make("finishDrink", 0f, 0f));
        // Each animator controller is named after its own path.
        foreach (string controller in new[] { "Animation/CoinSpin_0", "Animation/CoinSpinBW_0" })
            Resources.Register(controller, new RuntimeAnimatorController { name = controller });
        // The "Scene/" prefix must match the title check in Build, or the title would load with no
        // objects.
        Open("Scene/" + GlobalParam.titleSceneName);
    }

    /// <summary>Loads the scene at the end of a frame and runs its first frame.</summary>
    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        // At 0.02 s per frame this runs 2 frames: the load takes effect at the end of the first,
        // and the new scene gets the second.
        Run(0.04f);
    }

    /// <summary>Runs frames of 0.02 s.</summary>
    public static void Run(float seconds) => RunUntil(() => false, seconds);

    public static void RunUntil(Func<bool> done, float maxSeconds = 30f)
    {
        // The frame count is maxSeconds divided by the frame time, rounded rather than truncated.
        // For example, 0.1 / 0.02 comes out just under or over 5 in floats and still gives 5
        // frames. The bound is recomputed on every pass, so changing Time.fixedDeltaTime mid-run
        // changes it. done is checked before each frame, so a condition that is already true runs
        // no frames at all.
        for (int i = 0; i < Math.Round(maxSeconds / Time.fixedDeltaTime) && !done(); i++) Engine.Frame();
    }

    /// <summary>Presses a shown button as a player would; Release lets go of a held one.</summary>
    public static void Press(string name)
    {
        GameObject button = GameObject.Find(name);
        // A button that cannot be found, or whose Button component is disabled, is skipped
        // silently, so the test sees no change rather than an error.
        if (button == null || !button.GetComponent<Button>().enabled) return;
        // The pressed object is selected before its action runs, so a handler shared by several
        // buttons, such as goToLevelScene on the nine Level buttons, can read which one was
        // pressed.
        EventSystem.current.currentSelectedGameObject = button;
        // An object that exists but was never registered through Button throws
        // KeyNotFoundException here.
        buttons[name]();
    }

    /// <summary>
    /// Unlike Press, Release checks neither whether the button is shown nor whether it is enabled.
    /// It throws if no release action was registered.
    /// </summary>
    public static void Release(string name) => buttons[name + " up"]();

    public static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        // Position is set after parenting, so x and y are scene coordinates rather than offsets
        // from the parent; Soda sits at (3, 3) under a drink that is also at (3, 3).
        o.transform.position = new Vector3(x, y, 0f);
        return o;
    }

    public static T Add<T>(GameObject o, Action<T> set = null) where T : Component, new()
    {
        T component = o.AddComponent<T>();
        // set runs on the new component before it is returned; null skips it.
        set?.Invoke(component);
        return component;
    }

    public static BoxCollider2D Box(GameObject o, float width, float height, bool trigger)
    {
        // Width and height are in world units; trigger chooses between a sensing box and a solid
        // one.
        return Add<BoxCollider2D>(o, c => { c.size = new Vector2(width, height); c.isTrigger = trigger; });
    }

    static GameObject Button(string name, GameObject parent, Action onClick, Action onRelease = null)
    {
        GameObject o = Make(name, 0f, 0f, parent);
        // Press reads the Button's enabled flag, so every registered button needs both an Image
        // and a Button.
        Add<Image>(o);
        Add<Button>(o);
        buttons[name] = onClick;
        if (onRelease != null) buttons[name + " up"] = onRelease;
        return o;
    }

    public static SoundController Sound(string theme)
    {
        GameObject o = Make("SoundController", 0f, 0f);
        // Each AudioSource is a child named after its field, and tests find the sources by these
        // names, such as "Jump" and "ThemeT".
        Func<string, AudioSource> source = n => Add<AudioSource>(Make(n, 0f, 0f, o));
        return Add<SoundController>(o, s =>
        {
            s.opeingCoinEffect = source("OpeingCoin"); s.jumpEffect = source("Jump"); s.coinEffect = source("Coin");
            s.blockEffect = source("Block"); s.deadEffect = source("Dead"); s.endingCanEffect = source("EndingCan");
            s.themeA = source("ThemeA"); s.themeB = source("ThemeB"); s.themeC = source("ThemeC");
            s.themeBoss = source("ThemeBoss"); s.themeT = source("ThemeT"); s.themePlay = theme;
        });
    }

    public static void Build(string scene)
    {
        Console.WriteLine("== scene " + scene);
        // Actions are cleared before building, so buttons from the previous scene stop working
        // once the new scene is built.
        buttons.Clear();
        if (scene == "Scene/" + GlobalParam.titleSceneName) Title();
        else if (scene == GlobalParam.resetSceneName) Add<ResetSceneContoller>(Make("ResetSceneContoller", 0f, 0f));
        else if (scene == "Scene/StageMenu") StageMenu();
        else if (scene == "Scene/Ending") Ending();
        else if (scene.StartsWith("Scene/Level")) Level(int.Parse(scene.Substring("Scene/Level".Length)));
    }

    static void Title()
    {
        Sound("T");
        GameObject titlePanel = Make("TitleMenuPanel", 0f, 0f), settingPanel = Make("SettingMenuPanel", 0f, 0f), creditPanel = Make("CreditMenuPanel", 0f, 0f);
        TitleMovement movement = Add<TitleMovement>(Make("TitleMovement", 0f, 0f), m => m.titleAnimator = Add<Animator>(Make("TitleAnimator", 0f, 0f)));
        TitleSceneContoller title = Add<TitleSceneContoller>(Make("TitleSceneContoller", 0f, 0f));
        title.TitleMenuPanel = titlePanel;
        title.SettingMenuPanel = settingPanel;
        title.CreditMenuPanel = creditPanel;
        Button("StartBtn", titlePanel, movement.playTitleMovement);
        Button("SettingBtn", titlePanel, title.showSettingPanel);
        Button("CreditBtn", titlePanel, title.showCreditPanel);
        // Only the BGM, SFX and speed buttons are handed to the controller directly, as Button
        // components.
        title.BGMBtn = Button("BGMBtn", settingPanel, title.settingBGMBtn).GetComponent<Button>();
        title.SFXBtn = Button("SFXBtn", settingPanel, title.settingSFXBtn).GetComponent<Button>();
        title.SpeedBtn = Button("SpeedBtn", settingPanel, title.settingSpdBtn).GetComponent<Button>();
        Button("ResetBtn", settingPanel, title.deleteAllPlayerPrefs);
        Button("SettingCloseBtn", settingPanel, title.hideSettingPanel);
        Button("TwitterBtn", creditPanel, title.settingTwitter);
        Button("RatingBtn", creditPanel, title.settingRating);
        Button("MailBtn", creditPanel, title.settingMail);
        Button("CreditCloseBtn", creditPanel, title.hideCreditPanel);
    }

    static void StageMenu()
    {
        Add<Text>(Make("coinCnt", 0f, 0f));
        Add<Image>(Make("EndingImageFull", 0f, 0f));
        StageMenuController menu = Add<StageMenuController>(Make("StageMenuController", 0f, 0f));
        // All nine stage buttons share one handler, which relies on the selection set in Press.
        for (int i = 1; i <= 9; i++) Button("Level" + i, null, menu.goToLevelScene);
        Button("TitleBtn", null, menu.returnTitleScene);
    }

    static void Ending()
    {
        Sound("T");
        Add<Image>(Make("EndingTextImage", 0f, 0f));
        Add<Text>(Make("EndingText", 0f, 0f));
        Add<Image>(Make("SettingButton", 0f, 0f));
        Add<ProCamera2DCinematics>(Make("Camera", 0f, 0f));
        GameObject ending = Make("EndingMovement", 0f, 0f);
        // The robot starts at (5, 2), as a child of the object that carries the ending's Animator
        // and script.
        Make("gumBotEnding", 5f, 2f, ending);
        EndingMovement movement = Add<EndingMovement>(ending, m => m.endingAnimator = Add<Animator>(ending));
        Button("TwitterBtn", null, movement.settingTwitter);
        Button("TitleBtn", null, movement.returnTitleScene);
    }

    /// <summary>
    /// A stage: the ground's top is y 0; the robot starts at x 0, the beam drops the drink at x 3, coin 1
    /// is at x 6 at the robot's height and the finish platform at x 10.
    /// </summary>
    static void Level(int stage)
    {
        Sound("A");
        // Every stage is built with three coins, matching the three CoinSpin objects below.
        StageManager stageManager = Add<StageManager>(Make("StageManager", 0f, 0f), s => { s.stageNum = stage; s.coinNum = 3; s.updateCoin = true; });
        Add<InputControllerManager>(Make("InputControllerManager", 0f, 0f));
        // The light inside the black mask starts inactive.
        Make("BlackMaskLight", 0f, 0f, Make("BlackMask", 0f, 0f)).SetActive(false);
        Add<Image>(Make("LightBar", 0f, 0f));
        Add<Image>(Make("LightFill", 0f, 0f));

        GameObject ground = Make("Ground", 10f, -0.5f);
        ground.tag = "Ground";
        ground.layer = LayerMask.NameToLayer("Ground");
        // The ground is centred at (10, -0.5) and is 40 by 1, so it spans x from -10 to 30 and y
        // from -1 to 0.
        Box(ground, 40f, 1f, false);

        GameObject leg = Make("Leg", 0f, 0.5f);
        Add<Rigidbody2D>(leg);
        // The leg's box is 1 high and centred at y 0.5, so its bottom rests on the ground top at
        // 0. Only the leg has a Rigidbody2D; the body, middle point and animation follow it as
        // children.
        Box(leg, 0.6f, 1f, false);
        GameObject body = Make("GumBot", 0f, 1.5f, leg);
        body.tag = "Player";
        Box(body, 1.6f, 1.6f, true);
        Gumbot gumbot = Add<Gumbot>(body);
        GameObject middle = Make("GumBotMiddlePoint", 0f, 1f, leg);
        middle.tag = "GumBotMiddlePoint";
        Box(middle, 0.2f, 0.2f, true);
        GameObject anime = Make("GumBotAnime", 0f, 1f, leg);
        Add<SpriteRenderer>(anime);
        GumBotLeg gumBotLeg = Add<GumBotLeg>(leg, l => { l.animator = Add<Animator>(anime); l.gumBotAnime = anime; });
        // The ground checks are root objects at the origin. groundCheckObject is given the leg as
        // its target, x offsets of -0.25 and 0.25 (inside the leg's 0.3 half-width) and a y offset
        // of 0.6.
        gumBotLeg.groundCheckL = Make("groundCheckL", 0f, 0f);
        gumBotLeg.groundCheckR = Make("groundCheckR", 0f, 0f);
        foreach (GameObject check in new[] { gumBotLeg.groundCheckL, gumBotLeg.groundCheckR })
            Add<groundCheckObject>(check, g => { g.targetObj = leg; g.offsetx = check == gumBotLeg.groundCheckL ? -0.25f : 0.25f; g.offsety = 0.6f; g.collType = 2; });

        GameObject drink = Make("Drink", 3f, 3f);
        drink.tag = "Drink";
        Add<Rigidbody2D>(drink, r => r.gravityScale = 0f);
        // The drink floats with no gravity, and its solid box and top platform start disabled, so
        // only the pick zone trigger is live at first.
        Box(drink, 0.6f, 0.8f, false).enabled = false;
        Add<SpriteRenderer>(drink);
        Add<SpriteRenderer>(Make("Soda", 3f, 3f, drink)).enabled = false;
        Box(Make("DrinkTopPlatformer", 3f, 3.45f, drink), 0.6f, 0.1f, false).enabled = false;
        Box(Make("drinkPickZone", 3f, 3f, drink), 1f, 1f, true);

        GameObject beam = Make("startBeam", 3f, 6f);
        Add<Rigidbody2D>(beam);
        Box(beam, 0.2f, 0.2f, false);
        // The beam starts at y 6 with the drink's spot (3, 3) as its start position; startHit lies
        // between them at y 4.5.
        Add<startBeam>(beam, b => b.iniPosition = new Vector2(3f, 3f));
        Box(Make("startHit", 3f, 4.5f), 0.5f, 0.2f, false);

        GameObject coins = Make("CoinSpin", 0f, 0f);
        for (int i = 1; i <= 3; i++)
        {
            // Coin 1 is at x 6; the others are at 14 + 2i, which puts coin 2 at 18 and coin 3 at
            // 20. All sit at y 1.5, level with the GumBot body.
            GameObject coin = Make("CoinSpin" + i, i == 1 ? 6f : 14f + 2f * i, 1.5f, coins);
            Box(coin, 0.5f, 0.5f, true);
            Add<Animator>(coin);
            Add<SpriteRenderer>(coin);
            Add<CoinSpin>(coin);
        }

        GameObject finish = Make("FinishPlatform", 10f, 0.6f);
        // The finish box is 3 by 1.2 and centred at (10, 0.6), so it covers x from 8.5 to 11.5 and
        // y from 0 to 1.2.
        Box(finish, 3f, 1.2f, true);
        Add<FinishPlatform>(finish);
        Make("ArrowDown", 10f, 3f);

        GameObject panel = Make("Panel", 0f, 0f, Make("ControlUI", 0f, 0f));
        GameObject coinPanel = Make("CoinSpinPanel", 0f, 0f, panel);
        for (int i = 1; i <= 3; i++) Add<Image>(Make("CoinSpinPanel" + i, 0f, 0f, coinPanel));
        Button("LiftPlaceBtn", panel, gumbot.liftPlaceAction);
        // Both move buttons register a release action, so a test must call Release to stop
        // walking.
        Button("RightMoveBtn", panel, gumBotLeg.clickButtonRight, gumBotLeg.releaseButtonRight);
        Button("LeftMoveBtn", panel, gumBotLeg.clickButtonLeft, gumBotLeg.releaseButtonLeft);
        Button("JumpBtn", panel, gumBotLeg.setJump);
        GameObject finishPanel = Make("FinishPanel", 0f, 0f);
        Button("NextBtn", finishPanel, stageManager.goToNextScene);
        Button("RatingBtn", finishPanel, stageManager.popupRatingAppStore);
    }
}
