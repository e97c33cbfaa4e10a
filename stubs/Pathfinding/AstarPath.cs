// Stand-in for AstarPath, the scene component of the A* Pathfinding Project: holds the graphs
// and scans them.
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
	/// <summary>
	/// The AstarPath of the scene, set when it wakes.
	/// </summary>
	public static AstarPath active;

	public AstarData astarData = new AstarData();

	void Awake()
	{
		active = this;
	}

	void OnDestroy()
	{
		if (active == this) active = null;
	}

	/// <summary>
	/// Rebuilds the nodes of every graph.
	/// </summary>
	public void Scan()
	{
		foreach (NavGraph graph in astarData.graphs)
			graph.Scan();
	}

	/// <summary>
	/// Graph changes are applied at once here, so no update is ever left waiting.
	/// </summary>
	public void FlushGraphUpdates()
	{
	}
}
