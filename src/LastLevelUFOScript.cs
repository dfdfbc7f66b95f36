/*
 * Drives the final boss. The ship flies left until x reaches 10.77. It then acts in one of three
 * states set by remaining health, moving vertically toward a randomly chosen step and, in states 2
 * and 3, dropping bombs on a random timer. Only HitToBullet lowers health; it flashes the ship
 * red, shrinks the health bar and switches state. A wave explosion fires on the first entry into
 * states 2 and 3 and again at zero health, and the end video scene loads two seconds after that.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LastLevelUFOScript : MonoBehaviour {

	public Image bloodBarMaskImage;

	public Transform[] stepTransforms;

	public Transform bombSpawnTransform;
	public GameObject bombGameObjectPrefab;

	public Transform bigEvilTranform;

	public Sprite crashedSprite;

	public LastLevelUFOWaveExplosionScript waveExplosionScript;

	/// <summary>
	/// Only HitToBullet writes this. Update treats any value other than 1 or 2 as state 3.
	/// </summary>
	[HideInInspector]
	public int state = 1;

	SpriteRenderer spriteRendererComponent;
	Animator animatorComponnent;

	float maxBloodBarMaskImageWidth;
	int maxHealth = 300;
	int curHealth;

	int curStep = 1;

	Vector3 lastDeltaPosition;
	int moveVerticalSpeed = 20;

	float minChangePositionTimeInState1 = 4f;
	float maxChangePositionTimeInState1 = 8f;

	float minChangePositionTimeInState2 = 2f;
	float maxChangePositionTimeInState2 = 6f;

	float minChangePositionTimeInState3 = 1f;
	float maxChangePositionTimeInState3 = 3f;

	float changePositionTime;
	float curChangePositionTime;

	float minSpawnBombTimeInState2 = 4f;
	float maxSpawnBombTimeInState2 = 8f;

	float minSpawnBombTimeInState3 = 2f;
	float maxSpawnBombTimeInState3 = 5.5f;

	public SpriteRenderer[] bigEvilSpriteRendererComponents;

	float spawnBombTime;
	float curSpawnBombTime;

	bool firstInState3;
	bool firstInState2;
	bool firstInState1;
	bool isInCorrectXPosition;

	void Start () {

		curHealth = maxHealth;

		maxBloodBarMaskImageWidth = bloodBarMaskImage.rectTransform.sizeDelta.x;

		changePositionTime = Random.Range (minChangePositionTimeInState1,maxChangePositionTimeInState1);

		// Drawn here because the state-2 spawner only redraws after a bomb has fired.
		spawnBombTime = Random.Range (minSpawnBombTimeInState2, maxSpawnBombTimeInState2);


		animatorComponnent = GetComponent<Animator> ();
		spriteRendererComponent = GetComponent<SpriteRenderer> ();
	}

	void Update () {

		if (isInCorrectXPosition) {
			if (state == 1) {
				MovementInState1 ();
			} else if (state == 2) {
				MovementInState2 ();
				BombSpawnerInstate2 ();

				// During state 2 the big evil sinks at 30 units per second until its y is no
				// longer above -60.
				if (bigEvilTranform.position.y > -60f) {
					bigEvilTranform.position += new Vector3 (0f, -30f * Time.deltaTime);
				}
			} else {
				MovementInState3 ();
				BombSpawnerInstate3 ();
			}
		} else {
			// The ship flies in at 15 units per second. Once it reaches 10.77 it is snapped
			// exactly there, and the state logic takes over from the next frame.
			if (transform.position.x > 10.77f) {
				transform.position += new Vector3 (-15f * Time.deltaTime, 0f);
			} else {
				transform.position = new Vector3 (10.77f,transform.position.y);
				isInCorrectXPosition = true;
			}
		}
	}

	private void LoadEndVideoLevel () {
		PlayerPrefsManager.SetNameOfLevelShouldLoad ("VideoLevel-End");

		SceneManager.LoadScene ("LoadingLevel");
	}

	public void HitToBullet () {

		if (curHealth <= 0) {
			return;
		}

		ShockWithColor ();

		curHealth -= 1;
		// Width scales with health; 150 of 300 on a 400-wide bar gives 200. The float cast keeps
		// the division from truncating to 0.
		bloodBarMaskImage.rectTransform.sizeDelta = new Vector2 ((float)curHealth / maxHealth * maxBloodBarMaskImageWidth,bloodBarMaskImage.rectTransform.sizeDelta.y);

		// Checked lowest first: 1–100 is state 3, 101–200 is state 2 and above 200 is state 1. For
		// example, the hit taking health from 101 to 100 enters state 3 and triggers its one-time
		// effects.
		if (curHealth <= 0) {

			waveExplosionScript.StartExplosion ();

			Invoke ("LoadEndVideoLevel",2f);



		} else if (curHealth <= 100) {
			state = 3;

			if (!firstInState3) {
				firstInState3 = !firstInState3;

				GetComponent<SpriteRenderer> ().sprite = crashedSprite;

				waveExplosionScript.StartExplosion ();
			}

		} else if (curHealth <= 200) {
			state = 2;

			if (!firstInState2) {
				firstInState2 = !firstInState2;
				waveExplosionScript.StartExplosion ();
			}
		} else {
			state = 1;
		}

	}

	/// <summary>
	/// The three movement methods differ only in the retarget delay range: 4–8, 2–6 and 1–3
	/// seconds.
	/// </summary>
	private void MovementInState1 () {
		
		if (curChangePositionTime >= changePositionTime) {

			// Truncating a float from 0 to 2.9 gives 0, 1 or 2; for example, 2.7 gives step 2.
			curStep = (int)(Random.Range (0f, 2.9f));
			curChangePositionTime = 0f;
			changePositionTime = Random.Range (minChangePositionTimeInState1,maxChangePositionTimeInState1);
		}

		curChangePositionTime += Time.deltaTime;

		float difference = Mathf.Abs(transform.position.y - stepTransforms[curStep].position.y);

		// The ship stops within 0.5 units of the step. At 60 fps one move is about 0.33 units,
		// smaller than that 1-unit band, so the ship can settle instead of overshooting back and
		// forth.
		if (difference >= .5f) {
			if (transform.position.y < stepTransforms[curStep].position.y) {
				transform.position += new Vector3 (0f, moveVerticalSpeed * Time.deltaTime);	
			} else {
				transform.position += new Vector3 (0f, -moveVerticalSpeed * Time.deltaTime);	
			}
		}

	}

	private void MovementInState2 () {
		
		if (curChangePositionTime >= changePositionTime) {

			curStep = (int)(Random.Range (0f, 2.9f));
			curChangePositionTime = 0f;
			changePositionTime = Random.Range (minChangePositionTimeInState2,maxChangePositionTimeInState2);
		}

		curChangePositionTime += Time.deltaTime;

		float difference = Mathf.Abs(transform.position.y - stepTransforms[curStep].position.y);

		if (difference >= .5f) {
			if (transform.position.y < stepTransforms[curStep].position.y) {
				transform.position += new Vector3 (0f, moveVerticalSpeed * Time.deltaTime);	
			} else {
				transform.position += new Vector3 (0f, -moveVerticalSpeed * Time.deltaTime);	
			}
		}
	}

	private void MovementInState3 () {
		
		if (curChangePositionTime >= changePositionTime) {

			curStep = (int)(Random.Range (0f, 2.9f));
			curChangePositionTime = 0f;
			changePositionTime = Random.Range (minChangePositionTimeInState3,maxChangePositionTimeInState3);
		}

		curChangePositionTime += Time.deltaTime;

		float difference = Mathf.Abs(transform.position.y - stepTransforms[curStep].position.y);

		if (difference >= .5f) {
			if (transform.position.y < stepTransforms[curStep].position.y) {
				transform.position += new Vector3 (0f, moveVerticalSpeed * Time.deltaTime);	
			} else {
				transform.position += new Vector3 (0f, -moveVerticalSpeed * Time.deltaTime);	
			}
		}

	}


	/// <summary>
	/// The bomb timer is shared by both states and is not reset on a state change. The first
	/// state-3 bomb therefore still waits out the delay drawn under state 2.
	/// </summary>
	private void BombSpawnerInstate2 () {

		curSpawnBombTime += Time.deltaTime;

		if (curSpawnBombTime >= spawnBombTime) {
			
			curSpawnBombTime = 0f;
			spawnBombTime = Random.Range (minSpawnBombTimeInState2, maxSpawnBombTimeInState2);

			Instantiate (bombGameObjectPrefab, bombSpawnTransform.position, bombSpawnTransform.rotation);
		}

	}


	private void BombSpawnerInstate3 () {

		curSpawnBombTime += Time.deltaTime;

		if (curSpawnBombTime >= spawnBombTime) {

			curSpawnBombTime = 0f;
			spawnBombTime = Random.Range (minSpawnBombTimeInState3, maxSpawnBombTimeInState3);

			Instantiate (bombGameObjectPrefab, bombSpawnTransform.position, bombSpawnTransform.rotation);
		}

	}

	public void ShockWithColor () {
		StartCoroutine (ShockColorIEnumerator ());
	}

	IEnumerator ShockColorIEnumerator () {

		// Turns the ship and every big evil renderer red for 0.1 seconds, then white. Each call
		// runs its own coroutine.
		if (spriteRendererComponent != null) {
			spriteRendererComponent.color = new Color (1f, 0f, 0f);

			for (int i = 0; i < bigEvilSpriteRendererComponents.Length; i++) {
				bigEvilSpriteRendererComponents [i].color = new Color (1f, 0f, 0f);
			}

			yield return new WaitForSeconds (.1f);

			spriteRendererComponent.color = new Color (1f, 1f, 1f);

			for (int i = 0; i < bigEvilSpriteRendererComponents.Length; i++) {
				bigEvilSpriteRendererComponents [i].color = new Color (1f, 1f, 1f);
			}
		}

		yield return null;
	}
}
