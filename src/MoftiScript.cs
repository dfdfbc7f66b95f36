/*
 * Drives an enemy that triggers an Attack animation on its child sprite animator at random
 * intervals, but only while its own animator is in the ReadyAnimation state. The attack animation
 * reaches SpawnDog through MoftiSpriteAnimationEvents to create a dog. Bullets lower health and
 * shrink the health bar, and the enemy dies in a particle burst when health hits zero and the
 * score manager allows it. Electric magic removes both animators, swaps the sprite, shakes the
 * enemy and kills it after 0.58 s; bullets do nothing after that. A click puts one target marker
 * on the enemy and tells the player to shoot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoftiScript : MonoBehaviour
{
    public int maxHealth = 20;
    public Transform dogSpawnPoisition;
    public GameObject dogGameObject;
    public float minDogSpawnTime = 2f;
    public float maxDogSpawnTime = 7f;
    public Sprite electricStateSpritePrefab;
    public ScoreManagerScript scoreManager;
    public GameObject healthBar;
    public GameObject targetGameObject;
    public GameObject destroyParticleGameObjectPrefab;

    private SpriteRenderer spriteRendererComponent;

    /// <summary>
    /// Compared with shortNameHash of base layer 0 in Update.
    /// </summary>
    private int readyStateHash = Animator.StringToHash("ReadyAnimation");
    private float dogSpawnTime;
    private float curDogSpawnTime;

    private Animator animatorComponent;
    private Animator spriteAnimatorComponent;

    private int curHealth;
    private float healthBarMaxScale;

    private bool isTargeted;
    private GameObject curTarget;

    private bool hitToElectricMagic;

    public int informationNumber = -1;

    //Events
    void Start()
    {
        animatorComponent = GetComponent<Animator>();
        spriteAnimatorComponent = transform.GetChild(0).GetComponent<Animator>();
        spriteRendererComponent = transform.GetChild(0).GetComponent<SpriteRenderer>();

        // A long first wait starts half elapsed. Example: a draw of 6 s gives the first attack
        // after 3 s.
        dogSpawnTime = Random.Range(minDogSpawnTime, maxDogSpawnTime);
        if (dogSpawnTime > 3f)
            curDogSpawnTime = dogSpawnTime / 2f;

        curHealth = maxHealth;
        healthBarMaxScale = healthBar.transform.localScale.x;

        // A non-negative informationNumber shows the enemy's info dialog after 2 s, but only if it
        // has not been shown before.
        if (!PlayerPrefsManager.GetEnemyInformationDisplayed(informationNumber) && informationNumber > -1)
            Invoke("DisplayInformation", 2f);
    }

    // Update is called once per frame
    void Update()
    {
        // This reference reads as null once HitToElectricMagic has destroyed the animator, which
        // stops further attacks.
        if (spriteAnimatorComponent != null)
        {
            if (animatorComponent.GetCurrentAnimatorStateInfo(0).shortNameHash == readyStateHash)
            {
                // The timer counts only while in the ready state, so time spent in other states
                // does not bring the next attack closer.
                curDogSpawnTime += Time.deltaTime;

                if (curDogSpawnTime >= dogSpawnTime)
                {
                    curDogSpawnTime = 0f;
                    dogSpawnTime = Random.Range(minDogSpawnTime, maxDogSpawnTime);

                    spriteAnimatorComponent.SetTrigger("Attack");
                }
            }
        }
    }

    //Functions
    public void SpawnDog()
    {
        Instantiate(dogGameObject, dogSpawnPoisition.position, dogSpawnPoisition.rotation);
    }

    public void IsOutOfScene()
    {
        scoreManager.SendMessage("MoftiIsOutOfScene");
    }

    public void IsInTheScene()
    {
        scoreManager.SendMessage("MoftiIsInTheScene");
    }

    public void HitToBullet()
    {
        if (!hitToElectricMagic)
        {
            curHealth--;
            // The bar width is proportional to remaining health. Example: max scale 2 and
            // maxHealth 20 at 15 health gives 1.5.
            healthBar.transform.localScale = new Vector3(healthBarMaxScale / maxHealth * curHealth, healthBar.transform.localScale.y, 1f);

            // Killing also needs scoreManager.canKillMofti; without it the enemy stays at zero
            // health.
            if (curHealth <= 0 && scoreManager.canKillMofti)
            {
                DestroyTarget();
                StartCoroutine(Kill(0));
            }
        }
    }

    public void DestroyTarget()
    {
        Destroy(curTarget);
        isTargeted = false;
    }

    public void OnMouseDown()
    {
        if (!GameManagerScript.gameIsPause)
        {
            // Only one marker is made; further clicks reuse it.
            if (!isTargeted)
            {
                curTarget = Instantiate(targetGameObject, transform.position, transform.rotation);
                curTarget.transform.SetParent(transform);
                isTargeted = true;
            }

            // Every click makes this enemy the shared target again, even if another was targeted
            // in between.
            GameManagerScript.targetGameObject = curTarget;
            GameManagerScript.playerScript.SetShouldShoot(true);
        }
    }

    public void HitToElectricMagic()
    {
        if (!hitToElectricMagic)
        {
            // Removing the animators stops attack timing and animation, so the swapped sprite
            // stays visible.
            Destroy(spriteAnimatorComponent);
            Destroy(animatorComponent);

            hitToElectricMagic = true;

            spriteRendererComponent.sprite = electricStateSpritePrefab;

            StartCoroutine(Shake());
            StartCoroutine(Kill(0.58f));
        }
    }

    //Shake the enemy character
    private IEnumerator Shake()
    {
        // 200 steps of 0.04 s would last 8 s, each nudging the enemy up to 0.2 units; the Kill
        // coroutine destroys the object after 0.58 s, which ends this loop.
        for (int a = 0; a < 200; a++)
        {
            transform.position += (Vector3)Random.insideUnitCircle / 5;
            yield return new WaitForSeconds(0.04f);
        }
        yield return null;
    }

    //Kill the enemy character with destroying its body
    public virtual IEnumerator Kill(float delay)
    {
        yield return new WaitForSeconds(delay);

        //Create destroy particle
        Instantiate(destroyParticleGameObjectPrefab, this.gameObject.transform.localPosition, transform.rotation);

        Destroy(this.gameObject);
    }

    public virtual void DisplayInformation()
    {
        GameManagerScript.enemyCharacterInformationDialogScript.DisplayInformationForCharacter(informationNumber);
        // Recording the flag keeps the dialog from showing for this enemy again.
        PlayerPrefsManager.SetInformationDisplayed(informationNumber, true);
    }
}
