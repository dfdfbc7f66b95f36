/*
 * Runs an overlay with two buttons: one opens a fixed web address in the system browser, and the
 * other hides the overlay by deactivating this object; both play the shared click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationLogoImageScript : MonoBehaviour
{

    public Button siteNameButton;
    public Button touchGeterButton;

    private void Start()
    {
        siteNameButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            Application.OpenURL("http://studio.example");
        });
        touchGeterButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            gameObject.SetActive(false);
        });
    }
}
