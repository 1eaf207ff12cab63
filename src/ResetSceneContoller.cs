using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetSceneContoller : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(loadTitleScene(3f));
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	#region Coroutine

    //for clear boss
    IEnumerator loadTitleScene(float time)
    {
        float elapsedTime = 0f;

        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            // WaitForSeconds(0) still yields for one frame.
            yield return new WaitForSeconds(0f);
        }

        //Load Title scene
        SceneManager.LoadScene("Scene/" + GlobalParam.titleSceneName);
    }
	#endregion
}
