/*
 * Drifts an enemy by Perlin-noise steps every frame and mirrors that drift when it touches a Wall
 * trigger. Each GoodBullet hit takes one life, and at zero the enemy plays its source clip and
 * destroys itself.
 */
using UnityEngine;

public class EnemyCtrl : MonoBehaviour
{

	public float PnFactor = 0.25f;
	public float WallTop = 4;
	public float WallBottom = -4;
	public float WallLeft = -6;
	public float WallRight = 6;

	private bool flip_V = false;
	private bool flip_H = false;
	private float pn_seed;
	public int life = 30;

	private Collider2D collider;
    private AudioSource source;
	// Use this for initialization
	void Start()
	{
		pn_seed = Random.Range (0f,1f);
		collider = GetComponent<Collider2D> ();
        source = GetComponent<AudioSource>();
	}

    
    // Update is called once per frame
    void Update()
    {
		// PerlinNoise gives values mostly between 0 and 1. Centring by 0.5 and scaling by PnFactor
		// 0.25 gives steps of up to about ±0.125 per frame, and these are not scaled by deltaTime.
		float x = (Mathf.PerlinNoise (Time.time, pn_seed) - 0.5f)*PnFactor;
		float y = (Mathf.PerlinNoise (pn_seed, Time.time) - 0.5f)*PnFactor;

		x = !flip_H ? x : -x;
		y = !flip_V ? y : -y;

		Vector3 d = new Vector3 (x, y, 0);

		transform.position += d;
	}

	void SelfRotate () {
		transform.Rotate (Vector3.forward * 20 * Time.deltaTime);
	}

	bool MiClamp (Vector3 test) {
		if (test.x < WallLeft || test.x > WallRight) {
			flip_H =  !flip_H;
			return true;
		} else if (test.y < WallBottom || test.y > WallTop) {
			flip_V = !flip_V;
			return true;
		}

		return false;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "GoodBullet") {
			life--;
			Destroy (other.gameObject);

			if (life <= 0) {
                // PlayClipAtPoint plays from its own temporary object, so the sound outlives the
                // Destroy that follows.
                AudioSource.PlayClipAtPoint(source.clip, transform.position);
				Destroy (gameObject);
			}
		}

        if(other.tag == "Wall")
        {
			flip_H = !flip_H;
			flip_V = !flip_V;
        }
	}
}
