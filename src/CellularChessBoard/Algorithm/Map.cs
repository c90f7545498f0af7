namespace CellularChessBoard.Algorithm
{
	/// <summary>
	/// A board of hex cells in columns. Cells are numbered down each column; odd columns (0, 2, ...
	/// counted from 0) hold rows cells and the others rows-1, shifted half a cell down, so
	/// len = 2*rows-1 cells make one pair of columns.
	/// </summary>
	public class Map : IMap
	{
		public Map(int rows, int cols)
		{
			this.rows = rows;
			this.cols = cols;
			total = rows * cols - cols / 2;
			len = rows * 2 - 1;
		}

		public int total { get; private set; }

		public int len { get; private set; }

		public int rows { get; private set; }

		public int cols { get; private set; }

		public bool IsLeft(int index)
		{
			return index < rows;
		}

		public bool IsRight(int index)
		{
			return ParseColumnIndex(index) >= cols - 1;
		}

		public bool IsTop(int index)
		{
			int n = index % len;
			return n == 0 || n == rows;
		}

		public bool IsBottom(int index)
		{
			int n = index % len;
			return n == rows - 1 || n == len - 1;
		}

		/// <summary>
		/// True for the cells of the shorter, shifted columns.
		/// </summary>
		public bool IsEven(int index)
		{
			return index % len >= rows;
		}

		public int ParseColumnIndex(int index)
		{
			return (index / len) * 2 + (IsEven(index) ? 1 : 0);
		}

		public int ParseRowIndex(int index)
		{
			return index % len % rows;
		}

		/// <summary>
		/// The cell on each of the six edges, in Edge order; -1 where the board ends.
		/// </summary>
		public virtual int[] FindNeighbors(int index)
		{
			int[] nodes = new int[6];
			for (byte i = 0; i < 6; ++i)
			{
				nodes[i] = GetNextNodeIndex(index, (Edge)i);
			}
			return nodes;
		}

		public int GetNextNodeIndex(int index, Edge dir)
		{
			bool odd = !IsEven(index);
			switch (dir)
			{
				case Edge.Up:
					return IsTop(index) ? -1 : index - 1;
				case Edge.Down:
					return IsBottom(index) ? -1 : index + 1;
				case Edge.LeftUp:
					return IsLeft(index) || (IsTop(index) && odd) ? -1 : index - rows;
				case Edge.LeftDown:
					return IsLeft(index) || (IsBottom(index) && odd) ? -1 : index - rows + 1;
				case Edge.RightDown:
					return IsRight(index) || (IsBottom(index) && odd) ? -1 : index + rows;
				case Edge.RightUp:
					return IsRight(index) || (IsTop(index) && odd) ? -1 : index + rows - 1;
			}
			return -1;
		}

		/// <summary>
		/// The Edge on which index2 borders index1, or -1 when they don't border.
		/// </summary>
		public int GetRelativeDir(int index1, int index2)
		{
			return System.Array.IndexOf(FindNeighbors(index1), index2);
		}
	}
}
