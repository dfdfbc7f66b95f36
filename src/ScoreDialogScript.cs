/*
 * Runs one panel in two modes: a pause or game-over dialog, and a level-complete score screen.
 * Both modes swap the panel's background sprite, the next button's sprite and the listeners of the
 * shared buttons, so whichever of ShowPauseDialogAndPauseGame or StartInserting ran last decides
 * what the buttons do. StartInserting saves the star count, then the InsertScores coroutine
 * animates the earned stars one by one. The star tests read health, coins and puzzle parts, with
 * the coin threshold chosen per world in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreDialogScript : MonoBehaviour
{

    public Animator[] scoreAnimators;
    public GameObject innerPanelGameObject;
    public Button nextButton;
    public Button retryButton;
    public Button menuButton;
    public Button closeDialogButton;
    public Image pauseLogoImage;
    public Sprite retryButtonSpritePrefab;
    public Sprite nextButtonSpritePrefab;
    public Sprite pauseDiloagSpritePrefab;
    public Sprite scoreDialogSpritePrefab;
    public Sprite gameOverIconSpritePrefab;
    public Sprite tutorialIconSpritePrefab;
    public Sprite electricMagicIconSprite;
    public Sprite iceMagicIconSprite;
    public Sprite tornadoMagicIconSprite;
    public Sprite jetPackMagicIconSprite;
    public Sprite bubbleMagicIconSprite;
    public GameObject whatIsNewMagicCircleImageGameObject;
    public Image newMagicIconImage;
    /// <summary>
    /// Taken from this object; InsertScores plays indices 0, 1 and 2 for the three stars, so at
    /// least three AudioSources must be attached.
    /// </summary>
    private AudioSource[] audioSourceComponents;
    public Text scoreWantText;
    /// <summary>
    /// Coins needed for the second star, set by world in Start; a world outside 1–5 leaves it at 0,
    /// so any coin count earns that star.
    /// </summary>
    private int scoreWantForStar;

    private void Start()
    {
        audioSourceComponents = GetComponents<AudioSource>();
        menuButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            // In the LastLevel scene, the yes/no dialog is found by search rather than through
            // GameManagerScript.yesOrNoDialogManagerScript; the same split recurs in each menu and
            // retry listener below.
            if (SceneManager.GetActiveScene().name != "LastLevel")
                GameManagerScript.yesOrNoDialogManagerScript.ShowGoSelectWorldMenu();
            else
                FindObjectOfType<YesOrNoDialogManagerScript>().ShowGoSelectWorldMenu();
        });

        closeDialogButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            Time.timeScale = 1;
            GameManagerScript.gameIsPause = false;
            innerPanelGameObject.SetActive(false);
        });
        // Thresholds are not ordered by world: world 1 needs 20, world 3 needs 100, world 4 needs
        // 120, and worlds 2 and 5 need 150. The label shows the value with a plus sign, such as
        // "+20".
        switch (PlayerPrefsManager.GetCurWorldSelectedInMenu())
        {
            case 1:
                scoreWantForStar = 20;
                break;

            case 3:
                scoreWantForStar = 100;
                break;

            case 4:
                scoreWantForStar = 120;
                break;

            case 2:
                scoreWantForStar = 150;
                break;

            case 5:
                scoreWantForStar = 150;
                break;
        }
        scoreWantText.text = "+" + scoreWantForStar;
    }

    /// <summary>
    /// Does nothing while the panel is already visible, so repeated pause requests don't stack.
    /// Game over hides the close button regardless of canResume and shows the game-over icon.
    /// </summary>
    public void ShowPauseDialogAndPauseGame(bool canResume,bool isGameOver)
    {
        if (!innerPanelGameObject.gameObject.activeSelf)
        {
            // timeScale 0 freezes scaled time and carries across scene loads; the close button and
            // the game-over reload set it back to 1.
            Time.timeScale = 0;
            GameManagerScript.gameIsPause = true;
            innerPanelGameObject.SetActive(true);
            pauseLogoImage.gameObject.SetActive(true);
            if (!isGameOver)
            {
                closeDialogButton.gameObject.SetActive(canResume);
            }
            else
            {
                closeDialogButton.gameObject.SetActive(false);
                pauseLogoImage.sprite = gameOverIconSpritePrefab;
            }
            // Listeners are cleared before being added again because this method and
            // StartInserting both rewire the same buttons; without this, a click would also run
            // every earlier handler.
            nextButton.onClick.RemoveAllListeners();
            retryButton.onClick.RemoveAllListeners();
            menuButton.onClick.RemoveAllListeners();
            closeDialogButton.onClick.RemoveAllListeners();
            // In pause mode the next button carries the retry sprite and does the retrying, while
            // the real retry button is hidden.
            nextButton.image.sprite = retryButtonSpritePrefab;
            retryButton.gameObject.SetActive(false);
            // The panel's first child must hold the background Image, whose sprite the two modes
            // swap.
            innerPanelGameObject.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = pauseDiloagSpritePrefab;
            nextButton.onClick.AddListener(() =>
            {
                FirstMenuScript.allLeveClickSoundScript.Play();
                // After game over the scene reloads at once; otherwise the retry is confirmed
                // through the yes/no dialog.
                if (isGameOver)
                {
                    Time.timeScale = 1;
                    GameManagerScript.gameIsPause = false;
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                }
                else
                {
                    if (SceneManager.GetActiveScene().name != "LastLevel")
                        GameManagerScript.yesOrNoDialogManagerScript.ShowRetryMenu();
                    else
                        FindObjectOfType<YesOrNoDialogManagerScript>().ShowRetryMenu();
                }
            });
            menuButton.onClick.AddListener(() =>
            {
                FirstMenuScript.allLeveClickSoundScript.Play();
                if (SceneManager.GetActiveScene().name != "LastLevel")
                    GameManagerScript.yesOrNoDialogManagerScript.ShowGoSelectWorldMenu();
                else
                    FindObjectOfType<YesOrNoDialogManagerScript>().ShowGoSelectWorldMenu();
            });
            closeDialogButton.onClick.AddListener(() =>
            {
                FirstMenuScript.allLeveClickSoundScript.Play();
                Time.timeScale = 1;
                GameManagerScript.gameIsPause = false;
                innerPanelGameObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Unlike the pause dialog, this leaves timeScale alone, so the WaitForSeconds calls in
    /// InsertScores keep advancing; only the gameIsPause flag is raised.
    /// </summary>
    public void StartInserting()
    {
        GameManagerScript.gameIsPause = true;
        FindObjectOfType<AllLevelBackgroundSoundScript>().PlayWinBackgroundSound();
        scoreWantText.gameObject.SetActive(true);
        innerPanelGameObject.SetActive(true);
        pauseLogoImage.gameObject.SetActive(false);
        retryButton.gameObject.SetActive(true);
        closeDialogButton.gameObject.SetActive(false);
        nextButton.onClick.RemoveAllListeners();
        retryButton.onClick.RemoveAllListeners();
        nextButton.image.sprite = nextButtonSpritePrefab;
        retryButton.image.sprite = retryButtonSpritePrefab;
        innerPanelGameObject.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = scoreDialogSpritePrefab;

        // The character card to offer after this level, or -1 for none. For example, world 2 level
        // 4 sets 7 and shows the jetpack icon as a new magic, while world 1 level 2 sets no card
        // but shows the electric icon.
        int informationShouldLoaded = -1;
        whatIsNewMagicCircleImageGameObject.SetActive(false);

        switch (PlayerPrefsManager.GetCurWorldSelectedInMenu())
        {
            case 1:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 1:
                        informationShouldLoaded = 9;
                        break;

                    case 2:
                        whatIsNewMagicCircleImageGameObject.SetActive(true);
                        newMagicIconImage.sprite = electricMagicIconSprite;
                        break;

                    case 3:
                        informationShouldLoaded = 2;
                        break;

                }
                break;

            case 2:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 2:
                        informationShouldLoaded = 3;
                        break;

                    case 4:
                        informationShouldLoaded = 7;
                        whatIsNewMagicCircleImageGameObject.SetActive(true);
                        newMagicIconImage.sprite = jetPackMagicIconSprite;
                        break;
                }
                break;

            case 3:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 1:
                        whatIsNewMagicCircleImageGameObject.SetActive(true);
                        newMagicIconImage.sprite = iceMagicIconSprite;
                        break;

                    case 2:
                        informationShouldLoaded = 5;
                        break;

                    case 3:
                        informationShouldLoaded = 1;
                        break;

                    case 5:
                        whatIsNewMagicCircleImageGameObject.SetActive(true);
                        newMagicIconImage.sprite = tornadoMagicIconSprite;
                        break;
                }
                break;

            case 4:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 2:
                        informationShouldLoaded = 0;
                        break;

                    case 4:
                        // Card 10 is skipped under GameManagerScript.isInIranTimeZone, matching
                        // InformationButton hiding that entry, but the bubble magic icon still
                        // shows.
                        if (!GameManagerScript.isInIranTimeZone)
                            informationShouldLoaded = 10;
                        whatIsNewMagicCircleImageGameObject.SetActive(true);
                        newMagicIconImage.sprite = bubbleMagicIconSprite;
                        break;
                }
                break;

            case 5:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 1:
                        informationShouldLoaded = 8;
                        break;

                    case 3:
                        informationShouldLoaded = 4;
                        break;

                    case 5:
                        informationShouldLoaded = 6;
                        break;
                }
                break;
        }

        // The lambda reads informationShouldLoaded when clicked, after the switch has fixed it.
        // With no card, it resumes time and loads a selection scene, WorldSelectLevel after a
        // fifth level. With a card, it hides this panel and opens the character dialog, passing
        // the same fifth-level test so that dialog's OK loads the same scene.
        nextButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            if (informationShouldLoaded == -1)
            {
                Time.timeScale = 1;
                GameManagerScript.gameIsPause = false;
                if (PlayerPrefsManager.GetCurLevelSelectedInMenu() == 5)
                    SceneManager.LoadScene("WorldSelectLevel");
                else
                    SceneManager.LoadScene("LevelSelectLevel");
            }
            else
            {
                innerPanelGameObject.SetActive(false);
                GameManagerScript.goodCharacterInformationDialogScript.DisplayInformationForCharacter(informationShouldLoaded, PlayerPrefsManager.GetCurLevelSelectedInMenu() == 5);
            }
        });
        retryButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            if (SceneManager.GetActiveScene().name != "LastLevel")
                GameManagerScript.yesOrNoDialogManagerScript.ShowRetryMenu();
            else
                FindObjectOfType<YesOrNoDialogManagerScript>().ShowRetryMenu();
        });
        // Stores 0 to 3 stars for the level before the animation starts; InformationButton later
        // treats any stored value above -1 as unlocked.
        PlayerPrefsManager.SetLevelStartNumber(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), GetGetedStarNumber());
        StartCoroutine(InsertScores());
    }

    /// <summary>
    /// Checks each star 0.7 s apart and plays that star's animator trigger and sound, skipping the
    /// sound when SFX is muted; an unearned star still takes its 0.7 s slot.
    /// </summary>
    private IEnumerator InsertScores()
    {
        yield return new WaitForSeconds(0.7f);
        if (IsGetFirstStar())
        {
            scoreAnimators[0].SetTrigger("StartInserting");
            if (!PlayerPrefsManager.GetSFXIsMute())
                audioSourceComponents[0].Play();
        }
        yield return new WaitForSeconds(0.7f);
        if (IsGetSecondStar())
        {
            scoreAnimators[1].SetTrigger("StartInserting");
            if (!PlayerPrefsManager.GetSFXIsMute())
                audioSourceComponents[1].Play();
        }
        yield return new WaitForSeconds(0.7f);
        if (IsGetThirdStar())
        {
            scoreAnimators[2].SetTrigger("StartInserting");
            if (!PlayerPrefsManager.GetSFXIsMute())
                audioSourceComponents[2].Play();
        }
    }
    /// <summary>
    /// Counts the three independent star tests; health 6, 90 coins in world 3 (which needs 100) and
    /// both puzzle parts give 2.
    /// </summary>
    private int GetGetedStarNumber()
    {
        int result = 0;
        if (IsGetFirstStar())
            result++;
        if (IsGetSecondStar())
            result++;
        if (IsGetThirdStar())
            result++;
        return result;
    }
    private bool IsGetFirstStar()
    {
        // Only a health of exactly 6 earns this star.
        return GameManagerScript.scoreManagerScript.curHealth == 6;
    }
    private bool IsGetSecondStar()
    {
        return GameManagerScript.scoreManagerScript.curCoin >= scoreWantForStar;
    }
    private bool IsGetThirdStar()
    {
        // Parts 1 and 2 of the current menu level must both have been caught.
        return PlayerPrefsManager.GetIsPuzzlePartCatched(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), 1) &&
            PlayerPrefsManager.GetIsPuzzlePartCatched(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), 2);
    }
}
