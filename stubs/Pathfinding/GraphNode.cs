// Stand-in for Pathfinding.GraphNode of the A* Pathfinding Project: one walkable cell of a graph,
// with a field for the game's Unit standing on it.
using UnityEngine;

namespace Pathfinding
{
	public class GraphNode
	{
		public Vector3 position;
		public bool Walkable = true;
		public uint Penalty;
		public Unit unit;
	}
}
