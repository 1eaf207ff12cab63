/*
 * Ends a stage when the drink's pick zone enters the platform trigger. It marks the leg as
 * finished and hides the arrow and action button. In parallel, it then replaces the drink with a
 * finish prefab after 0.325 s and calls the input manager's finishGame after 1.5 s. While the leg
 * stays on the platform holding something the down arrow is shown, and any exit hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishPlatform : MonoBehaviour
{
    private GameObject gumBotLeg;
    private GameObject drink;

    /// <summary>
    /// These public references are overwritten in Start by lookups by name, so values assigned in
    /// the Inspector are replaced.
    /// </summary>
    public GameObject arrowDown;

    public GameObject stageManager;
    public GameObject inputControllerManager;
    void Start()
    {
        gumBotLeg = GameObject.Find("Leg");
        if (gumBotLeg == null)
        {
            Debug.Log("Leg do not found");
        }

        arrowDown = GameObject.Find("ArrowDown");
        if (arrowDown == null)
        {
            Debug.Log("arrowDown do not found");
        }
        else
        {
            // Hidden at start; OnTriggerStay2D shows it only while the leg holds something here.
            arrowDown.SetActive(false);
        }

        stageManager = GameObject.Find("StageManager");
        if (stageManager == null)
        {
            Debug.Log("stageManager do not found");
        }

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
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "drinkPickZone")
        {
            gumBotLeg.GetComponent<GumBotLeg>().finishGame = true;
            arrowDown.SetActive(false);

            stageManager.GetComponent<StageManager>().hideActionBtn();

            StartCoroutine("destroyDrink");
            StartCoroutine("showFinishPanel");
        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.name == "Leg" && gumBotLeg.GetComponent<GumBotLeg>().holding == true)
        {
            arrowDown.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        // Any collider leaving hides the arrow, not only the leg.
        arrowDown.SetActive(false);
    }

    IEnumerator destroyDrink()
    {
        float elapsedTime = 0f;
        float time = 0.325f;
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }

        // The drink is looked up by name only after the delay. The replacement takes the drink's
        // position but the platform's rotation.
        drink = GameObject.Find("Drink");
        Vector2 lastPos = new Vector2(drink.transform.position.x, drink.transform.position.y);

        Destroy(drink);
        Instantiate(Resources.Load("prefabs/finishDrink"), lastPos, transform.rotation);
        drink.GetComponent<BoxCollider2D>().enabled = true;
    }

    IEnumerator showFinishPanel()
    {
        float elapsedTime = 0f;
        float time = 1.5f;
        // Both coroutines wait on accumulated deltaTime, so the finish call comes about 1.5 -
        // 0.325 = 1.175 s after the drink swap.
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }

        inputControllerManager.GetComponent<InputControllerManager>().finishGame();
    }
}
