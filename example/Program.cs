/*
 * Begin must run first: it makes the music prefab that every music button points at, registers
 * Menu and Game as scenes 0 and 1, and loads the menu, after which LoadLevel sends Start to what
 * the builder made. Print reports the scene, level, time scale and music state after each command,
 * and adds the board grid when a board exists.
 */
using System;
using UnityEngine;

// The start: does the engine's part. It builds the scenes, loads the first, then sends each line's
// message to its object.
public static class Program {

	// A prefab: made outside the scene, so Find does not see it.
	static GameObject music;

	public static void Main ()
	{
		Begin();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Send(line);
		}
	}

	public static void Begin ()
	{
		music = new GameObject("Music");
		// The constructor adds each object to the scene list, so taking the prefab out keeps Find
		// and FindWithTag from reaching it and keeps LoadLevel from destroying it or sending it
		// Start.
		GameObject.scene.Remove(music);
		music.tag = "Music";
		music.AddComponent<AudioSource>();
		music.AddComponent<BackGroundMusic>();
		Application.scenes = new() { ("Menu", Menu), ("Game", Game) };
		Application.LoadLevel(0);
		Print();
	}

	// X and Y, in screen pixels, move the mouse first.
	public static void Send (string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 4)
		{
			// With four words the mouse moves before the message: "Piece3 OnMouseDrag 1060 540"
			// puts it at (1060, 540) first.
			Input.mousePosition = new Vector3(float.Parse(words[2]), float.Parse(words[3]), 0);
		}
		// Find sees only active objects, so a hidden object such as Next gives "no object".
		if (words.Length < 2 || GameObject.Find(words[0]) == null)
		{
			Console.WriteLine("no object " + line);
		}
		else
		{
			GameObject.Find(words[0]).SendMessage(words[1]);
		}
		Print();
	}

	// Stands in for the renderer.
	static void Print ()
	{
		Console.WriteLine(Application.scenes[Application.loadedLevel].name + " level " + Data.level + " timeScale " + Time.timeScale + " music " + (GameObject.FindWithTag("Music").GetComponent<AudioSource>().enabled ? "on" : "off"));
		GameObject board = GameObject.Find("Board");
		for (int i = 0; board != null && i < 9; i++)
		{
			Transform slot = board.transform.Find("Position" + i);
			// Substring(5) strips the Piece prefix, so Piece4 prints as 4, and a newline follows
			// slots 2, 5 and 8.
			Console.Write((slot.childCount == 0 ? " _" : " " + slot.GetChild(0).name.Substring(5)) + (i % 3 == 2 ? "\n" : ""));
		}
	}

	static void Menu ()
	{
		new GameObject("Loader").AddComponent<LoadOnStart>();
		AddMusicButton();
		new GameObject("Rate").AddComponent<RateButton>().nameApp = "slidingpuzzle";
		GameObject play = new GameObject("Play");
		play.AddComponent<AudioSource>();
		play.AddComponent<SoundOnclick>();
		play.AddComponent<ChangeScene>().sceneName = "Game";
		for (int i = 1; i <= 3; i++)
		{
			ChangeScene level = new GameObject("Level" + i).AddComponent<ChangeScene>();
			level.sceneName = "Game";
			level.setLevel = true;
			level.level = i;
		}
	}

	static void Game ()
	{
		GameObject board = new GameObject("Board");
		Transform pointer = Make("Pointer", board.transform, 0, 0).transform;
		for (int i = 0; i < 9; i++)
		{
			// Slot i sits at column i % 3 - 1 and row 1 - i / 3, so slot 0 is at (-1, 1) and slot
			// 5 at (1, 0).
			Transform slot = Make("Position" + i, board.transform, i % 3 - 1, 1 - i / 3).transform;
			// Pieces 0 to 7 fill their own slots and slot 8 stays empty, the solved layout that
			// TableroBehavior.Start numbers and then shuffles.
			if (i < 8)
			{
				GameObject piece = Make("Piece" + i, slot, 0, 0);
				piece.AddComponent<PieceBehavior>().sound = piece.AddComponent<AudioSource>();
				piece.GetComponent<PieceBehavior>().mousePointerInstancer = pointer;
			}
		}
		GameObject next = new GameObject("Next");
		next.AddComponent<NextLevel>();
		// It stays hidden until CheckWin activates it through the board's win field.
		next.SetActive(false);
		board.AddComponent<TableroBehavior>().win = next;
		board.AddComponent<ResizeScreen>();
		new GameObject("Repeat").AddComponent<RepeatLevel>();
		new GameObject("Menu").AddComponent<ChangeScene>().sceneName = "Menu";
		AddMusicButton();
	}

	static void AddMusicButton ()
	{
		GameObject button = new GameObject("MusicButton");
		button.AddComponent<GUITexture>();
		MusicButton script = button.AddComponent<MusicButton>();
		script.onRenderer = new Texture { name = "on" };
		script.offRenderer = new Texture { name = "off" };
		script.backgroundMusic = music.transform;
	}

	static GameObject Make (string name, Transform parent, float x, float y)
	{
		GameObject o = new GameObject(name);
		// The parent setter keeps the world position, so the local position has to be set after
		// parenting to place the object relative to its parent.
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}
}
