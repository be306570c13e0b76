using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the ItemStats of every item type, read from the objects under it, and all recipes.
/// </summary>
public class ItemsSetup : MonoBehaviour {
	private static ItemsSetup _instance;
	public static ItemsSetup Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<ItemsSetup>();
			}
			return _instance;
		}
	}

	public Dictionary<ItemType, ItemStats> itemsDictionary = new Dictionary<ItemType, ItemStats>();
	public CraftingRecipe[] recipes;

	void Awake () {
		foreach (ItemStats stats in GetComponentsInChildren<ItemStats>()) {
			itemsDictionary[stats.type] = stats;
		}
	}

	/// <summary>
	/// The type whose name SaveAllItems wrote.
	/// </summary>
	public ItemType GetType (string typeName) {
		return (ItemType)Enum.Parse(typeof(ItemType), typeName);
	}

	public Sprite GetItemSprite (ItemType type) {
		return itemsDictionary[type].inventoryItemSprite;
	}

	public string GetName (ItemType type) {
		return itemsDictionary[type].itemName;
	}
}
