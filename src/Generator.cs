/*
 * Every FireInterval seconds, clones the bullet prefab at this object's pose and aims it along its
 * local right axis.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{
    public GameObject bullet;
    public float FireInterval = 20;
    public float Force = 10;

    private float fireTimer;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        fireTimer += Time.deltaTime;

        if (fireTimer >= FireInterval)
        {
            fireTimer = 0;
            SpawnBullet();
        }
    }

    void SpawnBullet()
    {
        GameObject g = Instantiate(bullet, transform.position, transform.rotation);
        // transform.right has unit length, so dir has length 0.1 and the bullet travels 0.1 ×
        // speed units per second.
        g.GetComponent<Bullet>().dir = new Vector2(transform.right.x*0.1f, transform.right.y*0.1f);
    }
}
