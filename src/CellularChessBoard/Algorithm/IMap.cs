/*
 * Grid contract over integer node indices: size queries, border and parity tests, row and column
 * parsing, and neighbour lookup by index or by Edge direction.
 */
namespace CellularChessBoard.Algorithm
{
	public interface IMap
	{
		int total { get; }

		int len { get; }

		int rows { get; }

		int cols { get; }

		bool IsLeft(int index);

		bool IsRight(int index);

		bool IsTop(int index);

		bool IsBottom(int index);

		bool IsEven(int index);

		int ParseColumnIndex(int index);

		int ParseRowIndex(int index);

		int[] FindNeighbors(int index);

		int GetNextNodeIndex(int index, Edge dir);

		int GetRelativeDir(int index1, int index2);
	}
}
