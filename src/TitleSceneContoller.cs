/*
 * Runs the title screen's panels and stored settings. Awake writes defaults for missing
 * PlayerPrefs keys: both volumes 1, level 0 and speed 1. Start hides the setting and credit panels
 * and finds the sound controller. Each toggle flips its stored value between on and off, saves it
 * and swaps the button sprite. The two sound toggles also call the sound controller's
 * loadSoundSetting.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleSceneContoller : MonoBehaviour {


	public GameObject TitleMenuPanel;
	public GameObject SettingMenuPanel;
	public GameObject CreditMenuPanel;

	public Button BGMBtn;
	public Button SFXBtn;
	public Button SpeedBtn;

	GameObject soundController;

	void Awake(){
		// Each default is written only when its key is absent, so values the player changed
		// survive later visits to this scene.
		if (!PlayerPrefs.HasKey("bgmVolumn")) {
			PlayerPrefs.SetFloat("bgmVolumn", 1.0f);
			PlayerPrefs.Save();	

			Debug.Log("No bgmVolumnTxt HasKey. Created");
		}

		if (!PlayerPrefs.HasKey("sfxVolumn")) {
			PlayerPrefs.SetFloat("sfxVolumn", 1.0f);
			PlayerPrefs.Save();

			Debug.Log("No sfxVolumnTxt HasKey. Created");
		}

		if (!PlayerPrefs.HasKey("CurLevel")) {
			PlayerPrefs.SetInt("CurLevel", 0);  //0 is in stage menu scene
            PlayerPrefs.Save();

			Debug.Log("No CurLevel HasKey. Created");
		}

		if (!PlayerPrefs.HasKey("gumbotSpeed")) {
			PlayerPrefs.SetInt("gumbotSpeed", 1); //high speed in 1
            PlayerPrefs.Save();
			
			Debug.Log("No gumbotSpeed HasKey. Created");
		}

	}

	// Use this for initialization
	void Start () {
		SettingMenuPanel.SetActive(false);
		CreditMenuPanel.SetActive(false);

		soundController = GameObject.Find ("SoundController");
		if (soundController == null) {
			Debug.Log ("soundController do not found");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Removes every PlayerPrefs key, including collected coins and the level, before loading the
	/// scene named by GlobalParam.resetSceneName.
	/// </summary>
	public void deleteAllPlayerPrefs(){ //GlobalParam.resetSceneName 설정 페이지
		PlayerPrefs.DeleteAll();
		SceneManager.LoadScene(GlobalParam.resetSceneName);
	}

	public void settingBGMBtn(){
		// Any positive volume counts as on, so 0.5 becomes 0 and 0 becomes 1. The toggle only ever
		// stores 0 or 1.
		float bgmVolumn = PlayerPrefs.GetFloat("bgmVolumn");

		if(bgmVolumn > 0.0f) {
			PlayerPrefs.SetFloat("bgmVolumn", 0.0f);
			PlayerPrefs.Save();
			BGMBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSoundOff");
		} else {
			PlayerPrefs.SetFloat("bgmVolumn", 1.0f);
			PlayerPrefs.Save();
			BGMBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSoundOn");
		}
		Debug.Log("bgmVolumn: " + PlayerPrefs.GetFloat("bgmVolumn"));

		// This call comes after the save, so any reload from PlayerPrefs sees the new value.
		soundController.GetComponent<SoundController> ().loadSoundSetting ();
	}

	public void settingSFXBtn(){
		// Works the same way as the BGM toggle, using the sfxVolumn key and the SFX sprites.
		float sfxVolumn = PlayerPrefs.GetFloat("sfxVolumn");

		if(sfxVolumn > 0.0f) {
			PlayerPrefs.SetFloat("sfxVolumn", 0.0f);
			PlayerPrefs.Save();
			SFXBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSFXOff");
		} else {
			PlayerPrefs.SetFloat("sfxVolumn", 1.0f);
			PlayerPrefs.Save();
			SFXBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSFXOn");
		}
		Debug.Log("sfxVolumnTxt: " + PlayerPrefs.GetFloat("sfxVolumn"));

		soundController.GetComponent<SoundController> ().loadSoundSetting ();
	}

	public void settingSpdBtn () {
		// Speed is stored as an int: a positive value becomes 0 with the slow sprite, and anything
		// else becomes 1 with the fast sprite. Unlike the sound toggles, nothing else is notified.
		int gumbotSpeed = PlayerPrefs.GetInt("gumbotSpeed");

		if(gumbotSpeed > 0) {
			PlayerPrefs.SetInt("gumbotSpeed", 0);
			PlayerPrefs.Save();
			SpeedBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSpeedSlow");
		} else {
			PlayerPrefs.SetInt("gumbotSpeed", 1);
			PlayerPrefs.Save();
			SpeedBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSpeedFast");
		}
		Debug.Log("gumbotSpeed: " + PlayerPrefs.GetInt("gumbotSpeed"));
	}

	public void showSettingPanel(){
		TitleMenuPanel.SetActive (false);
		SettingMenuPanel.SetActive (true);

		// The sprites are refreshed from the stored values each time the panel opens, so they also
		// reflect the Awake defaults or a reset.
		setOnShowBGMBtn ();
		setOnShowSFXBtn ();
		setOnShowSpdBtn ();
	}

	public void hideSettingPanel(){
		TitleMenuPanel.SetActive (true);
		SettingMenuPanel.SetActive (false);
	}

	/// <summary>
	/// The credit panel opens while the title menu stays active, whereas the settings panel
	/// replaces the title menu.
	/// </summary>
	public void showCreditPanel(){
		CreditMenuPanel.SetActive (true);
	}
	
	public void hideCreditPanel(){
		CreditMenuPanel.SetActive (false);
	}

	public void settingTwitter(){
		Application.OpenURL ("https://twitter.com/examplegamestudio");
	}

	public void settingRating(){
		// The market link uses the package id.
		Application.OpenURL ("market://details?id=" + Application.identifier);
	}

	public void settingMail(){
		Application.OpenURL ("mailto:support@studio.example?subject=Question%20on%20Mico%20Vending%20Machine%20Game");
	}

	/// <summary>
	/// Uses the same &gt; 0 test as settingBGMBtn, so the shown sprite always matches what the
	/// toggle would treat as on.
	/// </summary>
	private void setOnShowBGMBtn(){
		float bgmVolumn = PlayerPrefs.GetFloat("bgmVolumn");
		
		if(bgmVolumn > 0.0f) {
			BGMBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSoundOn");
		} else {
			BGMBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSoundOff");
		}
	}

	private void setOnShowSFXBtn(){
		float sfxVolumn = PlayerPrefs.GetFloat("sfxVolumn");

		if(sfxVolumn > 0.0f) {
			SFXBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSFXOn");
		} else {
			SFXBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSFXOff");
		}
	}

	private void setOnShowSpdBtn(){
		int gumbotSpeed = PlayerPrefs.GetInt("gumbotSpeed");

		if(gumbotSpeed > 0) {
			SpeedBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSpeedFast");
		} else {
			SpeedBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("DynamicSprites/SettingSpeedSlow");
		}
	}
}
