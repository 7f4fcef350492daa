/*
 * Wires this object's UI Button so that a click loads the scene named nivo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ToGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Button btn = GetComponent<Button>();
		btn.onClick.AddListener(GoToGame);
	}

	void GoToGame () {
		SceneManager.LoadScene ("nivo");
	}
}
