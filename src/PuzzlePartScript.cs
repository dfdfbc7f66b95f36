/*
 * Controls one collectible puzzle part, either during gameplay or in a display view. Its collected
 * state is stored in PlayerPrefsManager by world, level and part number. During gameplay an
 * uncollected part is visible only during the obelisk job and can be clicked only on the obelisk
 * level. A click records the part, fades it out and plays a sound for that part. When parts 1 and
 * 2 of the current level are both collected and the blood bar panel is hidden, the obelisk's
 * health decides what happens next.
 */
using UnityEngine;
using System.Collections;

public class PuzzlePartScript : MonoBehaviour
{
    public bool isInGame;
    public int worldNumber;
    public int levelNumber;
    public int partNumber;

    AudioSource audioSourceComponent;
    SpriteRenderer spriteRendererComponnent;

    void Start()
    {
        // During gameplay collected parts are hidden; outside gameplay only collected parts are
        // shown.
        if (isInGame)
        {
            gameObject.SetActive(!PlayerPrefsManager.GetIsPuzzlePartCatched(worldNumber, levelNumber, partNumber));
        }
        else
        {
            gameObject.SetActive(PlayerPrefsManager.GetIsPuzzlePartCatched(worldNumber, levelNumber, partNumber));
        }

        spriteRendererComponnent = GetComponent<SpriteRenderer>();
        audioSourceComponent = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Visibility is switched through alpha: opaque during the obelisk job, fully transparent
        // on the main level otherwise, and unchanged on the obelisk level when there is no job.
        if (isInGame)
        {
            if (GameManagerScript.playerScript.isJobForObelisk)
            {
                // The exact comparison works because only 0 and 1 are assigned here; a part in the
                // middle of a fade matches neither value.
                if (spriteRendererComponnent.color.a == 0)
                {
                    spriteRendererComponnent.color = new Color(1f, 1f, 1f, 1f);
                }
            }
            else if (!GameManagerScript.playerScript.isJobForObelisk && !GameManagerScript.playerScript.isOnObeliskLevel)
            {
                if (spriteRendererComponnent.color.a == 1)
                {
                    spriteRendererComponnent.color = new Color(0f, 0f, 0f, 0f);
                }
            }
        }
    }

    void OnMouseDown()
    {
        if (isInGame && !GameManagerScript.gameIsPause && GameManagerScript.playerScript.isOnObeliskLevel)
        {
            // The part is saved before the alpha check, so clicking a part that has already faded
            // still records it.
            PlayerPrefsManager.SetIsPuzzlePartCatched(worldNumber, levelNumber, partNumber, true);

            // Only an opaque part starts the fade, so repeated clicks do not start more fades.
            if (spriteRendererComponnent.color.a == 1)
            {
                StartCoroutine(FadinOnClickIEnumerator());

                if (!PlayerPrefsManager.GetSFXIsMute())
                {
                    // partNumber is 1-based: part 1 plays the first AudioSource on the
                    // PuzzlePartAudioSources object.
                    GameObject.Find("PuzzlePartAudioSources").GetComponents<AudioSource>()[partNumber - 1].Play();
                }
            }

            if (!GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.gameObject.activeSelf)
            {
                if (PlayerPrefsManager.GetIsPuzzlePartCatched(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), 1) &&
                        PlayerPrefsManager.GetIsPuzzlePartCatched(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), 2))
                {

                    // Half health triggers the small break and stops the clock. Zero health
                    // removes the evil, through the UFO animator in worlds other than 3 and
                    // through evilScript in world 3.
                    if (GameManagerScript.obeliskScript.curHealth == GameManagerScript.obeliskScript.maxHealth / 2)
                    {
                        GameManagerScript.scoreManagerScript.SendMessage("ObeliskGoSmallBreaked");
                        GameManagerScript.obeliskClockScript.StopTiming();
                    }
                    else if (GameManagerScript.obeliskScript.curHealth == 0)
                    {
                        if (PlayerPrefsManager.GetCurWorldSelectedInMenu() != 3)
                        {
                            GameManagerScript.ufoGameObject.GetComponent<Animator>().SetTrigger("StartRemovingEvil");
                        }
                        else
                        {
                            GameManagerScript.evilScript.SetRupertTurnOff();
                        }

                        GameManagerScript.obeliskClockScript.StopTiming();
                    }
                }
            }
        }
    }

    IEnumerator FadinOnClickIEnumerator()
    {
        // Each frame lowers alpha by 2.5 per second and grows the scale by 0.5 per second, so
        // alpha drops from 1 below 0 in about 0.4 seconds; the object is then deactivated.
        while (spriteRendererComponnent.color.a >= 0f)
        {
            spriteRendererComponnent.color = new Color(1f, 1f, 1f, spriteRendererComponnent.color.a - (2.5f * Time.deltaTime));
            transform.localScale += new Vector3(0.5f * Time.deltaTime, 0.5f * Time.deltaTime);
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
