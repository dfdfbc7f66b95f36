/*
 * Receives animation events for a UFO. One removes the evil through GameManagerScript.evilScript,
 * and another shows the score dialog and stops the flight sound. Sound calls respect the SFX mute.
 * They rely on at least two AudioSources: the first for flight, the second for the removal sound.
 */
using UnityEngine;

public class UFOScript : MonoBehaviour
{
    private AudioSource[] audioSourceComponents;

    // Use this for initialization
    void Start()
    {
        audioSourceComponents = GetComponents<AudioSource>();
    }

    public void RemoveEvilAnimationEvent()
    {
        GameManagerScript.evilScript.RemovingEvil();
    }

    public void ExitedAnimationEvent()
    {
        GameManagerScript.gameManagerScript.DisplayScoreDialog();
        StopSound();
    }

    public void PlaySound()
    {
        if (!PlayerPrefsManager.GetSFXIsMute())
            audioSourceComponents[0].Play();
    }

    void StopSound()
    {
        if (!PlayerPrefsManager.GetSFXIsMute())
            audioSourceComponents[0].Stop();
    }

    void PlayRemoveEvilSound()
    {
        if (!PlayerPrefsManager.GetSFXIsMute())
            audioSourceComponents[1].Play();
    }
}
