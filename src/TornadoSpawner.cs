/*
 * Spawns one tornado each time the Tornado magic becomes active, at the top or bottom spawn point
 * depending on the ground the player stands on. tornadoSpawned blocks repeats until the active
 * magic changes, which re-arms it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TornadoSpawner : MonoBehaviour {
    public PlayerScript playerScript;
    public MagicSystem magicSystem;

    public Transform topTornadoSpawner;
    public Transform bottomTornadoSpawner;
    public GameObject tornado;
    bool tornadoSpawned;

    void Update () {
        if (magicSystem.GetActiveCurMagic() == MagicSystem.MagicsEnum.Tornado && !tornadoSpawned) {
            Instantiate(tornado, playerScript.isOnTopGround ? topTornadoSpawner.position : bottomTornadoSpawner.position, transform.rotation);
            tornadoSpawned = true;
        }
        if (magicSystem.GetActiveCurMagic() != MagicSystem.MagicsEnum.Tornado && tornadoSpawned) {
            tornadoSpawned = false;
        }
    }
}
