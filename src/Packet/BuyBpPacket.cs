/*
 * A protobuf-net message with one required field, tag 1, holding a 64-bit Id; through IExtensible,
 * fields the contract does not declare are kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BuyBpPacket")]
    public class BuyBpPacket : IExtensible
    {
        private long _Id;
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement writes the id as a plain varint, so a negative id takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="Id", DataFormat=DataFormat.TwosComplement)]
        public long Id
        {
            get { return  this._Id; }
            set { this._Id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
