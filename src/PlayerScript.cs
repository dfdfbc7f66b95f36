/*
 * Drives the player character. It reads jump input from the Space key, or from an on-screen button
 * on Android, and turns a pending shoot request into Attack or ElectricMagic animator triggers.
 * spriteAnimator plays the character's sprite states, and PlayerSpriteAnimationEvents on the
 * sprite calls Shoot and ElectricMagic back. playerAnimator moves the whole body between the lower
 * and upper ground and between the main and obelisk levels. JumpOut, GoObeliskLevel or
 * GoMainLevel, IsOutOfLevel and JumpInComplate make up the level-switching sequence; it toggles UI
 * panels and notifies the score manager. Each frame the script also scales the health bar and
 * shows the bubble while that magic is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{

    public Animator spriteAnimator;
    public Transform shootPlace;
    public GameObject bulletGameObjectPrefab;
    public GameObject timeBombGameObject;
    public GameManagerScript gameManager;
    public SpriteRenderer playerSpriteRenderer;
    public GameObject electricMagicGameObject;
    public GameObject healthBarGameObject;
    public GameObject bubbleGameObject;
    public AudioClip[] shootAudioClips;

    /// <summary>
    /// Set when JumpOut is requested while the sprite is not in a state that allows it;
    /// CheckForJumpOut then retries every frame until it can start.
    /// </summary>
    [HideInInspector]
    public bool jumpOutInNearTime;
    /// <summary>
    /// True while the body stands on the upper ground. Jump toggles it, and JumpOut from there uses
    /// a separate trigger.
    /// </summary>
    [HideInInspector]
    public bool isOnTopGround;
    /// <summary>
    /// Set by GoObeliskLevel and cleared by GoMainLevel. While it is true, jumping is blocked and
    /// shooting needs no target.
    /// </summary>
    [HideInInspector]
    public bool isOnObeliskLevel;
    /// <summary>
    /// True from a JumpOut that leaves the main level until JumpInComplate lands back on it;
    /// PuzzlePartScript reads it to show or hide puzzle parts.
    /// </summary>
    [HideInInspector]
    public bool isJobForObelisk;

    AudioSource[] audioSourceComponents;
    ScoreManagerScript scoreManager;
    Animator playerAnimator;
    float healthBarMaxScale;

    /// <summary>
    /// State hashes are cached in Awake so comparisons are made on ints rather than strings;
    /// spriteAfterAttackStateHash and spriteAfterAttackAnimationStateHash hash the same state name.
    /// </summary>
    int spriteIdleAnimationStateHash, spriteAfterAttackStateHash, spriteShootAnimationStateHash, spriteAfterAttackAnimationStateHash,
        jumpOutAnimationStateHash, jumpInAnimationStateHash, jumpUpStateHash, jumpDownStateHash, spriteJumpStateHash;
    /// <summary>
    /// lastShootAudioSourceWasFirst makes shots alternate between AudioSources 1 and 2, so the
    /// sounds of back-to-back shots can overlap.
    /// </summary>
    bool getJumpInput, getShootInput, lastShootAudioSourceWasFirst, isInShoot, shouldShoot;
    float normalizedJumpAnimationTimeWantForShoot = 0.6f;
    public Button jumpJoystickButton;


    void Awake()
    {

        // Index 0 plays the jump sound and indices 1 and 2 alternate shot sounds, so the object
        // needs at least three AudioSources in this order.
        audioSourceComponents = GetComponents<AudioSource>();

        spriteIdleAnimationStateHash = Animator.StringToHash("PlayerSpriteIdleAnimation");
        spriteShootAnimationStateHash = Animator.StringToHash("PlayerSpriteAttackAnimation");
        spriteAfterAttackAnimationStateHash = Animator.StringToHash("PlayerSpriteAfterAttackAnimation");

        jumpOutAnimationStateHash = Animator.StringToHash("PlayerJumpOutAnimation");
        jumpInAnimationStateHash = Animator.StringToHash("PlayerJumpInAnimation");
        jumpUpStateHash = Animator.StringToHash("PlayerJumpUpAnimation");
        jumpDownStateHash = Animator.StringToHash("PlayerJumpDownAnimation");
        spriteJumpStateHash = Animator.StringToHash("PlayerSpriteJumpAnimation");

        spriteAfterAttackStateHash = Animator.StringToHash("PlayerSpriteAfterAttackAnimation");
    }


    void Start()
    {

        playerAnimator = GetComponent<Animator>();
        scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManagerScript>();

        // Turns on an animator bool named after the selected world; for example, world 3 sets
        // CurrentLevelIs3.
        playerAnimator.SetBool("CurrentLevelIs" + PlayerPrefsManager.GetCurWorldSelectedInMenu(), true);
        // This writes to the prefab asset itself, so every bullet instantiated afterwards carries
        // the current world number.
        bulletGameObjectPrefab.GetComponent<BulletScript>().currentLevel = PlayerPrefsManager.GetCurWorldSelectedInMenu();

        if (jumpJoystickButton != null)
        {
            // The on-screen jump button is used only on Android; other platforms jump with the
            // Space key in Update.
            if (Application.platform != RuntimePlatform.Android)
            {
                jumpJoystickButton.gameObject.SetActive(false);
            }
            else
            {
                jumpJoystickButton.onClick.AddListener(OnJumpJoystickButtonListener);
            }
        }

        // Full width of the health bar, captured before Update starts rescaling it.
        healthBarMaxScale = healthBarGameObject.transform.localScale.x;

        bubbleGameObject.SetActive(false);
    }

    void OnJumpJoystickButtonListener()
    {
        if (!GameManagerScript.gameIsPause)
        {
            int animNameHash = spriteAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash;

            // A jump may start from the idle, attack or after-attack states, or once a jump is
            // past 68% of its normalized time, so a chained jump can begin before the previous one
            // ends.
            if (animNameHash == spriteIdleAnimationStateHash || animNameHash == spriteShootAnimationStateHash || animNameHash == spriteAfterAttackAnimationStateHash ||
            (animNameHash == spriteJumpStateHash && spriteAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.68f))
            {
                if (!isOnObeliskLevel)
                {
                    Jump();
                }
            }
        }
    }


    void Update()
    {
        if (!GameManagerScript.gameIsPause)
        {
            int animNameHash = spriteAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash;
            int topGroundAnimNameHash = playerAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash;

            spriteAnimator.SetBool("IsHaveTarget", GameManagerScript.targetGameObject != null);

            // Both inputs are recomputed each frame, so a request never carries over to the next
            // frame.
            getJumpInput = false;
            getShootInput = false;

            if (Application.platform != RuntimePlatform.Android)
            {
                getJumpInput = Input.GetKeyDown(KeyCode.Space);
            }

            // Shooting is driven by shouldShoot from SetShouldShoot; outside the obelisk level it
            // also needs a current target.
            if (!isInShoot)
            {
                if (isOnObeliskLevel)
                {
                    getShootInput = shouldShoot;
                }
                else
                {
                    getShootInput = GameManagerScript.targetGameObject != null && shouldShoot;
                }
            }

            if (getJumpInput)
            {
                if ((animNameHash == spriteIdleAnimationStateHash || animNameHash == spriteShootAnimationStateHash || animNameHash == spriteAfterAttackAnimationStateHash) || (animNameHash == spriteJumpStateHash && spriteAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.68f))
                {
                    if (!isOnObeliskLevel)
                    {
                        Jump();
                    }
                }
            }
            else if (getShootInput && GameManagerScript.scoreManagerScript.curObeliskStep != 2 && topGroundAnimNameHash != jumpUpStateHash && topGroundAnimNameHash != jumpDownStateHash)
            {
                MagicSystem.MagicsEnum curMagicEnum = GameManagerScript.magicSystem.GetActiveCurMagic();

                // Any magic except Electric plays the normal attack. The bullet itself comes
                // later, when PlayerSpriteAnimationEvents calls Shoot.
                if (curMagicEnum != MagicSystem.MagicsEnum.Electric)
                {
                    spriteAnimator.SetTrigger("Attack");
                }
                else
                {
                    switch (curMagicEnum)
                    {
                        case MagicSystem.MagicsEnum.Electric:
                            // Clears any queued Attack so that a normal attack does not play after
                            // the electric one.
                            spriteAnimator.ResetTrigger("Attack");
                            spriteAnimator.SetTrigger("ElectricMagic");
                            break;
                    }
                }

                // Uses up the request; the next shot needs another SetShouldShoot(true).
                shouldShoot = false;
            }

            CheckForJumpOut();

            // The width is proportional to curHealth / maxHealth; for example, a max scale of 2
            // with maxHealth 100 and curHealth 25 gives 2 / 100 * 25 = 0.5.
            healthBarGameObject.transform.localScale = new Vector3(healthBarMaxScale / GameManagerScript.scoreManagerScript.maxHealth * GameManagerScript.scoreManagerScript.curHealth, healthBarGameObject.transform.localScale.y, 1f);

            // This only turns the bubble on; this method never hides it.
            if (GameManagerScript.magicSystem.GetActiveCurMagic() == MagicSystem.MagicsEnum.Bubble && !bubbleGameObject.activeSelf)
            {
                bubbleGameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Toggles the body between the lower and upper ground, and resets Attack so a queued shot does
    /// not play after the jump.
    /// </summary>
    void Jump()
    {
        spriteAnimator.ResetTrigger("Attack");
        spriteAnimator.SetTrigger("Jump");

        if (!isOnTopGround)
        {
            playerAnimator.SetTrigger("JumpUp");
            isOnTopGround = true;
        }
        else
        {
            playerAnimator.SetTrigger("JumpDown");
            isOnTopGround = false;
        }
    }

    /// <summary>
    /// Picks a random shot clip and alternates between AudioSource 1 and AudioSource 2, starting
    /// with 1, so a new shot does not cut off the previous sound. The bullet spawns at shootPlace
    /// even when sound is muted.
    /// </summary>
    public void Shoot()
    {
        if (!PlayerPrefsManager.GetSFXIsMute())
        {
            if (lastShootAudioSourceWasFirst)
            {
                audioSourceComponents[2].clip = shootAudioClips[Random.Range(0, shootAudioClips.Length)];
                audioSourceComponents[2].Play();
            }
            else
            {
                audioSourceComponents[1].clip = shootAudioClips[Random.Range(0, shootAudioClips.Length)];
                audioSourceComponents[1].Play();
            }

            lastShootAudioSourceWasFirst = !lastShootAudioSourceWasFirst;
        }

        Instantiate(bulletGameObjectPrefab, shootPlace.position, shootPlace.rotation);
    }

    public void ElectricMagic()
    {
        Instantiate(electricMagicGameObject, shootPlace.position, shootPlace.rotation);
    }

    /// <summary>
    /// Leaving the main level swaps the magic panel for the obelisk blood bar and hides the jump
    /// button. Leaving the obelisk level restores the magic panel, and shows the jump button in any
    /// world except 1, or in world 1 level 5.
    /// </summary>
    public void JumpOut()
    {
        if (!isOnObeliskLevel)
        {
            playerAnimator.SetBool("JobForObeliskLevel", true);
            isJobForObelisk = true;
            GameManagerScript.uiManager.magicPanelGameObject.SetActive(false);
            GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.SetActive(true);

            if (GameManagerScript.uiManager.jumpButtonGameObject != null)
            {
                GameManagerScript.uiManager.jumpButtonGameObject.SetActive(false);
            }
        }
        else
        {
            GameManagerScript.uiManager.magicPanelGameObject.SetActive(true);

            if (GameManagerScript.uiManager.jumpButtonGameObject != null)
            {
                if ((PlayerPrefsManager.GetCurWorldSelectedInMenu() == 1 &&
                     PlayerPrefsManager.GetCurLevelSelectedInMenu() == 5) ||
                    PlayerPrefsManager.GetCurWorldSelectedInMenu() != 1)
                {
                    GameManagerScript.uiManager.jumpButtonGameObject.SetActive(true);
                }
            }

            GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.SetActive(false);
        }

        // The animation can start only from idle, or once a jump is at least 65% through.
        // Otherwise the request is deferred through jumpOutInNearTime.
        if ((spriteAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash == spriteJumpStateHash && spriteAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.65f) ||
           spriteAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash == spriteIdleAnimationStateHash)
        {
            spriteAnimator.SetTrigger("JumpOut");

            // Leaving the main level from the upper ground uses its own trigger and clears
            // isOnTopGround.
            if (isOnTopGround && !isOnObeliskLevel)
            {
                playerAnimator.SetTrigger("JumpOutFromTopGround");
                isOnTopGround = false;
            }
            else
            {
                playerAnimator.SetTrigger("JumpOut");
            }

            spriteAnimator.SetBool("IsInJumpOutOrJumpIn", true);
        }
        else
        {

            jumpOutInNearTime = true;
        }
    }

    /// <summary>
    /// Called every frame from Update with the same state test JumpOut uses, so the retried call
    /// takes the animation branch; the UI changes in JumpOut run a second time on that call.
    /// </summary>
    void CheckForJumpOut()
    {
        if (jumpOutInNearTime)
        {

            if ((spriteAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash == spriteJumpStateHash && spriteAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.65f) ||
               spriteAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash == spriteIdleAnimationStateHash)
            {

                JumpOut();
                jumpOutInNearTime = false;
            }
        }
    }

    /// <summary>
    /// Moves the sprite to the obelisk sorting layer, starts both jump-in animations, and clears
    /// isOnTopGround so the player starts on the lower ground there.
    /// </summary>
    public void GoObeliskLevel()
    {
        playerSpriteRenderer.sortingLayerName = "ObeliskLevelDefaultLayer";
        spriteAnimator.SetTrigger("JumpIn");
        playerAnimator.SetTrigger("JumpIn");
        spriteAnimator.SetBool("IsInJumpOutOrJumpIn", true);
        spriteAnimator.SetBool("IsOnObeliskLevel", true);
        isOnTopGround = false;
        isOnObeliskLevel = true;
    }

    /// <summary>
    /// isOnTopGround is not changed here; it was already cleared when the player left from the
    /// upper ground or entered the obelisk level.
    /// </summary>
    public void GoMainLevel()
    {
        playerSpriteRenderer.sortingLayerName = "Default";
        spriteAnimator.SetTrigger("JumpIn");
        playerAnimator.SetTrigger("JumpIn");
        spriteAnimator.SetBool("IsInJumpOutOrJumpIn", true);
        spriteAnimator.SetBool("IsOnObeliskLevel", false);
        isOnObeliskLevel = false;
    }


    /// <summary>
    /// Tells the score manager which level the player has just left, by calling a method of that
    /// name through SendMessage.
    /// </summary>
    public void IsOutOfLevel()
    {
        if (isOnObeliskLevel)
        {
            scoreManager.SendMessage("PlayerIsJumpedOutFromObeliskLevel");
        }
        else
        {
            scoreManager.SendMessage("PlayerIsJumpedOutFromMainLevel");
        }
    }

    /// <summary>
    /// Clears leftover jump-out triggers so they cannot fire again. Back on the main level it
    /// re-enables magic selection and the boomerang spawner. On the obelisk level it starts the
    /// clock and schedules the enemy information.
    /// </summary>
    public void JumpInComplate()
    {
        spriteAnimator.ResetTrigger("JumpOut");
        playerAnimator.ResetTrigger("JumpOutFromTopGround");
        playerAnimator.ResetTrigger("JumpOut");

        if (!isOnObeliskLevel)
        {
            scoreManager.ReturnToScene();
            playerAnimator.SetBool("JobForObeliskLevel", false);
            isJobForObelisk = false;
            GameManagerScript.magicSystem.SetCanSetMagic(true);
            GameManagerScript.uiManager.SetCanSelectMagics(true);

            if (GameManagerScript.boomrangSpawnerScript != null)
            {
                GameManagerScript.boomrangSpawnerScript.SetIsDisable(false);
            }
        }
        else
        {
            GameManagerScript.tutorialManager.ShowPuzzleTutuorialIfWant();
            // Invoke calls the method by name after one second of scaled time, so renaming
            // DisplayInformation breaks this call.
            Invoke("DisplayInformation", 1);
            GameManagerScript.obeliskClockScript.StartTiming();
        }

        spriteAnimator.SetBool("IsInJumpOutOrJumpIn", false);
        playerAnimator.ResetTrigger("JumpUp");
    }

    public void SetIsInShootFalse()
    {
        isInShoot = false;
    }

    public void SetShouldShoot(bool shouldShoot)
    {
        this.shouldShoot = shouldShoot;
    }
    /// <summary>
    /// Shows an enemy's information once per save. Level 1 of worlds 2 to 5 and level 2 of world 1
    /// each map to one entry; for example, world 3 level 1 shows entry 10. The displayed flag stops
    /// it from showing again.
    /// </summary>
    void DisplayInformation()
    {
        if (PlayerPrefsManager.GetCurLevelSelectedInMenu() == 1)
        {
            switch (PlayerPrefsManager.GetCurWorldSelectedInMenu())
            {
                case 2:
                    if (!PlayerPrefsManager.GetEnemyInformationDisplayed(11))
                    {
                        GameManagerScript.enemyCharacterInformationDialogScript.DisplayInformationForCharacter(11);
                        PlayerPrefsManager.SetInformationDisplayed(11, true);
                    }
                    break;
                case 3:
                    if (!PlayerPrefsManager.GetEnemyInformationDisplayed(10))
                    {
                        GameManagerScript.enemyCharacterInformationDialogScript.DisplayInformationForCharacter(10);
                        PlayerPrefsManager.SetInformationDisplayed(10, true);
                    }
                    break;
                case 4:
                    if (!PlayerPrefsManager.GetEnemyInformationDisplayed(13))
                    {
                        GameManagerScript.enemyCharacterInformationDialogScript.DisplayInformationForCharacter(13);
                        PlayerPrefsManager.SetInformationDisplayed(13, true);
                    }
                    break;
                case 5:
                    if (!PlayerPrefsManager.GetEnemyInformationDisplayed(9))
                    {
                        GameManagerScript.enemyCharacterInformationDialogScript.DisplayInformationForCharacter(9);
                        PlayerPrefsManager.SetInformationDisplayed(9, true);
                    }
                    break;
            }
        }
        else if (PlayerPrefsManager.GetCurLevelSelectedInMenu() == 2 && PlayerPrefsManager.GetCurWorldSelectedInMenu() == 1 && !PlayerPrefsManager.GetEnemyInformationDisplayed(7))
        {
            GameManagerScript.enemyCharacterInformationDialogScript.DisplayInformationForCharacter(7);
            PlayerPrefsManager.SetInformationDisplayed(7, true);
        }
    }

    /// <summary>
    /// AudioSource 0 holds the jump sound; nothing plays when SFX are muted.
    /// </summary>
    public void PlayJumpSound()
    {
        if (!PlayerPrefsManager.GetSFXIsMute())
        {
            audioSourceComponents[0].Play();
        }
    }

    public void ShockWithColor()
    {
        StartCoroutine(ShockColorIEnumerator());
    }

    /// <summary>
    /// Flashes the sprite red for 0.15 seconds of scaled time, then sets it to white.
    /// </summary>
    IEnumerator ShockColorIEnumerator()
    {
        if (playerSpriteRenderer != null)
        {
            Color lastColor = playerSpriteRenderer.color;

            playerSpriteRenderer.color = new Color(1f, 0f, 0f);

            yield return new WaitForSeconds(0.15f);

            playerSpriteRenderer.color = new Color(1f, 1f, 1f);
        }

        yield return null;
    }
}
