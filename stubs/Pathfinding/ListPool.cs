// Stand-in for Pathfinding.Util.ListPool of the A* Pathfinding Project: reuses lists.
using System.Collections.Generic;

namespace Pathfinding.Util
{
	public static class ListPool<T>
	{
		static readonly Stack<List<T>> pool = new Stack<List<T>>();

		/// <summary>
		/// An empty list, from the pool when it has one.
		/// </summary>
		public static List<T> Claim()
		{
			return pool.Count > 0 ? pool.Pop() : new List<T>();
		}

		/// <summary>
		/// Empties the list and keeps it for a later Claim; the caller must not use it any more.
		/// </summary>
		public static void Release(List<T> list)
		{
			list.Clear();
			pool.Push(list);
		}
	}
}
