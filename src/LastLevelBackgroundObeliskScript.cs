/*
 * Slides a background obelisk left at 8 units per second and destroys it after 10 seconds.
 */
using UnityEngine;

public class LastLevelBackgroundObeliskScript : MonoBehaviour {

	void Start () {
		Destroy (gameObject, 10);
	}

	void Update () {
		transform.position += new Vector3 (-8f * Time.deltaTime, 0f);
	}


}
