/*
 * Shows a time bomb icon that recharges by fading from black to white over ten seconds and costs
 * 20 coins to use. Its rotation shows whether it is affordable: upright at 20 coins or more, and
 * turned 90 degrees otherwise. A click while the game is unpaused, with enough coins and the icon
 * fully white, spends the coins and restarts the fade from black.
 */
using UnityEngine;

/// <summary>
/// In time line time bomb icon script
/// </summary>
public class TimeBombIconScript : MonoBehaviour
{
    private ScoreManagerScript scoreManager;
    private int coinWant = 20;

    //Components
    private SpriteRenderer spriteRenderer;

    //Private variables
    private float colorValue;

    private void Start()
    {
        //Find some scripts
        scoreManager = FindObjectOfType<ScoreManagerScript>();

        //Keep components reference
        spriteRenderer = GetComponent<SpriteRenderer>();

        //Fix some values for the first
        spriteRenderer.color = new Color(0, 0, 0);
    }

    /// <summary>
    /// Rearming stops once the blue channel reaches 1, which also marks the icon as ready for a
    /// click.
    /// </summary>
    private void Update()
    {
        //Check needs to rearm 
        if (spriteRenderer.color.b < 1)
        {
            ReArming();
        }

        //Check rotation
        if (scoreManager.GetCurrentCoin() >= coinWant)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        }
    }

    /// <summary>
    /// Rearming the time bomb line
    /// </summary>
    private void ReArming()
    {
        spriteRenderer.color = new Color(colorValue, colorValue, colorValue);
        // Adds one tenth of a second's share per frame, so colorValue goes from 0 to 1 in 10
        // seconds. The color is set before the increase, so it trails by one frame.
        colorValue += Time.deltaTime / 10;
    }

    /// <summary>
    /// Mouse down
    /// </summary>
    private void OnMouseDown()
    {
        if (!GameManagerScript.gameIsPause && scoreManager.GetCurrentCoin() >= coinWant)
        {
            // Fully recharged only when the blue channel has reached 1.
            if (spriteRenderer.color.b >= 1)
            {
                //Reduce coin 
                scoreManager.AddCoin(-coinWant);

                //Reset value color
                colorValue = 0;
                spriteRenderer.color = new Color(colorValue, colorValue, colorValue);
            }
        }
    }
}
