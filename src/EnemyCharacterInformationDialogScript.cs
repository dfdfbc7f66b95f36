/*
 * Shows an information panel for an enemy character, with an icon and a text image loaded from
 * Resources in one of five languages. DisplayInformationForCharacter opens the panel, pauses
 * gameplay outside the scene named InformationLevel, and records which entry is shown. The
 * language buttons then reload that entry's text sprite from its folder. SetTextImageSprite
 * unloads the previous sprite, assigns the new one and fits it to a fixed width. The OK button
 * undoes the pause and resets the buttons so English is marked as selected again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EnemyCharacterInformationDialogScript : MonoBehaviour
{
    public InformationZoomPanelScript informationZoomPanelScript;
    public GameObject innerPanelGameObject;
    public Image iconImage;
    public Image textImage;
    public InformationClass[] informations;
    public Button okButton;
    public Button zoomButton;
    public Button englishButton;
    public Button persianButton;
    public Button arabicButton;
    public Button franceButton;
    public Button hebrewButton;

    /// <summary>
    /// Index into informations of the entry opened last; the language buttons use it to choose the
    /// folder to load from.
    /// </summary>
    int lastInformationLoaded;

    /// <summary>
    /// Serializable so each entry can be filled in the Inspector; its folder must contain sprites
    /// named English, Persian, Arabic, France and Hebrew.
    /// </summary>
    [System.Serializable]
    public class InformationClass
    {
        public Sprite iconSprite;
        public string resourceFolderName;
    }

    void Start()
    {
        okButton.onClick.AddListener(() =>
        {
            // In the InformationLevel scene DisplayInformationForCharacter never paused the game,
            // so the resume steps are skipped there as well.
            if (SceneManager.GetActiveScene().name != "InformationLevel")
            {
                GameManagerScript.gameIsPause = false;
                Time.timeScale = 1f;
                GameManagerScript.uiManager.pauseButton.gameObject.SetActive(true);
            }

            FirstMenuScript.allLeveClickSoundScript.Play();

            innerPanelGameObject.SetActive(false);
            InteractAllButtons();
            // English stays disabled because the next DisplayInformationForCharacter call always
            // starts with the English sprite.
            englishButton.interactable = false;
        });

        zoomButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();

            informationZoomPanelScript.gameObject.SetActive(true);
            informationZoomPanelScript.SetTextImageSprite(textImage.sprite);
        });

        englishButton.interactable = false;
        // Each language button loads the sprite of the same name from the current entry's folder,
        // re-enables every button, then disables itself to mark the active language.
        englishButton.onClick.AddListener(() =>
        {
            SetTextImageSprite(Resources.Load<Sprite>(informations[lastInformationLoaded].resourceFolderName + "/English"));
            InteractAllButtons();
            englishButton.interactable = false;
        });
        persianButton.onClick.AddListener(() =>
        {
            SetTextImageSprite(Resources.Load<Sprite>(informations[lastInformationLoaded].resourceFolderName + "/Persian"));
            InteractAllButtons();
            persianButton.interactable = false;
        });
        arabicButton.onClick.AddListener(() =>
        {
            SetTextImageSprite(Resources.Load<Sprite>(informations[lastInformationLoaded].resourceFolderName + "/Arabic"));
            InteractAllButtons();
            arabicButton.interactable = false;
        });
        franceButton.onClick.AddListener(() =>
        {
            SetTextImageSprite(Resources.Load<Sprite>(informations[lastInformationLoaded].resourceFolderName + "/France"));
            InteractAllButtons();
            franceButton.interactable = false;
        });
        hebrewButton.onClick.AddListener(() =>
        {
            SetTextImageSprite(Resources.Load<Sprite>(informations[lastInformationLoaded].resourceFolderName + "/Hebrew"));
            InteractAllButtons();
            hebrewButton.interactable = false;
        });
    }

    public void DisplayInformationForCharacter(int number)
    {
        innerPanelGameObject.SetActive(true);
        if (SceneManager.GetActiveScene().name != "InformationLevel")
        {
            GameManagerScript.uiManager.pauseButton.gameObject.SetActive(false);
            Time.timeScale = 0;
            GameManagerScript.gameIsPause = true;
        }
        // number must be a valid index into informations; lastInformationLoaded is only updated
        // after both loads succeed.
        iconImage.sprite = informations[number].iconSprite;
        SetTextImageSprite(Resources.Load<Sprite>(informations[number].resourceFolderName + "/English"));

        lastInformationLoaded = number;
    }

    void InteractAllButtons()
    {
        persianButton.interactable = true;
        arabicButton.interactable = true;
        franceButton.interactable = true;
        englishButton.interactable = true;
        hebrewButton.interactable = true;
    }

    void SetTextImageSprite(Sprite sprite)
    {
        // Releases the sprite being replaced before the new one is assigned, so switching
        // languages does not keep every loaded text sprite in memory.
        if (textImage.sprite != null)
        {
            Resources.UnloadAsset(textImage.sprite);
        }

        textImage.sprite = sprite;
        // SetNativeSize first sets sizeDelta to the sprite's pixel size, and the next line uses
        // that size as the aspect ratio.
        textImage.SetNativeSize();

        // Fixes the width at 551.5, keeps the aspect ratio and adds 20 to the height; for example,
        // a 1103x400 sprite becomes 551.5 by 220.
        textImage.rectTransform.sizeDelta = new Vector2(551.5f, (551.5f / textImage.rectTransform.sizeDelta.x) * textImage.rectTransform.sizeDelta.y + 20);
        textImage.rectTransform.anchoredPosition = new Vector2(0, -100);
    }
}
