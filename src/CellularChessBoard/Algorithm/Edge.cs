/*
 * Six directions stored as byte values 0 to 5, running counterclockwise from Up.
 */
namespace CellularChessBoard.Algorithm
{
	public enum Edge : byte
	{
		Up,
		LeftUp,
		LeftDown,
		Down,
		RightDown,
		RightUp
	}
}
