using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stack of one item type in a panel; its first Text shows the count when showCount is set.
/// </summary>
public class InventoryItem : MonoBehaviour {
	public ItemType type;
	public int count;
	public bool showCount = true;
	public ItemStats itemStats;
	public ItemUsingType usingType;
	public InventoryPanel parentInventory;

	void Update () {
		Text countText = GetComponentInChildren<Text>();
		if (countText != null) {
			countText.text = showCount ? count.ToString() : "";
		}
	}

	/// <summary>
	/// A stack in the open box is taken into the backpack, one at a time; any other stack is used
	/// as its usingType says.
	/// </summary>
	public void ItemClick () {
		if (parentInventory is Box_pack) {
			InventoryBackpackBox.Instance.UpdateItemCount(type, 1);
			if (GameController.Instance.canloot) {
				Box_pack.Instance.RemoveItem(type);
			}
			return;
		}
		switch (usingType) {
		case ItemUsingType.Eat: GameController.Instance.Eat(type); break;
		case ItemUsingType.Wear: GameController.Instance.Wear(type); break;
		case ItemUsingType.Equip: GameController.Instance.Equip(type); break;
		case ItemUsingType.Build: GameController.Instance.UseItem((int)type); break;
		case ItemUsingType.Poot:
			if (Box_pack.Instance.gameObject.activeInHierarchy) {
				Box_pack.Instance.UpdateItemCount(new ItemType[] {type}, new int[] {1});
				if (GameController.Instance.canloot && GameController.Instance.ConsumeItem(type)) {
					InventoryBackpackBox.Instance.RemoveItem(type);
				}
			}
			break;
		}
	}
}
