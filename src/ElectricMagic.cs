/*
 * Draws a short-lived lightning line from this object to the shared target and hits tagged enemies
 * along it. Start puts both line ends on this object at z -1. It plays the sound unless sound
 * effects are muted and schedules destruction after 0.58 seconds. Each frame, Update re-reads
 * GameManagerScript.targetGameObject, moves the far end onto it and raycasts along the line.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class ElectricMagic : MonoBehaviour {

	LineRenderer lineRenderer;

	Vector3 targetPosition;

	public Sprite electricSpritePrefab;

	AudioSource audioSourceComponent;

	void Start () {


		audioSourceComponent = GetComponent<AudioSource> ();

		lineRenderer = GetComponent<LineRenderer> ();

		lineRenderer.SetPosition (0, new Vector3(transform.position.x,transform.position.y,-1f));
		lineRenderer.SetPosition (1, new Vector3(transform.position.x,transform.position.y,-1f));



		lineRenderer.SetWidth (3f, 3f);

		GameObject enemyEye = GameManagerScript.targetGameObject;
		if (enemyEye == null) {
		} else {
			targetPosition = enemyEye.transform.position;
		}
		Destroy (gameObject, .58f);

		if (!PlayerPrefsManager.GetSFXIsMute()) {
			audioSourceComponent.Play ();
		}

	}
	void Update () {

		GameObject enemyEye = GameManagerScript.targetGameObject;
		// Losing the target removes the bolt at once rather than waiting for the timed destroy.
		if (enemyEye == null) {
			Destroy (gameObject);
		} else {
			targetPosition = enemyEye.transform.position;
		}

		Vector3 targetPositionZminus1 = new Vector3 (targetPosition.x, targetPosition.y, -1f);

		lineRenderer.SetPosition (1, targetPositionZminus1);


		// The ray runs 0.1 past the target, so a collider right at the target point is still
		// reached. Every Enemy, DogEnemy or Mofti hit gets HitToElectricMagic on each frame the
		// bolt lasts.
		RaycastHit2D[] hits = Physics2D.RaycastAll (transform.position, (targetPosition - transform.position).normalized, Vector2.Distance(transform.position, targetPosition) + .1f);

		for (int i = 0; i < hits.Length; i++) {
			if (hits [i].collider.tag == "Enemy" || hits [i].collider.tag == "DogEnemy" || hits [i].collider.tag == "Mofti") {
				hits [i].collider.gameObject.SendMessage ("HitToElectricMagic");
			}
		}

	}
}
