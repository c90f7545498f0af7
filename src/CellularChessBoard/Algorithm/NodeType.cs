/*
 * Byte-sized node kind, either None (0) or Road (1), so a default value is None.
 */
namespace CellularChessBoard.Algorithm
{
	public enum NodeType : byte
	{
		None,
		Road
	}
}
