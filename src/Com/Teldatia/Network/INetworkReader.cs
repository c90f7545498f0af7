/*
 * Binary reading contract for network data, covering raw reads into a buffer, typed primitive
 * reads, close state, size and a BinaryReader accessor.
 */
using System.IO;

namespace Com.Teldatia.Network
{
	public interface INetworkReader
	{
		bool IsClosed { get; }

		void Close();

		int Read(byte[] buffer, int index, int count);

		bool ReadBoolean();

		byte ReadByte();

		byte[] ReadBytes(int count);

		double ReadDouble();

		short ReadInt16();

		int ReadInt32();

		long ReadInt64();

		sbyte ReadSByte();

		float ReadSingle();

		long GetSize();

		BinaryReader GetBinaryReader();
	}
}
