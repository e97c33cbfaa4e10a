using UnityEngine;

/// <summary>
/// A slot of a hero's bag, locked until the hero's level gives it; an empty locked slot tells the
/// level that opens it.
/// </summary>
public class EquipmentSlot : InventorySlot
{
	[SerializeField]
	private GameObject lockObject; // the lock shown over a locked slot
	[SerializeField]
	private UILabel lockLabel; // the unlock level, a child of lockObject

	/// <summary>
	/// gradeOrLevel is the crystal's grade, or for an empty locked slot the level that opens it
	/// (0 for none).
	/// </summary>
	public void Set(Sprite sprite, int gradeOrLevel, Bag bag, bool unlocked, EventHandler clickFunc)
	{
		Set(sprite, gradeOrLevel, bag, clickFunc);
		NGUITools.SetActive(lockObject, !unlocked);
		lockLabel.text = (sprite == null && gradeOrLevel > 0) ? string.Format(Localization.Get("gui_hero_slotunlock"), gradeOrLevel) : string.Empty;
	}
}
