/*
 * Moves from the title to the next scene. playTitleMovement plays the coin sound and sets a flag,
 * which Update turns into a single animator start. It also begins a one-second wait before a scene
 * loads.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class TitleMovement : MonoBehaviour {
	public Animator titleAnimator;
	bool startPlayMovement;
	bool moviePlayed;

	GameObject soundController;

	void Start () {
		titleAnimator.enabled = false;

		soundController = GameObject.Find ("SoundController");
		if (soundController == null) {
			Debug.Log ("soundController do not found");
		}
	}
	
	void Update () {
		if (startPlayMovement == true && moviePlayed == false) {
			moviePlayed = true;
			titleAnimator.enabled = true;
		}
	}

	public void playTitleMovement(){
		startPlayMovement = true;
		soundController.GetComponent<SoundController> ().playOpeingCoinSound ();
		StartCoroutine(WaitAndLoad());
	}

	IEnumerator WaitAndLoad(){
		yield return new WaitForSeconds(1);

		// The flag is saved before the opening scene loads, so only the first run shows the
		// opening and later runs go to the stage menu.
		if (PlayerPrefs.GetInt ("OnpeingPayed") > 0) {
			SceneManager.LoadScene("Scene/StageMenu");
		} else {
			PlayerPrefs.SetInt("OnpeingPayed", 1);
			SceneManager.LoadScene("Scene/opening");
		}

	}
}
