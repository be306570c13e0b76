using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A worn-clothes slot: the image shows what is worn there.
/// </summary>
public class ArmoryItemSprite : MonoBehaviour {
	public Image SlotImage;
	public ItemType Type;
}
