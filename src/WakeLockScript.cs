/*
 * Keeps its object alive across scene loads and stops the device screen from sleeping.
 */
using UnityEngine;

/// <summary>
/// This script use for say to system don't wake up
/// </summary>
public class WakeLockScript : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

}
