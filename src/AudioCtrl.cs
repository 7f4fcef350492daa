/*
 * Plays three assigned clips as one-shots on this object's AudioSource, each scaled by its own
 * volume factor, so repeated calls overlap instead of restarting.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour {
	public AudioClip pucAudio;
	public AudioClip udarAudio;
	public AudioClip smrtAudio;
	public AudioSource source;

	public float pucScale = 0.9f;
	public float smrtScale = 0.3f;
	public float udarScale = 0.3f;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
	}

	public void PlaySmrt () {
		source.PlayOneShot (smrtAudio, smrtScale);
	}

	public void PlayUdar () {
		source.PlayOneShot (udarAudio, udarScale);
	}

	public void PlayPuc () {
		source.PlayOneShot (pucAudio, pucScale);
	}


}
