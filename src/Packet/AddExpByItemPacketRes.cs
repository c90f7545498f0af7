/*
 * Protobuf-net message with two required 32-bit integers: errorCode at tag 1 and exp at tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AddExpByItemPacketRes")]
    public class AddExpByItemPacketRes : IExtensible
    {
        private int _errorCode;
        private int _exp;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Because the field is required, it is written even when it is 0. As a plain varint, 0
        /// takes key 0x10 plus the byte 0x00, while any negative value takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="exp", DataFormat=DataFormat.TwosComplement)]
        public int exp
        {
            get { return  this._exp; }
            set { this._exp = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
