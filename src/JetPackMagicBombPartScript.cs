/*
 * Drops bombs from child spawn points while the jet-pack magic is active. Each frame Update reads
 * the active magic from MagicSystem, and on the first frame it becomes JetPack it calls StartMagic
 * once. StartMagic plays the loop sound unless SFX is muted and schedules twice as many
 * InstantiateBomb calls as there are spawn points, each at a random delay. Every bomb appears at a
 * random spawn point other than the last one used and is given the Y of the explosion start line.
 * The children must be ordered: the first bombStartPositionNumber children are spawn points and
 * the next child is the start line.
 */
using UnityEngine;

/// <summary>
/// This script contains all function for jet pack magic bomb part
/// </summary>
public class JetPackMagicBombPartScript : MonoBehaviour
{
    /// <summary>
    /// Object to spawn as a bomb
    /// </summary>
    public GameObject bombBulletGameObjectPrefab;

    /// <summary>
    /// Position to spawn bombs
    /// </summary>
    public int bombStartPositionNumber = 6;
    /// <summary>
    /// Filled in Start from children 0 to bombStartPositionNumber - 1.
    /// </summary>
    private Transform[] bombStartPositions;

    /// <summary>
    /// Bomb explosion start line tranform
    /// </summary>
    private Transform bombExplosionStartLineTransform;

    private AudioSource audioSourceComponent;

    /// <summary>
    /// Time to spwan bomb
    /// </summary>
    private float minBombInstantiateTime;
    private float maxBombInstantiateTime = 2;
    /// <summary>
    /// Starts at -1 so the first random pick can never be rejected as a repeat.
    /// </summary>
    private int lastSelectedInstanceTransform = -1;
    private bool started;

    private void Start()
    {
        // The array is sized once, so changing bombStartPositionNumber after Start has no effect.
        bombStartPositions = new Transform[bombStartPositionNumber];
        //Keep reference to object component
        audioSourceComponent = GetComponent<AudioSource>();

        //Spawn in chidren position
        for (int i = 0; i < bombStartPositions.Length; i++)
        {
            bombStartPositions[i] = transform.GetChild(i);
        }
        // The child just after the spawn points, so the object needs at least
        // bombStartPositionNumber + 1 children.
        bombExplosionStartLineTransform = transform.GetChild(bombStartPositions.Length);

    }

    private void Update()
    {
        if (GameManagerScript.magicSystem.GetActiveCurMagic() == MagicSystem.MagicsEnum.JetPack)
        {
            // started is cleared when another magic or Noting is active, so each new JetPack
            // activation triggers StartMagic exactly once.
            if (!started)
            {
                started = true;
                StartMagic();
            }
        }
        else
        {
            started = false;
        }

        //Stop audio source in job for obelisk
        if (audioSourceComponent.isPlaying && GameManagerScript.playerScript.isJobForObelisk)
        {
            audioSourceComponent.Stop();
        }
    }

    /// <summary>
    /// Instantiate a bomb part
    /// </summary>
    private void InstantiateBomb()
    {
        //Get a position which is not same to last position.
        int randIndex = (int)Random.Range(0, bombStartPositions.Length - 0.1f);
        // The float range 0 to Length - 0.1, cast to int, gives 0 to Length - 1; with 6 points
        // that is 0 to 5. A repeat of the last index is rerolled.
        while (randIndex == lastSelectedInstanceTransform)
        {
            randIndex = (int)Random.Range(0, bombStartPositions.Length - 0.1f);
        }
        //Instantiate bomb GameObject
        GameObject bombPart = Instantiate(bombBulletGameObjectPrefab, bombStartPositions[randIndex].position, bombBulletGameObjectPrefab.transform.rotation);

        //Change last selecte position
        lastSelectedInstanceTransform = randIndex;

        //Send start line Y of explositon
        JetPackMagicBombPartBombBulletScript jetPackMagicBombPartBombBulletScript = bombPart.GetComponent<JetPackMagicBombPartBombBulletScript>();
        // Each bomb needs this Y set right after it spawns.
        jetPackMagicBombPartBombBulletScript.SetExplosionStartLineY(bombExplosionStartLineTransform.position.y);
    }

    /// <summary>
    /// Start bomb magic
    /// </summary>
    public void StartMagic()
    {
        if (!PlayerPrefsManager.GetSFXIsMute())
        {
            audioSourceComponent.Play();
        }
        //Call start instantiate bomb fuction with some delay
        for (int i = 0; i < bombStartPositions.Length * 2; i++)
        {
            // minBombInstantiateTime is never assigned and stays at 0, so every delay falls
            // between 0 and 2 seconds; with 6 spawn points, 12 bombs drop within that span.
            float invokeTime = Random.Range(minBombInstantiateTime, maxBombInstantiateTime);
            Invoke("InstantiateBomb", invokeTime);
        }
    }
}
