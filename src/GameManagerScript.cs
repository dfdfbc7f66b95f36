/*
 * Keeps scene-wide static references so other scripts can reach the player, managers, dialogs and
 * tagged objects without searching. Awake fills them by finding one instance of each type or tag
 * in the loaded scene. Readers must therefore run after Awake, and a type missing from the scene
 * leaves its field null. targetGameObject, isInIranTimeZone and gameIsPause are not set in Awake.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour {
	
	public static PlayerScript playerScript = null;

	/// <summary>
	/// Assigned in the Inspector; Awake copies it into staticCoinUIPlaceTransform so static callers
	/// can reach it.
	/// </summary>
	public Transform coinUIPlaceTransform;

	public static UIManager uiManager;
	public static Transform staticCoinUIPlaceTransform;
	public static ScoreManagerScript scoreManagerScript;
	public static MagicSystem magicSystem;
	public static SoundManager soundManager;
	public static GameObject ufoGameObject;
	public static GameObject targetGameObject;
	public static EvilScript evilScript;
	public static GameObject mainCameraGameObject;
	public static GameManagerScript gameManagerScript;
	public static ScoreDialogScript scoreDialogScript;
	public static YesOrNoDialogManagerScript yesOrNoDialogManagerScript;
	public static JetPackMagicBombPartScript jetPackMagicBombPartScript;
	public static BoomrangSpawner boomrangSpawnerScript;
	public static TutorialManager tutorialManager;
	public static GoodCharacterInformationDialogScript goodCharacterInformationDialogScript;
	public static EnemyCharacterInformationDialogScript enemyCharacterInformationDialogScript;
	public static ObeliskClockScript obeliskClockScript;
	public static ObeliskScript obeliskScript;

	/// <summary>
	/// Set by the main menu from the system time zone. As a static, it keeps its value across scene
	/// loads.
	/// </summary>
	public static bool isInIranTimeZone = false;

	public static bool gameIsPause = false;

	private void Awake () {

		gameManagerScript = this;

		staticCoinUIPlaceTransform = coinUIPlaceTransform;

		playerScript = FindObjectOfType<PlayerScript>();
		uiManager = FindObjectOfType<UIManager>();
		scoreManagerScript = FindObjectOfType<ScoreManagerScript>();
		magicSystem = FindObjectOfType<MagicSystem>();
		soundManager = FindObjectOfType<SoundManager>();
		evilScript = FindObjectOfType<EvilScript> ();
		ufoGameObject = GameObject.FindGameObjectWithTag ("UFOGameObject");
		mainCameraGameObject = GameObject.FindGameObjectWithTag ("MainCamera");
		scoreDialogScript = FindObjectOfType<ScoreDialogScript> ();
		yesOrNoDialogManagerScript = FindObjectOfType<YesOrNoDialogManagerScript> ();
		jetPackMagicBombPartScript = FindObjectOfType<JetPackMagicBombPartScript>();
		tutorialManager = FindObjectOfType<TutorialManager> ();
		boomrangSpawnerScript = FindObjectOfType<BoomrangSpawner> ();
		goodCharacterInformationDialogScript = FindObjectOfType<GoodCharacterInformationDialogScript> ();
		enemyCharacterInformationDialogScript = FindObjectOfType<EnemyCharacterInformationDialogScript> ();
		obeliskClockScript = FindObjectOfType<ObeliskClockScript> ();
		obeliskScript = FindObjectOfType<ObeliskScript> ();
	}

	/// <summary>
	/// Calls CatchTheCoin on each CoinScript present at call time; coins spawned later are not
	/// included.
	/// </summary>
	public void ClearAndGetCurrentScoreInScene () {
		CoinScript[] coinScripts = FindObjectsOfType<CoinScript> ();

		foreach (CoinScript coinScript in coinScripts) {
			coinScript.CatchTheCoin ();
		}
	}

	public void DisplayScoreDialog () {
		scoreDialogScript.StartInserting ();
	}
}
