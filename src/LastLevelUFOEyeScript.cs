/*
 * Each frame turns this transform toward the player, using world down as the up hint.
 */
using UnityEngine;

public class LastLevelUFOEyeScript : MonoBehaviour {

	public Transform playerTransform;

	void Update () {

		transform.LookAt (playerTransform, Vector3.down);
	}
}
