/*
 * Runs a final-stage bomb that slides in, spins, then counts up an LED sprite until it explodes
 * and damages the player. Update moves through phases using curTimeForSteps: 0.3 seconds moving
 * left at 32 units per second, 0.3 seconds turning at 300 degrees per second, then one LED step
 * every 0.3 seconds. HitByPlayer steps the LED back one. Going below 0 after the spin makes the
 * bomb neutral: it falls and is destroyed after 7 seconds. FixSprite maps steps 0 to 4 to
 * frameSprites and step 5 to the explosion.
 */
using UnityEngine;

/// <summary>
/// This script in UFO bomb in last level
/// </summary>
public class LastLevelBombScript : MonoBehaviour
{
    /// <summary>
    /// Sprite index is led number
    /// </summary>
    public Sprite[] frameSprites;

    /// <summary>
    /// Explosition when led step finishes
    /// </summary>
    public GameObject explositionGameObject;

    private SpriteRenderer spriteRendererComponent;

    //Led step info

    /// <summary>
    /// Cur led number from last (bomb is state 5)
    /// </summary>
    private int curLEDStep = 0;

    /// <summary>
    /// Cur time of led
    /// </summary>
    private float curLEDStepTime;
    private float ledStepTime = 0.3f;

    /// <summary>
    /// Durations of the slide phase and the spin phase, in order; each phase runs until its timer
    /// passes its duration.
    /// </summary>
    private float[] timeForSteps = new float[2] { 0.3f, 0.3f };
    private float[] curTimeForSteps = new float[2];

    private int curHealth = 3;
    private bool isNeutral;

    //Components
    private AudioSource audioSourceComponent;

    private void Start()
    {
        spriteRendererComponent = GetComponent<SpriteRenderer>();
        audioSourceComponent = GetComponent<AudioSource>();
        if (!PlayerPrefsManager.GetSFXIsMute())
        {
            audioSourceComponent.Play();
        }
        
        //Fix first led number
        curLEDStep = 1;
        FixSprite();
    }

    private void Update()
    {
        if (!isNeutral)
        {
            if (curTimeForSteps[0] <= timeForSteps[0])
            {
                curTimeForSteps[0] += Time.deltaTime;

                transform.position += new Vector3(-32 * Time.deltaTime, 0, 0);
            }
            else if (curTimeForSteps[1] <= timeForSteps[1])
            {
                curTimeForSteps[1] += Time.deltaTime;

                transform.Rotate(Vector3.back, 300 * Time.deltaTime);
            }
            else
            {
                curLEDStepTime += Time.deltaTime;
                // Each step shows the next frame, and step 5 explodes.
                if (curLEDStepTime >= ledStepTime)
                {
                    //Fix variable
                    curLEDStepTime = 0;
                    curLEDStep++;

                    FixSprite();

                }
            }
        }
        else
        {
            transform.position += new Vector3(0, -50 * Time.deltaTime);
        }
    }

    private void HitByPlayer()
    {
     
        //Change Sprite

        //Step to low
        curLEDStep--;
        //Calculate led
        curLEDStepTime = 0;
        // Clearing the step timer means a full 0.3 seconds must pass before the LED climbs again.
        FixSprite();

        // Both conditions are needed: a hit during the slide or spin only lowers the step.
        // Example: at step 0 after the spin, one hit gives -1 and neutralizes the bomb. Negative
        // steps match no case in FixSprite, so the sprite stays as it was.
        if (curTimeForSteps[1] > timeForSteps[1] && curLEDStep < 0)
        {
            isNeutral = true;
            audioSourceComponent.Stop();
            // From here Update only moves the bomb down at 50 units per second.
            Destroy(gameObject, 7f);
        }
    }


    private void FixSprite()
    {
        switch (curLEDStep)
        {
            case 0:
                spriteRendererComponent.sprite = frameSprites[0];
                break;
            case 1:
                spriteRendererComponent.sprite = frameSprites[1];
                break;
            case 2:
                spriteRendererComponent.sprite = frameSprites[2];
                break;
            case 3:
                spriteRendererComponent.sprite = frameSprites[3];
                break;
            case 4:
                spriteRendererComponent.sprite = frameSprites[4];
                break;
            case 5:
                // Step 5 spawns the explosion, shakes the camera, deals 1 damage and removes the
                // bomb, so steps above 5 are never reached.
                Instantiate(explositionGameObject, transform.position, transform.rotation);
                LastLevelGameManager.mainCameraAnimator.SetTrigger("StartShaking");
                FindObjectOfType<LastLevelPlayerScript>().AddDamage(1);
                Destroy(gameObject);
                break;
        }
        
        
    }
}
