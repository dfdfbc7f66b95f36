/*
 * Shows first-world tutorials once per save and pauses the game while one is up. After a 1.5
 * second delay, Update reads the saved world and level. World 1 levels 1, 3 and 5 show panels 0, 1
 * and 2 if saved flags 1, 2 and 3 are not yet set; otherwise the level is marked as having none
 * and checking stops. ShowPuzzleTutuorialIfWant shows panel 3 on world 1 level 1 once, whenever it
 * is called. Showing a panel sets timeScale to 0 and gameIsPause, and the Continue button restores
 * both and hides everything.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This scirpt controls turorilas which are displayed for player in levels.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// First tutorial should be displayed when player enters level 1F
    /// </summary>
    public GameObject[] tutorialGameObjects;

    /// <summary>
    /// Background of the tutorial
    /// </summary>
    public GameObject tutorialBackgroundGameObject;

    /// <summary>
    /// Continue button
    /// </summary>
    public Button continueButton;

    /// <summary>
    /// Canvas
    /// </summary>
    public GameObject canvasGameObject;

    /// <summary>
    /// Delay to display tutorial, after player login this time goes by
    /// </summary>
    private float curTimer;
    /// <summary>
    /// Counted with Time.deltaTime, which is scaled, so the delay does not advance while timeScale
    /// is 0.
    /// </summary>
    private float displayTutorialDelay = 1.5f;
    private bool tutorialDisplayed;
    private bool tutorialFinished;
    private bool levelDontHaveTutorial;

    private void Start()
    {
        //Subscripte button event
        continueButton.onClick.AddListener(() =>
        {
            //Play event
            FirstMenuScript.allLeveClickSoundScript.Play();

            //Paused false
            tutorialFinished = true;
            // Undoes the pause set in PrepaireDisplayTutorial.
            Time.timeScale = 1;
            GameManagerScript.gameIsPause = false;

            //Disable canvas
            canvasGameObject.SetActive(false);

            //Hide background
            tutorialBackgroundGameObject.SetActive(false);

            //Make all tutorial gameobjects false
            for (int i = 0; i < tutorialGameObjects.Length; i++)
            {
                tutorialGameObjects[i].SetActive(false);
            }
        });
    }

    private void Update()
    {
        // The timer stops growing once it passes the delay. From then on, each frame runs the
        // checks until a tutorial is shown or the level is marked as having none.
        if (curTimer <= displayTutorialDelay)
        {
            curTimer += Time.deltaTime;
        }
        else if(!tutorialDisplayed && !levelDontHaveTutorial) 
        {
            // The flag is saved as soon as the panel is shown, so closing the game before pressing
            // Continue still counts as shown.
            if(PlayerPrefsManager.GetCurWorldSelectedInMenu() == 1 && PlayerPrefsManager.GetCurLevelSelectedInMenu() == 1 && !PlayerPrefsManager.GetIsTutorialDisplayed(1))
            {
                PrepaireDisplayTutorial();

                //Display some object
                tutorialBackgroundGameObject.SetActive(true);
                // Indexes 0 to 3 are used, so tutorialGameObjects needs at least four entries.
                tutorialGameObjects[0].SetActive(true);
                canvasGameObject.SetActive(true);
                PlayerPrefsManager.SetIsTutorialDisplayed(1, true);
            }
            else if (PlayerPrefsManager.GetCurWorldSelectedInMenu() == 1 && PlayerPrefsManager.GetCurLevelSelectedInMenu() == 3 && !PlayerPrefsManager.GetIsTutorialDisplayed(2))
            {
                PrepaireDisplayTutorial();

                //Display some object
                tutorialBackgroundGameObject.SetActive(true);
                tutorialGameObjects[1].SetActive(true);
                canvasGameObject.SetActive(true);
                PlayerPrefsManager.SetIsTutorialDisplayed(2, true);
            }
            else if (PlayerPrefsManager.GetCurWorldSelectedInMenu() == 1 && PlayerPrefsManager.GetCurLevelSelectedInMenu() == 5 && !PlayerPrefsManager.GetIsTutorialDisplayed(3))
            {
                PrepaireDisplayTutorial();

                //Display some object
                tutorialBackgroundGameObject.SetActive(true);
                tutorialGameObjects[2].SetActive(true);
                canvasGameObject.SetActive(true);
                PlayerPrefsManager.SetIsTutorialDisplayed(3, true);
            }
            else
            {
                // This is a field rather than a saved value, so it lasts only for the current
                // scene.
                levelDontHaveTutorial = true;
            }
        }

    }

    private void PrepaireDisplayTutorial()
    {
        // Setting this keeps Update from choosing another tutorial in this scene.
        tutorialDisplayed = true;
        tutorialFinished = false;

        //Pauase the game
        Time.timeScale = 0;
        GameManagerScript.gameIsPause = true;
    }

    public void ShowPuzzleTutuorialIfWant()
    {
        // Uses its own saved flag 4 and ignores Update's state, so it is governed only by the
        // world, the level and that flag.
        if(!PlayerPrefsManager.GetIsTutorialDisplayed(4) && PlayerPrefsManager.GetCurLevelSelectedInMenu() == 1 && PlayerPrefsManager.GetCurWorldSelectedInMenu() == 1)
        {
            PrepaireDisplayTutorial();
            //Display some object
            tutorialBackgroundGameObject.SetActive(true);
            tutorialGameObjects[3].SetActive(true);
            canvasGameObject.SetActive(true);
            PlayerPrefsManager.SetIsTutorialDisplayed(4, true);
        }
    }


}
