/*
 * Sets up the world-select menu. Each world button is either unlocked, with full colour and its
 * first child hidden, loading the level-select scene for world i+1, or locked, dimmed with its
 * first child shown and playing a sound when clicked. Buttons 1–4 unlock from the stored value of
 * a level-5 entry, and the last button unlocks when the values summed over all 25 entries reach
 * 50. The back button and Escape both return to the first menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WorldSelectLevelScript : MonoBehaviour {
	public Button[] worldSelectButtons;
	public Button backButton;
	public Text lastLevelCurPineaplleCatchedText;

	// Use this for initialization
	void Start () {
		
		for (int i = 0; i < worldSelectButtons.Length ; i++) {
			// A per-iteration copy, because a for loop shares one variable, and the delegates
			// would otherwise all see its final value.
			int levelNumber = i;
			switch(i){
			case 0:
				worldSelectButtons[0].image.color = new Color(1f,1f,1f);
				worldSelectButtons[0].transform.GetChild(0).gameObject.SetActive(false);
				worldSelectButtons[0].onClick.AddListener(delegate{OnWorldButtonSelect(levelNumber + 1);});
				break;
			case 1:
				// A stored value above -1 counts as unlocked. The first argument differs per
				// button: 4, 1, 3 and 2 for buttons 1 to 4.
				if (PlayerPrefsManager.GetLevelStartNumber(4,5) > -1 || i == 0) {
					worldSelectButtons[1].image.color = new Color(1f,1f,1f);
					worldSelectButtons[1].transform.GetChild(0).gameObject.SetActive(false);
					worldSelectButtons[1].onClick.AddListener(delegate{OnWorldButtonSelect(levelNumber + 1);});
				} else {
					worldSelectButtons[1].image.color = new Color(0.2f,0.2f,0.2f);
					worldSelectButtons[1].transform.GetChild(0).gameObject.SetActive(true);
					// The locked sounds for buttons 1–3 play without checking SFX mute; buttons 4
					// and 5 do check it.
					worldSelectButtons[1].onClick.AddListener (delegate{worldSelectButtons[1].GetComponent<AudioSource>().Play ();});
				}
				break;
			case 2:
				if (PlayerPrefsManager.GetLevelStartNumber(1,5) > -1 || i == 0) {
					worldSelectButtons[2].image.color = new Color(1f,1f,1f);
					worldSelectButtons[2].transform.GetChild(0).gameObject.SetActive(false);
					worldSelectButtons[2].onClick.AddListener(delegate{OnWorldButtonSelect(levelNumber + 1);});
				} else {
					worldSelectButtons[2].image.color = new Color(0.2f,0.2f,0.2f);
					worldSelectButtons[2].transform.GetChild(0).gameObject.SetActive(true);
					worldSelectButtons[2].onClick.AddListener (delegate{worldSelectButtons[2].GetComponent<AudioSource>().Play ();});
				}
				break;
			case 3:
				if (PlayerPrefsManager.GetLevelStartNumber(3,5) > -1 || i == 0) {
					worldSelectButtons[3].image.color = new Color(1f,1f,1f);
					worldSelectButtons[3].transform.GetChild(0).gameObject.SetActive(false);
					worldSelectButtons[3].onClick.AddListener(delegate{OnWorldButtonSelect(levelNumber + 1);});
				} else {
					worldSelectButtons[3].image.color = new Color(0.2f,0.2f,0.2f);
					worldSelectButtons[3].transform.GetChild(0).gameObject.SetActive(true);
					worldSelectButtons[3].onClick.AddListener (delegate{worldSelectButtons[3].GetComponent<AudioSource>().Play ();});
				}
				break;
			case 4:
				if (PlayerPrefsManager.GetLevelStartNumber(2,5) > -1 || i == 0) {
					worldSelectButtons[4].image.color = new Color(1f,1f,1f);
					worldSelectButtons[4].transform.GetChild(0).gameObject.SetActive(false);
					worldSelectButtons[4].onClick.AddListener(delegate{OnWorldButtonSelect(levelNumber + 1);});
				} else {
					worldSelectButtons[4].image.color = new Color(0.2f,0.2f,0.2f);
					worldSelectButtons[4].transform.GetChild(0).gameObject.SetActive(true);
					worldSelectButtons[4].onClick.AddListener (delegate{if (!PlayerPrefsManager.GetSFXIsMute()) {worldSelectButtons[4].GetComponent<AudioSource>().Play ();}});
				}
				break;
			case 5:
				int curCatchedPineaplles = 0;
				bool allOfThemLocked = false;
				// A negative value breaks only the inner loop, so counting resumes with the next
				// m. For example, values 2, 2, 2, -1 for m = 1 add 6 before moving to m = 2.
				for (int m = 1; m < 6; m++) {
					for (int k = 1; k < 6 ; k++) {
						int levelStartNumber = PlayerPrefsManager.GetLevelStartNumber(m,k);
						if (levelStartNumber < 0) {
							allOfThemLocked = true;
							break;
						} else {
							curCatchedPineaplles += levelStartNumber;
						}
					}
				}
				// The label shows the summed values over a fixed 50.
				lastLevelCurPineaplleCatchedText.text = curCatchedPineaplles + "/50";
				if (curCatchedPineaplles >= 50) {
					worldSelectButtons[5].image.color = new Color(1f,1f,1f);
					worldSelectButtons[5].transform.GetChild(0).gameObject.SetActive(false);
					worldSelectButtons[5].onClick.AddListener(delegate{OnWorldButtonSelect(levelNumber + 1);});
					// Listeners run in the order added, so the name set here replaces the one
					// stored by OnWorldButtonSelect, and both listeners request LoadingLevel.
					worldSelectButtons[5].onClick.AddListener (delegate{FirstMenuScript.allLeveClickSoundScript.Play ();PlayerPrefsManager.SetNameOfLevelShouldLoad("LastLevel");SceneManager.LoadScene ("LoadingLevel");});
				} else {
					worldSelectButtons[5].image.color = new Color(0.2f,0.2f,0.2f);
					worldSelectButtons[5].transform.GetChild(0).gameObject.SetActive(true);
					worldSelectButtons[5].onClick.AddListener (delegate{if (!PlayerPrefsManager.GetSFXIsMute()) {worldSelectButtons[5].GetComponent<AudioSource>().Play ();}});
				}
				break;
			}
		}
		backButton.onClick.AddListener(delegate{FirstMenuScript.allLeveClickSoundScript.Play ();SceneManager.LoadScene ("FirstMenuLevel");});
	}
	
	// Update is called once per frame
	void Update () {
		// Escape repeats the back button's action.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			FirstMenuScript.allLeveClickSoundScript.Play ();
			SceneManager.LoadScene ("FirstMenuLevel");
		}
	}

	void OnWorldButtonSelect (int worldNumber) {
		FirstMenuScript.allLeveClickSoundScript.Play ();
		// The stored world number is 1-based, i + 1 for button i.
		PlayerPrefsManager.SetCurWorldSelectedInMenu (worldNumber);
		PlayerPrefsManager.SetNameOfLevelShouldLoad("LevelSelectLevel");
		SceneManager.LoadScene ("LoadingLevel");
	}
}
