/*
 * Protobuf-net message with a required 64-bit storeId and a required 32-bit type, both always
 * written.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="RefreshGoodsPacket")]
    public class RefreshGoodsPacket : IExtensible
    {
        private long _storeId;
        private int _type;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 1 is 64-bit, so a value past Int32.MaxValue still fits; narrowing the field to int
        /// would truncate such values.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="storeId", DataFormat=DataFormat.TwosComplement)]
        public long storeId
        {
            get { return  this._storeId; }
            set { this._storeId = value; }
        }

        /// <summary>
        /// Tag 2; renumbering either tag breaks decoding by the other side, while renaming the
        /// property does not.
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
