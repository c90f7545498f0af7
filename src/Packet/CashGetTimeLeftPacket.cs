/*
 * Packs two required int varints into a protobuf-net message: goodId at tag 1 and version at tag
 * 2. The class does no validation, so any int, including zero or a negative number, is accepted
 * and written. For example, version 150 takes two bytes on the wire, since each varint byte holds
 * seven bits.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashGetTimeLeftPacket")]
    public class CashGetTimeLeftPacket : IExtensible
    {
        private int _goodId;
        private int _version;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="goodId", DataFormat=DataFormat.TwosComplement)]
        public int goodId
        {
            get { return  this._goodId; }
            set { this._goodId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="version", DataFormat=DataFormat.TwosComplement)]
        public int version
        {
            get { return  this._version; }
            set { this._version = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
