/*
 * GUIList that reports item clicks through unitSelected, as a unit type chosen by the item's
 * position in the list.
 */
using UnityEngine;

public class LSTUnits : GUIList {
	
	public delegate void DoSomethingWith(UnitType whoSelected);
	public DoSomethingWith	unitSelected;
	
	private Player Player;
	
	protected override void Awake()
	{
		base.Awake();
		Player = Static.instance.Player;
		
	}
	
	public override void onItemClick(object data)
	{
		int whoWasClicked = getIndex(data as GUIListItem);
		
		switch (whoWasClicked)
		{
		case 0:
			unitSelected(UnitType.Swordman);
			break;
		case 1:
			unitSelected(UnitType.Crossbowman);
			break;
		case 2: 
			unitSelected(UnitType.Ironclad);
			break;
		// Indexes past 2, and -1 for an item not in the list, select nothing.
		default:
			break;
		}
	}
	
	private void UpdateData()
	{
		
	}
}
