/*
 * Moves a boomerang sideways each frame, first to the left and then, after it leaves the trigger
 * named BlackBlockLeft, back to the right on the other spawn row given by BoomrangSpawner. A short
 * raycast ahead finds the player. On contact the boomerang is destroyed, and it adds one damage
 * through the score manager unless the player's bubble is active. While
 * IceMagicEffectScript.magicStarted is set it moves at half speed and is tinted.
 */
using UnityEngine;

public class BoomrangScript : MonoBehaviour
{
    [HideInInspector]
    public float nextYPosition;
    [HideInInspector]
    public float moveSpeed;

    private bool moveToLeft = true;
    private bool firstTimeExitFromLeft;

    private SpriteRenderer spriteRendererComponent;

    private bool isIceMagic;
    public Color iceModeColor;

    private AudioSource audioSourceComponent;

    // Use this for initialization
    void Start()
    {
        spriteRendererComponent = GetComponent<SpriteRenderer>();

        if (!PlayerPrefsManager.GetSFXIsMute())
            audioSourceComponent = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The sign is -1 to the left and +1 to the right, and ice halves the step. Example:
        // moveSpeed 15 at 1/60 s per frame moves 0.25 units, or 0.125 under ice.
        transform.position += new Vector3(moveSpeed * Time.deltaTime * (moveToLeft ? -1 : 1) / (isIceMagic ? 2 : 1), 0f);

        // Looks 0.2 units ahead in the direction of travel, so a hit is caught just before the
        // boomerang overlaps the player.
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, moveToLeft ? Vector2.left : Vector2.right, 0.2f);
        for (int a = 0; a < hits.Length; a++)
            if (hits[a].collider.tag == "Player")
            {
                if (GameManagerScript.playerScript.bubbleGameObject.activeSelf)
                    Destroy(gameObject);
                else
                {
                    GameManagerScript.scoreManagerScript.AddDamage(1);
                    Destroy(gameObject);
                }
            }
            else if (hits[a].collider.tag == "PlayerBubble")
                Destroy(gameObject);

        if (IceMagicEffectScript.magicStarted)
            SetIsIceMagic(true);
        else if (isIceMagic)
        {
            SetIsIceMagic(false);
            // Needed because SetIsIceMagic applies iceModeColor even when it is passed false.
            spriteRendererComponent.color = new Color(1f, 1f, 1f);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // The flag limits the turn to the first exit. The boomerang is moved a further 5 units
        // left and onto the opposite row before it heads right.
        if (other.name == "BlackBlockLeft" && !firstTimeExitFromLeft)
        {
            firstTimeExitFromLeft = true;
            moveToLeft = false;
            transform.position = new Vector3(transform.position.x - 5f, nextYPosition, transform.position.z);
        }
    }

    //Fucntions
    public virtual void SetIsIceMagic(bool isIceMagic)
    {
        this.isIceMagic = isIceMagic;
        // The tint is applied on every call, whatever the argument is.
        spriteRendererComponent.color = iceModeColor;
    }
}
