using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Ends a stage: the finish panel, saving and pause, or the switch to the ending scene.
/// </summary>
public class InputControllerManager : MonoBehaviour
{
    private GameObject stageManager;
    private GameObject finishPanel;
    void Start()
    {
        stageManager = GameObject.Find("StageManager");
        if (stageManager == null)
        {
            Debug.Log("stageManager do not found");
        }

        finishPanel = GameObject.Find("FinishPanel");
        if (finishPanel == null)
        {
            Debug.Log("finishPanel do not found");
        }
        else
        {
            finishPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the finish panel, saves the stage and pauses; StageManager.goToNextScene lets time run again.
    /// </summary>
    public void finishGame()
    {
        finishPanel.SetActive(true);
        stageManager.GetComponent<StageManager>().setupFinish();
        Time.timeScale = 0;
    }

    public void gotoEndingScene()
    {
        SceneManager.LoadScene("Scene/Ending");
    }
}
