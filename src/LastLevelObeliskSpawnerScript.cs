/*
 * Spawns a background obelisk at this position on a self-rescheduling Invoke chain. Each one gets
 * a random sprite from the array and draws on BackgroundLayer at order 4.
 */
using UnityEngine;

public class LastLevelObeliskSpawnerScript : MonoBehaviour {

	public GameObject obeliskGameObject;
	public Sprite[] obeliskSpritePrefabs;

	void Start () {

		Invoke ("SpawnRandomObelisk", GetRandomSpawnTime ());
	}

	void SpawnRandomObelisk () {

		int randomIndex = Random.Range (0, obeliskSpritePrefabs.Length);

		GameObject newObeliskGameObject = Instantiate (obeliskGameObject, transform.position, Quaternion.identity);

		SpriteRenderer newObeliskSpriteRenderer = newObeliskGameObject.GetComponent<SpriteRenderer>();
		newObeliskSpriteRenderer.sprite = obeliskSpritePrefabs [randomIndex];
		newObeliskSpriteRenderer.sortingLayerName = "BackgroundLayer";
		newObeliskSpriteRenderer.sortingOrder = 4;

		Invoke ("SpawnRandomObelisk", GetRandomSpawnTime ());
	}

	float GetRandomSpawnTime () {
		// The int 3 is promoted to float, so the float overload returns any value from 3 to 5.5,
		// not only whole numbers.
		return Random.Range (3, 5.5f);
	}

}
