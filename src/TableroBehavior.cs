using UnityEngine;

// The board: its children are the pointer the pieces share and the slots, Position + number from 0
// row by row from the top left, each holding at most one piece.
public class TableroBehavior : MonoBehaviour {

	public int width = 3;
	public GameObject win;

	public static int freePositionId;
	public static float freeX, freeY;

	// GetFreeDirection is static, so it reads the width from here.
	static int columns;
	int slots;

	void Start ()
	{
		columns = width;
		for (slots = 0; transform.Find("Position" + slots) != null; slots++)
		{
			Transform slot = transform.Find("Position" + slots);
			if (slot.childCount == 0)
			{
				freePositionId = slots;
			}
			else
			{
				// The scene lays the pieces out solved, so each takes its slot as its id.
				slot.GetChild(0).GetComponent<PieceBehavior>().SetID(slots);
				slot.GetChild(0).GetComponent<PieceBehavior>().SetParent();
			}
		}
		// Random legal moves keep it solvable. An odd count leaves the free slot off its start,
		// so the board never starts solved.
		for (int moves = 10 * Data.level + 1; moves > 0; )
		{
			int from = Random.Range(0, slots);
			if (GetFreeDirection(from) != 0)
			{
				Transform piece = transform.Find("Position" + from).GetChild(0);
				piece.parent = FreePosition();
				piece.localPosition = Vector3.zero;
				piece.GetComponent<PieceBehavior>().SetParent();
				freePositionId = from;
				moves--;
			}
		}
		SetFreePosition();
	}

	// How the piece in slot parentId moves into the free slot: 1 up, 2 right, 3 down, 4 left, or 0.
	public static int GetFreeDirection(int parentId)
	{
		if (freePositionId == parentId - columns)
		{
			return 1;
		}
		if (freePositionId == parentId + 1 && freePositionId % columns != 0)
		{
			return 2;
		}
		if (freePositionId == parentId + columns)
		{
			return 3;
		}
		if (freePositionId == parentId - 1 && parentId % columns != 0)
		{
			return 4;
		}
		return 0;
	}

	public Transform FreePosition()
	{
		return transform.Find("Position" + freePositionId);
	}

	public void SetFreePosition()
	{
		freeX = FreePosition().localPosition.x;
		freeY = FreePosition().localPosition.y;
	}

	public void CheckWin()
	{
		for (int i = 0; i < slots; i++)
		{
			Transform slot = transform.Find("Position" + i);
			if (slot.childCount > 0 && !slot.GetChild(0).GetComponent<PieceBehavior>().GoodPosition())
			{
				return;
			}
		}
		Time.timeScale = 0;
		win.SetActive(true);
	}
}
