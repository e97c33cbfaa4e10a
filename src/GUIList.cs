/*
 * List of GUIListItem children whose count is set through numItems. Raising the count clones the
 * first item, and lowering it destroys items from the end. Awake collects the existing children
 * and then sizes the list to ten.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIList : MonoBehaviour {
	public OrientationType 				Orientation;
	public AlignType 					Align;
	public List<GUIListItem> 			Items;
	
	public enum OrientationType {Vertical, Horizontal};
	public enum AlignType {Top, Center, Bottom};
	
	private float offsetX;
	private float offsetY;
	
	protected virtual void Awake()
	{
		GUIListItem[] temp = GetComponentsInChildren<GUIListItem>();
		
		for (int i=0; i<temp.Length; i++)
		{
			Items.Add(temp[i]);
		}
		
		numItems = 10;
	}
	
    public int numItems
	{
		get { return Items.Count; }	
		set { int oldVal = Items.Count; 
			   if (value > oldVal)
			   {
				   for (int i = oldVal; i<value; i++)
				   {
					   AddNewItem();
				   }
			   }
			   else
			   {
				   // Runs from the last index down to the new count. For example, setting 3 on a
				   // list of 5 items removes indexes 4 and then 3.
				   for (int i = (oldVal - 1), minVal = (value - 1); i > minVal; i--)
				   {
					   Destroy(Items[i].gameObject);
					  	Items.RemoveAt(i);
				   }
			  	} 
			}
	}
	
	private void AddNewItem()
	{
		GUIListItem newItem = Instantiate(Items[0]) as GUIListItem;
		Items.Add(newItem);

	}
	
	public virtual void onItemClick(object data)
	{
		
	}
	
	public int getIndex(GUIListItem item)
	{
		int cap = Items.Count;
		// Stays -1 when the item is not in the list. If the item appears more than once, the last
		// match wins.
		int result = -1;
		for (int i = 0; i < cap; i++)
		{
			if (item == Items[i])
			{
				result = i;	
			}
		}
		
		return result;
	}
}
