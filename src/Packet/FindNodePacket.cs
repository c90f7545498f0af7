/*
 * Sends one long, nodeId, as tag 1 of a protobuf-net message. extensionObject stores any tags this
 * class does not know.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="FindNodePacket")]
    public class FindNodePacket : IExtensible
    {
        private long _nodeId;
        private IExtension extensionObject;

        /// <summary>
        /// IsRequired forces nodeId onto the wire even at its default of 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="nodeId", DataFormat=DataFormat.TwosComplement)]
        public long nodeId
        {
            get { return  this._nodeId; }
            set { this._nodeId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
