using UnityEngine;
using UnityEngine.SceneManagement;

public class BckgrndMover : MonoBehaviour {

	public float Speed = 10;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Scrolling stops at 113.6 s after load, and the level ends at 130 s.
        if(Time.timeSinceLevelLoad < 113.6f)
		    transform.position += new Vector3(-1,0) * Time.deltaTime * Speed;

        if (Time.timeSinceLevelLoad >= 130f)
        {
            SceneManager.LoadScene("GameOver");
        }
    }
}
