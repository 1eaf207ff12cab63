/*
 * Plays the ending scene on a fixed timeline. Start counts saved coins, hides the ending UI and
 * animator, and launches timed coroutines that each raise one flag. Update turns each flag into a
 * one-time action guarded by a matching played flag: first enabling the animator, then showing the
 * text and button, switching the animator stage and scrolling this object left, and finally, on
 * the true ending only, a camera cinematic toward the ending robot. Public methods open an
 * external page and return to the title scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Com.LuisPedroFonseca.ProCamera2D;

public class EndingMovement : MonoBehaviour
{
    public Animator endingAnimator;

    /// <summary>
    /// Raised by the coroutine chain. Each one pairs with a played flag below, so Update acts on it
    /// only once.
    /// </summary>
    private bool startPlayMovement = false;
    private bool startGoMovement = false;
    private bool startZoomMovement = false;
    
    private bool moviePlayed = false;
    private bool movieGoPlayed = false;
    private bool movieZoomPlayed = false;

    public ProCamera2DCinematics Cinematics;
    private bool trueEnding = false;
    /// <summary>
    /// Saved coins, counted once in Start; 21 or more selects the true ending.
    /// </summary>
    private int coinCnt = 0;

    //text
    private Image endingTextImage;
    private Text endingText;
    private Image settingButton;

    private GameObject soundController;
    private GameObject gumBotEnding;
    // Start is called before the first frame update
    void Start()
    {
        getCoinCnt();
        Debug.Log("coinCnt: " + coinCnt);

        soundController = GameObject.Find("SoundController");
        if (soundController == null)
        {
            Debug.Log("soundController do not found");
        }

        endingTextImage = GameObject.Find("EndingTextImage").GetComponent<Image>();
        if (endingTextImage == null)
        {
            Debug.Log("endingTextImage do not found");
        }

        endingText = GameObject.Find("EndingText").GetComponent<Text>();
        if (endingText == null)
        {
            Debug.Log("endingText do not found");
        }

        settingButton = GameObject.Find("SettingButton").GetComponent<Image>();
        if (settingButton == null)
        {
            Debug.Log("settingButton do not found");
        }

        Cinematics = GameObject.Find("Camera").GetComponent<ProCamera2DCinematics>();
        if (Cinematics == null)
        {
            Debug.Log("Cinematics do not found");
        }

        // GameObject.Find returns only active objects, so gumBotEnding must start active in the
        // scene. It is hidden below unless the ending is true.
        gumBotEnding = GameObject.Find("gumBotEnding");
        if (gumBotEnding == null)
        {
            Debug.Log("gumBotEnding do not found");
        }

        StartCoroutine(playCanDrop());

        endingAnimator.enabled = false;

        endingTextImage.enabled = false;
        endingText.enabled = false;
        settingButton.enabled = false;

        // Timeline from Start: animator at 5.5 s, text and stage 1 at 5.5 + 2.5 = 8 s, zoom flag
        // at 8 + 5.5 = 13.5 s. The can sound plays separately at 1.5 s.
        StartCoroutine(WaitAndPlay());

        if (coinCnt >= 21)
        {
            trueEnding = true;
        }

        if (trueEnding)
        {
            gumBotEnding.SetActive(true);
        }
        else
        {
            gumBotEnding.SetActive(false);
        }
        Debug.Log("gumBotEnding: " + gumBotEnding.transform.position.x);
    }

    // Update is called once per frame
    void Update()
    {
        if (startPlayMovement == true && moviePlayed == false)
        {
            moviePlayed = true;
            endingAnimator.enabled = true;
        }
        if (startGoMovement == true && movieGoPlayed == false)
        {
            movieGoPlayed = true;
            endingTextImage.enabled = true;
            endingText.enabled = true;
            settingButton.enabled = true;

            endingAnimator.SetInteger("stage", 1);
        }

        if (movieGoPlayed == true)
        {
            // Moves 0.01 units per rendered frame until x passes -1000, so the scroll speed
            // depends on the frame rate, for example 0.6 units per second at 60 fps.
            if (this.transform.position.x > -1000)
            {
                this.transform.position = new Vector2(this.transform.position.x - 0.01f, this.transform.position.y);
            }
        }

        // Without the true ending the zoom flag is raised but never acted on, so the text stays
        // visible.
        if (startZoomMovement == true && movieZoomPlayed == false && trueEnding == true)
        {
            movieZoomPlayed = true;
            endingTextImage.enabled = false;
            endingText.enabled = false;

            Cinematics.AddCinematicTarget(gumBotEnding.transform, 1f, 1000f, 5.0f, EaseType.EaseOut);
            Cinematics.Play();
        }
    }
    public void settingTwitter()
    {
        Application.OpenURL("https://social.example/studiogame");
    }

    public void returnTitleScene()
    {
        SceneManager.LoadScene("Scene/" + GlobalParam.titleSceneName);
    }

    private void getCoinCnt()
    {
        // Nine stages with three coins each give 27 keys of the form stage{i}coin{j}.
        for (int i = 1; i <= 9; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                getStageCoin(i, j);
            }
        }
        Debug.Log("getCoinCnt: " + coinCnt);
    }
    private void getStageCoin(int stageNum, int coinNum)
    {
        // PlayerPrefsから保存されたステージの状態を読み込む
        int state = PlayerPrefs.GetInt("stage" + stageNum + "coin" + coinNum);

        // A key that was never saved reads as 0 and is not counted; only the value 1 counts.
        if (state == 1)
        {
            coinCnt++;
        }
    }

    IEnumerator playCanDrop()
    {
        yield return new WaitForSeconds(1.5f);
        soundController.GetComponent<SoundController>().playEndingCanSound();
    }

    IEnumerator WaitAndPlay()
    {
        yield return new WaitForSeconds(5.5f);

        startPlayMovement = true;
        StartCoroutine(WaitAndGo());
    }
    IEnumerator WaitAndGo()
    {
        yield return new WaitForSeconds(2.5f);

        startGoMovement = true;
        StartCoroutine(WaitAndZoom());
    }
    IEnumerator WaitAndZoom()
    {
        yield return new WaitForSeconds(5.5f);

        startZoomMovement = true;
    }
}
