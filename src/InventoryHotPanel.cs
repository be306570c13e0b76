/// <summary>
/// The hot bar: a stack dropped on it is copied here and keeps the backpack's count.
/// </summary>
public class InventoryHotPanel : InventoryPanel {
	private static InventoryHotPanel _instance;
	public static InventoryHotPanel Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryHotPanel>();
			}
			return _instance;
		}
	}

	public override void AddItem (InventoryItem item) {
		if (!itemsDictionary.ContainsKey(item.type)) {
			AddItemButton(Instantiate(item));
		}
	}

	public void UpdateItemCount (ItemType type, int count) {
		SetCount(type, count);
	}
}
