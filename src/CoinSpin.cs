using UnityEngine;

/// <summary>
/// A coin of the stage. The robot touching it collects it, once; StageManager saves it at the finish.
/// </summary>
public class CoinSpin : MonoBehaviour
{
    public bool isCollect = false;

    private GameObject soundController;
    void Start()
    {
        soundController = GameObject.Find("SoundController");
        if (soundController == null)
        {
            Debug.Log("soundController do not found");
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player" && isCollect == false)
        {
            isCollect = true;
            GetComponent<SpriteRenderer>().enabled = false;
            soundController.GetComponent<SoundController>().playCoinSound();
        }
    }
}
