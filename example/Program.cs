// One run on fresh saved values: the title, the stage menu, and stage 1 played to its finish.
using System;
using UnityEngine;

Game.Start();
Game.Press("StartBtn");
Game.Run(1.5f);
// The opening holds no script of this code: back to the title, where start now leads to the stage menu.
Game.Open("Scene/" + GlobalParam.titleSceneName);
Game.Press("StartBtn");
Game.Run(1.5f);
Game.Press("Level1");
Game.Run(2f);

Transform leg = GameObject.Find("Leg").transform;
Game.Press("RightMoveBtn");
Game.RunUntil(() => leg.position.x >= 2f);
Game.Release("RightMoveBtn");
Game.Press("LiftPlaceBtn");
Game.Press("RightMoveBtn");
Game.RunUntil(() => leg.position.x >= 10f);
Game.Release("RightMoveBtn");
Game.Run(0.1f);
Game.Press("LiftPlaceBtn");
Game.Run(2f);
Game.Press("NextBtn");
Game.Run(0.02f);

foreach (string key in new[] { "OnpeingPayed", "bgmVolumn", "sfxVolumn", "gumbotSpeed", "CurLevel", "stage1coin1", "stage1coin2", "stage1coin3" })
    if (PlayerPrefs.HasKey(key))
        Console.WriteLine("saved " + key + " = " + (key.EndsWith("Volumn") ? PlayerPrefs.GetFloat(key) : PlayerPrefs.GetInt(key)));
