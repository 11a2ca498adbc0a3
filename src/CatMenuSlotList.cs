using UnityEngine;

/// <summary>
/// The scrolling list of cat slots in the cats menu.
/// </summary>
public class CatMenuSlotList : MonoBehaviour {

	public CatInfoSlot[] catsInfoList;

	// Whether the list follows a drag; the cats menu stops it on release.
	public bool canMove;

	public virtual void SetMoveState (bool canMove)
	{
		this.canMove = canMove;
	}
}
