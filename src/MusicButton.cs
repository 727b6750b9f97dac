/*
 * On start, this music toggle button spawns the music prefab if none exists and shows the saved
 * on/off state. Each click flips the state, swaps the texture, writes Data.musicOn, enables or
 * disables the audio source tagged Music, and then saves, so the new value is what gets persisted.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour {

	public Texture onRenderer;
	public Texture offRenderer;
    public Transform backgroundMusic;    

    bool on;
	// Use this for initialization
	void Start () {
        
        if (GameObject.Find(backgroundMusic.name) == null)
        {
            // Giving the clone the prefab's name makes later Find calls match it, so the music is
            // not spawned twice.
            Instantiate(backgroundMusic).name = backgroundMusic.name;            
        }
		if(Data.musicOn==1)
        {
            on = true;
			Debug.Log (Data.musicOn);
        }
       	else
        {
			on = false;
			Debug.Log (Data.musicOn);
		}
		ChangeSprite ();
	}
	
	void OnMouseUpAsButton()
	{
		on = !on;
		ChangeSprite ();
		Data.Save ();
	}

	void ChangeSprite()
	{
		if(on)
		{
		    guiTexture.texture = onRenderer;
			Data.musicOn = 1;
		}
		else
		{
			guiTexture.texture = offRenderer;
			Data.musicOn = 0;
		}		
        GameObject.FindWithTag("Music").GetComponent<AudioSource>().enabled = on;
    }
				
}
