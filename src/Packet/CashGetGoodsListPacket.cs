/*
 * Encodes two required int varints as a protobuf-net message: version under tag 1 and osType under
 * tag 2. Both are written even when zero, so a receiver always finds both tags. A negative value
 * in either field costs ten bytes, because TwosComplement does not zigzag-encode.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashGetGoodsListPacket")]
    public class CashGetGoodsListPacket : IExtensible
    {
        private int _version;
        private int _osType;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="version", DataFormat=DataFormat.TwosComplement)]
        public int version
        {
            get { return  this._version; }
            set { this._version = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="osType", DataFormat=DataFormat.TwosComplement)]
        public int osType
        {
            get { return  this._osType; }
            set { this._osType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
