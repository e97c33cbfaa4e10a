// Stand-in for NGUI's UICursor (NGUI UI library): the sprite that follows the pointer while dragging.
using UnityEngine;

public static class UICursor
{
	/// <summary>
	/// The sprite the cursor shows now; null shows the plain cursor.
	/// </summary>
	public static Sprite sprite { get; private set; }

	public static void Set(Sprite s)
	{
		sprite = s;
	}
}
