// Stand-in for NGUI's UIScrollView (NGUI UI library): keeps how far its content is scrolled.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Scroll position, 0..1 on each axis (0,0 = top left).
	/// </summary>
	public Vector2 dragAmount;

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		dragAmount = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
	}
}
