/*
 * Moves the object each physics step by the Horizontal and Vertical axes times speed. Inside
 * FixedUpdate, deltaTime returns the fixed step length.
 */
using UnityEngine;

public class P1 : MonoBehaviour
{

    public float speed = 10;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        float x = Input.GetAxis("Horizontal") * Time.deltaTime * speed;
        float y = Input.GetAxis("Vertical") * Time.deltaTime * speed;

        Vector2 vp = transform.position;

        transform.position = vp + new Vector2(x, y);
    }
}
