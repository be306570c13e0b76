using UnityEngine;

/// <summary>
/// One per item type, under ItemsSetup.
/// </summary>
public class ItemStats : MonoBehaviour {
	public ItemType type;
	public string itemName;
	public Sprite inventoryItemSprite;
	public GameObject prefab;
	public bool showCount = true;
	public ItemUsingType usingType;
}
