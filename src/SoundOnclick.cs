using UnityEngine;

public class SoundOnclick : MonoBehaviour {

    public SoundOnclick()
    {
        
    }
    
	void OnMouseUpAsButton()
	{
		// Needs an AudioSource on this same object.
		GetComponent<AudioSource> ().Play();
	}
}
