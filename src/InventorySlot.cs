using UnityEngine;

/// <summary>
/// A slot of a crystal bag: slot index of the bag, the crystal's icon and grade, and its click
/// handler.
/// </summary>
public class InventorySlot : DraggableGUIItem
{
	public UI2DSprite icon; // a child of the slot, hidden while its crystal is dragged or the slot is empty
	[SerializeField]
	protected UILabel gradeLabel; // "+grade", empty at grade 0

	[HideInInspector]
	public Bag bag;

	private EventHandler onClick;

	public void Set(Sprite sprite, int grade, Bag bag, EventHandler clickFunc)
	{
		this.bag = bag;
		onClick = clickFunc;
		icon.sprite2D = sprite;
		gradeLabel.text = (sprite == null || grade == 0) ? string.Empty : "+" + grade;
		Show();
	}

	public void Hide()
	{
		NGUITools.SetActive(icon.gameObject, false);
		NGUITools.SetActive(gradeLabel.gameObject, false);
	}

	public void Show()
	{
		NGUITools.SetActive(icon.gameObject, icon.sprite2D != null);
		NGUITools.SetActive(gradeLabel.gameObject, icon.sprite2D != null);
	}

	public void OnClick()
	{
		if (onClick != null)
			onClick(this);
	}
}
