using UnityEngine;

public class ResizeScreen : MonoBehaviour {
	public float originalWidth = 3f;  // desired ortho width
	public float originalHeight = 2f; // desired ortho height... scale to fit screen
	// Use this for initialization
	void Awake () {
		// Stretches x by screen aspect over design aspect, e.g. 1920x1080 at 3:2 gives 1.778/1.5 ≈
		// 1.185.
		Vector3 theScale= new Vector3(Camera.main.pixelWidth*1.0f/Camera.main.pixelHeight/(originalWidth/originalHeight), 1, 1);
		this.transform.localScale= theScale;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
