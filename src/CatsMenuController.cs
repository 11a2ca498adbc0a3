/*
 * Turns a horizontal swipe over a button into stepping through a scrolling list of cat slots. Tap
 * records the screen position where the touch began, the release callback sets releaseTap, and the
 * next Update compares that start with the current mouse position in world space. A swipe wider
 * than MOVELIMIT moves curIndex by one slot, forward for a left swipe and back for a right one,
 * and UpdateList clamps the index, shows that slot's upgrade and slides the list.
 */
using UnityEngine;

[System.Serializable]
public class CatsMenuController : CustomButton {

	public GameObject catsList;

	public Vector3 touchPos;
	public float MOVELIMIT = 30;
	
	public bool releaseTap;
	
	public CatMenuSlotList catsMenuSlotList;
	
	public int curIndex;
	
	public override void Start () 
	{
		this.touchPos = Vector3.one;
		this.releaseTap = false;
		
		this.releaseFunc = ReleaseTap;
		
		if( this.catsMenuSlotList == null )
			this.catsMenuSlotList = catsList.transform.parent.GetComponent( typeof( CatMenuSlotList ) ) as CatMenuSlotList;
		this.curIndex = 0;

	}

	public override void Update () 
	{
		base.Update();
		
		if( releaseTap == true )
		{
			catsMenuSlotList.SetMoveState(false);
			
			// Both points use the near clip plane, and only their x difference is used.
			Vector3 oldPos = Camera.main.ScreenToWorldPoint(new Vector3( touchPos.x, touchPos.y, Camera.main.nearClipPlane) );
			Vector3 newPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane) );
			
			
			float disX = newPos.x - oldPos.x;
			
			// MOVELIMIT is measured in world units; a smaller move leaves the index unchanged.
			if( Mathf.Abs( disX ) > this.MOVELIMIT )
			{
				if( disX < 0 )
				{
					this.curIndex ++;
					this.UpdateList();
				}
				else
				{
					this.curIndex --;
					this.UpdateList();
				}
			}
			

			// Each release is handled once.
			releaseTap = false;
		}
	}
	
	public override bool IsSwithCatInCatMenuController()
	{
		return releaseTap;
	}
	
	public override void ReleaseTap ()
	{
		releaseTap = true;
	}
	
	public override void Tap()
	{
		base.Tap();
		this.touchPos = Input.mousePosition;
	}

	public override void UpdateList()
	{		
		Vector3 newPos = catsList.transform.localPosition;
		
		if( this.curIndex < 0 ) this.curIndex = 0;
		// Clamps curIndex to the range 0 to Length - 1.
		if( this.curIndex > this.catsMenuSlotList.catsInfoList.Length - 1 ) this.curIndex = this.catsMenuSlotList.catsInfoList.Length - 1;
		
		this.catsMenuSlotList.catsInfoList[ curIndex ].ShowUpgrade();
		
		// Slots are 220 units apart. Once fewer than six remain past the index, the list stops
		// scrolling so the last six stay in view, and a list of six or fewer stays at x = 200.
		// Example: index 2 gives x = 200 - 440 = -240.
		if( this.curIndex <= this.catsMenuSlotList.catsInfoList.Length - 6 )
		{
			newPos.x = 200 - curIndex * 220;
			catsList.transform.localPosition = newPos;
		}
		else
		{
			newPos.x = 200 - Mathf.Max( 0, this.catsMenuSlotList.catsInfoList.Length - 6 ) * 220;
			catsList.transform.localPosition = newPos;
		}
	}
}
