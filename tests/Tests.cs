/*
 * Drives the example the way the console does, through Program.Send, and checks the scene list,
 * Data, the pause, saved prefs and captured output. xUnit makes a new Tests for each test, so the
 * constructor gives each one its own output buffer and prefs file and restarts the program.
 * Helpers turn names into click, drag and slide messages and pick slots and pieces on the Game
 * board, which must be loaded before they are used.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests {

	StringWriter output = new StringWriter();

	public Tests ()
	{
		Console.SetOut(output);
		// A new temp file is empty and holds no keys, so GetInt returns its defaults, and saves
		// from one test never reach another.
		PlayerPrefs.path = Path.GetTempFileName();
		Restart();
	}

	// A new run of the start: nothing is kept from the last one.
	static void Restart ()
	{
		// Objects marked kept would survive LoadLevel; clearing the flag lets Begin's load destroy
		// everything left from the last run.
		GameObject.scene.ForEach(o => o.kept = false);
		Data.level = Data.musicOn = 0;
		Time.timeScale = 1;
		Program.Begin();
	}

	static void Click (string name)
	{
		Program.Send(name + " OnMouseUpAsButton");
	}

	static Transform Slot (int i)
	{
		return GameObject.Find("Board").transform.Find("Position" + i);
	}

	// The piece in the first slot that does or does not border the free one.
	static Transform Piece (bool next)
	{
		// This reads as (direction != 0) == next. With the free slot at 4, next true gives slot 1
		// and false gives slot 0.
		return Slot(Enumerable.Range(0, 9).First(i => i != TableroBehavior.freePositionId && TableroBehavior.GetFreeDirection(i) != 0 == next)).GetChild(0);
	}

	static bool MusicOn ()
	{
		return GameObject.FindWithTag("Music").GetComponent<AudioSource>().enabled;
	}

	// To world point (x, y).
	static void Drag (Transform piece, float x, float y)
	{
		// Inverts the stub camera, so world point (1, -1) becomes screen point (1060, 440).
		Program.Send(piece.name + " OnMouseDrag " + (960 + 100 * x) + " " + (540 + 100 * y));
	}

	static void Slide (Transform piece)
	{
		Program.Send(piece.name + " OnMouseDown");
		// freeX and freeY are positions inside the board, which sits at the origin with scale not
		// applied, so they serve as world points.
		Drag(piece, TableroBehavior.freeX, TableroBehavior.freeY);
		Program.Send(piece.name + " OnMouseUp");
	}

	// At level 0 the shuffle is one move: sliding back the piece in the last slot solves it.
	static void Solve ()
	{
		Data.level = 0;
		Click("Play");
		// Slot 8 is free in the built layout, so the single shuffle move pulls a neighbouring
		// piece into it.
		Slide(Slot(8).GetChild(0));
	}

	[Fact]
	public void FirstStartLoadsDefaultsLaterStartsWhatWasSaved ()
	{
		Assert.Equal((1, 1), (Data.level, Data.musicOn));
		Click("Level3");
		Click("MusicButton");
		Restart();
		Assert.Equal((3, 0, false), (Data.level, Data.musicOn, MusicOn()));
	}

	[Fact]
	public void MusicButtonTurnsMusicOffAndOnAndSavesIt ()
	{
		GUITexture button = GameObject.Find("MusicButton").GetComponent<GUITexture>();
		Click("MusicButton");
		// Reading with the opposite default shows that the value was written, not defaulted.
		Assert.Equal(("off", false, 0), (button.texture.name, MusicOn(), PlayerPrefs.GetInt("musicOn", 1)));
		Click("MusicButton");
		Assert.Equal(("on", true, 1), (button.texture.name, MusicOn(), PlayerPrefs.GetInt("musicOn", 0)));
		Click("Play");
		Click("Menu");
		// A round trip through Game must not leave a second object tagged Music.
		Assert.Single(GameObject.scene, o => o.tag == "Music");
	}

	[Fact]
	public void LevelButtonOpensGameAtItsLevelPlayAtTheSavedOne ()
	{
		Click("Level2");
		Assert.Equal((1, 2), (Application.loadedLevel, Data.level));
		PlayerPrefs.SetInt("level", 3);
		Restart();
		Click("Play");
		Assert.Equal((1, 3), (Application.loadedLevel, Data.level));
		Assert.Contains("play Play", output.ToString());
	}

	[Fact]
	public void BoardIsShuffledAndAPieceSlidesIntoTheFreeSlot ()
	{
		Click("Play");
		// The ?. gives null for objects without PieceBehavior, hence the comparison with false.
		Assert.Contains(GameObject.scene, o => o.GetComponent<PieceBehavior>()?.GoodPosition() == false);
		int free = TableroBehavior.freePositionId;
		Transform piece = Piece(true), from = piece.parent;
		Slide(piece);
		Assert.Equal(Slot(free), piece.parent);
		Assert.Equal(Slot(TableroBehavior.freePositionId), from);
	}

	[Fact]
	public void SolvingPausesAndShowsNextLevel ()
	{
		Solve();
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("Next"));
	}

	[Fact]
	public void NextLevelRaisesLevelRebuildsGameAndUnpauses ()
	{
		Solve();
		GameObject board = GameObject.Find("Board");
		Click("Next");
		// board == null holds because the stub treats destroyed objects as null, so the old board
		// went with the reload.
		Assert.Equal((1, 1, 1f, true), (Application.loadedLevel, Data.level, Time.timeScale, board == null));
	}

	[Fact]
	public void RepeatLevelRebuildsGameAndUnpauses ()
	{
		Solve();
		GameObject board = GameObject.Find("Board");
		Click("Repeat");
		Assert.Equal((1, 0, 1f, true), (Application.loadedLevel, Data.level, Time.timeScale, board == null));
	}

	[Fact]
	public void MenuButtonReturnsToMenu ()
	{
		Click("Play");
		Click("Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void RateButtonOpensTheStoreWithItsAppName ()
	{
		Click("Rate");
		Assert.Matches(@"open https://\S+\.slidingpuzzle", output.ToString());
	}

	[Fact]
	public void ResizeScreenStretchesTheBoardOverThreeToTwo ()
	{
		Click("Play");
		// The stub screen is 1920 by 1080, so the expected scale is about 1.185, checked to three
		// decimals.
		Assert.Equal(1920f / 1080 / 1.5f, GameObject.Find("Board").transform.localScale.x, 3);
	}

	[Fact]
	public void GetFreeDirectionTellsEachWayAndNoneAcrossARowEnd ()
	{
		Click("Play");
		TableroBehavior.freePositionId = 3;
		// With the free slot at 3, slot 2 gets 0 even though 2 + 1 = 3, because 3 starts a row;
		// with it at 2, slot 3 gets 0 for the same reason.
		Assert.Equal(new[] { 1, 3, 4, 0 }, new[] { 6, 0, 4, 2 }.Select(TableroBehavior.GetFreeDirection));
		TableroBehavior.freePositionId = 2;
		Assert.Equal(new[] { 2, 0, 0 }, new[] { 1, 3, 0 }.Select(TableroBehavior.GetFreeDirection));
	}

	[Fact]
	public void OnlyANeighbourMovesOnlyForwardAndReleaseCommits ()
	{
		Click("Play");
		int free = TableroBehavior.freePositionId;
		Slide(Piece(false));
		Assert.Equal(free, TableroBehavior.freePositionId);
		Transform piece = Piece(true);
		Vector3 start = piece.parent.localPosition, end = Slot(free).localPosition;
		Program.Send(piece.name + " OnMouseDown");
		// Drags to the point mirrored past the start, away from the free slot, and the piece must
		// not move back.
		Drag(piece, 2 * start.x - end.x, 2 * start.y - end.y);
		Assert.Equal((start.x, start.y), (piece.localPosition.x, piece.localPosition.y));
		Drag(piece, (start.x + end.x) / 2, (start.y + end.y) / 2);
		Assert.Equal(((start.x + end.x) / 2, (start.y + end.y) / 2), (piece.localPosition.x, piece.localPosition.y));
		Program.Send(piece.name + " OnMouseUp");
		Assert.Equal(Slot(free), piece.parent);
	}

	[Fact]
	public void ShuffleKeepsEachPieceOnItsOwnSlotWithOneFree ()
	{
		Click("Level3");
		int[] counts = Enumerable.Range(0, 9).Select(i => Slot(i).childCount).ToArray();
		Assert.Equal(new[] { TableroBehavior.freePositionId }, Enumerable.Range(0, 9).Where(i => counts[i] == 0));
		Assert.Equal(8, counts.Sum());
		Assert.All(Enumerable.Range(0, 9).Where(i => counts[i] == 1), i => Assert.Equal(Slot(i).GetChild(0).name == "Piece" + i, Slot(i).GetChild(0).GetComponent<PieceBehavior>().GoodPosition()));
	}
}
