using System.Collections;
using UnityEngine;

public class EnemyClass : MonoBehaviour
{
    public float moveSpeed = 2f;
    public int maxHealth = 1;
    public Sprite electricStateSpritePrefab;
    public GameObject destroyParticleGameObjectPrefab;
    public GameObject coinGameObjectPrefab;

    protected Animator animatorComponent;
    protected SpriteRenderer spriteRenderer;
    protected bool hitToElectricMagic;

    private int curHealth;
    private bool isDying;

    //Events
    void Start()
    {
        animatorComponent = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();

        curHealth = maxHealth;
    }

    void Update()
    {
        transform.position += new Vector3(-moveSpeed * Time.deltaTime, 0f);
    }

    void OnMouseDown()
    {
        if (!GameManagerScript.gameIsPause)
        {
            GameManagerScript.targetGameObject = gameObject;
            GameManagerScript.playerScript.SetShouldShoot(true);
        }
    }

    //Functions
    public virtual void HitToBullet()
    {
        if (!isDying && !hitToElectricMagic)
        {
            curHealth--;

            if (curHealth <= 0)
            {
                AddScore();
                StartCoroutine(Kill(0f, false));
            }
        }
    }

    public virtual void HitToElectricMagic()
    {
        if (!hitToElectricMagic && !isDying)
        {
            moveSpeed = 0f;
            hitToElectricMagic = true;
            Destroy(animatorComponent);

            spriteRenderer.sprite = electricStateSpritePrefab;

            StartCoroutine(Shake());
            StartCoroutine(Kill(0.58f, true));
            Invoke("AddScore", 0.58f);
        }
    }

    void AddScore()
    {
        GameManagerScript.scoreManagerScript.AddScore(1);
    }

    public void Kill(bool withoutCoin)
    {
        if (!isDying)
            StartCoroutine(Kill(0f, withoutCoin));
    }

    protected IEnumerator ShockColorIEnumerator()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.color = new Color(1f, 0f, 0f);

            yield return new WaitForSeconds(0.15f);

            spriteRenderer.color = new Color(1f, 1f, 1f);
        }

        yield return null;
    }

    //Shake the enemy character
    protected IEnumerator Shake()
    {
        for (int a = 0; a < 200; a++)
        {
            transform.position += (Vector3)Random.insideUnitCircle / 5;
            yield return new WaitForSeconds(0.04f);
        }
        yield return null;
    }

    //Kill the enemy character with destroying its body, only the player's bullets leave a coin
    public IEnumerator Kill(float delay, bool withoutCoin)
    {
        isDying = true;

        yield return new WaitForSeconds(delay);

        //Create destroy particle
        Instantiate(destroyParticleGameObjectPrefab, transform.position, transform.rotation);

        if (!withoutCoin)
            Instantiate(coinGameObjectPrefab, transform.position, Quaternion.identity);

        Destroy(gameObject);
    }
}
