/*
 * Spawns boomerangs at random intervals from one of two child spawn points, and shows an alert
 * object two seconds before each spawn. Whenever no timer is pending, Update schedules a ShowAlert
 * and Spawn pair with Invoke. Spawn clears inSpawnTimer so that the next pair gets scheduled.
 * SetIsDisable stops the scheduling, and Update then cancels pending invokes and hides the alert.
 */
using UnityEngine;

public class BoomrangSpawner : MonoBehaviour
{
    public float minSpawnTime = 4f;
    public float maxSpawnTime = 15f;
    public BoomrangScript boomrangGameObjectPrefabScript;
    public float moveSpeed = 15f;
    public GameObject boomrangAlertGameObject;

    private Transform bottomSpawnTransform;
    private Transform topSpawnTransform;

    private bool inSpawnTimer;
    private bool isDisable;

    // Use this for initialization
    void Start()
    {
        // Relies on the child order: the first child is the bottom spawn point, the second the
        // top.
        bottomSpawnTransform = transform.GetChild(0);
        topSpawnTransform = transform.GetChild(1);
        boomrangAlertGameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!inSpawnTimer && !isDisable)
        {
            inSpawnTimer = true;
            // Example: a draw of 6 shows the alert at 4 s and spawns at 6 s.
            float tempSpawnTime = Random.Range(minSpawnTime, maxSpawnTime);
            Invoke("ShowAlert", tempSpawnTime - 2f);
            Invoke("Spawn", tempSpawnTime);
        }
        else if (isDisable && boomrangAlertGameObject.activeSelf)
        {
            boomrangAlertGameObject.SetActive(false);
            // Dropping the pending ShowAlert and Spawn calls keeps a disabled spawner from firing
            // a late boomerang.
            CancelInvoke();
        }
        else if (isDisable)
        {
            CancelInvoke();
        }
    }

    void Spawn()
    {
        if (!isDisable)
        {
            inSpawnTimer = false;

            if (gameObject.activeSelf)
            {
                // Roughly an even choice between the bottom and top points.
                bool spawnPositionIsBottom = Random.Range(0f, 2f) <= 1f ? true : false;

                Vector3 spawnPositionVector3 = (spawnPositionIsBottom) ? bottomSpawnTransform.position : topSpawnTransform.position;
                BoomrangScript tempBoomrangScript = Instantiate(boomrangGameObjectPrefabScript, spawnPositionVector3, Quaternion.identity);
                // The boomerang comes back along the row it did not start on.
                tempBoomrangScript.nextYPosition = (spawnPositionIsBottom) ? topSpawnTransform.position.y : bottomSpawnTransform.position.y;
                tempBoomrangScript.moveSpeed = moveSpeed;

                boomrangAlertGameObject.SetActive(false);
            }
        }
    }

    void ShowAlert()
    {
        boomrangAlertGameObject.SetActive(true);
    }

    //Functions
    public void SetIsDisable(bool isDisable)
    {
        // Clearing the timer flag lets a re-enabled spawner schedule a fresh pair at once.
        this.inSpawnTimer = false;
        this.isDisable = isDisable;
    }

}
