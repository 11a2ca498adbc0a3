using UnityEngine;

/// <summary>
/// Base of the game's touch buttons: a press on its collider is a Tap, the release after it a ReleaseTap.
/// </summary>
public class CustomButton : MonoBehaviour {

	public System.Action releaseFunc;

	public bool isTapped;

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		if( Input.GetMouseButtonDown(0) )
		{
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider[] hits = Physics.OverlapSphere(point, 0);
			for( int i = 0; i < hits.Length; i++ )
			{
				if( hits[i].gameObject == gameObject )
				{
					Tap();
					break;
				}
			}
		}
		else if( isTapped && Input.GetMouseButtonUp(0) )
		{
			isTapped = false;
			ReleaseTap();
		}
	}

	public virtual void Tap ()
	{
		isTapped = true;
	}

	public virtual void ReleaseTap ()
	{
		if( releaseFunc != null )
			releaseFunc();
	}

	public virtual bool IsSwithCatInCatMenuController ()
	{
		return false;
	}

	public virtual void UpdateList ()
	{
	}
}
