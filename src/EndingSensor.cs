using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Any collider entering this trigger switches to the ending scene.
/// </summary>
public class EndingSensor : MonoBehaviour
{
    // Start is called before the first frame update

    private GameObject inputControllerManager;
    void Start()
    {
        inputControllerManager = GameObject.Find("InputControllerManager");
        if (inputControllerManager == null)
        {
            Debug.Log("inputControllerManager do not found");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // No filter on coll, so whichever body arrives first causes the scene change.
        inputControllerManager.GetComponent<InputControllerManager>().gotoEndingScene();
    }
}
