using UnityEngine;

public class SodaScan : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Both animator and renderer are turned off, so the scan neither shows nor keeps animating.
    /// </summary>
    public void hideSodaScan()
    {
        GetComponent<Animator>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;

    }

    public void showSodaScan()
    {
        GetComponent<Animator>().enabled = true;
        // Rebind resets the animator, so the scan restarts from its default state instead of
        // resuming.
        GetComponent<Animator>().Rebind();
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
