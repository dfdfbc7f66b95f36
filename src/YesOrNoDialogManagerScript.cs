/*
 * Drives one shared yes/no dialog for two questions: go to world selection, or retry the current
 * scene. Each Show method disables a "CloseButton" if present, shows the panel, replaces both
 * buttons' listeners and sets the text. Yes plays the click sound, unpauses and loads a scene; No
 * re-enables the close button and hides the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class YesOrNoDialogManagerScript : MonoBehaviour
{

	public GameObject innerPanelGameObject;
	public Button yesButton;
	public Button noButton;
	public Text text;
	string goMainMenuMessageTextString = " D O  Y O U  W A N T  G O  T O  M E N U  ?";
	string retryMessageTextString = " D O  Y O U  W A N T  R E T R Y  ?";

	public void ShowGoSelectWorldMenu()
	{	
		GameObject closeButtonGameObject = GameObject.Find ("CloseButton");
		if(closeButtonGameObject != null)
		{
			closeButtonGameObject.GetComponent<Button> ().interactable = false;
		}

		innerPanelGameObject.SetActive (true);
		// Clearing first stops listeners from an earlier dialog, such as retry, from also firing
		// when this one is answered.
		yesButton.onClick.RemoveAllListeners ();
		noButton.onClick.RemoveAllListeners ();
		text.text = goMainMenuMessageTextString;
		yesButton.onClick.AddListener (() => 
		{
			FirstMenuScript.allLeveClickSoundScript.Play();
			// Time scale and the pause flag are static, so the loaded scene would stay paused
			// unless they are reset here.
			Time.timeScale = 1;
			GameManagerScript.gameIsPause = false;
			SceneManager.LoadScene("WorldSelectLevel");
		});
		noButton.onClick.AddListener (() => 
			{
				// The close button found when the dialog opened is captured, so it is re-enabled
				// only if it existed then.
				if(closeButtonGameObject != null)
				{
					closeButtonGameObject.GetComponent<Button> ().interactable = true;
				}
				FirstMenuScript.allLeveClickSoundScript.Play();
				innerPanelGameObject.SetActive(false);
			});
	}

	public void ShowRetryMenu()
	{
		GameObject closeButtonGameObject = GameObject.Find ("CloseButton");
		if(closeButtonGameObject != null)
		{
			closeButtonGameObject.GetComponent<Button> ().interactable = false;
		}

		innerPanelGameObject.SetActive (true);
		yesButton.onClick.RemoveAllListeners ();
		noButton.onClick.RemoveAllListeners ();
		text.text = retryMessageTextString;
		yesButton.onClick.AddListener (() => 
			{
				FirstMenuScript.allLeveClickSoundScript.Play();
				Time.timeScale = 1;
				GameManagerScript.gameIsPause = false;
				// Reloads the current scene by name to restart it.
				SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			});
		noButton.onClick.AddListener (() => 
			{
				if(closeButtonGameObject != null)
				{
					closeButtonGameObject.GetComponent<Button> ().interactable = true;
				}
				FirstMenuScript.allLeveClickSoundScript.Play();
				innerPanelGameObject.SetActive(false);
			});
	}
}
