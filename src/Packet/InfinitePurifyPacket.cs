/*
 * A protobuf-net request with two required ints, bingoId under tag 1 and count under tag 2, both
 * varint-encoded.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfinitePurifyPacket")]
    public class InfinitePurifyPacket : IExtensible
    {
        private int _bingoId;
        private int _count;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="bingoId", DataFormat=DataFormat.TwosComplement)]
        public int bingoId
        {
            get { return  this._bingoId; }
            set { this._bingoId = value; }
        }

        /// <summary>
        /// No range check is made on count here; zero or negative values are serialized as given, a
        /// negative one taking ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="count", DataFormat=DataFormat.TwosComplement)]
        public int count
        {
            get { return  this._count; }
            set { this._count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
