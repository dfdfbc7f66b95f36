/*
 * EnemyClass enemy that flashes a shock color after each bullet hit. On an electric hit it stops,
 * swaps its sprite and hides its extra sprite objects, then shakes, is killed and gets its score
 * after 0.58 s.
 */
using UnityEngine;

public class OlandScript : EnemyClass
{
    public GameObject[] otherSpriteRendererGameObjects;

    override public void HitToBullet()
    {
        base.HitToBullet();
        StartCoroutine(ShockColorIEnumerator());

    }

    public override void HitToElectricMagic()
    {
        // The flag makes only the first electric hit count.
        if (!hitToElectricMagic)
        {
            moveSpeed = 0f;
            hitToElectricMagic = true;
            Destroy(animatorComponent);

            spriteRenderer.sprite = electricStateSpritePrefab;

            for (int a = 0; a < otherSpriteRendererGameObjects.Length; a++)
                otherSpriteRendererGameObjects[a].SetActive(false);

            StartCoroutine(Shake());
            StartCoroutine(Kill(0.58f, true));
            Invoke("AddScore", 0.58f);
        }
    }
}
