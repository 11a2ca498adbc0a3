/*
 * When opened, this ship skill fills the player ship's armor to the ship's maxHP, setting both the
 * cap and the current value.
 */
using UnityEngine;

[System.Serializable]
public class ArmorController : ShipSkill
{
	public override void Awake ()
	{
		base.Awake();
		itemName = "ITEM_3";
	}
	
	public override void Open ()
	{
		Debug.Log("armor controller");
		base.Open();
		PlayerController controller = PlayerController.Instance();
		controller.ship.armor.SetMax(controller.ship.maxHP);
		controller.ship.armor.Set(controller.ship.maxHP);
	}
	
}
