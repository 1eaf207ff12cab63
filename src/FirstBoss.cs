/*
 * Runs a boss that walks left or right and calls setDead on the leg when it touches it while its
 * down flag is clear. While down and grounded it gets up after 6 s; if it is held, a separate 8 s
 * countdown releases it. Each electric hit while down pushes it away from the effect, picks at
 * random which side's pair of effect colliders stays active, raises its speed and gets it up after
 * 3 s. After enough hits it freezes instead and lets the finish block fall. Flags shared between
 * physics callbacks and coroutines started by name track the current phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstBoss : MonoBehaviour
{
    /// <summary>
    /// Walk speed in units per second; it grows by 2 with every hurt.
    /// </summary>
    public float speed;
    //止まったらtrueを表す
    public bool stopMove;
    //落ちたらtrueを表す
    public bool down;
    //持たれ状態になったらtrueを表す
    public bool holded;
    //Bossにダメージを与えたらtrueを表す
    public bool hurt;
    public bool firstHold;  //持たれから解放のカウントダウンが始まったら
    //復帰中の場合はtrueを表す
    public bool resuming;
    public bool bossGrounded;   //初めて脱出しないようになる

    //updown座標切り替え
    public int movePos = 1;
    /// <summary>
    /// With these values, successive hurts raise hitCnt to 2, 3, 4 and 5. Burning starts once
    /// hitCnt reaches 3, and the fourth hurt (hitCnt 5 &gt; 4) ends the fight.
    /// </summary>
    private int hitCnt = 1; //このBossのダメージが通る回数
    private int hitCntEnding = 4; //最後の復帰無し回数
    private int hitCntOnFire = 2; //火が付く殴った回数

    //bossの状態表、1为攻击，2为down
    public int bossCurStatus = 1;

    //bossのアニメ
    private Animator animator;

    private GameObject gumBot;
    private GameObject gumBotLeg;

    private GameObject effectHorizontalL;
    private GameObject effectVerticalL;
    private GameObject effectHorizontalR;
    private GameObject effectVerticalR;

    private GameObject bossFinishBlock;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<_2dxFX_PlasmaRainbow>().enabled = false;
        GetComponent<_2dxFX_BurningFX>().enabled = false;
        GetComponent<_2dxFX_Ice>().enabled = false;

        animator = GetComponent<Animator>();

        gumBotLeg = GameObject.Find("Leg");
        if (gumBotLeg == null)
        {
            Debug.Log("gumBotLeg do not found");
        }
        gumBot = GameObject.Find("GumBot");
        if (gumBot == null)
        {
            Debug.Log("gumBot do not found");
        }

        effectHorizontalL = GameObject.Find("EffectHorizontalL");
        if (effectHorizontalL == null)
        {
            Debug.Log("effectHorizontalL do not found");
        }
        effectVerticalL = GameObject.Find("EffectVerticalL");
        if (effectVerticalL == null)
        {
            Debug.Log("effectVerticalL do not found");
        }
        effectHorizontalR = GameObject.Find("EffectHorizontalR");
        if (effectHorizontalR == null)
        {
            Debug.Log("effectHorizontalR do not found");
        }
        effectVerticalR = GameObject.Find("EffectVerticalR");
        if (effectVerticalR == null)
        {
            Debug.Log("effectVerticalR do not found");
        }

        bossFinishBlock = GameObject.Find("BossFinishBlock");
        if (bossFinishBlock == null)
        {
            Debug.Log("bossFinishBlock do not found");
        }
    }

    // Update is called once per frame
    void Update()
    {
    	changeBossState(bossCurStatus);
    }
    private void FixedUpdate()
    {
        // Each physics step while held cancels any pending get-up timer, so only the hold
        // countdown can release the boss. firstHold keeps that countdown from restarting on every
        // step.
        if (holded)
        {
            StopCoroutine("resumeAttack");

            if(firstHold == false){
                firstHold = true;
                StartCoroutine("cntHoldResumeAttack");
            }
        }

        //相手を掴んで復帰するカウント
        if (resuming == false && down == true && stopMove == true && bossGrounded == true)
        {
            // resuming is raised first so this starts only once; it is lowered only when the boss
            // gets up again.
            resuming = true;
            StartCoroutine("resumeAttack",6);
            Debug.Log("resumeAttack FixedUpdate");
        }

        //bossを移動する
        if (stopMove == false)
        {
            // Velocity is overwritten on each step. The scale flip keeps the x scale positive
            // while walking left and negative while walking right.
            if (movePos == 1)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
                if (transform.localScale.x < 0)
                {
                    transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
                }
            }
            if (movePos == 2)
            {
                //for 2nd X pos
                GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;
                if (transform.localScale.x > 0)
                {
                    transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
                }
            }

            


        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Contact with the leg affects the player only while the boss is up, and it also halts the
        // boss.
        if (coll.gameObject.name == "Leg" && down == false)
        {
            gumBotLeg.GetComponent<GumBotLeg>().setDead();
            stopMove = true;
        }
        if (coll.gameObject.tag == "ElectricHurt" && down == true)
        {
            //Changeを入れたらfirstboss Errorになる
            gumBot.GetComponent<Gumbot>().resumeBossHurt();

            this.GetComponent<_2dxFX_BurningFX>().enabled = false;
            this.GetComponent<_2dxFX_PlasmaRainbow>().enabled = true;

            // The impulse pushes the boss away from the effect that struck it: left-side effects
            // push it right and up, right-side effects push it left and up.
            if (coll.gameObject.name == "EffectHorizontalL")
            {
                this.GetComponent<Rigidbody2D>().AddForce(new Vector2(5f, 3f), ForceMode2D.Impulse);
            }
            else if (coll.gameObject.name == "EffectVerticalL")
            {
                this.GetComponent<Rigidbody2D>().AddForce(new Vector2(3.5f, 4f), ForceMode2D.Impulse);
            }
            else if (coll.gameObject.name == "EffectHorizontalR")
            {
                this.GetComponent<Rigidbody2D>().AddForce(new Vector2(-5f, 3f), ForceMode2D.Impulse);
            }
            else if (coll.gameObject.name == "EffectVerticalR")
            {
                this.GetComponent<Rigidbody2D>().AddForce(new Vector2(-3.5f, 4f), ForceMode2D.Impulse);
            }

            // hurt stays true until the boss gets up, so repeated contacts in one down phase apply
            // the impulse but count only one hit.
            if (hurt == false)
            {
                // Random.value lies in [0, 1], so each side is picked about half the time. Only
                // the chosen side's two effects stay active for the next hit.
                if(Random.value >= 0.5){
                    effectHorizontalL.SetActive(false);
                    effectVerticalL.SetActive(false);
                    effectHorizontalR.SetActive(true);      
                    effectVerticalR.SetActive(true);    
                }else{
                    effectHorizontalL.SetActive(true);
                    effectVerticalL.SetActive(true);
                    effectHorizontalR.SetActive(false);      
                    effectVerticalR.SetActive(false);  
                }




                hitCnt++;
                hurt = true;
                // Setting resuming also keeps FixedUpdate from starting the 6 s get-up timer, so
                // this 3 s timer is the one that runs.
                resuming = true;
                // Child 1 is hidden while hurt and shown again whenever the boss gets up.
                this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                StartCoroutine("resumeAttack", 3);

                speed += 2f;

                Debug.Log("hurt");
            }
        }
    }

    /// <summary>
    /// bossGrounded follows ground contact, so the get-up timer starts only on the ground.
    /// </summary>
    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            bossGrounded = true;
        }
    }
    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            bossGrounded = false;
        }
    }

    /// <summary>
    /// 1 walks left and 2 walks right; any other value leaves the velocity as it was.
    /// </summary>
    public void setMovePos(int moveSetPos)
    {
        movePos = moveSetPos;
    }

    public void setDownAnime()
    {
        changeBossState(2);
    }

    public void setAttackAnime()
    {
        changeBossState(1);
    }

    public void setDownLayer()
    {
        this.gameObject.layer = 9;
    }

    public void setAttackLayer()
    {
        this.gameObject.layer = 0;
    }

    void changeBossState(int state)
    {
    	// A call with the current state does nothing, so the animator parameter is written only on
    	// a change.
    	if (bossCurStatus == state){   //状態が変わってない場合
    		return;
    	}else{
    		bossCurStatus = state;
    	}

       switch(state){
            case 1:
               animator.SetInteger("bossStatus", 1);
               break;
            case 2:
               animator.SetInteger("bossStatus", 2);
               break;
       }
    }

    IEnumerator resumeAttack(float time) //復帰が終わって、攻撃をし始める制御
    {
        float elapsedTime = 0f;
        // Counts accumulated deltaTime, so time is in seconds: the argument is 6 after a normal
        // fall and 3 after a hurt.
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }


        Debug.Log("resumeAttack");


        // Up to the ending count the boss gets up, and it burns once more than hitCntOnFire hurts
        // have landed. Past that count it freezes with the ice effect, stays down, and the finish
        // block's gravity is switched on.
        if (hitCnt <= hitCntEnding)
        {
            this.GetComponent<_2dxFX_PlasmaRainbow>().enabled = false;
            if (hitCntOnFire < hitCnt)
                this.GetComponent<_2dxFX_BurningFX>().enabled = true;


            gumBot.GetComponent<Gumbot>().canPickBoss = false;
            hurt = false;
            down = false;
            stopMove = false;
            resuming = false;
            this.gameObject.transform.GetChild(1).gameObject.SetActive(true);

            setAttackAnime();
            setAttackLayer();

            // Stops any resumeAttack started by name. stopCntHoldResumeAttack clears the hold
            // countdown, so a later hold starts a fresh 8 s.
            StopCoroutine("resumeAttack");

            stopCntHoldResumeAttack();
        }
        else
        {
            this.GetComponent<_2dxFX_PlasmaRainbow>().enabled = false;
            this.GetComponent<_2dxFX_BurningFX>().enabled = false;
            this.GetComponent<_2dxFX_Ice>().enabled = true;

            bossFinishBlock.GetComponent<Rigidbody2D>().gravityScale = 1f;  
        }
    }

    IEnumerator cntHoldResumeAttack() //持たれたらカウントダウンを開始する
    {
        float elapsedTime = 0f;
        float time = 8f;
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }

        Debug.Log("cntHoldResumeAttack");
        this.GetComponent<_2dxFX_PlasmaRainbow>().enabled = false;

        // A hold that lasts the full 8 s forces a release through Gumbot.bossDepart. The boss then
        // gets up without a hit being counted.
        gumBot.GetComponent<Gumbot>().bossDepart();
        gumBot.GetComponent<Gumbot>().canPickBoss = false;
        hurt = false;
        down = false;
        stopMove = false;
        resuming = false;
        this.gameObject.transform.GetChild(1).gameObject.SetActive(true);

        setAttackAnime();
        setAttackLayer();

        StopCoroutine("resumeAttack");

        stopCntHoldResumeAttack();
    }

    /// <summary>
    /// Resets firstHold so FixedUpdate may start a new countdown the next time the boss is held.
    /// </summary>
    public void stopCntHoldResumeAttack(){
        firstHold = false;
        StopCoroutine("cntHoldResumeAttack");
        Debug.Log("stopCntHoldResumeAttack");
    }
}
