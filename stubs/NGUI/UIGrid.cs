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
	/// Places the active children in sibling order on one line: along x for Horizontal, down y
	/// for Vertical.
	/// </summary>
	public void Reposition()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeInHierarchy) continue;

			Vector3 pos = child.localPosition;
			if (arrangement == Arrangement.Horizontal)
			{
				pos.x = cellWidth * index;
				pos.y = 0f;
			}
			else
			{
				pos.x = 0f;
				pos.y = -cellHeight * index;
			}
			child.localPosition = pos;
			index++;
		}
	}
}
