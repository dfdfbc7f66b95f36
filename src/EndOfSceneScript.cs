/*
 * Enemies and dog enemies leaving this trigger add one damage and are destroyed.
 */
using UnityEngine;

public class EndOfSceneScript : MonoBehaviour {

	void OnTriggerExit2D (Collider2D other) {

		if (other.tag == "Enemy" || other.tag == "DogEnemy") {
			
			GameManagerScript.scoreManagerScript.AddDamage (1);

			Destroy (other.gameObject);
		}
	}

}
