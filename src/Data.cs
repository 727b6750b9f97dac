/*
 * Holds the current level and a music on/off flag as static fields, loading them from PlayerPrefs
 * with default 1 and saving them back.
 */
using UnityEngine;

public static class Data {
	public static int level;
	public static int musicOn;
	
	public static void Load()
	{
		level = PlayerPrefs.GetInt("level", 1);
		musicOn = PlayerPrefs.GetInt("musicOn", 1);
		Debug.Log ("On load"+level);
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("musicOn", musicOn);
	}
}
