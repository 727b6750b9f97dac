/*
 * Reloads the saved level and music setting each time this object is enabled.
 */
using UnityEngine;

public class LoadOnStart : MonoBehaviour {
    
	void OnEnable()
	{
		Data.Load();
	}
}
