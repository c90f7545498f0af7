/*
 * Protobuf-net message with two required 32-bit values: index at tag 1 and type at tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeSpeedUpPacket")]
    public class AngelEyeSpeedUpPacket : IExtensible
    {
        private int _index;
        private int _type;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return  this._index; }
            set { this._index = value; }
        }

        /// <summary>
        /// Both fields are always written, so the shortest encoding is four bytes: 0x08 0x00 0x10
        /// 0x00 for index 0 and type 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
