/*
 * Moves a damaging stone left at a speed set by the UFO's current state and detects player hits
 * with a ray. States 1, 2 and 3 give 15, 17 and 20 units per second, and any other state leaves
 * the stone in place while it still turns at 40 degrees per second. Each frame a ray of length 3.2
 * is cast from the last position, shifted 1.5 units right, along the movement. A Player hit is
 * sent HitToStoneWithDamage, and the stone destroys itself; otherwise it is removed after 10
 * seconds.
 */
using UnityEngine;

/// <summary>
/// Stone with damage in last level and move to player
/// </summary>
public class LastLevelStoneWithDamageScript : MonoBehaviour
{
    private LastLevelUFOScript lastLevelUFOScript;
    private Vector3 lastPosition;
    private int speedInState1 = 15;
    private int speedInState2 = 17;
    private int speedInState3 = 20;

    private void Start()
    {
        lastPosition = transform.position;
        // Looked up once, so the UFO must already be in the scene when the stone spawns.
        lastLevelUFOScript = FindObjectOfType<LastLevelUFOScript>();
        //Fix sprite order
        GetComponent<SpriteRenderer>().sortingOrder = 10;

        Destroy(gameObject, 10f);
    }

    void Update()
    {
        // Fix move speed
        switch (lastLevelUFOScript.state)
        {
            case 1:
                transform.position += new Vector3(Time.deltaTime * -speedInState1, 0);
                break;
            case 2:
                transform.position += new Vector3(Time.deltaTime * -speedInState2, 0);
                break;
            case 3:
                transform.position += new Vector3(Time.deltaTime * -speedInState3, 0);
                break;
        }

        transform.Rotate(0, 0, Time.deltaTime * 40);

        //Check hit to player
        RaycastHit2D[] hits = Physics2D.RaycastAll(lastPosition + new Vector3(1.5f, 0, 0), (transform.position - lastPosition).normalized, 3.2f);
        // The direction comes from last frame's movement, so it points left whenever the stone is
        // moving.
        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.tag == "Player")
                {
                    hits[i].collider.SendMessage("HitToStoneWithDamage");
                    Destroy(gameObject);
                }
            }
        }
        // The stored position becomes the start of next frame's ray.
        lastPosition = transform.position;
    }
}
