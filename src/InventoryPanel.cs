using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Base of every item panel: one stack per item type, shown as children of this object.
/// </summary>
public class InventoryPanel : MonoBehaviour {
	public Dictionary<ItemType, InventoryItem> itemsDictionary = new Dictionary<ItemType, InventoryItem>();

	public IEnumerable<InventoryItem> items {
		get { return itemsDictionary.Values; }
	}

	public GridLayoutGroup gridLayoutGroup {
		get { return GetComponent<GridLayoutGroup>(); }
	}

	/// <summary>
	/// A stack dragged onto the panel is taken in.
	/// </summary>
	public virtual void OnDrop (PointerEventData eventData) {
		InventoryItem item = eventData.pointerDrag.GetComponent<InventoryItem>();
		if (item != null) {
			AddItem(item);
		}
	}

	public virtual void AddItem (InventoryItem item) {
		if (!itemsDictionary.ContainsKey(item.type)) {
			AddItemButton(item);
		}
	}

	public void AddItemButton (InventoryItem item) {
		item.transform.SetParent(transform, false);
		item.parentInventory = this;
		itemsDictionary[item.type] = item;
	}

	public virtual void RemoveItem (InventoryItem item) {
		if (item.parentInventory == this) {
			RemoveItem(item.type);
		}
	}

	/// <summary>
	/// Takes one from a stack; the last one gone removes the stack.
	/// </summary>
	public virtual void RemoveItem (ItemType type) {
		if (itemsDictionary.ContainsKey(type)) {
			SetCount(type, itemsDictionary[type].count - 1);
		}
	}

	/// <summary>
	/// Sets the count of an existing stack, removing it at zero; false when there is no such stack.
	/// </summary>
	protected bool SetCount (ItemType type, int count) {
		if (!itemsDictionary.ContainsKey(type)) {
			return false;
		}
		itemsDictionary[type].count = count;
		if (count <= 0) {
			RemoveStack(type);
		}
		return true;
	}

	protected virtual void RemoveStack (ItemType type) {
		Destroy(itemsDictionary[type].gameObject);
		itemsDictionary.Remove(type);
	}

	/// <summary>
	/// A new stack made from the item prefab, with the item's name, icon and use.
	/// </summary>
	protected InventoryItem CreateItem (GameObject itemPrefab, ItemType type, int count) {
		InventoryItem item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
		ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
		item.type = type;
		item.count = count;
		item.showCount = stats.showCount;
		item.itemStats = stats;
		item.usingType = stats.usingType;
		item.name = stats.itemName + item.gameObject.name;
		Image icon = item.GetComponentsInChildren<Image>().First(img => img.gameObject != item.gameObject);
		icon.sprite = stats.inventoryItemSprite;
		AddItemButton(item);
		return item;
	}
}
