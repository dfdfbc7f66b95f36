/*
 * Plays the jump-out or jump-in clip on the object's single AudioSource, which RequireComponent
 * guarantees is present.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayerSpriteAnimationSounds : MonoBehaviour
{
    public AudioClip jumpOutAudioClip;
    public AudioClip jumpInAudioClip;

    private AudioSource ownAudioSource;

    void Start()
    {
        ownAudioSource = GetComponent<AudioSource>();
        // Looping and play-on-awake are turned off so each clip plays once, and only when asked.
        ownAudioSource.loop = false;
        ownAudioSource.playOnAwake = false;
    }

    public void PlayJumpOutAudioClip()
    {
        ownAudioSource.clip = jumpOutAudioClip;
        ownAudioSource.Play();
    }

    public void PlayJumpInAudioClip()
    {
        ownAudioSource.clip = jumpInAudioClip;
        ownAudioSource.Play();
    }
}
