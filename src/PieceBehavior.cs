/*
 * Drag handling for a sliding-puzzle piece that sits under a numbered slot object. On press, it
 * asks TableroBehavior whether the free slot is next to it and in which direction. If so, it moves
 * up to the board and records its start position and the free slot's position. Dragging moves it
 * along one axis only, clamped between those two points. Reaching the target, or letting go, moves
 * the piece into the free slot, makes its old slot the free one and runs the board's win check.
 */
using UnityEngine;

public class PieceBehavior : MonoBehaviour {

    public Transform mousePointerInstancer;
    public AudioSource sound;

    int parentId;    
    int direction;
    int auxint;
    int id;
    float iniX, iniY, endX, endY;

    Vector3 auxvec;
    Vector3 mousePosition;

    bool moving = false;

    Transform exparent;

    /// <summary>
    /// This is static, so all pieces share one pointer, taken from the first piece whose Start
    /// finds it unset.
    /// </summary>
    static Transform mousePointer;

	void Start () 
    {
        if (mousePointer == null)
        {
            mousePointer = mousePointerInstancer;
        }
	}
	
    public void SetID(int i)
    {
        id = i;
    }
    
    public void SetParent()
    {
        // The slot number is whatever follows the parent name's first eight characters; a
        // non-integer remainder makes Convert throw.
        parentId = System.Convert.ToInt32(transform.parent.name.Remove(0, 8));
    }

    void OnMouseDown()
    {
        // A return of 0 means the free slot is not adjacent. Values 1 to 4 are the directions
        // handled in OnMouseDrag.
        direction = TableroBehavior.GetFreeDirection(parentId);
        if (direction != 0)//hay espacio libre y estamos al lado.
        {
            exparent = transform.parent;
            // Moving up to the board lets the piece travel freely between slots. The old slot is
            // kept in exparent.
            transform.parent = transform.parent.parent;
            mousePointer.localPosition = this.transform.localPosition;
            iniX = this.transform.localPosition.x;
            iniY = this.transform.localPosition.y;

            //Aux for define the limit of the new free position
            endX = TableroBehavior.freeX;
            endY = TableroBehavior.freeY;            

            moving = true;
            Debug.Log("IniX:" + iniX + " IniY:" + iniY+ " endX:" + endX + " endY:"+ endY);
        }
    }
    void OnMouseDrag()
    {
        if (moving)
        {
            auxvec = Input.mousePosition;//El vector sourie.
            // A z of 10 puts the converted point 10 units in front of the camera.
            auxvec.z = 10;
            mousePosition = Camera.main.ScreenToWorldPoint(auxvec);
            mousePointer.position = mousePosition;//se actualiza la posición del puntero
            auxvec = mousePointer.transform.localPosition;
            // The pointer's local z is flattened so only x and y take part in the comparisons.
            auxvec.z = 0;
            mousePointer.localPosition = auxvec;

            auxvec = this.transform.localPosition;

            // Cases 1 and 3 move along y (up or down), and cases 2 and 4 move along x (right or
            // left). For example, with iniY 0 and endY 1.5, a pointer at 0.8 places the piece at
            // 0.8, while a pointer at 1.7 snaps it to 1.5 and completes the move. Pulling backward
            // past the start pins the piece at the start.
            switch (direction)
            {
                case 1:
                    if (mousePointer.localPosition.y > iniY)//subiendo
                    {
                        if (mousePointer.localPosition.y >= endY)
                        {
                            auxvec.y = endY;
                            // SetNewFreeID clears moving, so further drag events do nothing until
                            // the next press.
                            SetNewFreeID();
                        }
                        else
                        {
                            auxvec.y = mousePointer.localPosition.y;
                        }
                    }
                    else
                    {
                        auxvec.y = iniY;
                    }
                    break;
                case 3:
                    if (mousePointer.localPosition.y < iniY)//bajando
                    {
                        if (mousePointer.localPosition.y <= endY)
                        {
                            auxvec.y = endY;
                            SetNewFreeID();
                        }
                        else
                        {
                            auxvec.y = mousePointer.localPosition.y;

                        }
                    }
                    else
                    {
                        auxvec.y = iniY;
                    }
                    break;
                case 2:
                    if (mousePointer.localPosition.x > iniX)//derecha
                    {
                        if (mousePointer.localPosition.x >= endX)
                        {
                            auxvec.x = endX;
                            SetNewFreeID();
                        }
                        else
                        {
                            auxvec.x = mousePointer.localPosition.x;
                        }
                    }
                    else
                    {
                        auxvec.x = iniX;
                    }
                    break;
                case 4:
                                                
                    if (mousePointer.localPosition.x < iniX)//izquierda
                    {
                        if (mousePointer.localPosition.x <= endX)
                        {
                            auxvec.x = endX;
                            SetNewFreeID();
                        }
                        else
                        {
                            auxvec.x = mousePointer.localPosition.x;
                        }
                    }
                    else
                    {
                        auxvec.x = iniX;
                    }
                    break;
            }
            // After a snap, SetNewFreeID has already zeroed auxvec, so this line writes zero under
            // the new slot instead of a board coordinate.
            this.transform.localPosition = auxvec;          
            
        }
    }

    void OnMouseUp()
    {        
        if (moving)
        {            
            // Releasing mid-drag also finishes the move, even if the piece is short of the free
            // slot.
            SetNewFreeID();
            sound.Play();
        }
    }

    /// <summary>
    /// Swaps slot numbers with the free slot: the piece takes freePositionId, and its former
    /// number, saved in auxint before being overwritten, becomes the new free id.
    /// </summary>
    void SetNewFreeID()
    {
        moving = false;
        auxint = this.parentId;
        this.parentId = TableroBehavior.freePositionId;
        // The parent is still the board here, so FreePosition is asked of the board to get the
        // free slot's transform.
        this.transform.parent = this.transform.parent.GetComponent<TableroBehavior>().FreePosition();
        TableroBehavior.freePositionId = auxint;
        // The piece now sits under a slot, so the board is two levels up. SetFreePosition runs
        // only after freePositionId has been updated.
        this.transform.parent.parent.GetComponent<TableroBehavior>().SetFreePosition();
        this.transform.parent.parent.GetComponent<TableroBehavior>().CheckWin();
        this.transform.localPosition = Vector3.zero;
        auxvec = Vector3.zero;
        sound.Play();
    }

    public bool GoodPosition()
    {
        // This is true when the slot number matches the id given through SetID.
        return this.id == this.parentId;
    }
}
