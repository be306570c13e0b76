/*
 * Writes a display name for an item type into this object's Text every frame. With isInventory
 * false the type comes from inv; with it true, it comes from ing.ingredient. Types without a case,
 * and Fists, give an empty label. Meat and FriedMeat both show "Meat".
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemNameRes : MonoBehaviour {
	
	public InventoryItem inv;
	public IngredientItem ing;
	public bool isInventory;
	private Text txt;
	private ItemType it;
	
	/// <summary>
	/// UpdateName relies on txt, and only Update assigns it, so a call before the first frame has
	/// no Text to write to.
	/// </summary>
	public void UpdateName() {
		if (!isInventory) {it=inv.type;} else {it= ing.ingredient.type;}
			
		// Each case sets a fixed label. For example, Club shows "Stone Axe" and Bottle shows
		// "Water".
		switch (it){
		 
		case  ItemType.AnimalSkin: txt.text=("Animal Skin"); break;
		case  ItemType.Charcoal: txt.text=("Charcoal"); break;
		case  ItemType.Flint: txt.text=("Flint"); break;
		case  ItemType.Fiber: txt.text=("Fiber"); break;
		
		case  ItemType.CornSeed: txt.text=("Corn"); break;
		case  ItemType.SunflowerSeed: txt.text=("Sunflower"); break;
		case  ItemType.CarrotSeed: txt.text=("Carrot"); break;
		
		case  ItemType.Oil: txt.text=("Oil"); break;
		
		case  ItemType.FirstAidAdd: txt.text=("First AID"); break;
		
		
		case  ItemType.BFloor: txt.text=("Floor"); break;
		case  ItemType.BRoof: txt.text=("Roof"); break;
		case  ItemType.BWall: txt.text=("Wall"); break;
		case  ItemType.BWallWD: txt.text=("Door"); break;
		case  ItemType.BWallWW: txt.text=("Window"); break;
		case  ItemType.BTable: txt.text=("Big Table"); break;
		case  ItemType.BTableM: txt.text=("Table"); break;
		case  ItemType.BTableS: txt.text=("Small Table"); break;
		case  ItemType.BStair: txt.text=("Stair"); break;
		case  ItemType.BBed: txt.text=("Bed"); break;
		case  ItemType.BBox: txt.text=("Box"); break;
		case  ItemType.BTableA: txt.text=("ChemistryTable"); break;
		case  ItemType.BTableW: txt.text=("WeaponTable"); break;
		
		case  ItemType.BTableB: txt.text=("WorkShop"); break;
		case  ItemType.BTorch: txt.text=("Torch"); break;		
		case  ItemType.BMetalTrap: txt.text=("MetalTrap"); break;
		
		case  ItemType.Fists: txt.text=(""); break;
		case  ItemType.PickAxe: txt.text=("Pick Axe"); break;
		case  ItemType.Knife: txt.text=("Knife"); break;
		case  ItemType.Axe: txt.text=("Axe"); break;
		case  ItemType.Club: txt.text=("Stone Axe"); break;
		case  ItemType.Sword: txt.text=("Sword"); break;
		case  ItemType.Bow: txt.text=("Bow"); break;
		case  ItemType.Arrow: txt.text=("Arrow"); break;
		case  ItemType.FishingPole: txt.text=("Fishing Pole"); break;
		
		case  ItemType.Wood: txt.text=("Wood"); break;
		case  ItemType.Stone: txt.text=("Stone"); break;
		case  ItemType.Iron: txt.text=("Iron"); break;
		case  ItemType.Flower: txt.text=("Flower"); break;
		case  ItemType.Bottle: txt.text=("Water"); break;
		case  ItemType.Campfire: txt.text=("Campfire"); break;
		
		case  ItemType.Fish: txt.text=("Fish"); break;
		case  ItemType.Meat: txt.text=("Meat"); break;
		case  ItemType.FriedMeat: txt.text=("Meat"); break;
		case  ItemType.HealPotion: txt.text=("Heal Potion"); break;
		default: txt.text=""; break;
		    }
		
		}
	
	// Update is called once per frame
	void Update () {
		// The Text is fetched again each frame before the name is refreshed.
		txt=GetComponent<Text>();
		UpdateName();
	}
}
