/*
 * Flies along its own right direction at 40 units per second for at most 3 seconds. Each frame it
 * casts a ray from its previous position over the distance it moved. On hitting an object
 * tagged LastLevelUFOGameObject it sends that object HitToBullet and destroys itself.
 */
using UnityEngine;

/// <summary>
/// Last level player bullet script
/// </summary>
public class LastLevelPlayerBullet : MonoBehaviour
{
    private Vector3 lastPosition;
    private void Start()
    {
        //Destroy bullet
        Destroy(gameObject, 3);
        lastPosition = transform.position;
    }

    private void Update()
    {
        //Move bullet
        transform.position += transform.right * Time.deltaTime * 40;

        //Check hit
        RaycastHit2D[] hits = Physics2D.RaycastAll(lastPosition, (transform.position- lastPosition).normalized, Vector3.Distance(lastPosition, transform.position));
        if(hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                if(hits[i].collider.tag == "LastLevelUFOGameObject")
                {
                    hits[i].collider.SendMessage("HitToBullet");
                    Destroy(gameObject);
                    break;
                }
            }
        }
        // The stored position becomes the start of next frame's ray.
        lastPosition = transform.position;
    }
}
