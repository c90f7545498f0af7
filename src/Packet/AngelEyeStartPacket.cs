/*
 * Protobuf-net message that pairs a required 32-bit index with a required 64-bit partnerId.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeStartPacket")]
    public class AngelEyeStartPacket : IExtensible
    {
        private int _index;
        private long _partnerId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return  this._index; }
            set { this._index = value; }
        }

        /// <summary>
        /// Like index, it is written even when it is 0. It uses key 0x10 and a plain varint, so 300
        /// is encoded as 0x10 0xAC 0x02.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
