/*
 * Runs the main menu. On start it flags whether the machine's standard time zone name begins with
 * IRST or IRAN, finds the click-sound player and shows the stored mute states on the sound
 * buttons. It then wires each button. Every button plays the click sound before loading a scene,
 * opening a panel or flipping a stored mute setting. The click-sound reference is static, so other
 * scenes' managers reuse it after this menu has started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FirstMenuScript : MonoBehaviour {

	public GameObject exitPanelGameObject;

	public Button playButton;
	public Button exitButton;

	public Button sfxSettingButton;
	public Button backgroundMusicSettingButton;

	public Button puzzleLevelButton;

	public Button informationButton;
	public Button characterInformationLevelButton;

	public GameObject informationPanelGameObject;

	public Sprite muteSFXButtonSpritePrefab;
	public Sprite sfxButtonSpritePrefab;

	public Sprite muteBackgroundMusicButtonSpritePrefab;
	public Sprite backgroundMusicButtonSpritePrefab;

	public static AllLevelClickSound allLeveClickSoundScript;
	public AudioClip clickAudioClip;

	void Start () {

		// Padding with four spaces keeps Substring(0, 4) from throwing on short names; for
		// example, "UTC" becomes "UTC " and matches neither code.
		string strTimeZone = (System.TimeZone.CurrentTimeZone.StandardName + "    ").Substring(0, 4).ToUpper();

		if (strTimeZone.Equals ("IRST") || strTimeZone.Equals ("IRAN")) {
			GameManagerScript.isInIranTimeZone = true;
		} else {
			GameManagerScript.isInIranTimeZone = false;
		}

		allLeveClickSoundScript = FindObjectOfType<AllLevelClickSound> ();

		SetSoundSettingButtonSprites ();

		playButton.onClick.AddListener (delegate {
			allLeveClickSoundScript.Play();

			SceneManager.LoadScene ("WorldSelectLevel");
		});

		exitButton.onClick.AddListener (delegate {
			allLeveClickSoundScript.Play();

			exitPanelGameObject.transform.GetChild(0).gameObject.SetActive(true);
		});

		sfxSettingButton.onClick.AddListener (delegate {
			allLeveClickSoundScript.Play();

			// The stored value is negated first, so the sprite refresh after it shows the new
			// state.
			PlayerPrefsManager.SetSFXIsMute(!PlayerPrefsManager.GetSFXIsMute());

			SetSoundSettingButtonSprites ();
		});

		backgroundMusicSettingButton.onClick.AddListener (delegate {
			allLeveClickSoundScript.Play();

			PlayerPrefsManager.SetBackgroundMusicIsMute(!PlayerPrefsManager.GetBackgroundMuicIsMute());

			SetSoundSettingButtonSprites ();
		});

		puzzleLevelButton.onClick.AddListener (delegate {
			allLeveClickSoundScript.Play();

			// The target scene name is stored before LoadingLevel is opened, rather than loading
			// the puzzle scene directly.
			PlayerPrefsManager.SetNameOfLevelShouldLoad("PuzzleLevel");

			SceneManager.LoadScene ("LoadingLevel"); 
		});

		informationButton.onClick.AddListener (delegate {
			allLeveClickSoundScript.Play();

			informationPanelGameObject.gameObject.SetActive(true);
		});

		characterInformationLevelButton.onClick.AddListener (delegate {
			allLeveClickSoundScript.Play();

			PlayerPrefsManager.SetNameOfLevelShouldLoad("InformationLevel");

			SceneManager.LoadScene ("LoadingLevel"); 
		});
	}

	void Update () {
		// Escape opens the same exit panel child as the exit button, but without the click sound.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			exitPanelGameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	private void SetSoundSettingButtonSprites () {
		if (PlayerPrefsManager.GetSFXIsMute ()) {
			sfxSettingButton.image.sprite = muteSFXButtonSpritePrefab;
		} else {
			sfxSettingButton.image.sprite = sfxButtonSpritePrefab;
		}

		if (PlayerPrefsManager.GetBackgroundMuicIsMute ()) {
			backgroundMusicSettingButton.image.sprite = muteBackgroundMusicButtonSpritePrefab;
		} else {
			backgroundMusicSettingButton.image.sprite = backgroundMusicButtonSpritePrefab;
		}
	}

	/// <summary>
	/// Wipes all saved preferences, then sets the start number to 3 for levels 1 to 5 of worlds 1
	/// to 5, which is 25 entries.
	/// </summary>
	private void ResetAndOpenAll () {

		PlayerPrefs.DeleteAll ();

		for (int worldIndex = 1; worldIndex < 6; worldIndex++) {
			for (int levelIndex = 1; levelIndex < 6; levelIndex++) {
				PlayerPrefsManager.SetLevelStartNumber (worldIndex, levelIndex, 3);
			}
		}
	}
}
