/*
 * Protobuf-net message whose only field is one nested ChatMessage. The explicit IExtensible
 * implementation stores unknown fields read off the wire, so they are written back on
 * re-serialize.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatNewMessagePacketBc")]
    public class ChatNewMessagePacketBc : IExtensible
    {
        private ChatMessage _message;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 1, not the property name, identifies this field on the wire, so renumbering it
        /// breaks reading by the peer.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="message", DataFormat=DataFormat.Default)]
        public ChatMessage message
        {
            get { return  this._message; }
            set { this._message = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
