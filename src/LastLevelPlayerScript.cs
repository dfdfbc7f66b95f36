/*
 * Player controller for a final level. The player first slides right to a fixed start x. After
 * that it steps between three heights using W/S keys, or touches on the left edge on Android, and
 * shoots by clicking or tapping a UFO or a bomb. A UFO shot spawns a bullet aimed at the click
 * point, alternates between two audio sources and shows a shoot sprite until the animator is
 * re-enabled 0.7 s later. Damage flashes the sprite red, shrinks the health bar and opens the
 * score dialog at zero.
 */
using UnityEngine;
using System.Collections;

public class LastLevelPlayerScript : MonoBehaviour {
	Vector2 lastDeltaPosition = Vector2.zero;
	bool getFirstOfTouch = false;
	int moveTouchIndex;
	public int moveVerticalSpeed = 20;
	public Transform[] stepTransforms;
	/// <summary>
	/// Index into stepTransforms, kept between 0 and 2, so at least three step transforms are
	/// needed.
	/// </summary>
	int curStep;

	bool isInShootSprite = false;
	float curReturnToIdleSpriteTime = 0;
	float returnToIdleSpriteTime = 0.7f;
	Animator animatorComponent;
	SpriteRenderer spriteRendererComponent;
	AudioSource[] audioSourceComponents;
	public AudioClip[] shootAudioClips;
	/// <summary>
	/// Shots alternate between AudioSource 0 and 1, so a new shot's clip does not replace one still
	/// playing on the same source.
	/// </summary>
	bool lastShootAudioSourceWasFirst = false;

	public Transform firePlaceTransform;
	public GameObject bulletGameObjectPrefab;
	public Sprite inShootSpritePrefab;

	public GameObject healthBarSpriteGameObject;
	int maxHealth = 6;
	int curHealth;
	float healthBarMaxScale;

	bool isInStartXPosition = false;

	// Use this for initialization
	void Start () {
		animatorComponent = GetComponent<Animator>();
		spriteRendererComponent = GetComponent<SpriteRenderer>();
		audioSourceComponents = GetComponents<AudioSource>();
		curHealth = maxHealth;
		// The full-health x scale is read once and later scaled in proportion to current health.
		healthBarMaxScale = healthBarSpriteGameObject.transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		if (isInStartXPosition) {
			MoveMentUpdate();

			// A mouse click takes priority; touches are examined only when no mouse click happened
			// this frame.
			if (Input.GetMouseButtonDown(0))
			{
				PlayerClicked(Input.mousePosition);
			}
			else
			{
				for (int i = 0; i < Input.touchCount; ++i) {
					if (Input.touches[i].phase == TouchPhase.Began) {
						if (PlayerClicked(Input.touches[i].position))
						{
							// Only the first touch that hits a target is handled, so touches fire
							// at most one action per frame.
							break;
						}
					}
				}
			}

			// Each shot resets this timer, so the animator comes back 0.7 s after the most recent
			// shot.
			curReturnToIdleSpriteTime+= Time.deltaTime;
			if (curReturnToIdleSpriteTime >= returnToIdleSpriteTime && isInShootSprite)
			{
				curReturnToIdleSpriteTime = 0;
				isInShootSprite = false;
				animatorComponent.enabled = true;
			}
		} else {
			// The player slides in at 15 units per second, then snaps to exactly -9.34 and input
			// is enabled.
			if (transform.position.x < -9.340) {
				transform.position += new Vector3 (15f * Time.deltaTime, 0);
			} else {
				transform.position = new Vector3 (-9.340f, transform.position.y);
				isInStartXPosition = true;
			}
		}
	}

	bool PlayerClicked (Vector3 pointClicked) {
		// The Vector2 cast drops the camera's z, so the clicked point lies on the z = 0 plane.
		Vector3 target = (Vector2)Camera.main.ScreenToWorldPoint (pointClicked);

		// A 0.1-unit ray from the clicked point toward the player detects the collider at or right
		// beside the click.
		RaycastHit2D[] hit2Ds = Physics2D.RaycastAll (target, (transform.position - target).normalized, 0.1f);
		
		if (hit2Ds.Length > 0) {
			for (int i = 0; i < hit2Ds.Length; i++) {
				// Hits are checked in order, and the first UFO or bomb found ends the search with
				// true.
				if (hit2Ds[i].collider.tag == "LastLevelUFOGameObject")
				{
					if (!PlayerPrefsManager.GetSFXIsMute()) {
						if (lastShootAudioSourceWasFirst) {
							audioSourceComponents[1].clip = shootAudioClips[Random.Range(0,shootAudioClips.Length)];
							audioSourceComponents[1].Play ();
						} else {
							audioSourceComponents[0].clip = shootAudioClips[Random.Range(0,shootAudioClips.Length)];
							audioSourceComponents[0].Play ();
						}
						lastShootAudioSourceWasFirst = !lastShootAudioSourceWasFirst;
					}

					isInShootSprite = true;
					curReturnToIdleSpriteTime = 0;
					GameObject bulletGameObject = Instantiate(bulletGameObjectPrefab, firePlaceTransform.position, Quaternion.identity);
					float angle = Mathf.Atan2(target.y - bulletGameObject.transform.position.y, target.x - bulletGameObject.transform.position.x) * Mathf.Rad2Deg;
					bulletGameObject.transform.rotation = Quaternion.Euler(0, 0, angle);

					// The animator is disabled so the swapped sprite stays visible; the swap
					// happens only when the animator is still enabled.
					if (animatorComponent.enabled)
					{
						animatorComponent.enabled = false;
						spriteRendererComponent.sprite = inShootSpritePrefab;
					}
					return true;
				}

				if (hit2Ds[i].collider.tag == "LastLevelBomb")
				{
					hit2Ds[i].collider.SendMessage("HitByPlayer");
					return true;
				}
			}
		}

		return false;
	}

	void MoveMentUpdate ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			for (int i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch(i).phase == TouchPhase.Began) {
					// Only touches at world x <= -7.29 change the step: the upper half (y > 0)
					// moves up and the lower half moves down. The same touch can also reach
					// PlayerClicked in Update.
					if (Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).x <= -7.29) {
						if (Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).y > 0) {
							if (curStep < 2) {
								curStep++;
							}
						} else {
							if (curStep > 0) {
								curStep--;
							}
						}
					}
				}
			}
		} else {
			if (Input.GetKeyDown(KeyCode.W)) {
				if (curStep < 2) {
					curStep++;
				}
			} else if (Input.GetKeyDown(KeyCode.S)) {
				if (curStep > 0) {
					curStep--;
				}
			}
		}

		// Movement stops once within 0.5 of the step's height, with no snap. For example, at speed
		// 20 and 60 fps each frame moves about 0.33, which is less than that band.
		float distanceIs = Mathf.Abs (transform.position.y - stepTransforms [curStep].position.y);
		if (distanceIs >= 0.5f) {
			if (transform.position.y < stepTransforms [curStep].position.y) {
				transform.position += new Vector3 (0, moveVerticalSpeed * Time.deltaTime);
			} else {
				transform.position += new Vector3 (0,-moveVerticalSpeed * Time.deltaTime);
			}
		}
	}

	void MoveNextCurStep () {
		if (curStep < 2) {
			curStep++;
		}
	}

	void MovePrevieousCurStep () {
		if (curStep > 0) {
			curStep--;
		}
	}

	public void HitToStoneWithDamage () {
		AddDamage (1);
	}

	public virtual IEnumerator ShockColorIEnumerator () {
		if (spriteRendererComponent != null) {
			Color lastColor = spriteRendererComponent.color;
			// The sprite turns red for 0.15 s, then is set to white rather than to lastColor.
			spriteRendererComponent.color = new Color(1,0,0);
			
			yield return new WaitForSeconds (0.15f);
			spriteRendererComponent.color = new Color(1,1,1);
		}
		yield return null;
	}
	
	public void AddDamage ( int damageValue) {
		StartCoroutine(ShockColorIEnumerator());
		curHealth -= damageValue;

		// Width equals maxScale / 6 * health; for example, a max scale of 1.2 at 4 health gives
		// 0.8. Health is not clamped here.
		healthBarSpriteGameObject.transform.localScale = new Vector3(healthBarMaxScale / maxHealth * curHealth,healthBarSpriteGameObject.transform.localScale.y,1);
		if (curHealth <= 0) {
			// Every hit at zero health or below calls the dialog again.
			FindObjectOfType<ScoreDialogScript>().ShowPauseDialogAndPauseGame(false, true);
		}
	}
}
