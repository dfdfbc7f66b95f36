/*
 * Moves the object right along x at 30 units per second, independent of frame rate.
 */
using UnityEngine;

public class TimeBombScript : MonoBehaviour
{
    [HideInInspector]
    public GameObject targetGameObject;
    int moveSpeed = 30;

    void Update()
    {
        transform.position += new Vector3(moveSpeed * Time.deltaTime, 0);
    }
}
