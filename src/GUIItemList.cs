using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A GUIList of GUIItems sized to the data: the first child item is the template the list grows
/// from, the clones are placed beside it and the grid lays them out.
/// </summary>
public class GUIItemList : GUIList
{
	[SerializeField]
	private UIGrid grid; // lays the items out

	private bool ready;
	private int count;

	protected override void Awake()
	{
		Init();
	}

	/// <summary>
	/// The shown items.
	/// </summary>
	public List<GUIListItem> list
	{
		get { return Items.GetRange(0, count); }
	}

	public GUIItem this[int i]
	{
		get { return (GUIItem)Items[i]; }
	}

	/// <summary>
	/// A window may fill the list before the list's own Awake ran.
	/// </summary>
	private void Init()
	{
		if (ready)
			return;
		ready = true;
		base.Awake();
		count = Items.Count;
		Place();
	}

	/// <summary>
	/// Shows n items, cloning the first one as needed.
	/// </summary>
	public void RefreshList(int n)
	{
		Init();
		// GUIList empties itself at zero and could not grow again, so one item stays, hidden.
		numItems = Mathf.Max(n, 1);
		count = n;
		Place();
	}

	/// <summary>
	/// GUIList leaves its clones at the root: they go beside the first item.
	/// </summary>
	private void Place()
	{
		Transform holder = Items[0].transform.parent;
		for (int i = 0; i < Items.Count; i++)
		{
			Transform t = Items[i].transform;
			if (t.parent != holder)
			{
				t.parent = holder;
				t.localScale = Items[0].transform.localScale;
				t.localPosition = Items[0].transform.localPosition;
			}
			NGUITools.SetActive(Items[i].gameObject, i < count);
		}
		grid.Reposition();
	}
}
