/*
 * Wires five buttons to load the scenes Level1 to Level5 directly, each playing the shared click
 * sound first. Unlike LevelSelectLevelManager, it makes no unlock check and stores nothing before
 * loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectLevelMenuScript : MonoBehaviour {
    public Button level1Button;
    public Button level2Button;
    public Button level3Button;
    public Button level4Button;
    public Button level5Button;

    void Start () {
        level1Button.onClick.AddListener(OnLevel1ButtonClick);
        level2Button.onClick.AddListener(OnLevel2ButtonClick);
        level3Button.onClick.AddListener(OnLevel3ButtonClick);
        level4Button.onClick.AddListener(OnLevel4ButtonClick);
        level5Button.onClick.AddListener(OnLevel5ButtonClick);
    }

    public void OnLevel1ButtonClick () {
        FirstMenuScript.allLeveClickSoundScript.Play();
        // Scene names passed to LoadScene must be in the build settings, or loading fails.
        SceneManager.LoadScene("Level1");
    }

    public void OnLevel2ButtonClick () {
        FirstMenuScript.allLeveClickSoundScript.Play();
        SceneManager.LoadScene("Level2");
    }

    public void OnLevel3ButtonClick () {
        FirstMenuScript.allLeveClickSoundScript.Play();
        SceneManager.LoadScene("Level3");
    }

    public void OnLevel4ButtonClick () {
        FirstMenuScript.allLeveClickSoundScript.Play();
        SceneManager.LoadScene("Level4");
    }

    public void OnLevel5ButtonClick () {
        FirstMenuScript.allLeveClickSoundScript.Play();
        SceneManager.LoadScene("Level5");
    }

}
