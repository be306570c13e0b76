using UnityEngine;

/// <summary>
/// The contents of the open container. CurrentSize counts its stacks, MaxSize is the most it takes.
/// </summary>
public class Box_pack : InventoryPanel {
	private static Box_pack _instance;
	public static Box_pack Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<Box_pack>();
			}
			return _instance;
		}
	}
	public GameObject itemPrefab;
	public LootItem loot;
	public int MaxSize;
	public int CurrentSize;

	/// <summary>
	/// Adds each count to its stack; a new stack needs room. canloot tells whether all went in.
	/// </summary>
	public void UpdateItemCount (ItemType[] type, int[] count) {
		GameController.Instance.canloot = true;
		for (int i = 0; i < type.Length; i++) {
			if (count[i] <= 0) {
				continue;
			}
			if (itemsDictionary.ContainsKey(type[i])) {
				itemsDictionary[type[i]].count += count[i];
			} else if (CurrentSize < MaxSize) {
				CurrentSize++;
				CreateItem(itemPrefab, type[i], count[i]);
			} else {
				GameController.Instance.canloot = false;
			}
		}
	}

	/// <summary>
	/// Removes the whole stack whatever its count.
	/// </summary>
	public void RemoveItem (ItemType type, bool wholeStack) {
		if (itemsDictionary.ContainsKey(type)) {
			RemoveStack(type);
		}
	}

	protected override void RemoveStack (ItemType type) {
		base.RemoveStack(type);
		CurrentSize--;
	}
}
