/*
 * Holds the game's sound effect and background theme sources and plays or stops them on request.
 * Start first applies the saved volume settings and then starts the theme named by themePlay;
 * stopTheme uses the same name to stop it. Other scripts call the play methods directly, as
 * GumBotLeg does for the jump and death sounds.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    public AudioSource opeingCoinEffect;
    public AudioSource jumpEffect;
    public AudioSource coinEffect;
    public AudioSource blockEffect;
    public AudioSource deadEffect;
    public AudioSource endingCanEffect;

    public AudioSource themeA;
    public AudioSource themeB;
    public AudioSource themeC;
    public AudioSource themeBoss;
    public AudioSource themeT;

    /// <summary>
    /// Theme name read by Start and stopTheme, written with or without a "Theme" prefix.
    /// </summary>
    public string themePlay;


    // Use this for initialization
    void Start () {
        //update setting
        loadSoundSetting();

        // Every "Theme" substring is removed before matching, so "ThemeBoss" and "Boss" both
        // select the boss theme; a name that matches none of the five cases starts no music.
        switch (themePlay.Replace("Theme", string.Empty)) {
            case "A":
                playThemeA();
                break;
            case "B":
                playThemeB();
                break;
            case "C":
                playThemeC();
                break;
            case "Boss":
                playThemeBoss();
                break;
            case "T":
                playThemeT();
                break;
        }
    }

	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Stops only the theme selected by themePlay, so a theme started through another play method
    /// keeps playing.
    /// </summary>
    public void stopTheme() {
        switch (themePlay.Replace("Theme", string.Empty)) {
            case "A":
                stopThemeA();
                break;
            case "B":
                stopThemeB();
                break;
            case "C":
                stopThemeC();
                break;
            case "Boss":
                stopThemeBoss();
                break;
            case "T":
                stopThemeT();
                break;
        }
    }

    public void playOpeingCoinSound() {
        opeingCoinEffect.Play();
    }

    public void playJumpSound() {
        jumpEffect.Play();
    }
    public void playCoinSound() {
        coinEffect.Play();
    }
    public void playDeadSound() {
        deadEffect.Play();
    }
    public void playBlockSound() {
        blockEffect.Play();
    }
    public void playEndingCanSound() {
        endingCanEffect.Play();
    }

    public void playThemeA() {
        themeA.Play();
    }

    public void playThemeB() {
        themeB.Play();
    }

    public void playThemeC() {
        themeC.Play();
    }

    public void playThemeBoss() {
        themeBoss.Play();
    }

    public void playThemeT() {
        themeT.Play();
    }

    public void stopThemeA() {
        themeA.Stop();
    }

    public void stopThemeB() {
        themeB.Stop();
    }

    public void stopThemeC() {
        themeC.Stop();
    }

    public void stopThemeBoss() {
        themeBoss.Stop();
    }

    public void stopThemeT() {
        themeT.Stop();
    }
    #region load player setting
    /// <summary>
    /// Volumes change only for keys that have been saved; without a key, each source keeps its
    /// current volume. The music value goes to the five theme sources and the effects value to the
    /// six effect sources.
    /// </summary>
    public void loadSoundSetting() {
        float value = 0f;

        if (PlayerPrefs.HasKey("bgmVolumn")) {
            value = PlayerPrefs.GetFloat("bgmVolumn");
            themeA.GetComponent<AudioSource>().volume = value;
            themeB.GetComponent<AudioSource>().volume = value;
            themeC.GetComponent<AudioSource>().volume = value;
            themeBoss.GetComponent<AudioSource>().volume = value;
            themeT.GetComponent<AudioSource>().volume = value;
        }

        // Both settings are read as floats, so a saved value of 0.5 sets every effect source to
        // half volume.
        if (PlayerPrefs.HasKey("sfxVolumn")) {
            value = PlayerPrefs.GetFloat("sfxVolumn");
            opeingCoinEffect.GetComponent<AudioSource>().volume = value;
            jumpEffect.GetComponent<AudioSource>().volume = value;
            coinEffect.GetComponent<AudioSource>().volume = value;
            deadEffect.GetComponent<AudioSource>().volume = value;
            blockEffect.GetComponent<AudioSource>().volume = value;
            endingCanEffect.GetComponent<AudioSource>().volume = value;
            Debug.Log("sfxVolumnTxt HasKey: " + value);
        }
    }
    #endregion
}
