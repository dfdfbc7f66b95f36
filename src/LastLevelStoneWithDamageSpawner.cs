/*
 * Drops stones at two of three spawn places per round, each after its own random delay of 0.8 to
 * 3.8 seconds. Update times each chosen slot and spawns once when its delay is reached. When both
 * have fired, it resets all timers, picks two new places and draws new delays.
 */
using UnityEngine;

public class LastLevelStoneWithDamageSpawner : MonoBehaviour {

	public GameObject stoneGameObjectPrefab;
	public Transform[] spawnPlaces;

	private int firstIndex;
	private int secondIndex;
	private float spawnMinRange = .8f;
	private float spawnMaxRange = 3.8f;

	private float[] spawnTime = new float[3];
	private float[] spawnCurTime = new float[3];

	bool mustEndFirstIndexTime;
	bool mustEndSecondIndexTime;

	void Start () {
	
		GenerateSpawnTime ();

		SelectTwoIndex ();

	}
	
	void Update () {

		// A slot that has fired keeps its flag set, so the else branch keeps adding time to it
		// while the other slot still waits. The end-of-round reset clears this.
		if (spawnCurTime [firstIndex] >= spawnTime [firstIndex] && !mustEndFirstIndexTime) {
			spawnCurTime [firstIndex] = 0f;
			Instantiate (stoneGameObjectPrefab, spawnPlaces [firstIndex].position, Quaternion.identity);

			mustEndFirstIndexTime = true;
		} else {
			spawnCurTime [firstIndex] += Time.deltaTime;
		}

		if (spawnCurTime [secondIndex] >= spawnTime [secondIndex] && !mustEndSecondIndexTime) {
			spawnCurTime [secondIndex] = 0f;
 			Instantiate (stoneGameObjectPrefab, spawnPlaces [secondIndex].position, Quaternion.identity);

			mustEndSecondIndexTime = true;
		} else {
			spawnCurTime [secondIndex] += Time.deltaTime;
		}

		if (mustEndFirstIndexTime && mustEndSecondIndexTime) {
			spawnCurTime [0] = 0f;
			spawnCurTime [1] = 0f;
			spawnCurTime [2] = 0f;

			SelectTwoIndex ();

			GenerateSpawnTime ();

			mustEndFirstIndexTime = false;
			mustEndSecondIndexTime = false;

		}
			
	}

	private void SelectTwoIndex () {
		firstIndex = Random.Range (0, 3);
		secondIndex = Random.Range (0, 3);

		// On a clash the first index moves: 1 or 2 becomes 0, and 0 becomes 1 or 2, so the pair
		// always differs. For example, both 2 gives first 0 and second 2.
		if (firstIndex == secondIndex) {

			if (firstIndex > 0) {
				firstIndex = 0;
			} else {
				firstIndex = Random.Range (1, 3);
			}

		}
	}

	private void GenerateSpawnTime () {
		spawnTime [0] = Random.Range (spawnMinRange, spawnMaxRange);
		spawnTime [1] = Random.Range (spawnMinRange, spawnMaxRange);
		spawnTime [2] = Random.Range (spawnMinRange, spawnMaxRange);
	}
}
