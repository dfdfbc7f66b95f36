/*
 * Holds a level's score, coins and health and drives its two obelisk phases. When the score
 * reaches the current phase target, it stops spawning, clears enemies, boomerangs and tornadoes,
 * and blocks magic; the player then jumps out, either at once or after Mofti leaves. Ground zoom
 * callbacks then move the player between the main and obelisk levels. Obelisk messages advance
 * curObeliskStep, and ReturnLastWave rolls the score and obelisk health back to the start of the
 * current phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManagerScript : MonoBehaviour {
    public int curCoin;
    public Text scoreText;
    public Text coinText;
    public Slider levelProgressSlider;
    public GameObject enemySpawner;

    public Animator forwardGroundAnimator;
    public Animator backwardGroundAnimator;
    public Animator moftiSpriteAnimator;
    public Animator moftiAnimator;

    public int obeliskLevelScoreInStep0 = 5;
    /// <summary>
    /// Score saved when the obelisk reaches half health, so that a failed later phase can restore
    /// it.
    /// </summary>
    public int lastWaveScore = 0;
    public int obeliskLevelScoreInStep1 = 5;

    public int maxHealth = 6;
    public int curHealth = 3;

    [HideInInspector]
    public int curScore;
    [HideInInspector]
    public int curObeliskStep;
    [HideInInspector]
    public bool canKillMofti = true;

    void Start () {
        // Zero-value calls run the checks without changing any value; with a starting health of 0
        // or less, this opens the game-over dialog at once.
        AddScore(0);
        AddDamage(0);

        // The slider spans both phases, so 5 plus 5 gives 10.
        levelProgressSlider.maxValue = obeliskLevelScoreInStep0 + obeliskLevelScoreInStep1;
    }

    void Update () {
        levelProgressSlider.value = curScore;
    }

    public void AddScore (int score) {
        curScore += score;

        if (curScore != 0) {
            // With the defaults 5 and 5, the target is a score of 5 at step 0 and 10 after step 1.
            // The check is for equality only, so a score that jumps past the target does not
            // trigger it.
            if (curScore - (curObeliskStep == 0 ? obeliskLevelScoreInStep0 : obeliskLevelScoreInStep0 + obeliskLevelScoreInStep1) == 0) {
                enemySpawner.SetActive(false);
                if (GameManagerScript.boomrangSpawnerScript != null) {
                    GameManagerScript.boomrangSpawnerScript.SetIsDisable (true);
                }

                KillAllEnemiesAndBoomrangInTheScene();
                RemoveAndDisableMagicActivities();

                if (moftiAnimator != null && moftiAnimator.gameObject != null) {
                    ExitMofti();
                }
                else if (PlayerPrefsManager.GetCurWorldSelectedInMenu() != 2 || moftiAnimator == null) {
                    GameManagerScript.playerScript.SendMessage("JumpOut");
                }
                else {
                    Debug.LogError("Please add mofti to script ?");
                }
            }
        }
    }

    public void AddCoin (int coinNum) {
        curCoin += coinNum;
        coinText.text = "" + curCoin;
    }

    public void AddDamage (int damage) {
        curHealth -= damage;

        // The dialog opens on every call while health is 0 or less, including zero-damage calls.
        if (curHealth <= 0) {
            GameManagerScript.scoreDialogScript.ShowPauseDialogAndPauseGame(false, true);
        }

        // Only real damage flashes the player.
        if (damage > 0) {
            GameManagerScript.playerScript.ShockWithColor();
        }
    }

    public void PlayerIsJumpedOutFromMainLevel () {
        forwardGroundAnimator.SetTrigger("ZoomIn");
        backwardGroundAnimator.SetTrigger("ZoomIn");
    }

    public void PlayerIsJumpedOutFromObeliskLevel () {
        forwardGroundAnimator.SetTrigger("ZoomOut");
        backwardGroundAnimator.SetTrigger("ZoomOut");
    }

    /// <summary>
    /// Called after the ground zoom finishes; the player is told by SendMessage to switch level.
    /// </summary>
    public void LevelZoomInComplate () {
        GameManagerScript.playerScript.SendMessage("GoObeliskLevel");
    }

    public void LevelZoomOutComplate () {
        GameManagerScript.playerScript.SendMessage("GoMainLevel");
    }

    /// <summary>
    /// Half break: the step becomes 1, which raises the score target to the sum of both phases, and
    /// the score is recorded for ReturnLastWave.
    /// </summary>
    public void ObeliskGoSmallBreaked () {
        curObeliskStep = 1;
        lastWaveScore = curScore;
        GameManagerScript.playerScript.SendMessage("JumpOut");
    }

    public void ObeliskGoFullBreaked () {
        curObeliskStep = 2;
    }

    public void ReturnToScene () {
        if (PlayerPrefsManager.GetCurWorldSelectedInMenu() == 2 && moftiAnimator != null) {
            canKillMofti = true;
            moftiAnimator.SetTrigger("Enter");
            moftiSpriteAnimator.SetTrigger("Enter");
        }

        if (GameManagerScript.boomrangSpawnerScript != null) {
            GameManagerScript.boomrangSpawnerScript.gameObject.SetActive(true);
        }

        enemySpawner.SetActive(true);
    }

    void KillAllEnemiesAndBoomrangInTheScene () {
        EnemyClass[] allEnemiesInTheScene = FindObjectsOfType<EnemyClass>();
        BoomrangScript[] allBoomrangInTheScene = FindObjectsOfType<BoomrangScript>();

        foreach (EnemyClass enemyClass in allEnemiesInTheScene) {
            enemyClass.Kill(true);
        }
        foreach (BoomrangScript boomrangScript in allBoomrangInTheScene) {
            Destroy(boomrangScript.gameObject);
        }
    }

    void RemoveAndDisableMagicActivities () {
        TornadoScript[] tornadoInTheScene = FindObjectsOfType<TornadoScript>();

        foreach (TornadoScript tornadoScript in tornadoInTheScene) {
            Destroy(tornadoScript.gameObject);
        }

        GameManagerScript.magicSystem.SetActiveCurMagic(MagicSystem.MagicsEnum.Noting);
        GameManagerScript.magicSystem.SetCanSetMagic(false);
        GameManagerScript.uiManager.SetCanSelectMagics(false);
    }

    void ExitMofti () {
        canKillMofti = false;
        // At step 1, Mofti is killed and the player jumps out at once. Otherwise Mofti plays its
        // exit animation, and the player jumps out when MoftiIsOutOfScene is called.
        if (curObeliskStep == 1) {
            StartCoroutine(FindObjectOfType<MoftiScript>().Kill(0));
            GameManagerScript.playerScript.SendMessage("JumpOut");
        }
        else {
            moftiAnimator.SetTrigger("Exit");
            moftiSpriteAnimator.SetTrigger("Exit");
        }
    }

    public void MoftiIsOutOfScene () {
        GameManagerScript.playerScript.SendMessage("JumpOut");
    }

    public void MoftiIsInTheScene () {
        enemySpawner.SetActive(true);
    }

    public int GetCurrentCoin () {
        return curCoin;
    }

    public void ReturnLastWave () {
        // Step 0 restores full health; later steps restore half, for example 10 becomes 5, which
        // matches the half-break threshold.
        if (curObeliskStep == 0) {
            GameManagerScript.obeliskScript.curHealth = GameManagerScript.obeliskScript.maxHealth;
        }
        else {
            GameManagerScript.obeliskScript.curHealth = GameManagerScript.obeliskScript.maxHealth / 2;
        }

        GameManagerScript.playerScript.SendMessage("JumpOut");

        // The score rolls back to the value saved at the half break, or to the inspector value if
        // that break never happened.
        curScore = lastWaveScore;
    }

}
