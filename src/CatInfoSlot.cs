using UnityEngine;

/// <summary>
/// One cat's slot in the cats menu; only the chosen slot shows its upgrade info.
/// </summary>
public class CatInfoSlot : MonoBehaviour {

	public GameObject upgradeInfo;

	static CatInfoSlot showing;

	public virtual void ShowUpgrade ()
	{
		if( showing != null )
			showing.upgradeInfo.SetActive(false);
		showing = this;
		upgradeInfo.SetActive(true);
	}
}
