/*
 * Starts a background clip picked by the world number saved in preferences, playing it on the
 * required AudioSource once the object starts. World 1 uses slot 0, so world 3 plays
 * backgroundSounds[2]. Any world outside 1 to 5, or an empty slot, leaves the source silent.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BackgroundSoundScript : MonoBehaviour {

	public AudioClip[] backgroundSounds;

	AudioSource audioSourceComponnent;

	void Start () {

		audioSourceComponnent = GetComponent<AudioSource>();

		switch (PlayerPrefsManager.GetCurWorldSelectedInMenu()) {
		case 1:
			if (backgroundSounds[0]) {
				audioSourceComponnent.clip = backgroundSounds[0];
				audioSourceComponnent.Play();
			}
			break;
		case 2:
			if (backgroundSounds[1]) {
				audioSourceComponnent.clip = backgroundSounds[1];
				audioSourceComponnent.Play();
			}
			break;
		case 3:
			if (backgroundSounds[2]) {
				audioSourceComponnent.clip = backgroundSounds[2];
				audioSourceComponnent.Play();
			}
			break;
		case 4:
			if (backgroundSounds[3]) {
				audioSourceComponnent.clip = backgroundSounds[3];
				audioSourceComponnent.Play();
			}
			break;
		case 5:
			if (backgroundSounds[4]) {
				audioSourceComponnent.clip = backgroundSounds[4];
				audioSourceComponnent.Play();
			}
			break;

		}
	}
}
