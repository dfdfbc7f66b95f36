/*
 * Wires up the exit dialog: Yes plays the click sound and quits the application, No plays it and
 * hides the dialog's first child panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitDialogScript : MonoBehaviour
{
    public Button yesButton;
    public Button noButton;

    void Start()
    {
        yesButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            Application.Quit();
        });

        noButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            transform.GetChild(0).gameObject.SetActive(false);
        });
    }
}
