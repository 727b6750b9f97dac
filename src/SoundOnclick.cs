/*
 * Plays this object's audio source each time it is clicked.
 */
using UnityEngine;

public class SoundOnclick : MonoBehaviour {

	void OnMouseUpAsButton()
	{
		GetComponent<AudioSource> ().Play();
	}
}
