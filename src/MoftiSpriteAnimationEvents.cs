/*
 * Animation event hook on the child sprite that forwards to its parent's SpawnDog.
 */
using UnityEngine;

public class MoftiSpriteAnimationEvents : MonoBehaviour
{
    public void SendSpawnEvent()
    {
        transform.parent.gameObject.SendMessage("SpawnDog");
    }
}
