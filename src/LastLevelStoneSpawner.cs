/*
 * Spawns random stone prefabs at three fixed places, each with its own timer. Each place waits a
 * random 0.5 to 3.5 seconds, spawns a stone, resets its timer to 0 and draws a new wait, so the
 * places fire independently. placeTransforms needs at least three entries and
 * stoneGameObjectPrefabs at least one.
 */
using UnityEngine;

/// <summary>
/// This script use for spanw stone in last level and stone destory when that go to destroyer line
/// </summary>
public class LastLevelStoneSpawner : MonoBehaviour
{
    public Transform[] placeTransforms;
    public GameObject[] stoneGameObjectPrefabs;
    /// <summary>
    /// Each place has its own wait and elapsed time: 0, 1 and 2 match placeTransforms indexes.
    /// </summary>
    private float spawnTime0;
    private float curTime0;
    private float spawnTime1;
    private float curTime1;
    private float spawnTime2;
    private float curTime2;

    private void Start()
    {
        InitSpawnTime(0);
        InitSpawnTime(1);
        InitSpawnTime(2);
    }

    private void InitSpawnTime(int place)
    {
        switch (place)
        {
            case 0:
                spawnTime0 = Random.Range(0.5f, 3.5f);
                break;
            case 1:
                spawnTime1 = Random.Range(0.5f, 3.5f);
                break;
            case 2:
                spawnTime2 = Random.Range(0.5f, 3.5f);
                break;
        }
    }

    void Update()
    {
        curTime0 += Time.deltaTime;
        curTime1 += Time.deltaTime;
        curTime2 += Time.deltaTime;

        if (curTime0 >= spawnTime0)
        {
            // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
            // Length - 1.
            Instantiate(stoneGameObjectPrefabs[Random.Range(0, stoneGameObjectPrefabs.Length)], placeTransforms[0].position, Quaternion.identity);

            // Resetting to 0 drops any time past the wait. Example: a 2 second wait reached at
            // 2.01 starts the next count from 0, not 0.01.
            curTime0 = 0;
            InitSpawnTime(0);
        }
        if (curTime1 >= spawnTime1)
        {
            Instantiate(stoneGameObjectPrefabs[Random.Range(0, stoneGameObjectPrefabs.Length)], placeTransforms[1].position, Quaternion.identity);
            
            curTime1 = 0;
            InitSpawnTime(1);
        }
        if (curTime2 >= spawnTime2)
        {
            Instantiate(stoneGameObjectPrefabs[Random.Range(0, stoneGameObjectPrefabs.Length)], placeTransforms[2].position, Quaternion.identity);
            
            curTime2 = 0;
            InitSpawnTime(2);
        }

       
    }
}
