/*
 * Reloads the current scene and restores the normal time scale.
 */
using UnityEngine;

public class RepeatLevel : MonoBehaviour {

	void OnMouseUpAsButton()
	{
		Application.LoadLevel(Application.loadedLevel);
		Time.timeScale = 1;
	}
}
