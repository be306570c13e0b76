using UnityEngine;

/// <summary>
/// The backpack. GameController counts a new stack into PlayerData.InventorySize and sends the new
/// total here; the last one of a stack gone frees its slot.
/// </summary>
public class InventoryBackpack : InventoryPanel {
	private static InventoryBackpack _instance;
	public static InventoryBackpack Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryBackpack>();
			}
			return _instance;
		}
	}
	public GameObject itemPrefab;

	public void UpdateItemCount (ItemType type, int count) {
		if (!SetCount(type, count) && count > 0) {
			CreateItem(itemPrefab, type, count);
		}
	}

	protected override void RemoveStack (ItemType type) {
		base.RemoveStack(type);
		GameController.Instance.playerData.InventorySize--;
	}
}
