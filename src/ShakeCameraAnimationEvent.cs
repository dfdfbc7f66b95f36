/*
 * Called by an animation event, this fires the StartShaking trigger on the Animator of the main
 * camera held by GameManagerScript.
 */
using UnityEngine;

/// <summary>
/// This script is for animation event to make camera shake
/// </summary>
public class ShakeCameraAnimationEvent : MonoBehaviour
{
    /// <summary>
    /// Start shake animation
    /// </summary>
    public void ShakeCamera()
    {
        GameManagerScript.mainCameraGameObject.GetComponent<Animator>().SetTrigger("StartShaking");
    }
}
