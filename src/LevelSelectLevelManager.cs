/*
 * Builds the level grid for the world chosen in the menu: it sets that world's background, paints
 * each level button from the level's saved value, and wires the back button and Escape to the
 * world selection scene. A level click is accepted when that level or the one before it has a
 * saved value other than -1, or when it is level 1. It then stores the chosen level and the scene
 * name and loads the loading scene, which reads that name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectLevelManager : MonoBehaviour {
    public Sprite[] worldBackgroundSpritePrefabs;
    public Sprite[] levelStateSpritePrefabs;
    public SpriteRenderer backgroundSpriteRenderer;
    public Button backButton;
    public Button[] levelButtons;

    void Start () {
        // World numbers are 1-based, so world 1 uses background index 0.
        backgroundSpriteRenderer.sprite = worldBackgroundSpritePrefabs[PlayerPrefsManager.GetCurWorldSelectedInMenu() - 1];

        backButton.onClick.AddListener(delegate {
            FirstMenuScript.allLeveClickSoundScript.Play();
            SceneManager.LoadScene("WorldSelectLevel");
        });

        // Only the first level whose saved value is -1 gets sprite index 1, marking it as the next
        // to open; later -1 levels fall through to index 0.
        bool isFirstNotOpenedLevelFound = false;
        for (int i = 0; i < levelButtons.Length; i++) {
            // Copied into a per-iteration local so each listener captures its own level number
            // rather than the shared loop counter.
            int levelClicked = i + 1;

            int curLevelStartNumber = PlayerPrefsManager.GetLevelStartNumber(PlayerPrefsManager.GetCurWorldSelectedInMenu(), levelClicked);
            if (curLevelStartNumber == -1 && isFirstNotOpenedLevelFound == false) {
                isFirstNotOpenedLevelFound = true;
                levelButtons[i].image.sprite = levelStateSpritePrefabs[1];
            }
            else {
                // Shifting by one maps a saved -1 to sprite 0 and, for example, a saved 2 to
                // sprite 3.
                levelButtons[i].image.sprite = levelStateSpritePrefabs[curLevelStartNumber + 1];
            }

            levelButtons[i].onClick.AddListener(delegate {
                OnLevelButtonClick(levelClicked);
            });
        }
    }

    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            FirstMenuScript.allLeveClickSoundScript.Play();
            SceneManager.LoadScene("WorldSelectLevel");
        }
    }

    void OnLevelButtonClick (int levelClicked) {
        // Example: level 3 opens if level 3 or level 2 has a saved value other than -1.
        if (PlayerPrefsManager.GetLevelStartNumber(PlayerPrefsManager.GetCurWorldSelectedInMenu(), levelClicked) != -1 || PlayerPrefsManager.GetLevelStartNumber(PlayerPrefsManager.GetCurWorldSelectedInMenu(), levelClicked - 1) != -1 || levelClicked == 1) {
            FirstMenuScript.allLeveClickSoundScript.Play();
            PlayerPrefsManager.SetCurLevelSelectedInMenu(levelClicked);
            // For example, world 2 and level 4 give "Level2-4".
            PlayerPrefsManager.SetNameOfLevelShouldLoad("Level" + PlayerPrefsManager.GetCurWorldSelectedInMenu() + "-" + levelClicked);
            SceneManager.LoadScene("LoadingLevel");
        }
        else if (!PlayerPrefsManager.GetSFXIsMute()) {
            // On a locked level the button plays its own sound, unless effects are muted.
            levelButtons[levelClicked - 1].GetComponent<AudioSource>().Play();
        }
    }

}
