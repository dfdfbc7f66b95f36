/*
 * Plays an optional assigned clip unless SFX are muted, and removes its object ten seconds after
 * Start.
 */
using UnityEngine;

public class DestroySmokeParticleScript : MonoBehaviour
{
    [HideInInspector]
    public AudioSource audioSourceComponent;
    [HideInInspector]
    public AudioClip audioClip;

    // Use this for initialization
    void Start()
    {
        audioSourceComponent = GetComponent<AudioSource>();

        // audioClip must be set before Start runs to replace the source's own clip.
        if (audioClip != null)
            audioSourceComponent.clip = audioClip;

        if (!PlayerPrefsManager.GetSFXIsMute())
            audioSourceComponent.Play();

        Destroy(gameObject, 10f);
    }
}
