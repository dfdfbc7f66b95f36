/*
 * Runs a collectible coin's lifetime. After two thirds of destroyTime it blinks faster and faster,
 * and at destroyTime it fades out and is destroyed. A click catches it, as does any frame while
 * the player's isJobForObelisk is set. A caught coin plays its sound once, flies toward
 * GameManagerScript.staticCoinUIPlaceTransform while shrinking, and is then destroyed after
 * sending AddCoin with coinScore to the ScoreManagerScript. Blinking reschedules itself with
 * Invoke until CancleBlinking clears canBlink.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    private float timeCounter;

    public float circularMoveSpeed = 4f;
    public float circularMoveWidth = 1.5f;
    public float circularMoveHeight = 1.5f;

    public float destroyTime = 5f;
    public float fadeTime = 0.45f;

    public int coinScore = 20;

    private AudioSource audioSourceComponent;

    private SpriteRenderer spriteRenderer;

    private Vector3 position;
    private float curDestroyTime;

    private bool isInBlinking;
    private bool isSelected;
    private float moveToUIPlaceSpeed = 16f;

    private bool canBlink = true;
    private float blinkDelay = .2f;

    void Start()
    {
        position = transform.position;
        spriteRenderer = GetComponent<SpriteRenderer>();
        audioSourceComponent = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (GameManagerScript.playerScript.isJobForObelisk)
            CatchTheCoin();


        curDestroyTime += Time.deltaTime;
        if (!isSelected)
        {
            if (curDestroyTime >= destroyTime)
            {
                // Stops the blink chain and forces full alpha once, so the fade in GoDestroy
                // starts from opaque.
                if (canBlink)
                    CancleBlinking();

                GoDestroy();
            }
            else if (curDestroyTime > destroyTime - destroyTime / 3f)
            {
                // Blinking starts after two thirds of destroyTime, which is about 3.33 s for 5 s.
                // Each frame shortens the delay by 1/500 of its value, so the blinking speeds up.
                blinkDelay -= blinkDelay / 500f;

                if (!isInBlinking)
                    Blinking();
            }
        }
        else
        {
            // The coin moves toward the UI spot at 16 units per second and shrinks by 0.5 per
            // second, so a coin at scale 1 vanishes after 2 s even if it has not arrived.
            transform.position += (GameManagerScript.staticCoinUIPlaceTransform.position - transform.position).normalized * Time.deltaTime * moveToUIPlaceSpeed;
            transform.localScale -= new Vector3(Time.deltaTime / 2f, Time.deltaTime / 2f);

            // The flight ends on the first of three things: coming within 0.1 units, shrinking to
            // nothing, or rising past the target's height.
            if (Vector2.Distance(GameManagerScript.staticCoinUIPlaceTransform.position, transform.position) < .1f ||
                transform.localScale.x <= 0f || transform.position.y >= GameManagerScript.staticCoinUIPlaceTransform.position.y)
            {
                Destroy(gameObject);
                // Destroy is deferred to the end of the frame, so this message is still sent.
                FindObjectOfType<ScoreManagerScript>().SendMessage("AddCoin", coinScore);
            }
        }
    }

    //Functions
    void Blinking()
    {
        if (canBlink)
        {
            isInBlinking = true;
            // Alpha 1 becomes 0, and any other alpha becomes 1.
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, (spriteRenderer.color.a == 1f) ? 0 : 1);
            Invoke("Blinking", blinkDelay);
        }
    }

    void CancleBlinking()
    {
        canBlink = false;
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1);
    }

    void CircularMove()
    {
        timeCounter += Time.deltaTime * circularMoveSpeed;

        float x = Mathf.Cos(timeCounter) * circularMoveWidth + position.x;
        float y = Mathf.Sin(timeCounter) * circularMoveHeight + position.y;

        transform.position = new Vector3(x, y);
    }

    void OnMouseDown()
    {
        CatchTheCoin();
    }

    //Functions
    public void CatchTheCoin()
    {
        // No catching while paused. The isSelected check means only the first catch plays the
        // sound.
        if (!GameManagerScript.gameIsPause)
        {
            if (!PlayerPrefsManager.GetSFXIsMute() && !isSelected)
                audioSourceComponent.Play();

            isSelected = true;
        }
    }

    void GoDestroy()
    {
        // Alpha drops by deltaTime / fadeTime each frame, so with fadeTime 0.45 a fully opaque
        // coin is gone after about 0.45 s.
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, spriteRenderer.color.a - Time.deltaTime / fadeTime);

        if (spriteRenderer.color.a <= 0f)
            Destroy(gameObject);
    }
}
