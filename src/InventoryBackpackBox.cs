/*
 * Shows a box's item stacks as a panel, kept in step with the player's backpack and gathered
 * counts. Each stack lives in the inherited itemsDictionary, keyed by item type. The two-argument
 * UpdateItemCount adds a change to a stack and takes a backpack slot from playerData for a new
 * type. When that succeeds it copies the new total into InventoryBackpack. The three-argument
 * overload sets an exact count with no slot check and no copy. GatherAllitem feeds it from the
 * backpack, and UpdateItemsCount feeds it from playerData.counterGathered.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryBackpackBox : InventoryPanel {
	private static InventoryBackpackBox _instance;
	/// <summary>
	/// Looked up once with FindObjectOfType on first access and cached after that; it stays null
	/// while no such panel exists in the scene.
	/// </summary>
	public static InventoryBackpackBox Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryBackpackBox>();
			}
			return _instance;
		}
	}
	/// <summary>
	/// Instances of this prefab must carry an InventoryItem and an Image for the icon.
	/// </summary>
	public GameObject itemPrefab;
	
	/// <summary>
	/// Empty override, so a drag dropped onto the box changes nothing.
	/// </summary>
	public override void OnDrop(PointerEventData eventData) {
        
	}
	
	public override void AddItem(InventoryItem incomingItem) {
        
	}
	
	/// <summary>
	/// An item is removed only when it belongs to this box, and then one unit at a time through the
	/// type overload.
	/// </summary>
	public override void RemoveItem (InventoryItem item) {
		if (item.parentInventory == this) {
			RemoveItem(item.type);
		}
	}
	
	/// <summary>
	/// A stack of 3 drops to 2; a stack of 1 loses its entry and its GameObject. An absent type
	/// does nothing.
	/// </summary>
	public override void RemoveItem(ItemType type) {
		if (itemsDictionary.ContainsKey(type)) {
            InventoryItem item = itemsDictionary[type];
			if (item.count>1) {
				item.count-=1;
            } else {
                itemsDictionary.Remove(type);
                Destroy(item.gameObject);
            }
        }
    }
	
	/// <summary>
	/// Drops the whole stack in one call, whatever its count.
	/// </summary>
	public void RemoveItem (ItemType type, bool wholeStack) {
		if (itemsDictionary.ContainsKey(type)) {
            InventoryItem item = itemsDictionary[type];
			itemsDictionary.Remove(type);
            Destroy(item.gameObject);
        }
    }
	
	/// <summary>
	/// The item is built with no count and no dictionary entry or button, so the caller must
	/// register it. GetComponentInChildren also searches the root, unlike the count updates, which
	/// skip the root's own Image.
	/// </summary>
	public InventoryItem InstantiateItem(ItemType type) {
        InventoryItem item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
        item.type = type;

        ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
        
        Image icon = item.GetComponentInChildren<Image>();
        icon.sprite = stats.inventoryItemSprite;
        
        return item;
    }

    /// <summary>
    /// Adds count as a change to the stack. For example, a stack of 5 with count -2 becomes 3, and
    /// 3 is sent to the backpack. A new type needs a free slot and uses one up.
    /// </summary>
    public void UpdateItemCount(ItemType type, int count) {
		InventoryItem item;
		if (itemsDictionary.ContainsKey(type)) {
			item = itemsDictionary[type];
			// A count that takes the stack to zero or below removes the entry; the new total
			// still goes to the backpack.
			if (item.count+count<=0) {
                itemsDictionary.Remove(type);
                Destroy(item.gameObject);
            }
            item.count += count;
            GameController.Instance.canloot = true;
        }

        else if (GameController.Instance.playerData.InventorySize < GameController.Instance.playerData.InventoryMaxSize) {
            
			GameController.Instance.playerData.InventorySize += 1;
			
            item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
			item.type = type;
			ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
			
			item.count = count;
			
			item.showCount = stats.showCount;
			item.name = stats.itemName+item.gameObject.name;
			// Takes the first Image below the root, so the item's own background Image keeps its
			// sprite.
			Image icon = item.GetComponentsInChildren<Image>().First(img => img.gameObject!=item.gameObject);
			icon.sprite = stats.inventoryItemSprite;
			item.itemStats = stats;
			AddItemButton(item);
            GameController.Instance.canloot = true;
		}
		else  {
            GameController.Instance.canloot = false;
            item = new InventoryItem();
        }
        if (GameController.Instance.canloot) {
            // On success the same total is mirrored into the backpack and the box's stack is marked
            // with the Poot use type.
            InventoryBackpack.Instance.UpdateItemCount(type, item.count);
            item.usingType = ItemUsingType.Poot;
        }
    }

    /// <summary>
    /// Sets an exact count. For example, 0 on an existing stack removes it. It never touches
    /// InventorySize, canloot or the backpack, and setCount only selects this overload.
    /// </summary>
    public void UpdateItemCount(ItemType type, int count, bool setCount)
     {
		InventoryItem item;
		if (itemsDictionary.ContainsKey(type)) {
			item = itemsDictionary[type];
			if (count<=0) {
                itemsDictionary.Remove(type);
                Destroy(item.gameObject);
            }
			item.count = count;
		} 
		else 
		{
			item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
			item.type = type;
			ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
			
			item.count = count;
			
			item.showCount = stats.showCount;
			item.name = stats.itemName+item.gameObject.name;
			Image icon = item.GetComponentsInChildren<Image>().First(img => img.gameObject!=item.gameObject);
			icon.sprite = stats.inventoryItemSprite;
			item.itemStats = stats;
			AddItemButton(item);
		}
		item.usingType = ItemUsingType.Poot;
    }
	/// <summary>
	/// Copies the count of each backpack stack except HealthPack into the box as an exact value.
	/// </summary>
	public void GatherAllitem()
	{
		foreach (ItemType type in InventoryBackpack.Instance.itemsDictionary.Keys)
		{
			if (type!= ItemType.HealthPack)
			{
		      if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type)) 
			   {
				  int count = InventoryBackpack.Instance.itemsDictionary[type].count ;
				  
				  UpdateItemCount(type,count,true);
			   }	  
			}
		}
	}
	
	/// <summary>
	/// Reads counterGathered by item index, where index i is the ItemType value i; every index is
	/// checked.
	/// </summary>
	public void UpdateItemsCount()
	{
		int n = GameController.Instance.playerData.counterGathered.Count;
		
		List<ItemType> newItems = new List<ItemType>();
		for (int i = 0; i < n ; i++) 
		{
			if (GameController.Instance.playerData.counterGathered[i]>0)
		       newItems.Add((ItemType)(i));  
		}
		
		// With counterGathered [0,4,2] and box stacks {type 1: 4, type 2: 1}, no type needs adding
		// and only type 2 is reset, to 2.
		var remained = items.Select(ii => ii.type).ToList();
		var toAddNow = newItems.Except(remained).ToList();
		
		var toUpdate = items.Where(ii => GameController.Instance.playerData.counterGathered[(int)ii.type] != ii.count).Select(ii => ii.type).ToList();
		toUpdate.AddRange(toAddNow);
		
		foreach (var type in toUpdate) {
			var count = GameController.Instance.playerData.counterGathered[(int)type];
			UpdateItemCount(type, count, true);
		}
	}
}
