/*
 * Sets the player's fire rate and look from its distance to the px object, and loses a life on
 * each Bullet hit. Each physics step, the distance is folded into a band that picks a sprite, a
 * tilt, a gun offset and the Generator intervals. Reaching zero lives reloads the current scene.
 * Start must find the Sprite, GlavnaPuca, NagorePuca and NadolePuca children before FixedUpdate
 * runs.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public float speed = 10;
	public int life = 3;

	public float EnergyFrequency = 8f;

	public GameObject px;
	public Generator glavnapuca;

	public Sprite mali;
	public Sprite srednji;
	public Sprite veliki;

	private SpriteRenderer sr;
	private Generator gen;
	private Generator nagore;
	private Generator nadole;

    // Use this for initialization
    void Start()
    {
		sr = transform.Find ("Sprite").GetComponent<SpriteRenderer> ();
		gen = transform.Find ("GlavnaPuca").GetComponent<Generator> ();
		nagore = gen.transform.Find ("NagorePuca").GetComponent<Generator> ();
		nadole = gen.transform.Find ("NadolePuca").GetComponent<Generator> ();

	}

	void FixedUpdate()
	{
		Vector3 player_dis = px.transform.position - transform.position;
		float dis = player_dis.magnitude;
		
		float interval = 1f;

		// Folding gives a distance from 0 to 4 from the nearest multiple of 8. For example, a dis
		// of 13 gives a part of 5, folded to 3, which falls in the middle band.
		float part = dis % EnergyFrequency;

		if (part > EnergyFrequency / 2)
			part = EnergyFrequency - part;
		

		if (part < EnergyFrequency * 0.15) {
			interval = 0.1f;
			sr.sprite = veliki;
			sr.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, -30));
			gen.transform.localPosition = new Vector3 (1.8f, 0.3f, 0);

			nagore.FireInterval = 0.3f;
			nadole.FireInterval = 0.2f;
		} else if (part < EnergyFrequency * 0.4) {
			interval = 0.3f;
			sr.sprite = srednji;
			sr.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, -10));
			gen.transform.localPosition = new Vector3 (2, -0.3f, 0);

			// An interval of 10000 seconds effectively keeps the side generators from firing.
			nagore.FireInterval = 10000;
			nadole.FireInterval = 10000;
		} else {
			sr.sprite = mali;
			sr.transform.rotation = Quaternion.identity;
			gen.transform.localPosition = new Vector3 (1.5f, -1.5f, 0);

			nagore.FireInterval = 10000;
			nadole.FireInterval = 10000;
		}

		// In the farthest band interval stays 1, one main shot per second.
		glavnapuca.FireInterval = interval;

    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Bullet")
        {
            life--;
            Destroy(other.gameObject);
            if (life <= 0)
            {
                Destroy(gameObject);
                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }
}
