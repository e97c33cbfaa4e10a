// Stand-in for NGUI's UIGrid (NGUI UI library): lays its active children out in cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>
	/// Cells per row (Horizontal) or column (Vertical); 0 keeps every child on one line.
	/// </summary>
	public int maxPerLine = 0;

	/// <summary>
	/// Places the active children in sibling order: along x for Horizontal, down y for Vertical.
	/// </summary>
	public void Reposition()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeInHierarchy) continue;

			int line = maxPerLine > 0 ? index / maxPerLine : 0;
			int cell = maxPerLine > 0 ? index % maxPerLine : index;
			Vector3 pos = child.localPosition;
			if (arrangement == Arrangement.Horizontal)
			{
				pos.x = cellWidth * cell;
				pos.y = -cellHeight * line;
			}
			else
			{
				pos.x = cellWidth * line;
				pos.y = -cellHeight * cell;
			}
			child.localPosition = pos;
			index++;
		}
	}
}
