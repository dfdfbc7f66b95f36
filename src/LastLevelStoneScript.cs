/*
 * Moves a stone left at a random 13 to 18 units per second and spins it at 60 to 100 degrees per
 * second. Both speeds are fixed at spawn, and the stone is destroyed after 10 seconds wherever it
 * is.
 */
using UnityEngine;

/// <summary>
/// Stone in last level when that goes to other wall will destory.
/// </summary>
public class LastLevelStoneScript : MonoBehaviour
{
    private float rotateSpeed;
    private float moveSpeed;

    private void Start()
    {
        Destroy(gameObject, 10f);
        rotateSpeed = Random.Range(60f, 100f);
        moveSpeed = Random.Range(13f, 18f);
    }

    void Update()
    {
        transform.position += new Vector3(-moveSpeed * Time.deltaTime, 0);
        transform.Rotate(new Vector3(0, 0, rotateSpeed) * Time.deltaTime);
    }
}
