/*
 * Spawns one Enemy and one DistanceEnemy at the same randomly chosen spawn point when the scene
 * starts, and passes itself to each through SetupEnemy.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField] private Enemy enemyPrefab;
    [SerializeField] private DistanceEnemy enemyPrefab2;
    [SerializeField] private Transform[] spawnPoints;

    private PhysicsMovement playerRef;

    // Start is called before the first frame update
    void Start()
    {
        SpawnEnemy();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpawnEnemy()
    {
        // Integer Random.Range excludes the upper bound, so the index runs from 0 to Length-1, and
        // the array needs at least one entry.
        int randomSpawnPointIndex = Random.Range(0, spawnPoints.Length);
        Enemy enemySpawn = Instantiate(enemyPrefab, spawnPoints[randomSpawnPointIndex].position, Quaternion.identity);
        DistanceEnemy enemySpawn2 = Instantiate(enemyPrefab2, spawnPoints[randomSpawnPointIndex].position, Quaternion.identity);
        enemySpawn.SetupEnemy(this);
        enemySpawn2.SetupEnemy(this);
    }
}
