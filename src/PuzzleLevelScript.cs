/*
 * Puzzle screen: the back button and Escape return to the first menu. Clicking the object toggles
 * the full picture, but only when both puzzle parts of every level in worlds 1 to 5, levels 1 to
 * 5, are collected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PuzzleLevelScript : MonoBehaviour {
    public GameObject fullSprite;
    public Button backButton;

    void Start () {
        backButton.onClick.AddListener(delegate {
            FirstMenuScript.allLeveClickSoundScript.Play();
            SceneManager.LoadScene("FirstMenuLevel");
        });
    }

	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            FirstMenuScript.allLeveClickSoundScript.Play();
            SceneManager.LoadScene("FirstMenuLevel");
        }
	}

    void OnMouseDown () {
        bool playerHavePuzzle = true;
        // Both loops run from 1 to 5, covering 25 levels; one missing part in any of them keeps
        // the picture hidden.
        for (int worldIdx = 1; worldIdx < 6; worldIdx++) {
            for (int levelIdx = 1; levelIdx < 6; levelIdx++) {
                if (PlayerPrefsManager.GetIsPuzzlePartCatched(worldIdx, levelIdx, 1) == false || PlayerPrefsManager.GetIsPuzzlePartCatched(worldIdx, levelIdx, 2) == false) {
                    playerHavePuzzle = false;
                }
            }
        }

        if (playerHavePuzzle) {
            fullSprite.SetActive(!fullSprite.activeSelf);
        }
    }

}
