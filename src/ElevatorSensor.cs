/*
 * Moves one elevator platform, the parent of this sensor, in physics steps. While stopMoving is
 * false and redirection is false, it rises to iniTargetPos, halts, and a short coroutine snaps it
 * into place, clears the slider joint's connected body and shows the action button. Once
 * stopMoving is cleared again while redirection is set, it travels back down to iniRePos and shows
 * the elevator soda again. Update swaps the parent and cover sprites between moving and stopped
 * art. ElevatorTrigger starts each trip by clearing stopMoving, and it reads redirection to decide
 * whether a new trip may begin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ElevatorSensor : MonoBehaviour
{

    /// <summary>
    /// Unit vector toward the current goal height. Both goals share the parent's x, so it points
    /// straight up or straight down.
    /// </summary>
    private Vector2 direction;
    /// <summary>
    /// Phase flag: false means heading up to iniTargetPos, true means heading back to iniRePos. It
    /// is set true on arrival at the top and false on arrival at the bottom.
    /// </summary>
    public bool redirection = false;

    public float MoveSpeed = 3.0f;

    public bool startMove = false;
    /// <summary>
    /// Starts true so the elevator idles. It is cleared from outside to begin a leg of the trip and
    /// set again by stopMovingElevator on each arrival.
    /// </summary>
    public bool stopMoving = true;

    /// <summary>
    /// With the defaults the trip covers 807 - 800.157 = 6.843 units, about 2.3 s at a MoveSpeed of
    /// 3.
    /// </summary>
    public float iniTargetPos = 807;
    public float iniRePos = 800.157f;

    public int upDownRightLeft = 1; //上下左右

    public bool objectOnElevator = false;

    private GameObject gumBotLeg;
    private GameObject elevator;

    private GameObject stageManager;
    private GameObject elevatorSoda;
    private GameObject elevatorCover;
    // Start is called before the first frame update
    void Start()
    {
        // The sensor is a child of the elevator, so every method moves and edits the parent's
        // transform, Rigidbody2D, SpriteRenderer and SliderJoint2D.
        elevator = this.gameObject.transform.parent.gameObject;

        stageManager = GameObject.Find("StageManager");
        if (stageManager == null)
        {
            Debug.Log("stageManager do not found");
        }
        // ElevatorSoda and ElevatorCover are looked up as siblings under the same parent.
        elevatorSoda = this.transform.parent.transform.Find("ElevatorSoda").gameObject;
        if (elevatorSoda == null)
        {
            Debug.Log("elevatorSoda do not found");
        }
        elevatorCover = this.transform.parent.transform.Find("ElevatorCover").gameObject;
        if (elevatorCover == null)
        {
            Debug.Log("elevatorCover do not found");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame and reloads the sprite through Resources each time, so the art follows
        // stopMoving without extra state.
        if (stopMoving == false)
        {
            this.gameObject.transform.parent.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DynamicSprites/ElevatorMove");
            elevatorCover.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DynamicSprites/ElevatorUpperMove");
        }
        else
        {
            this.gameObject.transform.parent.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DynamicSprites/Elevator");
            elevatorCover.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DynamicSprites/ElevatorUpperStop");
        }
    }

    void FixedUpdate()
    {
        switch (upDownRightLeft)
        {
            case 1: //上下移動 
                    //移動到定點後要返回初始位置
                if (stopMoving == false)
                {
                    //redirection 為True時 return
                    if (redirection == false)
                    {
                        // Each physics step moves up by MoveSpeed * fixedDeltaTime, for example 3
                        // * 0.02 = 0.06 units at a 50 Hz physics rate.
                        if (this.gameObject.transform.parent.position.y <= iniTargetPos)
                        {
                            direction = (new Vector3(this.transform.parent.transform.position.x, iniTargetPos, this.transform.parent.transform.position.z) - this.transform.parent.transform.position).normalized;
                            this.transform.parent.GetComponent<Rigidbody2D>().MovePosition(this.transform.parent.GetComponent<Rigidbody2D>().position + direction * MoveSpeed * Time.fixedDeltaTime);
                            startMove = true;
                        }

                        // Checked after the move, so arrival is detected on the step that reaches
                        // or passes the target. Because redirection is set here, the return block
                        // below is also evaluated in this same step.
                        if (this.gameObject.transform.parent.position.y >= iniTargetPos)
                        {
                            redirection = true;


                            Debug.Log("position: " + new Vector2(this.transform.parent.transform.position.x, iniTargetPos));
                            stopMovingElevator();
                            StartCoroutine(stopElevator(iniTargetPos));
                        }
                    }


                    //返回初始位置
                    if (redirection == true)
                    {

                        // The downward leg mirrors the upward one, with iniRePos as the goal.
                        if (this.gameObject.transform.parent.position.y >= iniRePos)
                        {
                            direction = (new Vector3(this.transform.parent.transform.position.x, iniRePos, this.transform.parent.transform.position.z) - this.transform.parent.transform.position).normalized;
                            this.transform.parent.GetComponent<Rigidbody2D>().MovePosition(this.transform.parent.GetComponent<Rigidbody2D>().position + direction * MoveSpeed * Time.fixedDeltaTime);
                            startMove = true;
                        }

                        // On reaching the bottom the phase resets, so ElevatorTrigger can start a
                        // new trip, and the soda that ElevatorTrigger hid reappears.
                        if (this.gameObject.transform.parent.position.y <= iniRePos)
                        {
                            redirection = false;
                            elevatorSoda.GetComponent<Renderer>().enabled = true;
                            stopMovingElevator();
                        }
                    }
                }

                break;
        }

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {


    }

    void OnTriggerStay2D(Collider2D coll)
    {
        // Only while moving: a collider named Leg is handed to the Elevator component on each
        // physics step it stays inside the trigger.
        if (coll.name == "Leg" && stopMoving == false)
        {
            elevator.GetComponent<Elevator>().ConnectTo(coll.GetComponent<Rigidbody2D>());
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
    }

    private void stopMovingElevator()
    {
        stopMoving = true;
    }

    /// <summary>
    /// Waits 0.2 s, then snaps to iniTargetPos and detaches the
    /// slider joint so the robot can step off.
    /// </summary>
    IEnumerator stopElevator(float setPosition)
    {
        float elapsedTime = 0f;
        float time = 0.2f;
        // Counts real frame time, not a number of frames; each WaitForSeconds(0) yields for about
        // one frame.
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }


        // Snapping removes any overshoot left by the last MovePosition step before the joint is
        // released.
        this.gameObject.transform.parent.transform.position = new Vector2(this.gameObject.transform.parent.transform.position.x, iniTargetPos);
        this.gameObject.transform.parent.GetComponent<SliderJoint2D>().connectedBody = null;

        // Shows the action button that ElevatorTrigger hid when the trip began.
        stageManager.GetComponent<StageManager>().showActionBtn();
    }
}
