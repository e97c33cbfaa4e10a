using UnityEngine;

public static class LayersManager
{
	/// <summary>
	/// Called once at boot by Static; layers are the scene's own, so nothing is set up here.
	/// </summary>
	public static void Init()
	{
	}

	public static bool IsInLayerMask(GameObject obj, int mask)
	{
		return (mask & (1 << obj.layer)) != 0;
	}
}
