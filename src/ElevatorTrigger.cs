/*
 * Starts an elevator trip when the robot's middle point enters this trigger while its leg is
 * holding something and the elevator is not in its return phase. It hides the action button and
 * the elevator soda and shows the soda scan. After a scan delay it clears stopMoving on the
 * ElevatorSensor, so the sensor's FixedUpdate begins the climb.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ElevatorTrigger : MonoBehaviour
{
    private GameObject stageManager;
    private GameObject sodaScan;
    private GameObject elevatorSoda;
    // Start is called before the first frame update
    void Start()
    {
        stageManager = GameObject.Find("StageManager");
        if (stageManager == null)
        {
            Debug.Log("stageManager do not found");
        }
        sodaScan = this.transform.parent.transform.Find("SodaScan").gameObject;
        if (sodaScan == null)
        {
            Debug.Log("sodaScan do not found");
        }
        elevatorSoda = this.transform.parent.transform.Find("ElevatorSoda").gameObject;
        if (elevatorSoda == null)
        {
            Debug.Log("elevatorSoda do not found");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // The ElevatorSensor is expected on the parent's first child. While redirection is true
        // the elevator is still in its return phase, so entries are ignored.
        if (coll.tag == "GumBotMiddlePoint" && this.gameObject.transform.parent.GetChild(0).gameObject.GetComponent<ElevatorSensor>().redirection == false)
        {
            if (coll.transform.parent.GetComponent<GumBotLeg>().holding == true)
            {
                stageManager.GetComponent<StageManager>().hideActionBtn();
                StartCoroutine("waitScanDrink");
                sodaScan.GetComponent<SodaScan>().showSodaScan();
                elevatorSoda.GetComponent<Renderer>().enabled = false;
            }
        }
    }

    private IEnumerator waitScanDrink()
    {
        float scanTime = 1.05f;
        float scanStep = 0.01f;
        // Counts loop passes, not seconds: 1.05 / 0.01 gives about 105 passes of one frame each,
        // so the delay gets shorter as the frame rate rises.
        while (scanTime > 0f)
        {
            scanTime -= scanStep;
            yield return new WaitForSeconds(0f);
        }

        this.gameObject.transform.parent.GetChild(0).gameObject.GetComponent<ElevatorSensor>().stopMoving = false;
        sodaScan.GetComponent<SodaScan>().hideSodaScan();
    }
}
