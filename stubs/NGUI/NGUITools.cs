// Stand-in for NGUI's NGUITools (NGUI UI library): the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Activates or deactivates the object; a missing object is ignored, as in NGUI.
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go) go.SetActive(state);
	}
}
