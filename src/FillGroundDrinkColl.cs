using UnityEngine;

/// <summary>
/// Tracks whether the drink and the player are inside this trigger, for other scripts to read.
/// </summary>
public class FillGroundDrinkColl : MonoBehaviour
{
    // Start is called before the first frame update

    public bool drinkOnTouch = false;
    public bool gumbotOnTouch = false;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Drink")
        {
            drinkOnTouch = true;
        }
        if (coll.tag == "Player")
        {
            gumbotOnTouch = true;
        }
    }

    /// <summary>
    /// Flags clear on exit, so each reflects only the latest enter or exit of that tag.
    /// </summary>
    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Drink")
        {
            drinkOnTouch = false;
        }
        if (coll.tag == "Player")
        {
            gumbotOnTouch = false;
        }
    }
}
