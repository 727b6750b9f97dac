/*
 * On a mouse click released over this object's collider, optionally stores level in Data.level,
 * then loads sceneName.
 */
using UnityEngine;
public class ChangeScene : MonoBehaviour {
	public string sceneName;
	public bool setLevel;
	public int level = 1;
	void OnMouseUpAsButton()
	{
		if(setLevel == true)
		{
			Data.level = level;
		}
		Application.LoadLevel (sceneName);
	}
}
