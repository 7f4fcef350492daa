/*
 * Moves a projectile in a straight line at dir times speed units per second, and destroys it once
 * its remaining lifetime rm drops below zero.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

    /// <summary>
    /// With the defaults of dir (-0.1, -0.1) and speed 2, the bullet moves 0.2 units per second on
    /// each axis.
    /// </summary>
    public Vector2 dir = new Vector2(-0.1f, -0.1f);
    public float speed = 2;
    // Use this for initialization
    void Start()
    {

    }

    public float rm = 1;

    // Update is called once per frame
    void Update()
    {
        if (rm < 0)
        {
            Destroy(gameObject);
            return;
        }

        Vector2 p = transform.position;

        Vector2 dp = new Vector2(dir.x * speed * Time.deltaTime, dir.y * Time.deltaTime * speed);

        transform.position = p + dp;

        rm -= Time.deltaTime;

    }
}
