/*
 * Runs the character information scene. It caches both information dialogs in statics on start.
 * The back button and Escape each play the click sound and return to the first menu. The click
 * sound comes from FirstMenuScript's static, which is set when that menu's Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InformationLevelManager : MonoBehaviour {

	public Button backButton;

	public static GoodCharacterInformationDialogScript goodCharacterInformationDialogScript;
	public static EnemyCharacterInformationDialogScript enemyCharacterInformationDialogScript;

	void Start () {
		goodCharacterInformationDialogScript = FindObjectOfType<GoodCharacterInformationDialogScript> ();
		enemyCharacterInformationDialogScript = FindObjectOfType<EnemyCharacterInformationDialogScript> ();

		backButton.onClick.AddListener (delegate {
			FirstMenuScript.allLeveClickSoundScript.Play();

			SceneManager.LoadScene ("FirstMenuLevel");
		});
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			FirstMenuScript.allLeveClickSoundScript.Play();
			SceneManager.LoadScene ("FirstMenuLevel");
		}
	}
}
