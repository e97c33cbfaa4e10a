// Stand-in for Pathfinding.AstarData of the A* Pathfinding Project: the graphs of the scene, here one grid graph.
namespace Pathfinding
{
	[System.Serializable]
	public class AstarData
	{
		public NavGraph[] graphs = { new GridGraph() };

		/// <summary>
		/// The first grid graph.
		/// </summary>
		public GridGraph gridGraph
		{
			get
			{
				foreach (NavGraph graph in graphs)
					if (graph is GridGraph) return (GridGraph)graph;
				return null;
			}
		}
	}
}
