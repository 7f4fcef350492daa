using UnityEngine;

/// <summary>
/// Has no behaviour of its own; enemy spawning is done by EnemySpawner.
/// </summary>
public class EnmySpawner : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
