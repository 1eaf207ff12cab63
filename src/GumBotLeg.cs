using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Input flags are read in Update, and physics and status are applied in FixedUpdate. Status codes
/// set here: -1 dead, 1 stand, 2 walk, 3 airborne, 4 holdUp, 5 holding still, 6 holding while
/// walking, 7 holding still with bossToss.
/// </summary>
public class GumBotLeg : MonoBehaviour {

    public bool interactablePlayer = true; //Can player curtail GumBot's movement. (set false when the action, like jump, to prevent player to curtail it during GumBot is in the air.)
    public int gumbotStatus = 1; //GumBot's status; 1: stand, 2: walk, 3: jump
    public int gumbotCurStatus = 1;
    public GameObject groundCheckL;
    public GameObject groundCheckR;
    public bool grounded; //To tell is GumBot touch the ground.
    public float posForward;
    public bool holdUp; //Player can still curtail GumBot's movement to some extend. Even if the action is jump. (still make player can't izi-win)
    public bool holding; //If GumBot holding item, should tell 'cause it will effect on jump.
    public bool bossToss; //need to tell there is a special toss animation when going to throw barbell on boss.
    public bool gumbotDead; //to check gumbot dead status for destroy movement.
    public bool drinkBreak; //to check gumbot drinkBreak status key; if true for destroy movement, if false, only drop sodaKey.
    public bool drinkCollHitL; //to stop left movement when drink hit the left.
    public bool drinkCollHitR; //to stop right movement when drink hit the right.

    public bool LLegGrounded;
    public bool RLegGrounded;
    public bool onGoundTimeStart;

    public bool jump;
    public bool jumpTime; //If GumBot has just jumped, wait for a while before the next action. (to prevent get product bug)
    private Rigidbody2D rb2D;
    private float WalkSpeed = 3.125f;
    private float oriWalkSpeed = 1.75f;
    public bool onClickRight;
    public bool onClickLeft;
    public bool onClickJump;
    private Vector2 direction;
    private float posForwardConst = 1.642424f;

    public Animator animator;
    public GameObject gumBotAnime;
    public float iniTargetPosRight = 10000f;
    public float iniTargetPosLeft = -10000f;

    public bool finishGame;

    public GameObject gumBot;

    Vector2 jumpForceConst = new Vector2(1.5f, 13.5f);
    public Vector2 jumpForce = new Vector2(0.0f, 0.0f);

    GameObject stageManager;
    GameObject soundController;

    // Use this for initialization
    void Start () {
        rb2D = GetComponent<Rigidbody2D>();

        gumBot = GameObject.Find("GumBot");
        if (gumBot == null)
        {
            Debug.Log("gumBot do not found");
        }

        //Stage Manager
        stageManager = GameObject.Find("StageManager");
        if (stageManager == null)
        {
            Debug.Log("stageManager do not found");
        }

        //Sound Controller
        soundController = GameObject.Find("SoundController");
        if (soundController == null)
        {
            Debug.Log("soundController do not found");
        }

        //Apply speed setting
        int gumbotSpeed = PlayerPrefs.GetInt("gumbotSpeed");
        // PlayerPrefs.GetInt returns 0 for a missing key, so the slower 1.75 speed applies until a
        // non-zero gumbotSpeed is saved.
        if (gumbotSpeed == 0)
        {
            WalkSpeed = oriWalkSpeed;
        }
    }
	
	// Update is called once per frame
	void Update () {
        changeState(gumbotStatus);


        if (onClickLeft)
        {
            // The target point is far along x at the leg's own height, so direction normalizes to
            // (-1, 0) here and (1, 0) on the right.
            direction = (new Vector3(iniTargetPosLeft, transform.position.y, transform.position.z) - transform.position).normalized;
            // The sign of posForward flips the sprite's x scale; the jump force sign is set to
            // match.
            posForward = posForwardConst * -1;
            jumpForce = new Vector2(jumpForceConst.x * -1, jumpForceConst.y);
            // The flag is cleared, so while holding against a left hit the player must press again
            // to move.
            if (drinkCollHitL == true && holding == true)
            {
                onClickLeft = false;
            }

        }

        // Right is checked after left, so with both held, right wins for direction, facing and
        // jump force.
        if (onClickRight)
        {
            direction = (new Vector3(iniTargetPosRight, transform.position.y, transform.position.z) - transform.position).normalized;
            posForward = posForwardConst;
            jumpForce = jumpForceConst;
            if (drinkCollHitR == true && holding == true)
            {
                onClickRight = false;
            }

        }

        // Linecasts from the leg centre to each ground-check marker, masked to the Ground layer. A
        // hit by either leg counts as grounded.
        LLegGrounded = Physics2D.Linecast(transform.position, groundCheckL.transform.position, 1 << LayerMask.NameToLayer("Ground"));
        RLegGrounded = Physics2D.Linecast(transform.position, groundCheckR.transform.position, 1 << LayerMask.NameToLayer("Ground"));

        if (LLegGrounded || RLegGrounded)
        {
            grounded = true;
        }
        else
        {
            grounded = false;
        }
    }

    void FixedUpdate()
    {
        // After the game is finished, only the stand status is kept and every physics step below
        // is skipped.
        if (finishGame == true)
        {
            gumbotStatus = 1;
            return;
        }

        if (gumbotDead == true)
        {
            // The death steps run once; later physics steps leave the frozen leg to its destroy.
            if (gumbotStatus == -1)
            {
                return;
            }
            gumbotStatus = -1;
            if (holding == true)
            {
                holding = false;
                gumBot.GetComponent<Gumbot>().drinkDepart();
            }
            rb2D.constraints = RigidbodyConstraints2D.FreezeAll;
            // Destruction waits for the current animation state's length plus 0.5 s, so the death
            // animation can play out while the body is frozen.
            Destroy(gameObject, animator.GetCurrentAnimatorStateInfo(0).length + 0.5f);
            stageManager.GetComponent<StageManager>().gameOver = true;
            soundController.GetComponent<SoundController>().playDeadSound();
        }
        else
        {
            // A broken drink ends the stage without freezing or destroying the leg.
            if (drinkBreak == true)
            {
                gumBot.GetComponent<Gumbot>().drinkBreakAnime();
                stageManager.GetComponent<StageManager>().gameOver = true;
                return;
            }

            // Once airborne, the player loses control and any held item is released; boss stages
            // use their own release action.
            if (grounded == false)
            {
                interactablePlayer = false;
                gumbotStatus = 3;

                if (holding == true && stageManager.GetComponent<StageManager>().bossStage == false)
                {
                    gumBot.GetComponent<Gumbot>().drinkDepartAction();
                }

                if (holding == true && stageManager.GetComponent<StageManager>().bossStage == true)
                {
                    gumBot.GetComponent<Gumbot>().bossDepartAction();
                }
            }

            if (interactablePlayer == true)
            {
                // A jump needs ground, empty hands and the 0.5 s jumpTime cooldown to be over. The
                // jump flag is consumed, so one press gives one impulse.
                if (grounded == true && jump == true && holding == false && jumpTime == false)
                {
                    rb2D.AddForce(jumpForce, ForceMode2D.Impulse);
                    jump = false;
                    jumpTime = true;
                    interactablePlayer = false;
                    StartCoroutine("jumpCntDown");
                    soundController.GetComponent<SoundController>().playJumpSound();
                }
                else
                {
              
                    if (grounded == true)
                    {
                        if (onClickRight || onClickLeft)
                        {
                            // Moves by speed × step; at 3.125 with a 0.02 s step, that is 0.0625
                            // units per physics step.
                            rb2D.MovePosition(rb2D.position + direction * WalkSpeed * Time.fixedDeltaTime);
                            gumBotAnime.transform.localScale = new Vector3(posForward, gumBotAnime.transform.localScale.y, gumBotAnime.transform.localScale.z);

                            if (holding == false)
                            {
                                gumbotStatus = 2;
                            }
                            else
                            {
                                gumbotStatus = 6;
                            }

                        }
                    }
                }
            }
            else
            {
                if (holdUp == true) //keep player curtail GumBot, slow down player to jump wrongly 
                {
                    gumbotStatus = 4;
                }
                else if (grounded == true)
                {
                    // onGoundTimeStart stops landing coroutines from stacking; control returns
                    // 0.25 s after landing.
                    if (onGoundTimeStart == false)
                        StartCoroutine("onGroundTime");
                    gumbotStatus = 1;
                }
            }

            // Idle status is decided last, so it overrides the walk status set above whenever no
            // move button is held.
            if (grounded == true && jump == false)
            {
                if (onClickRight == false && onClickLeft == false && holdUp == false)
                {
                    if (holding == false)
                    {
                        gumbotStatus = 1;
                    }
                    else
                    {
                        if (bossToss == false)
                        {
                            gumbotStatus = 5;
                        }
                        else
                        {
                            gumbotStatus = 7;
                        }
                    }
                }
            }
        }
    }


    public void clickButtonRight()
    {
        onClickRight = true;
    }

    public void releaseButtonRight()
    {
        onClickRight = false;
    }

    public void clickButtonLeft()
    {
        onClickLeft = true;
    }

    public void releaseButtonLeft()
    {
        onClickLeft = false;
    }

    public void setJump()
    {
        // Presses during the cooldown are dropped, not queued.
        if (jumpTime == false)
        {
            jump = true;
        }
    }

    public void setDead()
    {
        gumbotDead = true;
    }

    public void setDrinkBreak()
    {
        drinkBreak = true;
    }


    #region Coroutine

    //for stop jump for a while to prevent gameobject mount issue
    IEnumerator jumpCntDown()
    {
        float elapsedTime = 0f;
        float time = 0.5f;

        // Counts scaled time, so the cooldown stops while Time.timeScale is 0.
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }

        jumpTime = false;

    }

    //wait for a while after landing before giving control back to player
    IEnumerator onGroundTime()
    {
        onGoundTimeStart = true;
        float elapsedTime = 0f;
        float time = 0.25f;

        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }

        interactablePlayer = true;
        onGoundTimeStart = false;
    }
    #endregion


    #region function
    private void changeState(int state)
    {
        // The animator parameter is written only on a change of status. An unlisted value still
        // updates gumbotCurStatus but leaves the animator as it was.
        if (gumbotCurStatus != state)
        {
            gumbotCurStatus = state;
            switch (state)
            {
                case 1:
                    animator.SetInteger("gumbotStatus", 1);
                    break;
                case 2:
                    animator.SetInteger("gumbotStatus", 2);
                    break;
                case 3:
                    animator.SetInteger("gumbotStatus", 3);
                    break;
                case 4:
                    animator.SetInteger("gumbotStatus", 4);
                    break;
                case 5:
                    animator.SetInteger("gumbotStatus", 5);
                    break;
                case 6:
                    animator.SetInteger("gumbotStatus", 6);
                    break;
                case -1:
                    animator.SetInteger("gumbotStatus", -1);
                    break;
                case 7:
                    animator.SetInteger("gumbotStatus", 7);
                    break;
            }
        }
    }
    #endregion
}
