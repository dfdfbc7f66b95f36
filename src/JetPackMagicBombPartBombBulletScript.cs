/*
 * Drops a bomb straight down at 70 units per second. Once it passes below the line set by
 * SetExplosionStartLineY, it spawns the explosion prefab there and destroys itself. It is also
 * removed without exploding while the player's isJobForObelisk is set.
 */
using UnityEngine;

public class JetPackMagicBombPartBombBulletScript : MonoBehaviour
{
    public GameObject explosionGameObjectPrefab;

    /// <summary>
    /// Stays 0 unless SetExplosionStartLineY is called after spawning.
    /// </summary>
    private float explosionStartYPosition;
    private float moveSpeed = 70f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(0f, -moveSpeed * Time.deltaTime);
        if (transform.position.y < explosionStartYPosition)
        {
            Instantiate(explosionGameObjectPrefab, transform.position, explosionGameObjectPrefab.transform.rotation);
            Destroy(gameObject);
        }

        if (GameManagerScript.playerScript.isJobForObelisk)
            Destroy(gameObject);
    }

    //Functions
    public void SetExplosionStartLineY(float explosionStartYPosition)
    {
        this.explosionStartYPosition = explosionStartYPosition;
    }
}
