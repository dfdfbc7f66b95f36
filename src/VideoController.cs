/*
 * Plays an intro as a sequence of sprite objects shown one at a time, and leaves for the first
 * menu through the loading scene when skipped or after a delay that depends on the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class VideoController : MonoBehaviour {

    public GameObject[] sprites;
    public GameObject Annanas;
    public Button skipButton;
    private int nextSprite;

	// Use this for initialization
	void Start () {
       
		sprites[nextSprite].SetActive(true);
		nextSprite = 0;
		skipButton.onClick.AddListener (() => {
            LoadFirstMenu();
		});
        if (SceneManager.GetActiveScene().name == "VideoLevel-Start")
        {
            // The start video scene times out after 42 seconds; any other scene using this script
            // waits 61.
            Invoke("LoadFirstMenu", 42f);
        }
        else
        {
            Invoke("LoadFirstMenu", 61f);
        }
    }

    public void RunNextsprite()
    {
        // Stops at the last sprite: with 5 sprites, index 4 is never exceeded and later calls do
        // nothing.
        if(nextSprite < sprites.Length - 1)
        {
            nextSprite++;
            SetActiveFalse();
            // The new sprite appears 0.3 seconds after the previous one is hidden.
            Invoke("SetActiveTrue", 0.3f);
        }

    }

    private void SetActiveFalse()
    {
        sprites[nextSprite - 1].SetActive(false);
    }

    private void SetActiveTrue()
    {
        sprites[nextSprite].SetActive(true);
    }

    private void LoadFirstMenu()
    {
		PlayerPrefsManager.SetNameOfLevelShouldLoad ("FirstMenuLevel");
        SceneManager.LoadScene("LoadingLevel");
    }
}
