/*
 * Hides the StageManager's action button in Start. On hitting an object named startHit, it spawns
 * the prefabs/startDrink resource at iniPosition, destroys both itself and that object, and shows
 * the button again.
 */
using UnityEngine;

public class startBeam : MonoBehaviour{
	public Vector2 iniPosition;

	public GameObject stageManager;

	// Use this for initialization
	void Start () {
		stageManager = GameObject.Find ("StageManager");
		if (stageManager == null) {
			Debug.Log ("stageManager do not found");
		} else {
			stageManager.GetComponent<StageManager> ().hideActionBtn ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.name == "startHit") {
			Instantiate(Resources.Load("prefabs/startDrink"), iniPosition, transform.rotation);
			Destroy (coll.gameObject);
			Destroy (this.gameObject);

			stageManager.GetComponent<StageManager> ().showActionBtn ();
		}
    }
}
