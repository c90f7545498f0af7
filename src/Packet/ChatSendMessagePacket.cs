/*
 * Protobuf-net request naming a chat channel, a target id and the text to send. All three fields
 * are required and are written as fields 1 to 3 in every message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChatSendMessagePacket")]
    public class ChatSendMessagePacket : IExtensible
    {
        private ChatChannelType _chatChannelType;
        private int _targetId;
        private string _message;
        private IExtension extensionObject;

        /// <summary>
        /// The enum goes on the wire as its underlying integer, so renumbering the ChatChannelType
        /// members changes what the peer reads.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="chatChannelType", DataFormat=DataFormat.Default)]
        public ChatChannelType chatChannelType
        {
            get { return  this._chatChannelType; }
            set { this._chatChannelType = value; }
        }

        /// <summary>
        /// Varint-encoded. IsRequired writes it even when it is zero, so a zero target is sent
        /// explicitly.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="targetId", DataFormat=DataFormat.TwosComplement)]
        public int targetId
        {
            get { return  this._targetId; }
            set { this._targetId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="message", DataFormat=DataFormat.Default)]
        public string message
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
