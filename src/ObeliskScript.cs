/*
 * Tracks the obelisk's health as the player shoots it and swaps its sprites at the half and zero
 * thresholds. The collider is enabled only while the player is on the obelisk level, and hits
 * count only while the obelisk health bar panel is shown; reaching either threshold hides that
 * panel. When both puzzle parts of the current level are already collected, a threshold also
 * triggers the outcome directly and stops the obelisk clock. Otherwise the health is left for
 * ObeliskClockScript to read when its time runs out.
 */
using UnityEngine;

public class ObeliskScript : MonoBehaviour {
    public int maxHealth = 10;
    public ScoreManagerScript scoreManager;
    public GameObject obeliskSpriteGameObject;
    public GameObject bluredObeliskSpriteGameObject;
    public Sprite obeliskSmallBreakedSprite;
    public Sprite obeliskFullBreakedSprite;
    public Sprite bluredObeliskSmallBreakedSprite;
    public Sprite bluredObeliskFullBreakedSprite;
    
    [HideInInspector]
    public int curHealth;
    private SpriteRenderer obeliskSpriteRenderer;
    private SpriteRenderer bluredObeliskSpriteRenderer;
    private BoxCollider2D box2DColliderComponnent;
    private AudioSource audioSourceComponent;

    void Start () {
        curHealth = maxHealth;
        obeliskSpriteRenderer = obeliskSpriteGameObject.GetComponent<SpriteRenderer>();
        bluredObeliskSpriteRenderer = bluredObeliskSpriteGameObject.GetComponent<SpriteRenderer>();
        box2DColliderComponnent = GetComponent<BoxCollider2D>();
        audioSourceComponent = GetComponent<AudioSource>();
    }

    void Update () {
        // Set every frame, so clicks and hits register only on the obelisk level.
        box2DColliderComponnent.enabled = GameManagerScript.playerScript.isOnObeliskLevel;
    }

    public void HitToBullet () {
        // Hits are ignored while the health bar panel is hidden, and each threshold below hides
        // it.
        if (!GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.activeSelf) {
            return;
        }
        curHealth--;
        
        // Integer division: maxHealth 10 gives a threshold of 5, and 9 gives 4.
        if (curHealth == maxHealth / 2) {
            if (!PlayerPrefsManager.GetSFXIsMute()) {
                audioSourceComponent.Play();
            }
            obeliskSpriteRenderer.sprite = obeliskSmallBreakedSprite;
            bluredObeliskSpriteRenderer.sprite = bluredObeliskSmallBreakedSprite;
            GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.SetActive(false);
            if (PlayerPrefsManager.GetIsPuzzlePartCatched(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), 1) && PlayerPrefsManager.GetIsPuzzlePartCatched(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), 2)) {
                GameManagerScript.scoreManagerScript.SendMessage("ObeliskGoSmallBreaked");
                GameManagerScript.obeliskClockScript.StopTiming();
            }
        }
        else if (curHealth == 0) {
            if (!PlayerPrefsManager.GetSFXIsMute()) {
                audioSourceComponent.Play();
            }
            GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.SetActive(false);
            obeliskSpriteRenderer.sprite = obeliskFullBreakedSprite;
            bluredObeliskSpriteRenderer.sprite = bluredObeliskFullBreakedSprite;
            if (PlayerPrefsManager.GetIsPuzzlePartCatched(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), 1) && PlayerPrefsManager.GetIsPuzzlePartCatched(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), 2)) {
                if (PlayerPrefsManager.GetCurWorldSelectedInMenu() != 3) {
                    // Outside world 3 with no evil object, the score dialog is shown instead of
                    // the removal animation.
                    if (GameManagerScript.evilScript != null) {
                        GameManagerScript.ufoGameObject.GetComponent<Animator>().SetTrigger("StartRemovingEvil");
                    }
                    else {
                        GameManagerScript.scoreDialogScript.StartInserting();
                    }
                }
                else {
                    GameManagerScript.evilScript.SetRupertTurnOff();
                }
                GameManagerScript.obeliskClockScript.StopTiming();
            }
        }
    }

    void OnMouseDown () {
        // A click makes the player shoot only while the health bar shows and the player is on the
        // obelisk level.
        if (GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.activeSelf && GameManagerScript.playerScript.isOnObeliskLevel) {
            GameManagerScript.playerScript.SetShouldShoot (true);
        }
    }
}
