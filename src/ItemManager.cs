/*
 * Holds the player's bag in a cached scene singleton. AddItemToBag appends without checking for
 * null or duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour {

	static ItemManager instance;

	public static ItemManager Instance ()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(ItemManager)) as ItemManager;
		return instance;
	}

	public List<Item> bag = new List<Item>();

	public virtual void AddItemToBag (Item item)
	{
		bag.Add(item);
	}
}
