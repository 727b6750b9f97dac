/*
 * Opens the app's store page, built from the nameApp suffix.
 */
using UnityEngine;

public class RateButton : MonoBehaviour {


	public string nameApp;

	void OnMouseUpAsButton()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.valvitra."+nameApp);
	}

}
