/*
 * Shows a friendly character's information card, whose text image can be switched between five
 * languages. Both DisplayInformationForCharacter overloads load the English sprite from the
 * character's Resources folder, store the index in loadedInformationNumber, and lock the languages
 * that index lacks; the language buttons then reuse that index. The OK button reads closeWithOK
 * and showLevelSelectMenu, as left by whichever overload ran, to choose between hiding the card
 * and loading a selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoodCharacterInformationDialogScript : MonoBehaviour
{

    /// <summary>
    /// resourceFolderName is the Resources path prefix to which "/English", "/Persian" and the
    /// other language names are appended.
    /// </summary>
    [System.Serializable]
    public class InformationClass
    {
        public Sprite iconSprite;
        public string resourceFolderName;
    }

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

    private void Start()
    {
        // With closeWithOK the card just hides, and the buttons reset with English locked to match
        // the English sprite the next display loads. Otherwise play resumes and a selection scene
        // loads, and the pause button hidden by the two-argument overload is restored.
        okButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            GameManagerScript.gameIsPause = false;
            Time.timeScale = 1;
            if (!closeWithOK)
                GameManagerScript.uiManager.pauseButton.gameObject.SetActive(true);
            if (closeWithOK)
            {
                innerPanelGameObject.SetActive(false);
                InteractAllButtons();
                englishButton.interactable = false;
            }
            else if (showLevelSelectMenu)
                SceneManager.LoadScene("WorldSelectLevel");
            else
                SceneManager.LoadScene("LevelSelectLevel");
        });
        englishButton.interactable = false;
        zoomButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            informationZoomPanelScript.gameObject.SetActive(true);
            informationZoomPanelScript.SetTextImageSprite(textImage.sprite);
        });
        englishButton.onClick.AddListener(() =>
        {
            // Unlock all, lock this language, then re-lock what this character lacks; reversing
            // the last two steps would let InteractAllButtons re-enable them.
            SetTextImageSprite(Resources.Load<Sprite>(informations[loadedInformationNumber].resourceFolderName + "/English"));
            InteractAllButtons();
            englishButton.interactable = false;
            DeInteractableSomeButton(loadedInformationNumber);
        });
        persianButton.onClick.AddListener(() =>
        {
            SetTextImageSprite(Resources.Load<Sprite>(informations[loadedInformationNumber].resourceFolderName + "/Persian"));
            InteractAllButtons();
            persianButton.interactable = false;
            DeInteractableSomeButton(loadedInformationNumber);
        });
        arabicButton.onClick.AddListener(() =>
        {
            SetTextImageSprite(Resources.Load<Sprite>(informations[loadedInformationNumber].resourceFolderName + "/Arabic"));
            InteractAllButtons();
            arabicButton.interactable = false;
            DeInteractableSomeButton(loadedInformationNumber);
        });
        franceButton.onClick.AddListener(() =>
        {
            SetTextImageSprite(Resources.Load<Sprite>(informations[loadedInformationNumber].resourceFolderName + "/France"));
            InteractAllButtons();
            franceButton.interactable = false;
            DeInteractableSomeButton(loadedInformationNumber);
        });
        hebrewButton.onClick.AddListener(() =>
        {
            SetTextImageSprite(Resources.Load<Sprite>(informations[loadedInformationNumber].resourceFolderName + "/Hebrew"));
            InteractAllButtons();
            hebrewButton.interactable = false;
            DeInteractableSomeButton(loadedInformationNumber);
        });
    }

    /// <summary>
    /// Set by the one-argument overload and never cleared here.
    /// </summary>
    private bool closeWithOK;
    private int loadedInformationNumber;
    /// <summary>
    /// True sends OK to WorldSelectLevel, false to LevelSelectLevel.
    /// </summary>
    bool showLevelSelectMenu = true;

    public void DisplayInformationForCharacter(int number, bool showLevelSelectMenu)
    {
        innerPanelGameObject.SetActive(true);
        iconImage.sprite = informations[number].iconSprite;
        SetTextImageSprite(Resources.Load<Sprite>(informations[number].resourceFolderName + "/English"));
        this.showLevelSelectMenu = showLevelSelectMenu;
        GameManagerScript.uiManager.pauseButton.gameObject.SetActive(false);
        loadedInformationNumber = number;
        // Index 10 hides the Persian button under GameManagerScript.isInIranTimeZone; every other
        // call shows it again, because one dialog instance serves all characters.
        if (loadedInformationNumber == 10 && GameManagerScript.isInIranTimeZone)
        {
            persianButton.gameObject.SetActive(false);
        }
        else
        {
            if (!persianButton.gameObject.activeSelf)
            {
                persianButton.gameObject.SetActive(true);
            }
        }
        DeInteractableSomeButton(number);
    }

    /// <summary>
    /// Opened from the information menu; closeWithOK makes OK hide the card instead of leaving the
    /// scene.
    /// </summary>
    public void DisplayInformationForCharacter(int number)
    {
        innerPanelGameObject.SetActive(true);
        iconImage.sprite = informations[number].iconSprite;
        SetTextImageSprite(Resources.Load<Sprite>(informations[number].resourceFolderName + "/English"));
        closeWithOK = true;
        loadedInformationNumber = number;
        if (loadedInformationNumber == 10 && GameManagerScript.isInIranTimeZone)
        {
            persianButton.gameObject.SetActive(false);
        }
        else
        {
            if (!persianButton.gameObject.activeSelf)
            {
                persianButton.gameObject.SetActive(true);
            }
        }
        DeInteractableSomeButton(number);
    }


    /// <summary>
    /// Unloads the previous text sprite, then fits the image to a width of 551.51, keeping its
    /// native ratio and adding 20 to the height; a 1000×2000 sprite becomes 551.51×1123.02.
    /// SetNativeSize must run first because the formula reads the native size.
    /// </summary>
    private void SetTextImageSprite(Sprite sprite)
    {
        if (textImage.sprite != null)
            Resources.UnloadAsset(textImage.sprite);
        textImage.sprite = sprite;
        textImage.SetNativeSize();
        textImage.rectTransform.sizeDelta = new Vector2(551.51f, 551.51f / textImage.rectTransform.sizeDelta.x * textImage.rectTransform.sizeDelta.y + 20);
        textImage.rectTransform.anchoredPosition = new Vector2(0, -100);
    }

    private void InteractAllButtons()
    {
        persianButton.interactable = true;
        arabicButton.interactable = true;
        franceButton.interactable = true;
        englishButton.interactable = true;
        hebrewButton.interactable = true;
    }
    /// <summary>
    /// Only disables: ids 11 and 12 lock Arabic and Hebrew, id 10 locks Persian, and any other id
    /// changes nothing.
    /// </summary>
    private void DeInteractableSomeButton(int id)
    {
        if (id == 12 || id == 11)
        {
            arabicButton.interactable = false;
            hebrewButton.interactable = false;
        }
        else if (id == 10)
            persianButton.interactable = false;
    }
}
