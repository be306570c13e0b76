using System;
using UnityEngine;

/// <summary>
/// The player's weapons, one per weapon item type; the current one is PlayerData.numberofweapon.
/// </summary>
public class WeaponController : MonoBehaviour {
	[Serializable]
	public class Weapon {
		public ItemType type;
		public ItemType ammunition;
		public int bulletsInMag;
		public int bulletsMag;
		public int bulletsMagSize;
	}

	public GameObject playingPanel;
	public GameObject BoxPanel;
	public Weapon[] weapons;

	public void CloseInventory () {
		GameController.Instance.inventorypanel.SetActive(false);
		BoxPanel.SetActive(false);
		playingPanel.SetActive(true);
		GameController.Instance.SetPause(false);
	}

	public void ChangeWeaponTo (ItemType type) {
		for (int i = 0; i < weapons.Length; i++) {
			if (weapons[i].type == type) {
				GameController.Instance.playerData.numberofweapon = i;
				GameController.Instance.playerData.typeofitem = type;
				UpdateBullet();
			}
		}
	}

	/// <summary>
	/// A weapon with a magazine loads the backpack's count of its ammunition: a magazine full, the
	/// rest in whole magazines.
	/// </summary>
	public void UpdateBullet () {
		Weapon w = weapons[GameController.Instance.playerData.numberofweapon];
		if (w.bulletsMagSize > 0) {
			int total = 0;
			if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(w.ammunition)) {
				total = InventoryBackpack.Instance.itemsDictionary[w.ammunition].count;
			}
			w.bulletsInMag = Mathf.Min(total, w.bulletsMagSize);
			w.bulletsMag = (total - w.bulletsInMag) / w.bulletsMagSize;
		}
	}
}
