// Stand-in for Pathfinding.GridGraph of the A* Pathfinding Project: Width x Depth square nodes of
// nodeSize on the XZ plane, centred on center.
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Util;

namespace Pathfinding
{
	[System.Serializable]
	public class GraphCollision
	{
		/// <summary>
		/// Layers whose colliders make the ground (a layer mask).
		/// </summary>
		public int heightMask = -1;
	}

	[System.Serializable]
	public class GridGraph : NavGraph
	{
		public Vector3 center;
		public int Width = 100;
		public int Depth = 100;
		public float nodeSize = 1f;
		public GraphCollision collision = new GraphCollision();
		/// <summary>
		/// World size of the grid, from Width, Depth and nodeSize.
		/// </summary>
		public Vector2 size;

		[System.NonSerialized]
		public GraphNode[] nodes = new GraphNode[0];

		public void UpdateSizeFromWidthDepth()
		{
			size = new Vector2(Width * nodeSize, Depth * nodeSize);
		}

		/// <summary>
		/// Makes a fresh node, walkable and free, for every cell, stored row by row (index z * Width + x).
		/// </summary>
		public override void Scan()
		{
			nodes = new GraphNode[Width * Depth];
			for (int z = 0; z < Depth; z++)
			{
				for (int x = 0; x < Width; x++)
				{
					GraphNode node = new GraphNode();
					node.position = new Vector3(
						center.x + (x + 0.5f - Width * 0.5f) * nodeSize,
						center.y,
						center.z + (z + 0.5f - Depth * 0.5f) * nodeSize);
					nodes[z * Width + x] = node;
				}
			}
		}

		/// <summary>
		/// The nodes whose centres lie inside bounds on the XZ plane, in a list claimed from
		/// ListPool (give it back with ListPool.Release).
		/// </summary>
		public List<GraphNode> GetNodesInArea(Bounds bounds)
		{
			List<GraphNode> result = ListPool<GraphNode>.Claim();
			Vector3 min = bounds.center - bounds.extents;
			Vector3 max = bounds.center + bounds.extents;
			foreach (GraphNode node in nodes)
			{
				Vector3 p = node.position;
				if (p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z)
					result.Add(node);
			}
			return result;
		}
	}
}
