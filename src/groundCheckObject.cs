/*
 * Moves this object every frame to the centre of the target's collider, shifted right by offsetx
 * and down by offsety, while its z stays unchanged.
 */
using UnityEngine;

public class groundCheckObject : MonoBehaviour {
    public GameObject targetObj;
    public float offsetx;
    public float offsety;
    public int collType;

    // Use this for initialization
    void Start() {
        
    }

    // Update is called once per frame
    void Update () {
        // collType 1 reads a circle collider and 2 a box collider; any other value leaves the
        // position where it is.
        switch (collType)
        {
            case 1:
                transform.position = new Vector3(targetObj.GetComponent<CircleCollider2D>().bounds.center.x + offsetx, targetObj.GetComponent<CircleCollider2D>().bounds.center.y - offsety, transform.position.z);
                break;
            case 2:
                transform.position = new Vector3(targetObj.GetComponent<BoxCollider2D>().bounds.center.x + offsetx, targetObj.GetComponent<BoxCollider2D>().bounds.center.y - offsety, transform.position.z);
                break;
        }
	}
}
