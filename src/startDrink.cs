/*
 * Waits about 0.325 seconds of frame time, then finds Drink, Soda and DrinkTopPlatformer. It
 * enables the colliders on Drink and DrinkTopPlatformer, gives Drink gravity, shows Soda's sprite
 * and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class startDrink : MonoBehaviour{

	GameObject drink;
	GameObject soda;
	GameObject drinkTopPlatformer;

	// Use this for initialization
	void Start () {
		StartCoroutine ("destroySelf");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator destroySelf(){
		float elapsedTime = 0.0f;
		
		float time = 0.325f;

		// Adds Time.deltaTime on each resume, so at 60 fps the loop runs about 20 times (20 ×
		// 0.0167 ≈ 0.33).
		while (elapsedTime < time) {
			elapsedTime += Time.deltaTime;
			yield return new WaitForSeconds(0);
		}

		drink = GameObject.Find("Drink");
		soda = GameObject.Find("Soda");
		drinkTopPlatformer = GameObject.Find("DrinkTopPlatformer");

		drink.GetComponent<BoxCollider2D>().enabled = true;
		drinkTopPlatformer.GetComponent<BoxCollider2D>().enabled = true;

		drink.GetComponent<Rigidbody2D>().gravityScale = 1;
		soda.GetComponent<SpriteRenderer>().enabled = true;
		
		Destroy(this.gameObject);
	}
}
