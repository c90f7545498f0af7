/*
 * Request message carrying a single required int named systemState as protobuf field 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MailListPacket")]
    public class MailListPacket : IExtensible
    {
        private int _systemState;
        private IExtension extensionObject;

        /// <summary>
        /// Sent as a varint even when 0, since IsRequired stops protobuf-net from dropping default
        /// values.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="systemState", DataFormat=DataFormat.TwosComplement)]
        public int systemState
        {
            get { return  this._systemState; }
            set { this._systemState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
