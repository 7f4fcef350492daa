using System.Collections.Generic;
using UnityEngine;

public class HeltBar : MonoBehaviour {

	public PlayerController player;
	public GameObject helt;

	List<GameObject> helts = new List<GameObject>();

	// Use this for initialization
	void Start () {
		// One icon per starting life, each 0.8 units right of the previous one.
		SpawnActive (player.life);
	}

	void SpawnActive (int h) {
		Vector2 pos = transform.position;

		for (int i = 0; i < h; i++) {
			float x = pos.x + i * 0.8f;
			Vector2 p = new Vector2 (x, pos.y);
			helts.Add(Instantiate (helt, p, transform.rotation)); 
		}
	}

	void RemakeSprites (int lives) {
		for (int i = 0; i < helts.Count; i++) {
				// Icons are hidden, not destroyed; the first ones, one per life left, stay visible.
				helts [i].SetActive (i < lives);
		}
	}
	
	// Update is called once per frame
	void Update () {
		RemakeSprites (player.life);
	}
}
