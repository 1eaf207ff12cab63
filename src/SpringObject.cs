/*
 * Launches the player's leg upward when it enters the spring's trigger, plays the spring animation
 * and briefly takes control away from the player. Two coroutines later reset the spring and give
 * control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpringObject : MonoBehaviour {
    public Vector2 springForce = new Vector2(0.0f, 40.5f);  
    /// <summary>
    /// Set on a launch and cleared when the spring resets, so repeated trigger entries in that time
    /// add no more impulse.
    /// </summary>
    private bool hit;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "Leg")
        {
            if (hit == false)
            {
                Debug.Log("SpringObject OnTriggerEnter2D");
                coll.GetComponent<Rigidbody2D>().AddForce(springForce, ForceMode2D.Impulse);
                hit = true;
                gameObject.GetComponent<Animator>().enabled = true;
                coll.GetComponent<GumBotLeg>().interactablePlayer = false;
                StartCoroutine("stopSpringAnimation");
                StartCoroutine("resumeInteractablePlayer", coll.gameObject);
            }
        }
    }

    #region Coroutine
    //reset the spring after its animation
    IEnumerator stopSpringAnimation()
    {
        float elapsedTime = 0f;
        float time = 0.55f;
        
        // Each pass waits about one frame and adds that frame's delta time; at 60 frames per
        // second, 0.55 seconds takes about 33 passes.
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }

        gameObject.GetComponent<Animator>().enabled = false;
        gameObject.GetComponent<Animator>().Rebind();
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DynamicSprites/JumpPad");
        hit = false;
    }

    IEnumerator resumeInteractablePlayer(GameObject coll)
    {
        float elapsedTime = 0f;
        float time = 1f;

        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }

        // Control comes back after 1 second, which is later than the 0.55-second spring reset.
        coll.GetComponent<GumBotLeg>().interactablePlayer = true;
    }
    #endregion
}
