/*
 * Same per-physics-step movement as P1, but read from the P2Horizontal and P2Vertical input axes.
 */
using UnityEngine;

public class p2 : MonoBehaviour
{

    public float speed = 10;
    void FixedUpdate()
    {
        float x = Input.GetAxis("P2Horizontal") * Time.deltaTime * speed;
        float y = Input.GetAxis("P2Vertical") * Time.deltaTime * speed;

        Vector2 vp = transform.position;

        transform.position = vp + new Vector2(x, y);
    }
}
