/*
 * Unlocks a character entry in the information menu and opens its dialog when clicked. In Start,
 * characters 11 and 12 are open at once, and any other friendly character opens when its unlocking
 * level has a stored star number above -1. An enemy opens once PlayerPrefsManager reports its
 * information as displayed. Open entries are tinted plain white, and the click listener passes
 * characterID to the good or enemy dialog held by InformationLevelManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationButton : MonoBehaviour
{

    /// <summary>
    /// Selects both the unlock rule and which dialog a click opens.
    /// </summary>
    public bool isBadCharacter;
    /// <summary>
    /// Index into the dialog's informations array; for friendly characters it also selects the
    /// unlocking level below.
    /// </summary>
    public int characterID;
    private Button buttonComponent;
    private bool isOpen;

    private void Start()
    {
        buttonComponent = GetComponent<Button>();
        if (!isBadCharacter)
        {
            // 11 and 12 need no level; these two ifs stand apart from the chain below, which
            // begins at 9.
            if (characterID == 11)
            {
                buttonComponent.image.color = new Color(1, 1, 1);
                isOpen = true;
            }
            if (characterID == 12)
            {
                buttonComponent.image.color = new Color(1, 1, 1);
                isOpen = true;
            }
            if (characterID == 9)
            {
                // Each friendly id pairs with the world and level whose win in
                // ScoreDialogScript.StartInserting offers that character's card. For example, 9
                // opens once world 1 level 1 has a stored star count; a win stores 0 to 3, so even
                // a zero-star win unlocks it.
                if (PlayerPrefsManager.GetLevelStartNumber(1, 1) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 2)
            {
                if (PlayerPrefsManager.GetLevelStartNumber(1, 3) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 3)
            {
                if (PlayerPrefsManager.GetLevelStartNumber(2, 2) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 7)
            {
                if (PlayerPrefsManager.GetLevelStartNumber(2, 4) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 5)
            {
                if (PlayerPrefsManager.GetLevelStartNumber(3, 2) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 1)
            {
                if (PlayerPrefsManager.GetLevelStartNumber(3, 3) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 0)
            {
                if (PlayerPrefsManager.GetLevelStartNumber(4, 2) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 10)
            {
                // Under GameManagerScript.isInIranTimeZone the entry for 10 is deactivated,
                // matching the card ScoreDialogScript skips for world 4 level 4.
                if (GameManagerScript.isInIranTimeZone)
                {
                    gameObject.SetActive(false);
                }
                else if (PlayerPrefsManager.GetLevelStartNumber(4, 4) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 8)
            {
                if (PlayerPrefsManager.GetLevelStartNumber(5, 1) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 4)
            {
                if (PlayerPrefsManager.GetLevelStartNumber(5, 3) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
            else if (characterID == 6)
            {
                if (PlayerPrefsManager.GetLevelStartNumber(5, 5) > -1)
                {
                    isOpen = true;
                    buttonComponent.image.color = new Color(1, 1, 1);
                }
            }
        }
        else
        {
            if (PlayerPrefsManager.GetEnemyInformationDisplayed(characterID))
            {
                isOpen = true;
                buttonComponent.image.color = new Color(1, 1, 1);
            }
        }

        // Locked entries still play the click sound but open nothing; isOpen is read at click
        // time, though only Start sets it.
        buttonComponent.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            if (isOpen)
            {
                if (!isBadCharacter)
                    InformationLevelManager.goodCharacterInformationDialogScript.DisplayInformationForCharacter(characterID);
                else
                    InformationLevelManager.enemyCharacterInformationDialogScript.DisplayInformationForCharacter(characterID);
            }
        });
    }
}
