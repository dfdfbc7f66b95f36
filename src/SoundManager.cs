/*
 * Holds a sound container object and a background AudioSource that is hidden from the Inspector.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public GameObject soundContainerGameObject;
    [HideInInspector]
    public AudioSource backgroundAudioSource;

    bool isInMainAudioSource = true;

}
