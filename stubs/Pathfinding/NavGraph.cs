// Stand-in for Pathfinding.NavGraph of the A* Pathfinding Project: base of the graphs.
namespace Pathfinding
{
	[System.Serializable]
	public abstract class NavGraph
	{
		public abstract void Scan();
	}
}
