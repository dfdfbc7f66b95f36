/*
 * Shows a twelve-mark clock for the time given to destroy the obelisk: StartTiming makes it
 * visible and resets it, Update lights marks and turns the hand as time passes, and StopTiming
 * hides it. Once time runs past timeForKillObelisk plus half a second while the player is on the
 * obelisk level, it reads the obelisk health and score step to pick an outcome. A half-broken
 * obelisk at step 0 advances the step, zero health sends the full-break message and removes the
 * evil, and anything else restores the last wave.
 */
using UnityEngine;

public class ObeliskClockScript : MonoBehaviour {
    public GameObject[] timeGameObjects;
    public GameObject handGameObject;
    public int timeForKillObelisk = 10;

    private SpriteRenderer spriteRendererComponent;
    private float curTime;
    private bool isInTiming;
    private AudioSource audioSourceComponent;

    void Start () {
        spriteRendererComponent = GetComponent<SpriteRenderer>();
        audioSourceComponent = GetComponent<AudioSource>();

        // Fully transparent, so the clock face stays hidden until StartTiming.
        spriteRendererComponent.color = new Color(0, 0, 0, 0);
        handGameObject.SetActive(false);

        StopTiming();
    }

    void Update () {
        if (isInTiming) {
            curTime += Time.deltaTime;

            if (curTime <= timeForKillObelisk + 0.5f) {
                // Marks shown equal the elapsed fraction times 12: 5 s of 10 gives 6, lighting
                // marks 0 to 5 and turning the hand to -180 degrees. The second condition ends the
                // loop once the fraction reaches 12, so index 12 is never used.
                for (int i = 0; i < curTime / timeForKillObelisk * 12 && curTime / timeForKillObelisk * 12 < 12; i++) {
                    timeGameObjects[i].SetActive(true);
                    handGameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -30 * (i + 1)));
                }
            }
            else if (GameManagerScript.playerScript.isOnObeliskLevel) {
                if (GameManagerScript.scoreManagerScript.curObeliskStep == 0 && GameManagerScript.obeliskScript.curHealth == GameManagerScript.obeliskScript.maxHealth / 2) {
                    GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.SetActive(false);
                    GameManagerScript.scoreManagerScript.SendMessage("ObeliskGoSmallBreaked");
                }
                else if (GameManagerScript.obeliskScript.curHealth == 0) {
                    GameManagerScript.scoreManagerScript.SendMessage("ObeliskGoFullBreaked");
                    if (PlayerPrefsManager.GetCurWorldSelectedInMenu() != 3) {
                        GameManagerScript.ufoGameObject.GetComponent<Animator>().SetTrigger("StartRemovingEvil");
                    }
                    else {
                        GameManagerScript.evilScript.SetRupertTurnOff();
                    }
                }
                else {
                    GameManagerScript.scoreManagerScript.ReturnLastWave();
                }
                // Stopping right after the outcome means it runs only once per timing.
                StopTiming();
            }
        }
    }

    public void StartTiming () {
        if (!PlayerPrefsManager.GetSFXIsMute()) {
            audioSourceComponent.Play();
        }
        
        // The count of 12 is fixed, so timeGameObjects needs at least twelve entries.
        for (int i = 0; i < 12; i++) {
            timeGameObjects[i].SetActive(false);
        }
        
        spriteRendererComponent.color = new Color(1, 1, 1, 1);
        handGameObject.SetActive(true);

        curTime = 0;
        isInTiming = true;
    }

    public void StopTiming () {
        if (!PlayerPrefsManager.GetSFXIsMute()) {
            audioSourceComponent.Stop();
        }

        spriteRendererComponent.color = new Color(0, 0, 0, 0);
        handGameObject.SetActive(false);

        isInTiming = false;

        for (int i = 0; i < 12; i++) {
            timeGameObjects[i].SetActive(false);
        }
    }

}
