using UnityEngine;

/// <summary>
/// The robot's body on "GumBot", above the leg: lifts, carries and places the drink, and holds the
/// downed boss. GumBotLeg.holding tells whether it carries something, bossToss whether that is the boss.
/// </summary>
public class Gumbot : MonoBehaviour
{
    public bool canPickBoss; //a downed boss is within reach

    private Vector2 carryOffset = new Vector2(0f, 1.2f);
    private bool drinkOnReach;
    private Rigidbody2D carried;

    private GameObject gumBotLeg;
    private GameObject drink;
    private GameObject soda;
    private GameObject boss;
    void Start()
    {
        gumBotLeg = GameObject.Find("Leg");
        if (gumBotLeg == null)
        {
            Debug.Log("gumBotLeg do not found");
        }
        drink = GameObject.Find("Drink");
        if (drink == null)
        {
            Debug.Log("drink do not found");
        }
        soda = GameObject.Find("Soda");
        if (soda == null)
        {
            Debug.Log("soda do not found");
        }
    }

    void FixedUpdate()
    {
        // The carried body is kept above the robot, out of gravity.
        if (carried != null)
        {
            carried.MovePosition((Vector2)transform.position + carryOffset);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "drinkPickZone")
        {
            drinkOnReach = true;
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.GetComponent<FirstBoss>() != null)
        {
            boss = coll.gameObject;
            canPickBoss = boss.GetComponent<FirstBoss>().down;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.name == "drinkPickZone")
        {
            drinkOnReach = false;
        }
        if (coll.GetComponent<FirstBoss>() != null)
        {
            canPickBoss = false;
        }
    }

    /// <summary>
    /// The LiftPlaceBtn: places what the robot holds, else takes hold of a downed boss in reach, else
    /// lifts the drink in reach.
    /// </summary>
    public void liftPlaceAction()
    {
        GumBotLeg leg = gumBotLeg.GetComponent<GumBotLeg>();
        if (leg.holding == true)
        {
            if (leg.bossToss == true)
            {
                bossDepart();
            }
            else
            {
                drinkDepartAction();
            }
        }
        else if (canPickBoss == true)
        {
            boss.GetComponent<FirstBoss>().holded = true;
            leg.bossToss = true;
            lift(boss);
        }
        else if (drinkOnReach == true)
        {
            lift(drink);
        }
    }

    /// <summary>
    /// Lets go of the carried body where it is; it falls again.
    /// </summary>
    public void drinkDepart()
    {
        if (carried != null)
        {
            carried.gravityScale = 1f;
            carried = null;
        }
    }

    public void drinkDepartAction()
    {
        gumBotLeg.GetComponent<GumBotLeg>().holding = false;
        drinkDepart();
    }

    public void bossDepart()
    {
        if (boss != null)
        {
            boss.GetComponent<FirstBoss>().holded = false;
        }
        gumBotLeg.GetComponent<GumBotLeg>().bossToss = false;
        drinkDepartAction();
    }

    public void bossDepartAction()
    {
        bossDepart();
    }

    /// <summary>
    /// The boss the robot threw hit a trap: the robot no longer holds it.
    /// </summary>
    public void resumeBossHurt()
    {
        bossDepart();
    }

    /// <summary>
    /// Shows the drink broken: the soda is hidden and the drink takes the broken sprite.
    /// </summary>
    public void drinkBreakAnime()
    {
        soda.GetComponent<SpriteRenderer>().enabled = false;
        drink.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DynamicSprites/DrinkBreak");
    }

    private void lift(GameObject target)
    {
        gumBotLeg.GetComponent<GumBotLeg>().holding = true;
        carried = target.GetComponent<Rigidbody2D>();
        carried.gravityScale = 0f;
        carried.velocity = Vector2.zero;
    }
}
