using UnityEngine;

/// <summary>
/// Tile ranges of an island, each as (first, one past last).
/// </summary>
public class RangeLimits
{
	public Vector2 x;
	public Vector2 z;

	/// <summary>
	/// The range along a side: x sides run along z and z sides along x.
	/// </summary>
	public Vector2 sRange(AttachSide side)
	{
		return (int)side < 2 ? z : x;
	}
}
