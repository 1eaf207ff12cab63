/*
 * Manages one stage's progress through PlayerPrefs. Awake counts the collected coins and reads the
 * highest cleared level, then sends the player back to the stage menu when this stage is still
 * locked. Start shows the stage's coins and their UI indicators according to whether each one was
 * already collected, and sets up the dark mask. When the stage is finished, setupFinish records
 * the collected coins and the cleared level; the other methods hide or show the move buttons,
 * store hints and load the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageManager : MonoBehaviour {
    public int stageNum;
    public int coinNum;
    public int requirePassCoin;
    public bool updateCoin;

    public GameObject liftPlaceBtn;
    public GameObject rightMoveBtn;
    public GameObject leftMoveBtn;

    public bool gameOver;

    public bool darkMode;
    public GameObject blackMask;

    GameObject gumBotLeg;

    Image lightBar;
    Image lightFill;

    public bool hintExist;
    public bool bossStage;

    int coinCnt;

    int curLevel;

    public bool devMode;
    
    /// <summary>
    /// These fragments build GameObject paths and PlayerPrefs keys; a coin key looks like
    /// "stage3coin2" for stage 3, coin 2.
    /// </summary>
    string coinSpinGameObjectTxt = string.Empty;
    string coinSpinPanelTxt = string.Empty;
    
    string curStageTxt = string.Empty;
    string curCoinSpinTxt = string.Empty;
    string curHintTxt = string.Empty;
    string curSceneTxt = string.Empty;

    // Use this for initialization
    void Awake() {      
        coinSpinGameObjectTxt = "CoinSpin";
        coinSpinPanelTxt = "CoinSpinPanel";		
        
        curStageTxt = "stage";
        curCoinSpinTxt = "coin";
        curHintTxt = "hint";
        curSceneTxt = "Level";
        //Limit user stage acess
        getCurLevel();
        getCoinCnt();
        Debug.Log("coinCnt: " + coinCnt);

        // devMode skips only this coin requirement, not the level check below.
        if (coinCnt < requirePassCoin) //check player if achive criteria, than give player to play.
        {
            if (devMode == false){
                SceneManager.LoadScene("Scene/StageMenu");
            }
            
        }

        // A stage opens once the stage before it is cleared: with CurLevel 2, stage 3 passes (3 <
        // 3 is false), but stage 4 is sent back (3 < 4).
        if (curLevel + 1 < stageNum) {
            SceneManager.LoadScene("Scene/StageMenu");
        }

        //gumBotLeg
        gumBotLeg = GameObject.Find("Leg");
        if (gumBotLeg == null)
        {
            Debug.Log("Leg do not found");
        }

        //blackMask
        blackMask = GameObject.Find("BlackMask");
        if (blackMask == null)
        {
            Debug.Log("blackMask do not found");
        }

        //lightBar
        lightBar = GameObject.Find("LightBar").GetComponent<Image>();
        if (lightBar == null)
        {
            Debug.Log("lightBar do not found");
        }

        //lightFill
        lightFill = GameObject.Find("LightFill").GetComponent<Image>();
        if (lightFill == null) {
            Debug.Log("lightFill do not found");
        }

    }

    // Use this for initialization
    void Start () {
        if (updateCoin)
        {
            // Coin numbers start at 1, matching the CoinSpin1, CoinSpin2 object names and the save
            // keys.
            for (int i = 1; i <= coinNum; i++)
            {
                setCoinAnime(i);
            }
        }

        if (darkMode == false) {
            blackMask.SetActive(false);
        } else {
            // In dark mode the mask stays active and its first child is switched on.
            blackMask.transform.GetChild(0).gameObject.SetActive(true);
        }

        lightBar.enabled = false;
        lightFill.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {

    }

    public void setFinishCoin(int coinNum)
    {
        // Looks up the root object CoinSpin and its child named CoinSpin plus the number, such as
        // /CoinSpin/CoinSpin2.
        GameObject coinObject = GameObject.Find("/" + coinSpinGameObjectTxt +"/" + coinSpinGameObjectTxt + coinNum);
   
        if (coinObject == null)
        {
            Debug.Log("/" + coinSpinGameObjectTxt + "/" + coinSpinGameObjectTxt + coinNum + " not found");
        }
        else
        {
            // Writes 1 only for collected coins; a coin saved in an earlier play is never cleared
            // here.
            if (coinObject.GetComponentInChildren<CoinSpin>().isCollect == true)
            {
                PlayerPrefs.SetInt(curStageTxt + stageNum + curCoinSpinTxt + coinNum, 1);
                Debug.Log(curStageTxt + stageNum + curCoinSpinTxt + coinNum + " updated");
            }
        }
    }

    public void setAllFinishCoin()
    {
        // Marks levels 1 to 9 as cleared and all 27 coins as collected, the same 9-by-3 range that
        // the counters read.
        PlayerPrefs.SetInt("CurLevel", 9);
        for (int i = 1; i <= 9; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                PlayerPrefs.SetInt(curStageTxt + i + curCoinSpinTxt + j, 1);
            }
        }
    }

    private void setCoinAnime(int coinNum)
    {
        // An unsaved key reads as 0, which gives the CoinSpin_0 animation and the BW indicator. A
        // saved 1 swaps both, and any other value changes neither.
        int playerGetCoin = PlayerPrefs.GetInt(curStageTxt + stageNum + curCoinSpinTxt + coinNum);
        GameObject coinObject = GameObject.Find("/" + coinSpinGameObjectTxt + "/" + coinSpinGameObjectTxt + coinNum);
        GameObject coinPanelObject = GameObject.Find("/ControlUI/Panel/" + coinSpinPanelTxt + "/" + coinSpinPanelTxt + coinNum);

        if (coinObject == null)
        {
            Debug.Log("/" + coinSpinGameObjectTxt + "/" + coinSpinGameObjectTxt + coinNum + " not found");
        }

        if (coinPanelObject == null)
        {
            Debug.Log("/ControlUI/Panel/" + coinSpinPanelTxt + "/" + coinSpinPanelTxt + coinNum + " not found");
        }

        if (playerGetCoin == 0)
        {
            if (coinObject != null)
            {
                coinObject.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Animation/CoinSpin_0") as RuntimeAnimatorController;
            }

            if (coinPanelObject != null)
            {
                coinPanelObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("btnSprites/CoinCollectIndicatorBW");                
            }
        }
        if (playerGetCoin == 1)
        {
            if (coinObject != null)
            {
                coinObject.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Animation/CoinSpinBW_0") as RuntimeAnimatorController;
            }

            if (coinPanelObject != null)
            {
                coinPanelObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("btnSprites/CoinCollectIndicator");
            }
        }
    }
    
    public void hideActionBtn()
    {
        //if action button does open the game will down.
        gumBotLeg.GetComponent<GumBotLeg>().onClickLeft = false;
        gumBotLeg.GetComponent<GumBotLeg>().onClickRight = false;

        // The buttons found here are kept in the fields that showActionBtn uses later.
        liftPlaceBtn = GameObject.Find("LiftPlaceBtn");
        if (liftPlaceBtn == null)
        {
            Debug.Log("liftPlaceBtn do not found");
        }

        else
        {
            liftPlaceBtn.GetComponent<Image>().enabled = false;
            liftPlaceBtn.GetComponent<Button>().enabled = false;
        }
        
        rightMoveBtn = GameObject.Find("RightMoveBtn");
        if (rightMoveBtn == null)
        {
            Debug.Log("rightMoveBtn do not found");
        }

        else
        {
            rightMoveBtn.GetComponent<Image>().enabled = false;
            rightMoveBtn.GetComponent<Button>().enabled = false;
        }

        leftMoveBtn = GameObject.Find("LeftMoveBtn");
        if (leftMoveBtn == null)
        {
            Debug.Log("leftMoveBtn do not found");
        }

        else
        {
            leftMoveBtn.GetComponent<Image>().enabled = false;
            leftMoveBtn.GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// Relies on the button fields, which hideActionBtn fills by name.
    /// </summary>
    public void showActionBtn()
    {
        liftPlaceBtn.GetComponent<Image>().enabled = true;
        liftPlaceBtn.GetComponent<Button>().enabled = true;

        rightMoveBtn.GetComponent<Image>().enabled = true;
        rightMoveBtn.GetComponent<Button>().enabled = true;

        leftMoveBtn.GetComponent<Image>().enabled = true;
        leftMoveBtn.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// Adds the saved values of all 27 coin keys to ttlCoin: starting from 0 with five keys saved
    /// as 1, it returns 5. Unlike getStageCoin, it sums raw values instead of counting ones.
    /// </summary>
    private int cntCoin(int ttlCoin)
    {
        for (int i = 1; i <= 9; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                ttlCoin += PlayerPrefs.GetInt(curStageTxt + i + curCoinSpinTxt + j);
        
            }
        }
        return ttlCoin;
    }

    public void setupFinish()
    {
        // Coins are written only when updateCoin is set; the cleared level is recorded either way.
        if (updateCoin)
        {
            for (int i = 1; i <= coinNum; i++)
            {
                setFinishCoin(i);
            }
        }

        setFinishCurLevel();
    }

    public void setPlayerPrefsHint()
    {
        PlayerPrefs.SetInt(curHintTxt + stageNum, 1);
    }

    public int getPlayerPrefsHint()
    {
        return PlayerPrefs.GetInt(curHintTxt + stageNum);
    }
    
    public void goToNextScene()
    {
        // For stageNum 4 this loads "Scene/Level5"; timeScale is reset to 1 so the next scene does
        // not start paused or slowed.
        SceneManager.LoadScene("Scene/" + curSceneTxt + (stageNum + 1));

        Time.timeScale = 1;
    }

    public void popupRatingAppStore()
    {
        // Only stage 4 opens the store page, using Application.identifier as the id.
        if (stageNum == 4) {
            Debug.Log("Rating Popup stageNum");
            Application.OpenURL("market://details?id=" + Application.identifier);
        }
    }

    #region function
    private void setFinishCurLevel()
    {
        // Only raises CurLevel, so replaying an earlier stage cannot lower the saved progress.
        if (stageNum > PlayerPrefs.GetInt("CurLevel"))
        {
            PlayerPrefs.SetInt("CurLevel", stageNum);
        }
    }

    private void getCoinCnt()
    {
        for (int i = 1; i <= 9; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                getStageCoin(i, j);
            }
        }
        Debug.Log("getCoinCnt: " + coinCnt);
    }


    /// <summary>
    /// The parameter stageNum hides the field, so the key uses the loop's stage and not the current
    /// one; only a value of exactly 1 counts.
    /// </summary>
    private void getStageCoin(int stageNum, int coinNum)
    {

        if (PlayerPrefs.GetInt(curStageTxt + stageNum + curCoinSpinTxt + coinNum) == 1)
        {
            coinCnt++;
        }
    }

    private void getCurLevel()
    {
        // An unsaved CurLevel reads as 0, so with no progress only stage 1 passes the level check
        // in Awake.
        curLevel = PlayerPrefs.GetInt("CurLevel");
        GlobalParam.setCurLevel(curLevel);
        Debug.Log("curLevel: " + curLevel);
    }
    #endregion

}
