using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Saved values, time and the scene are global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    static GameTest()
    {
        Game.Start();
    }

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GlobalParam.curLevel = 0;
        Time.timeScale = 1f;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static GumBotLeg Leg => Find<GumBotLeg>("Leg");

    /// <summary>Opens a scene built as the example builds it, with the test's pieces added before Awake.</summary>
    protected static void Open(string scene, Action add = null)
    {
        Engine.BuildScene = s =>
        {
            Game.Build(s);
            if (s == scene) add?.Invoke();
        };
        Game.Open(scene);
    }

    /// <summary>Stage n, unlocked, once the beam has dropped the drink.</summary>
    protected static void Stage(int n, Action add = null)
    {
        PlayerPrefs.SetInt("CurLevel", n - 1);
        Open("Scene/Level" + n, add);
        Game.Run(2f);
    }

    /// <summary>Saves that many coins as collected, stage by stage from stage 1 coin 1.</summary>
    protected static void SaveCoins(int count)
    {
        for (int coin = 0; coin < count; coin++) PlayerPrefs.SetInt("stage" + (coin / 3 + 1) + "coin" + (coin % 3 + 1), 1);
    }

    protected static void WalkTo(float x)
    {
        float direction = Math.Sign(x - Leg.transform.position.x);
        string button = direction > 0 ? "RightMoveBtn" : "LeftMoveBtn";
        Game.Press(button);
        Game.RunUntil(() => (Leg.transform.position.x - x) * direction >= 0f);
        Game.Release(button);
        Game.Run(0.04f);
    }

    protected static void LiftDrink()
    {
        WalkTo(2f);
        Game.Press("LiftPlaceBtn");
        Game.Run(0.04f);
    }

    /// <summary>What the scripts print while the action runs.</summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }
}
