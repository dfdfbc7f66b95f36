/*
 * Enemy that adds the ShockColorIEnumerator flash after each base bullet hit.
 */
using UnityEngine;

public class TeoScript : EnemyClass
{
    override public void HitToBullet()
    {
        base.HitToBullet();
        StartCoroutine(ShockColorIEnumerator());
    }
}
