/*
 * Spawns six explosion prefabs 0.1 seconds apart, each at a random one of the given transforms, so
 * spots may repeat. Each call runs its own coroutine, and overlapping calls interleave.
 */
using UnityEngine;
using System.Collections;

public class LastLevelUFOWaveExplosionScript : MonoBehaviour {

	public Transform[] explosionTransforms;
	public GameObject explosionGameObjectPrefab;

	public void StartExplosion () {
		StartCoroutine (StartExplosionIEnumerator ());
	}

	IEnumerator StartExplosionIEnumerator () {

		for (int i = 0; i < 6; i++) {
			int randomIndex = Random.Range (0, explosionTransforms.Length);

			Instantiate (explosionGameObjectPrefab, explosionTransforms[randomIndex].position, Quaternion.identity);

			yield return new WaitForSeconds (.1f);
		}

	}

}
