/*
 * Hides its object once the bubble magic reload amount reaches 1.
 */
using UnityEngine;

public class BubbleMagicScript : MonoBehaviour
{
    void Update()
    {
        if (GameManagerScript.magicSystem.curBubbleMagicReloadAmount >= 1f)
            gameObject.SetActive(false);
    }
}
