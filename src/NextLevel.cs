/*
 * Raises the level counter, reloads the current scene and unpauses time.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {

	void OnMouseUpAsButton () {
		Data.level = Data.level + 1;
			Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1;
	}

}
