using System.Linq;

/// <summary>
/// The equipped item: a new one replaces the one before.
/// </summary>
public class InventoryEquipped : InventoryPanel {
	private static InventoryEquipped _instance;
	public static InventoryEquipped Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryEquipped>();
			}
			return _instance;
		}
	}

	public override void AddItem (InventoryItem item) {
		foreach (ItemType type in itemsDictionary.Keys.ToList()) {
			RemoveStack(type);
		}
		AddItemButton(item);
	}
}
