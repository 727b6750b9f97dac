using UnityEngine;

public class BackGroundMusic : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps the music object across scene loads so playback is not cut.
		DontDestroyOnLoad(gameObject);
	}
	
}
