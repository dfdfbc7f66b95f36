/*
 * Caches the first found camera's Animator and makes the pause button open the pause dialog with a
 * click sound. Escape goes straight to world select.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LastLevelGameManager : MonoBehaviour {

	public static Animator mainCameraAnimator;

	public Button pauseButton;
	public ScoreDialogScript scoreDialogScript;

	void Start () {

		mainCameraAnimator = FindObjectOfType<Camera> ().GetComponent<Animator> ();

		pauseButton.onClick.AddListener (delegate {
			FirstMenuScript.allLeveClickSoundScript.Play();

			scoreDialogScript.ShowPauseDialogAndPauseGame (true,false);
		});
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			SceneManager.LoadScene ("WorldSelectLevel");
		}
	}
}
