/*
 * Checks the title, settings, credits, reset, stage menu and ending scenes through their buttons
 * and saved PlayerPrefs values. Each test saves the values it needs, opens a scene, presses
 * buttons by name and runs frames. It then reads the current scene, PlayerPrefs, and the
 * components it finds by name. Timed scene changes are checked just before and just after the
 * expected moment.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    const string Title = "Scene/Title";

    [Fact]
    public void FirstRunSeedsTheSettingsAndKeepsSavedOnes()
    {
        // A value saved before the first run must survive, while the missing keys get their
        // defaults.
        PlayerPrefs.SetFloat("sfxVolumn", 0f);
        Open(Title);
        Assert.Equal(1f, PlayerPrefs.GetFloat("bgmVolumn"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("sfxVolumn"));
        Assert.True(PlayerPrefs.HasKey("CurLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("gumbotSpeed"));
    }

    [Fact]
    public void StartGoesToTheOpeningOnceThenToTheStageMenu()
    {
        Open(Title);
        Game.Press("StartBtn");
        Game.Run(0.04f);
        Assert.True(Find<AudioSource>("OpeingCoin").isPlaying);
        Assert.True(Find<Animator>("TitleAnimator").enabled);
        // After 0.94 s the title is still showing; by 1.04 s the opening has loaded.
        Game.Run(0.9f);
        Assert.Equal(Title, Scene);
        Game.Run(0.1f);
        Assert.Equal("Scene/opening", Scene);

        // A second Start goes to the stage menu instead of the opening.
        Open(Title);
        Game.Press("StartBtn");
        Game.Run(1.04f);
        Assert.Equal("Scene/StageMenu", Scene);
    }

    [Fact]
    public void SettingsPanelTogglesTheSavedValuesAndTheSound()
    {
        // With music saved at 0, the title theme starts silent and the BGM button shows its off
        // sprite.
        PlayerPrefs.SetFloat("bgmVolumn", 0f);
        Open(Title);
        TitleSceneContoller title = Find<TitleSceneContoller>("TitleSceneContoller");
        Assert.Equal(0f, Find<AudioSource>("ThemeT").volume);
        Game.Press("SettingBtn");
        Assert.False(title.TitleMenuPanel.activeSelf);
        Assert.Equal("DynamicSprites/SettingSoundOff", Find<Image>("BGMBtn").sprite.name);
        Assert.Equal("DynamicSprites/SettingSFXOn", Find<Image>("SFXBtn").sprite.name);
        Assert.Equal("DynamicSprites/SettingSpeedFast", Find<Image>("SpeedBtn").sprite.name);

        // Each press flips one setting: music 0 to 1, effects 1 to 0, speed 1 to 0.
        Game.Press("BGMBtn");
        Game.Press("SFXBtn");
        Game.Press("SpeedBtn");
        Assert.Equal(1f, PlayerPrefs.GetFloat("bgmVolumn"));
        Assert.Equal(1f, Find<AudioSource>("ThemeBoss").volume);
        Assert.Equal(0f, PlayerPrefs.GetFloat("sfxVolumn"));
        Assert.Equal(0f, Find<AudioSource>("Jump").volume);
        Assert.Equal(0, PlayerPrefs.GetInt("gumbotSpeed"));
        Assert.Equal("DynamicSprites/SettingSoundOn", Find<Image>("BGMBtn").sprite.name);
        Assert.Equal("DynamicSprites/SettingSFXOff", Find<Image>("SFXBtn").sprite.name);
        Assert.Equal("DynamicSprites/SettingSpeedSlow", Find<Image>("SpeedBtn").sprite.name);

        Game.Press("SettingCloseBtn");
        Assert.True(title.TitleMenuPanel.activeSelf);
        Assert.False(title.SettingMenuPanel.activeSelf);
    }

    [Fact]
    public void CreditsPanelOpensAndCloses()
    {
        Open(Title);
        TitleSceneContoller title = Find<TitleSceneContoller>("TitleSceneContoller");
        Assert.False(title.CreditMenuPanel.activeSelf);
        Game.Press("CreditBtn");
        Assert.True(title.CreditMenuPanel.activeSelf);
        Game.Press("CreditCloseBtn");
        Assert.False(title.CreditMenuPanel.activeSelf);
    }

    [Fact]
    public void ResetDeletesEverySavedValueAndReturnsToTheTitle()
    {
        PlayerPrefs.SetInt("stage1coin1", 1);
        Open(Title);
        Game.Press("SettingBtn");
        Game.Press("ResetBtn");
        // The saved values are already gone when the reset scene shows. The title returns between
        // 2.92 s and 3.12 s after the press.
        Game.Run(0.02f);
        Assert.Equal(GlobalParam.resetSceneName, Scene);
        Assert.False(PlayerPrefs.HasKey("stage1coin1"));
        Assert.False(PlayerPrefs.HasKey("bgmVolumn"));
        Game.Run(2.9f);
        Assert.Equal(GlobalParam.resetSceneName, Scene);
        Game.Run(0.2f);
        Assert.Equal(Title, Scene);
    }

    [Fact]
    public void OutsideLinksOpenTheirAddressesAndTheStorePageOnlyAtStage4()
    {
        Open(Title);
        Game.Press("CreditBtn");
        // The links are checked through the OpenURL lines that the presses print.
        string title = Printed(() =>
        {
            Game.Press("TwitterBtn");
            Game.Press("RatingBtn");
            Game.Press("MailBtn");
        });
        Assert.Contains("OpenURL https://twitter.com/examplegamestudio", title);
        Assert.Contains("OpenURL market://details?id=" + Application.identifier, title);
        Assert.Contains("OpenURL mailto:support@studio.example?subject=", title);

        Open("Scene/Ending");
        Assert.Contains("OpenURL https://social.example/studiogame", Printed(() => Game.Press("TwitterBtn")));

        // The rating prompt opens the store page only from stage 4 on; stage 3 opens nothing.
        Stage(3);
        Assert.DoesNotContain("OpenURL", Printed(() => Find<StageManager>("StageManager").popupRatingAppStore()));
        Stage(4);
        Assert.Contains("OpenURL market://details?id=" + Application.identifier, Printed(() => Find<StageManager>("StageManager").popupRatingAppStore()));
    }

    [Fact]
    public void StageMenuCountsTheCoinsAndOpensThePressedStage()
    {
        PlayerPrefs.SetInt("stage1coin1", 1);
        PlayerPrefs.SetInt("stage9coin3", 1);
        PlayerPrefs.SetInt("stage2coin2", 2);
        Open("Scene/StageMenu");
        // Three keys are saved, and the menu is expected to show 2.
        Assert.Equal("2", Find<Text>("coinCnt").text);
        Assert.False(Find<Image>("EndingImageFull").enabled);
        Game.Press("Level1");
        Game.Run(0.04f);
        Assert.Equal("Scene/Level1", Scene);

        Open("Scene/StageMenu");
        Game.Press("TitleBtn");
        Game.Run(0.02f);
        Assert.Equal(Title, Scene);
    }

    [Fact]
    public void EndingBadgeAndTrueEndingNeed21Coins()
    {
        // 20 coins leave the badge off and the ending robot removed; the 21st coin turns both on.
        SaveCoins(20);
        Open("Scene/StageMenu");
        Assert.False(Find<Image>("EndingImageFull").enabled);
        Open("Scene/Ending");
        Assert.Null(GameObject.Find("gumBotEnding"));

        PlayerPrefs.SetInt("stage9coin3", 1);
        Open("Scene/StageMenu");
        Assert.True(Find<Image>("EndingImageFull").enabled);
        Open("Scene/Ending");
        Assert.NotNull(GameObject.Find("gumBotEnding"));
    }
}
