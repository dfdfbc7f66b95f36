/*
 * Keeps a single click-sound object alive across scene loads and plays its AudioSource on request,
 * unless sound effects are muted in player preferences.
 */
using UnityEngine;

public class AllLevelClickSound : MonoBehaviour
{
    AudioSource audioSourceComponent;

    void Start()
    {
        // A copy that arrives with a newly loaded scene destroys itself, so the first instance
        // stays the only one.
        if (FindObjectsOfType<AllLevelClickSound>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }

        audioSourceComponent = GetComponent<AudioSource>();
    }

    public void Play()
    {
        if (!PlayerPrefsManager.GetSFXIsMute())
        {
            audioSourceComponent.Play();
        }
    }
}
