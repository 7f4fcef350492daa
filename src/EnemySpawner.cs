/*
 * Spawns two prefabs, each on its own timer, at x = 8 and a random height between -4 and 4.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject defaultVitez;
    public GameObject defaultDama;
    public float VitezSpawnTime = 5;
    public float DamaSpawnTime = 5;

    private float damaTimer;
    private float vitezTimer;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        damaTimer += Time.deltaTime;
        vitezTimer += Time.deltaTime;

        // With the default of 5, a spawn happens on the first frame after the timer passes 5 s.
        // Resetting to zero drops the overshoot.
        if (damaTimer > DamaSpawnTime)
        {
            SpawnDama();
            damaTimer = 0;
        }
        if (vitezTimer > VitezSpawnTime)
        {
            SpawnVitez();
            vitezTimer = 0;
        }
    }

    public void SpawnVitez()
    {
        Instantiate(defaultVitez, new Vector3(8, Random.Range(-4f, 4f), 0), Quaternion.identity);
    }

    public void SpawnDama()
    {
        Instantiate(defaultDama, new Vector3(8, Random.Range(-4f, 4f), 0), Quaternion.identity);
    }
}
