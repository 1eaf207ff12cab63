/*
 * Drives the stage menu. Awake counts collected coins from saved prefs, hands the saved level to
 * GlobalParam, and writes the coin count into the coinCnt text. Start then enables the ending
 * image only when 21 or more coins are counted. The button handlers load either a stage scene
 * named after the clicked object or the title scene.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems; //event api 를 가져온다
using UnityEngine.SceneManagement;

public class StageMenuController : MonoBehaviour {
	string curStageTxt = string.Empty;
	string curCoinSpinTxt = string.Empty;
	string curLevelTxt = string.Empty;

	int coinCnt;
	int curLevel;

	public Text coinCntTxt;
	Image endingIcon;

	void Awake()
	{
		curStageTxt = "stage";
		curCoinSpinTxt = "coin";
		curLevelTxt = "CurLevel";

		getCoinCnt ();
		getCurLevel ();

		coinCntTxt = GameObject.Find("coinCnt").GetComponent<Text>();
		if (coinCntTxt == null) {
			Debug.Log ("coinCntTxt do not found");
		} else {
			coinCntTxt.text = coinCnt.ToString ();
		}

		endingIcon = GameObject.Find ("EndingImageFull").GetComponent<Image>();
		if (endingIcon == null) {
			Debug.Log ("endingIcon do not found");
		}
	}

	// Use this for initialization
	void Start () {
		if (coinCnt >= 21) {
			endingIcon.enabled = true;
		} else {
			endingIcon.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void getCurLevel(){
		curLevel = PlayerPrefs.GetInt (curLevelTxt);
		GlobalParam.setCurLevel (curLevel);

		Debug.Log ("curLevel: " + curLevel);
	}

	public void goToLevelScene() { //스테이지 메뉴 버튼
		// The scene path comes from the clicked object's name, so a button named Stage3 loads
		// Scene/Stage3.
		SceneManager.LoadScene("Scene/" + EventSystem.current.currentSelectedGameObject.name);
	}

	public void returnTitleScene(){ //title 메뉴 버튼
		SceneManager.LoadScene ("Scene/" + GlobalParam.titleSceneName);
	}

	private void getCoinCnt(){
		// Checks 9 stages × 3 coins, which is 27 keys, so reaching the 21 needed for the ending
		// allows at most six coins to be missed.
		for (int i = 1; i <= 9; i++) {
			for (int j = 1; j <= 3; j++) {
				getStageCoin (i, j);
			}
		}

		Debug.Log ("getCoinCnt: " + coinCnt);
	}

	private void getStageCoin(int stageNum, int coinNum){
		// The key for stage 4, coin 2 is "stage" + 4 + "coin" + 2, which is stage4coin2. A missing
		// key reads as 0 and is not counted.
		int coinYn = PlayerPrefs.GetInt(curStageTxt + stageNum + curCoinSpinTxt + coinNum);
		
		if (coinYn == 1) {
			coinCnt += 1;
		}
	}


}
