using System.Collections.Generic;

namespace CellularChessBoard.Algorithm
{
	/// <summary>
	/// Finds ways across a map, stepping from a cell to the cells its FindNeighbors gives.
	/// </summary>
	public class Pathfinding
	{
		IMap map;

		public Pathfinding(IMap map)
		{
			this.map = map;
		}

		/// <summary>
		/// The cells of a shortest way from one cell to another, both ends included; empty when
		/// there is none.
		/// </summary>
		public int[] Find(int from, int to)
		{
			Dictionary<int, int> cameFrom = new Dictionary<int, int>();
			Queue<int> queue = new Queue<int>();
			cameFrom[from] = from;
			queue.Enqueue(from);
			while (queue.Count > 0 && !cameFrom.ContainsKey(to))
			{
				int index = queue.Dequeue();
				foreach (int next in map.FindNeighbors(index))
				{
					if (next >= 0 && !cameFrom.ContainsKey(next))
					{
						cameFrom[next] = index;
						queue.Enqueue(next);
					}
				}
			}

			List<int> path = new List<int>();
			if (cameFrom.ContainsKey(to))
			{
				for (int index = to; index != from; index = cameFrom[index])
				{
					path.Insert(0, index);
				}
				path.Insert(0, from);
			}
			return path.ToArray();
		}
	}
}
