/*
 * Protobuf-net message carrying only a required 32-bit mailId, which is always written, even when
 * zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ReadMailPacket")]
    public class ReadMailPacket : IExtensible
    {
        private int _mailId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="mailId", DataFormat=DataFormat.TwosComplement)]
        public int mailId
        {
            get { return  this._mailId; }
            set { this._mailId = value; }
        }

        /// <summary>
        /// Unknown incoming fields are kept in a store created on first request and written back on
        /// reserialization.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
